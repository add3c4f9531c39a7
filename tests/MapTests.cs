/*
 * Exercises the hub's challenge map, mission and level buttons, the Loading scene, the message
 * list with its rewards and the fireworks at the end of the challenge. Each test seeds SystemState
 * and PlayerPrefs, enters the hub through Session and inspects the components found in the scene.
 * Game scenes are registered empty, so only the scene switch and the "loadedGame" JSON written
 * before it are checked. Email comes in through the static import of HubTests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using static Tests.HubTests;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>
    /// The challenge map, missions, Loading, messages, level buttons and the end of the challenge.
    /// The games' scenes are stood in for by empty ones, so only the hub's and Loading's part counts.
    /// </summary>
    public class MapTests
    {
        /// <summary>
        /// Reads back the JSON the hub stores under "loadedGame" before it switches scenes.
        /// </summary>
        static LoadedGame Loaded() => JsonUtility.FromJson<LoadedGame>(PlayerPrefs.GetString("loadedGame"));

        /// <summary>
        /// Finds a direct child by name. First throws when no child matches, which fails the test.
        /// </summary>
        static GameObject Child(Component c, string name) =>
            Enumerable.Range(0, c.transform.childCount).Select(c.transform.GetChild).First(t => t.name == name).gameObject;

        static void EmptyScenes(params string[] names)
        {
            // An empty builder lets the switch to the scene succeed, so the test can check only
            // its name.
            foreach (var name in names) Engine.RegisterScene(name, () => { });
        }

        [Fact]
        public void TheMapMarksTheDaysAndAMissionOpensItsGameThroughLoadingOrTheTutorial()
        {
            using var s = new Session();
            EmptyScenes("foodCrushTutorial");
            PlayerPrefs.SetString("current-account", Email);
            var state = SystemState.LoadState();
            // The challenge started three days ago. The checks below expect index 3 to show its
            // background with a green circle and index 4 to be locked.
            state.challengeBeggining = new Date(DateTime.Today.AddDays(-3));
            state.SaveState();
            // Completes day 0's HEALTH_QUIZ mission, which the first mission button then shows as
            // done.
            SystemState.CompleteMission((int)GameType.HEALTH_QUIZ, 0);
            s.EnterHub();
            s.Run("click ChangeSection1", "wait 1");

            var days = Object.FindObjectsOfType<TaskPosition>();
            // There is one TaskPosition per day of the 21-day challenge, and the indexing assumes
            // they come back in day order.
            Assert.Equal(21, days.Length);
            Assert.False(Child(days[0], "background").activeSelf);
            Assert.True(days[0].GetComponent<CanvasGroup>().interactable);
            Assert.True(Child(days[3], "background").activeSelf);
            Assert.Equal(Color.green, Child(days[3], "innerCircle").GetComponent<UnityEngine.UI.Image>().color);
            Assert.False(days[4].GetComponent<CanvasGroup>().interactable);
            // Clicking a locked day is refused by the command runner with a message, not an
            // exception.
            Assert.Contains("Action is under Action, which is not interactable", s.Run("click Action 5"));

            // With no index, "click Action" opens the first day, shown as "Dia 1".
            var show = s.Run("click Action", "wait 1", "show");
            Assert.Contains("dayHeader: Dia 1\nchallenge: Beba 2 litros de água.\n(Play)\nheader: Quiz da Saúde: faça 2 pontos", show);
            var missions = Object.FindObjectsOfType<MissionButton>();
            // Only the first of the day's three missions shows its completed icon.
            Assert.Equal(new[] { true, false, false }, missions.Select(m => m.completedIcon.gameObject.activeSelf));

            // Play 1 is the quiz already completed, so it opens through Loading with repeteco
            // true.
            s.Run("click Play 1", "wait 1");
            Assert.Equal("Loading", Engine.sceneName);
            Assert.Equal((0, 0, true), (Loaded().game, Loaded().level, Loaded().repeteco));

            s.Open("MainHub");
            // On a freshly opened hub, Play 2 opens game 1 at level 0 through its tutorial scene,
            // not Loading, with repeteco false.
            s.Run("wait 2", "click Action", "click Play 2", "wait 1");
            Assert.Equal("foodCrushTutorial", Engine.sceneName);
            Assert.Equal((1, 0, false), (Loaded().game, Loaded().level, Loaded().repeteco));
        }

        [Fact]
        public void LoadingShowsTheGamesTitleAndAHintThenOpensItsScene()
        {
            using var s = new Session();
            EmptyScenes("Exercise");
            // Presets EXERCISE at level 2, as a mission would before switching to Loading.
            PlayerPrefs.SetString("loadedGame", JsonUtility.ToJson(new LoadedGame((int)GameType.EXERCISE, 2)));
            s.Open("Loading");

            var show = s.Run("wait 1", "show");
            Assert.Contains("gameName: Exercício\n", show);
            // The hint is picked from Assets.Hints.hints, so the check accepts any of them.
            Assert.Contains(Assets.Hints.hints, hint => show.Contains("eveHint: " + hint + "\n"));
            // Loading is still open after 4.5 seconds and has switched by 5.5 seconds.
            s.Run("wait 3.5");
            Assert.Equal("Loading", Engine.sceneName);
            s.Run("wait 1");
            Assert.Equal("Exercise", Engine.sceneName);
        }

        [Fact]
        public void CompletingTodaysMissionsSendsOneMessageAndEachRewardReachesItsPlace()
        {
            using var s = new Session();
            PlayerPrefs.SetString("current-account", Email);
            // Completes every mission of day 0 and sets "completedMission" as a game's end would,
            // so entering the hub should send a message.
            foreach (var mission in Assets.Challenges.tasks[0].missions) SystemState.CompleteMission((int)mission.game.type, 0);
            PlayerPrefs.SetInt("completedMission", 1);
            s.EnterHub();
            var show = s.Run("click ChangeSection1", "wait 1", "show");
            Assert.Contains("unreadIcon: Nova mensagem!", show);
            s.Open("MainHub");
            s.Run("wait 2");
            // Reopening the hub must not send a second message.
            Assert.Single(SystemState.LoadState().messages);

            var state = SystemState.LoadState();
            var mailer = new Character("Carlos");
            // Replaces the messages with three whose rewards are known: 800 experience, 70 coins,
            // and one with neither.
            state.messages = new List<Message>
            {
                new Message(mailer, "Ganhou experiência hoje!") { reward = new Reward(800, 0) },
                new Message(mailer, "Ganhou moedas hoje, parabéns!") { reward = new Reward(0, 70) },
                new Message(mailer, "Uma roupa!") { reward = new Reward(0, 0) }
            };
            state.SaveState();
            // The list shows the newest first.
            s.Run("click OpenMessageList", "click Effect 3", "click GetReward", "wait 2", "click Effect 2", "click GetReward", "wait 2",
                "click Effect 1", "click GetReward", "wait 2");

            var stats = s.Stats(Email);
            // 800 experience against the 750 needed from level 0 leaves 50 at level 1, and the
            // coins arrive as 70.
            Assert.Equal(("50", "1", "70"), ((string)stats["xp"], (string)stats["nivel"], (string)stats["moeda"]));
            // The message with no experience or coins is expected to bring the clothes count to 4.
            Assert.Equal(4, UserState.LoadState().clothes.Count);
            Assert.DoesNotContain(SystemState.LoadState().messages, m => !m.received);
            show = s.Show();
            // levelText shows the level plus one.
            Assert.Contains("levelText: Nível 2", show);
            Assert.DoesNotContain("unreadIcon", show);
        }

        [Fact]
        public void ALevelButtonOpensSmartCrushAtItsLevelThroughLoadingOrTheTutorialForTheFirst()
        {
            using var s = new Session();
            EmptyScenes("foodCrushTutorial");
            s.EnterHub();
            s.Run("click ChangeSection1", "wait 1");
            // OpenGame 2 opens level index 1 through Loading, while OpenGame 1 below goes to the
            // tutorial scene.
            s.Run("click OpenGame 2", "wait 1");
            Assert.Equal("Loading", Engine.sceneName);
            Assert.Equal((1, 1, false), (Loaded().game, Loaded().level, Loaded().repeteco));

            s.Open("MainHub");
            s.Run("wait 2", "click OpenGame 1", "wait 1");
            Assert.Equal("foodCrushTutorial", Engine.sceneName);
        }

        [Fact]
        public void TheFinishWindowPlaysOnTheFirstVisitAfterAllDaysAndNotAgain()
        {
            using var s = new Session();
            PlayerPrefs.SetString("current-account", Email);
            var state = SystemState.LoadState();
            for (int day = 0; day < 21; day++)
            {
                // Records every mission of all 21 days as completed.
                foreach (var mission in Assets.Challenges.tasks[day].missions) state.missions.Add(new MissionHistory(day, (int)mission.game.type, 0));
            }
            state.SaveState();
            s.EnterHub();
            s.Run("click ChangeSection1", "wait 1");
            // The first visit after the challenge shows three firework particle animators.
            Assert.Equal(3, Object.FindObjectsOfType<Animator>().Count(a => a.name == "particles" && a.state == "firework"));

            s.Open("MainHub");
            s.Run("wait 3");
            // Reopening the hub shows no particles, so the finish plays only once.
            Assert.DoesNotContain(Object.FindObjectsOfType<Animator>(), a => a.name == "particles");
        }
    }
}
