/*
 * Calls LevelUpManager, SystemState and Assets.Challenges directly. A Session is used only where
 * saved state needs the data folder and a current account.
 */
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules the game rests on, checked without a scene.
    /// </summary>
    public class RulesTests
    {
        [Theory]
        [InlineData(0, 750)]
        [InlineData(1, 750)]
        [InlineData(3, 2250)]
        [InlineData(5, 3500)]
        public void ExperienceCurveIsClampedBetween750And3500(int level, int required)
        {
            // Levels 0 and 1 both need 750, level 5 is capped at 3500, and level 3 falls in
            // between at 2250.
            Assert.Equal(required, LevelUpManager.GetExperienceRequiredTo(level));
        }

        [Fact]
        public void MissionHistoryRecordsEachDayAndGameOnce()
        {
            using var session = new Session();
            PlayerPrefs.SetString("current-account", "ana@exemplo.com");

            Assert.True(SystemState.CompleteMission(1, 0, 30));
            // A second completion of game 1 on day 0 is refused and keeps the first score, 30.
            Assert.False(SystemState.CompleteMission(1, 0, 90));
            Assert.True(SystemState.CompleteMission(0, 0));
            Assert.True(SystemState.CompleteMission(0, 2));

            // Day 0 holds games 1 and 0, so it counts 2, and day 1 has none.
            Assert.Equal(2, SystemState.CompletedMissionsCount(0));
            Assert.Equal(0, SystemState.CompletedMissionsCount(1));
            Assert.Equal(30, SystemState.LoadState().missions[0].score);
        }

        [Fact]
        public void ASentMessageIsUnreadAndFoundAgainWhateverItsMailerAndReward()
        {
            using var session = new Session();
            PlayerPrefs.SetString("current-account", "ana@exemplo.com");
            Assert.False(SystemState.HasUnreadMessage());

            var message = new Message(new Character("Carlos"), "Parabéns pelo seu dia!");
            SystemState.SendMessage(message);

            Assert.True(SystemState.HasUnreadMessage());
            var other = new Message(new Character("Outro"), "Parabéns pelo seu dia!") { reward = new Reward(0, 70) };
            // IndexOf finds the message despite a different mailer and reward, so equality here
            // rests on the text.
            Assert.Equal(0, SystemState.LoadState().messages.IndexOf(other));
        }

        [Fact]
        public void SavedVolumesComeBackAsTheyWereSaved()
        {
            using var session = new Session();
            PlayerPrefs.SetString("current-account", "ana@exemplo.com");
            var state = SystemState.LoadState();
            // With nothing saved, the volumes start at 5 and 2.
            Assert.Equal((5, 2), (state.musicVolume, state.sfxVolume));

            state.musicVolume = 0;
            state.sfxVolume = 5;
            state.SaveState();

            state = SystemState.LoadState();
            Assert.Equal((0, 5), (state.musicVolume, state.sfxVolume));
        }

        [Fact]
        public void TargetScoreIsTheMissionsOrZeroForAGameWithoutOne()
        {
            var challenges = Assets.Challenges;
            Assert.Equal(10, challenges.GetTargetScore(0, (int)GameType.SMART_CRUSH));
            Assert.Equal(25, challenges.GetTargetScore(0, (int)GameType.EXERCISE));
            // The day at Assets.ExerciseDays has no exercise mission, so its target is 0.
            Assert.Equal(0, challenges.GetTargetScore(Assets.ExerciseDays, (int)GameType.EXERCISE));
        }
    }
}
