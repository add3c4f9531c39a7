/*
 * Builds the NewHealthQuiz scene around the QuizManager in the global namespace, a different type
 * from the EvvoVio QuizManager used by HealthQuiz. It makes a first phase with start and back
 * buttons, a question phase holding an answer prefab, a timer and an end phase. It then hands the
 * manager the question list, the first and question phases, and the timer.
 */
using UnityEngine.UI;

namespace Example.Scenes
{
    public static class NewHealthQuizBuilder
    {
        [Scene("NewHealthQuiz")]
        static void Build()
        {
            Kit.Transitor();
            var canvas = Kit.Canvas();
            var quiz = canvas.Add<global::QuizManager>("QuizManager");

            var firstPhase = Kit.Group(canvas, "firstPhase");
            firstPhase.gameObject.Add<FirstPhase>();
            Kit.Button(firstPhase.transform, "StartQuiz", quiz.StartQuiz);
            Kit.Button(firstPhase.transform, "BackToMenu", quiz.BackToMenu);

            // Each answer is a prefab with an Image, a QuizAnswer holding letter and text labels,
            // and a Button whose click calls that QuizAnswer's Answer.
            var answer = Kit.Prefab("Answer");
            answer.Add<Image>();
            var quizAnswer = answer.Add<QuizAnswer>()
                .Set("answerLetter", Kit.Label(answer.transform, "answerLetter"))
                .Set("text", Kit.Label(answer.transform, "text"));
            answer.Add<Button>().onClick.AddListener(quizAnswer.Answer);

            var questionPhase = Kit.Group(canvas, "questionPhase", 0).gameObject.Add<QuestionPhase>();
            var questionRect = Kit.Node("questionRect", questionPhase.transform).transform;
            questionPhase.Set("questionRect", questionRect)
                .Set("scoreText", Kit.Label(questionRect, "scoreText"))
                .Set("questionText", Kit.Label(questionRect, "questionText"))
                .Set("questionNumber", Kit.Label(questionRect, "questionNumber"))
                .Set("answerPrefab", answer)
                .Set("answerRoot", Kit.Node("answerRoot", questionRect).transform);

            var timer = canvas.Add<QuizTimer>("timer");
            timer.Set("fill", Kit.Image(timer.transform, "fill"));

            var endPhase = Kit.Group(canvas, "endPhase", 0).gameObject.Add<EndPhase>();
            endPhase.Set("comment", Kit.Label(endPhase.transform, "comment"))
                .Set("result", Kit.Label(endPhase.transform, "result"))
                .Set("menuButton", Kit.Button(endPhase.transform, "End", endPhase.End).gameObject);

            // The questions are the same nine Question objects the level quiz uses, in level
            // order. The end phase is not passed to the manager here.
            quiz.Set("questions", HealthQuizBuilder.Questions)
                .Set("firstPhase", firstPhase)
                .Set("questionPhase", questionPhase)
                .Set("timer", timer);
        }
    }
}
