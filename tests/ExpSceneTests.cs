using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ExpSceneTests
    {
        /// <summary>
        /// Logs ana in to the hub, leaves the game and the pending exp as a game's end
        /// does, and opens the scene; seed ("xp {json}") first puts a stat on the server.
        /// </summary>
        internal static Session Start(string scene, LoadedGame game, int exp = 0, string seed = null)
        {
            var s = new Session();
            s.EnterHub();
            var put = seed?.Split(' ', 2);
            if (put != null) s.Call("PUT", put[0] + "?token=" + PlayerPrefs.GetString("lastToken"), put[1]);
            PlayerPrefs.SetString("loadedGame", JsonUtility.ToJson(game));
            PlayerPrefs.SetInt("exp", exp);
            s.Open(scene);
            return s;
        }

        [Fact]
        public void PendingExperienceGoesToTheServerThenTheHubOpens()
        {
            using var s = Start("ExpScene", new LoadedGame(0, 0), 120);
            var screen = s.Run("wait 4", "show");
            Assert.Contains("expReceivedText: 120", screen);
            Assert.Contains("levelText: Nível 1", screen);
            var stats = s.Stats("ana@exemplo.com");
            Assert.Equal(("120", "0"), ((string)stats["xp"], (string)stats["nivel"]));
            Assert.Equal(0, PlayerPrefs.GetInt("exp"));

            s.Run("click OpenMainHub", "wait 1");
            Assert.Equal(1, PlayerPrefs.GetInt("selected-section"));
            Assert.Equal("MainHub", Engine.sceneName);
        }

        [Theory]
        [InlineData(600, 200, false, 50, 1)]   // added to the server's xp, then over 750: a level up
        [InlineData(0, 750, false, 750, 0)]    // exactly the requirement stays on the level
        [InlineData(0, 2500, false, 250, 2)]   // each level costs its own: 750, then 1500
        [InlineData(0, 120, true, 50, 0)]      // a replay gives only expOnReplay
        public void ExperienceLevelsUpByTheCurveAndAReplayIsCapped(int serverXp, int exp, bool replay, int xp, int nivel)
        {
            using var s = Start("ExpScene", new LoadedGame(0, 0, replay), exp, "xp {\"xp\":" + serverXp + "}");
            var screen = s.Run("wait 5", "show");
            Assert.Contains("levelText: Nível " + (nivel + 1), screen);
            Assert.Equal(replay, screen.Contains("replayText: 50"));
            var stats = s.Stats("ana@exemplo.com");
            Assert.Equal((xp.ToString(), nivel.ToString()), ((string)stats["xp"], (string)stats["nivel"]));
            Assert.Equal(0, PlayerPrefs.GetInt("exp"));
        }
    }
}
