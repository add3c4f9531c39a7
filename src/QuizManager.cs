/*
 * Runs a quiz round. StartQuiz hides the intro, resets the static score and starts QuizLoop with
 * five distinct random questions. The loop starts the shared 60-second timer, waits on
 * QuestionPhase.ShowQuestion for each question, and shows EndPhase once all of them are done.
 */
using System.Collections;
using System.Collections.Generic;
using EvvoVio.Games.HealthQuiz;
using UnityEngine;
using UnityEngine.UI;

public class QuizManager : MonoBehaviour {
    public const int QUESTIONS_PER_GAME = 5;
    public const int EXP_PER_CORRECT_ANSWER = 60;
    public const float QUIZ_TIME = 60;

    [SerializeField] private List<Question> questions;
    [SerializeField] private CanvasGroup firstPhase;
    [SerializeField] private QuestionPhase questionPhase;
    [SerializeField] private QuizTimer timer;
    /// <summary>
    /// Static so QuestionPhase and EndPhase can read and update it without a reference; only
    /// StartQuiz resets it.
    /// </summary>
    public static int currentScore;

    public void Start() {
        Transitor.TransiteFrom();
    }

    public void StartQuiz() {
        FindObjectOfType<FirstPhase>().Hide();
        currentScore = 0;
        StartCoroutine(QuizLoop(SelectQuestions()));
    }

    public void BackToMenu() {
        Transitor.TransiteTo("MainHub", 0.5f);
    }

    IEnumerator QuizLoop(List<Question> selectedQuestions) {
        FindObjectOfType<QuizTimer>().StartTimer(QUIZ_TIME);

        int currentQuestion = 0;
        while (currentQuestion < QUESTIONS_PER_GAME) {
            yield return FindObjectOfType<QuestionPhase>().ShowQuestion(selectedQuestions[currentQuestion], currentQuestion);
            // A time-out has already shown the bad result and restarts the quiz.
            if (FindObjectOfType<QuizTimer>().finished) yield break;
            currentQuestion++;
        }
        FindObjectOfType<EndPhase>().Show();
    }

    List<Question> SelectQuestions() {
        List<Question> raffledQuestions = new List<Question>();
        // Draws random indices and skips repeats until five distinct questions are held, so
        // questions must contain at least five distinct entries or the loop never ends.
        while (raffledQuestions.Count != QUESTIONS_PER_GAME) {
            int index = Random.Range(0, questions.Count);
            if (!raffledQuestions.Contains(this.questions[index]))
                raffledQuestions.Add(this.questions[index]);
        }
        return raffledQuestions;
    }
}
