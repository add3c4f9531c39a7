/*
 * Plays HealthQuiz and NewHealthQuiz through clicks and waits, using HealthQuizBuilder's levels
 * and questions to know which answer is right. The visible phase is read from each QuizPhase's
 * CanvasGroup alpha. The tests check the score texts, the experience saved under "exp", the
 * mission record, the timer fill, and the restart after the clock runs out.
 */
using System.IO;
using System.Linq;
using EvvoVio.Games.HealthQuiz;
using Example.Scenes;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The level quiz (HealthQuiz) and the quick quiz (NewHealthQuiz).
    /// </summary>
    public class QuizTests
    {
        /// <summary>
        /// The level quiz opened as a mission of that day, with no server.
        /// </summary>
        static Session LevelQuiz(int day)
        {
            // Sets a current account so missions can be saved, and presets the quiz level as the
            // day number.
            var s = new Session();
            PlayerPrefs.SetString("current-account", "ana@exemplo.com");
            PlayerPrefs.SetString("loadedGame", JsonUtility.ToJson(new LoadedGame((int)GameType.HEALTH_QUIZ, day)));
            s.Open("HealthQuiz");
            return s;
        }

        /// <summary>
        /// The phases whose CanvasGroup shows.
        /// </summary>
        static string Shown() => string.Join(",", Object.FindObjectsOfType<QuizPhase>().Where(p => p.GetComponent<CanvasGroup>().alpha > 0).Select(p => p.name));

        /// <summary>
        /// A right pick uses correctAnswer, and a wrong one uses the next index with wrap-around,
        /// for example (3 + 1) % 4 = 0. Buttons are numbered from 1.
        /// </summary>
        static string Pick(Question q, bool right) => "click SelectAnswer " + ((right ? q.correctAnswer : (q.correctAnswer + 1) % q.answers.Count) + 1);

        [Fact]
        public void LevelQuizScoresRightAnswersShowsTheRightOneOnAMissAndRecordsTheMission()
        {
            using var s = LevelQuiz(0);
            var level = HealthQuizBuilder.Levels[0];
            // The intro shows "FASE" followed by the day plus one.
            Assert.Contains("introText: FASE 1\n" + level.title, s.Show());

            s.Run("click StartQuiz", "wait 1");
            Assert.Equal("QUESTION", Shown());
            Assert.Contains("question: Q1:" + level.question[0].question, s.Show());

            s.Run(Pick(level.question[0], true), "wait 1");
            Assert.Equal("CORRECT", Shown());
            // The score counts right answers out of the level's three questions.
            Assert.Contains("currentScore: Perguntas Corretas: 1/3", s.Show());

            var second = level.question[1];
            // The second question is answered wrong, so the WRONG phase shows the right answer's
            // text.
            s.Run("click NextQuestion", "wait 1", Pick(second, false), "wait 1");
            Assert.Equal("WRONG", Shown());
            Assert.Contains("wrongScreenText: A resposta certa era " + second.answers[second.correctAnswer] + ".", s.Show());

            // After a miss the test clicks the second NextQuestion button, and after a right
            // answer the first.
            s.Run("click NextQuestion 2", "wait 1", Pick(level.question[2], true), "wait 1", "click NextQuestion", "wait 1");
            Assert.Equal("END", Shown());
            // Two right answers at 25 experience each give 50.
            Assert.Contains("evaluationText: Você acertou 2 perguntas e ganhou 50 pontos de Experiência!", s.Show());
            Assert.Equal(50, PlayerPrefs.GetInt("exp"));
            // Two right answers reach day 0's quiz target, so the mission is recorded once and
            // "completedMission" is set.
            Assert.Equal(1, PlayerPrefs.GetInt("completedMission"));
            Assert.Equal(new MissionHistory(0, (int)GameType.HEALTH_QUIZ, 0), SystemState.LoadState().missions.Single());
            // Every question is written to questions.txt under persistentDataPath.
            string printed = File.ReadAllText(Path.Combine(Application.persistentDataPath, "questions.txt"));
            Assert.All(HealthQuizBuilder.Questions, q => Assert.Contains(q.question, printed));

            s.Run("click EndGame");
            // EndGame selects section 1, the map.
            Assert.Equal(1, PlayerPrefs.GetInt("selected-section"));
        }

        [Fact]
        public void LevelQuizTimeoutsAreMissesAndAWrappedDayBelowTheTargetRecordsNothing()
        {
            using var s = LevelQuiz(4);
            // Level indexes wrap, so day 4 uses level 4 modulo the level count.
            var level = HealthQuizBuilder.Levels[4 % HealthQuizBuilder.Levels.Count];
            Assert.Contains("introText: FASE 5\n" + level.title, s.Show());

            // Half the fill after 5 seconds means each question has 10 seconds, so the total of 11
            // seconds counts as a miss.
            s.Run("click StartQuiz", "wait 5");
            Assert.Contains("fillImage: 50% filled", s.Show());
            s.Run("wait 6");
            Assert.Equal("WRONG", Shown());
            var first = level.question[0];
            Assert.Contains("A resposta certa era " + first.answers[first.correctAnswer] + ".", s.Show());

            // The third question is left to run out with a wait of 11 seconds.
            s.Run("click NextQuestion 2", "wait 1", Pick(level.question[1], true), "wait 1", "click NextQuestion", "wait 11", "click NextQuestion 2", "wait 1");
            Assert.Equal("END", Shown());
            // One right answer gives 25 experience.
            Assert.Contains("evaluationText: Você acertou 1 pergunta e ganhou 25 pontos de Experiência!", s.Show());
            Assert.Equal(25, PlayerPrefs.GetInt("exp"));
            // One right answer is below the target, so "completedMission" stays unset and no
            // history is saved.
            Assert.Equal(-1, PlayerPrefs.GetInt("completedMission", -1));
            Assert.Empty(SystemState.LoadState().missions);
        }

        static string QuestionText() => Object.FindObjectsOfType<TMP_Text>().Single(t => t.name == "questionText").text;

        [Fact]
        public void QuickQuizOpenedFromTheMapScoresFiveDistinctQuestionsAndEndSendsTheExperience()
        {
            // healthQuiz selects NewHealthQuiz as the scene the map's quiz mission opens.
            using var s = new Session(healthQuiz: "NewHealthQuiz");
            s.EnterHub();
            s.Run("click ChangeSection1", "wait 1", "click Action", "click Play 1", "wait 8");
            Assert.Equal("NewHealthQuiz", Engine.sceneName);
            s.Run("click StartQuiz", "wait 1");

            var asked = new System.Collections.Generic.List<string>();
            for (int i = 0; i < 5; i++)
            {
                Assert.Contains("questionNumber: " + (i + 1) + "/5", s.Show());
                var q = HealthQuizBuilder.Questions.Single(x => x.question == QuestionText());
                asked.Add(q.question);
                // The first three answers are right and the last two wrong, for 3 of 5.
                int pick = i < 3 ? q.correctAnswer : (q.correctAnswer + 1) % q.answers.Count;
                s.Run("click Answer " + (pick + 1), "wait 2");
            }
            // The five questions asked are all different.
            Assert.Equal(5, asked.Distinct().Count());

            string shown = s.Show();
            Assert.Contains("result: Você conseguiu acertar 3 perguntas de 5.", shown);
            Assert.Contains("comment: Não fique triste.", shown);
            s.Run("click End", "wait 3");
            Assert.Equal("ExpScene", Engine.sceneName);
            // End sends the experience to the server, which then holds 180.
            Assert.Equal("180", (string)s.Stats("ana@exemplo.com")["xp"]);
            s.Run("click OpenMainHub", "wait 1");
            Assert.Equal("MainHub", Engine.sceneName);
        }

        [Fact]
        public void QuickQuizHasOneClockForAllQuestionsAndRestartsWhenItRunsOut()
        {
            using var s = new Session();
            s.Open("NewHealthQuiz");
            // One clock covers the whole quiz: 30 seconds in, it is half filled.
            s.Run("click StartQuiz", "wait 30");
            Assert.Contains("fill: 50% filled", s.Show());

            var q = HealthQuizBuilder.Questions.Single(x => x.question == QuestionText());
            // 30 + 33 = 63 seconds passes the clock's end in the middle of the quiz.
            s.Run("click Answer " + (q.correctAnswer + 1), "wait 33");
            string shown = s.Show();
            Assert.Contains("result: O tempo acabou...", shown);
            // When time runs out, no End button is offered.
            Assert.DoesNotContain("(End)", shown);

            s.Run("wait 4");
            Assert.Equal("NewHealthQuiz", Engine.sceneName);
            // Four seconds later the quiz is back at its start menu, with only StartQuiz and
            // BackToMenu after the first line.
            Assert.Equal("(StartQuiz)\n(BackToMenu)\n", s.Show().Split('\n', 2)[1]);
            s.Run("click StartQuiz", "wait 1");
            // The restarted quiz scores from zero, and no experience was saved.
            Assert.Contains("scoreText: 0 de 5", s.Show());
            Assert.Equal(0, PlayerPrefs.GetInt("exp"));
        }
    }
}
