/*
 * Builds the HealthQuiz scene and holds its quiz content. The three levels of three questions each
 * are built once and cached, and Questions flattens them for the quick quiz. Build puts one group
 * per Phase value under a canvas and fills each group with the labels and buttons the QuizManager
 * reads or calls. It then hands the manager the answer prefab, the questions, the levels and the
 * challenge list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvvoVio.Games.HealthQuiz;
using UnityEngine;
using UnityEngine.UI;

namespace Example.Scenes
{
    public static class HealthQuizBuilder
    {
        /// <summary>
        /// Null until Levels is first read. After that, every read returns the same list and the
        /// same QuizLevel and Question objects.
        /// </summary>
        static List<QuizLevel> levels;

        /// <summary>
        /// The level quiz's levels, three questions each.
        /// </summary>
        public static List<QuizLevel> Levels => levels ??= new List<QuizLevel>
        {
            Level("Alimentação",
                Ask("Quantas porções de frutas e verduras devemos comer por dia?", 2, "A recomendação é de pelo menos cinco porções por dia.", "Uma", "Duas", "Cinco"),
                Ask("Qual destes alimentos é mais rico em fibras?", 0, "Grãos integrais mantêm a casca, onde ficam as fibras.", "Aveia", "Pão branco", "Refrigerante"),
                Ask("Qual bebida hidrata melhor o corpo?", 1, "A água não tem açúcar nem calorias.", "Suco de caixinha", "Água", "Refrigerante")),
            Level("Movimento",
                Ask("Quantos minutos de atividade física por semana a OMS recomenda a adultos?", 2, "São 150 minutos de atividade moderada por semana.", "30", "60", "150"),
                Ask("O que fazer antes de se exercitar?", 0, "Aquecer prepara músculos e articulações.", "Aquecer", "Comer muito", "Nada"),
                Ask("Subir escadas é um exercício para...", 1, "Subir escadas trabalha pernas, coração e pulmões.", "Os olhos", "As pernas e o coração", "A memória")),
            Level("Bem-estar",
                Ask("Quantas horas um adulto deve dormir por noite?", 1, "Entre sete e nove horas de sono por noite.", "Quatro", "Oito", "Doze"),
                Ask("Qual é a glicemia normal em jejum?", 0, "Até 99 mg/dL em jejum é considerado normal.", "Até 99 mg/dL", "150 mg/dL", "200 mg/dL"),
                Ask("O IMC é calculado com...", 2, "IMC é o peso dividido pela altura ao quadrado.", "Idade e altura", "Peso e idade", "Peso e altura"))
        };

        /// <summary>
        /// Every question of the levels; the quick quiz draws from them too.
        /// </summary>
        public static List<Question> Questions => Levels.SelectMany(l => l.question).ToList();

        static QuizLevel Level(string title, params Question[] questions)
        {
            var level = Kit.Asset<QuizLevel>(title);
            level.title = title;
            level.question = questions.ToList();
            return level;
        }

        /// <summary>
        /// Fills a question asset. The answers keep the order they are passed in, and correctAnswer
        /// counts from zero: Ask(..., 2, ..., "Uma", "Duas", "Cinco") marks "Cinco" as right, which
        /// matches its trivia.
        /// </summary>
        static Question Ask(string text, int correctAnswer, string trivia, params string[] answers)
        {
            var question = Kit.Asset<Question>(text);
            question.question = text;
            question.answers = answers.ToList();
            question.correctAnswer = correctAnswer;
            question.trivia = trivia;
            return question;
        }

        [Scene("HealthQuiz")]
        static void Build()
        {
            Kit.Transitor();
            var canvas = Kit.Canvas();
            canvas.Add<QuestionPrinter>("QuestionPrinter");
            var quiz = canvas.Add<EvvoVio.Games.HealthQuiz.QuizManager>("QuizManager");
            // Makes one group per Phase value, each with a QuizPhase whose appearSpeed is 0.4.
            // Enum.GetValues lists the values in ascending order, so phases[(int)p] is p's group
            // only while the Phase values run 0, 1, 2 and onward with no gaps.
            quiz.phases = Enum.GetValues<Phase>().Select(p => Kit.Group(canvas, p.ToString(), 0).gameObject.Add<QuizPhase>().Set("appearSpeed", 0.4f)).ToList();
            Transform Of(Phase p) => quiz.phases[(int)p].transform;

            quiz.introText = Kit.Label(Of(Phase.INTRO), "introText");
            Kit.Button(Of(Phase.INTRO), "StartQuiz", quiz.StartQuiz);
            Kit.Button(Of(Phase.INTRO), "BackToMenu", quiz.BackToMenu);
            quiz.question = Kit.Label(Of(Phase.QUESTION), "question");
            quiz.fillImage = Kit.Image(Of(Phase.QUESTION), "fillImage");
            // answerParent is only an empty node under the QUESTION group, and nothing in Build
            // puts answers into it.
            quiz.answerParent = Kit.Node("answerParent", Of(Phase.QUESTION)).transform;
            quiz.currentScore = Kit.Label(Of(Phase.CORRECT), "currentScore");
            // CORRECT and WRONG each get a NextQuestion button, and both buttons call the same
            // manager method.
            Kit.Button(Of(Phase.CORRECT), "NextQuestion", quiz.NextQuestion);
            quiz.wrongScreenText = Kit.Label(Of(Phase.WRONG), "wrongScreenText");
            Kit.Button(Of(Phase.WRONG), "NextQuestion", quiz.NextQuestion);
            quiz.evaluationText = Kit.Label(Of(Phase.END), "evaluationText");
            Kit.Button(Of(Phase.END), "EndGame", quiz.EndGame);

            // The answer template is a prefab with a Button and a child label named answer.
            quiz.answerPrefab = Kit.Prefab("SelectAnswer");
            quiz.answerPrefab.Add<Button>();
            Kit.Label(quiz.answerPrefab.transform, "answer");

            quiz.questionTime = 10;
            // Questions builds a new list on each read, but its nine items are the same Question
            // objects that the levels passed next hold.
            quiz.possibleQuestions = Questions;
            quiz.levels = Levels;
            quiz.expPerAnswer = 25;
            quiz.challengeListData = Assets.Challenges;
        }
    }
}
