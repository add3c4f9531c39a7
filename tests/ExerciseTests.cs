/*
 * Drives the Exercise scene through a Session opened by ExpSceneTests.Start. It checks the scene's
 * text and its video button, then what completing the day's exercise does: the coins on the
 * server, the recorded mission and the return to the hub.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ExerciseTests
    {
        [Fact]
        public void TheDaysExerciseOpensItsVideoAndCompletingItPaysRecordsTheMissionAndSendsTheDaysMessage()
        {
            using var s = ExpSceneTests.Start("Exercise", new LoadedGame((int)GameType.EXERCISE, 0));
            // Two of day 0's missions are recorded before the scene runs, so the exercise becomes
            // the third: the count is 3 and the exercise sits at index 2 of missions.
            foreach (var game in new[] { GameType.HEALTH_QUIZ, GameType.SMART_CRUSH }) SystemState.CompleteMission((int)game, 0);
            var screen = s.Run("wait 1", "show");
            Assert.Contains("title: Alongamento", screen);
            Assert.Contains("description: Alongue braços, pernas e costas por 10 minutos.", screen);

            s.Run("click OpenVideo", "click CompleteExercise", "wait 4");
            Assert.Equal(new[] { "https://videos.exemplo.com/alongamento" }, Application.openedURLs);
            Assert.Equal("25", (string)s.Stats("ana@exemplo.com")["moeda"]);
            Assert.Equal(3, SystemState.CompletedMissionsCount(0));
            Assert.Equal((int)GameType.EXERCISE, SystemState.LoadState().missions[2].missionIndex);
            Assert.Equal(1, PlayerPrefs.GetInt("selected-section"));
            Assert.Equal("MainHub", Engine.sceneName);
            // The exercise done last completes the day, so the map sends the day's message.
            Assert.Contains("unreadIcon: Nova mensagem!", s.Run("wait 1", "show"));
        }

        [Fact]
        public void WithoutAUrlTheVideoButtonIsHiddenAndTheAwardAddsToTheBalance()
        {
            // The seed first puts a balance of 140 on the server, so an award of 25, as in the
            // test above, leaves 140 + 25 = 165.
            using var s = ExpSceneTests.Start("Exercise", new LoadedGame((int)GameType.EXERCISE, 1), 0, "moeda {\"moeda\":140}");
            var screen = s.Run("wait 1", "show");
            Assert.Contains("title: Caminhada", screen);
            Assert.DoesNotContain("OpenVideo", screen);

            s.Run("click CompleteExercise", "wait 4");
            Assert.Equal("165", (string)s.Stats("ana@exemplo.com")["moeda"]);
            Assert.Equal(1, SystemState.CompletedMissionsCount(1));
        }
    }
}
