/*
 * Checks the MainHub scene through a Session: the stats it reads from the server, section buttons
 * held back during an upload, a company's access request, the options, the you section's
 * measurements and the saved wardrobe. Most tests register an account, put values on the server
 * with raw calls and keep local progress through SystemState or UserState before entering the hub,
 * so the hub reads that prepared state as it loads.
 */
using System;
using System.Linq;
using Example;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>
    /// The hub (MainHub): stats, sections, access requests, options, the you section, the wardrobe.
    /// </summary>
    public class HubTests
    {
        public const string Email = "ana@exemplo.com";

        /// <summary>
        /// Returns the first scene component of type T with that name; First throws when none
        /// matches.
        /// </summary>
        public static T Named<T>(string name) where T : Component => Object.FindObjectsOfType<T>().First(c => c.name == name);

        [Fact]
        public void TheHubShowsTheStatsAndIgnoresSectionButtonsWhileAnUploadRuns()
        {
            using var s = new Session();
            s.Register(Email);
            // The xp goes up as a string, and the hub is expected to show it as level 1 with both
            // rings half filled.
            s.Call("PUT", "xp?token=" + s.Token(), "{\"xp\":\"375\"}");
            s.EnterHub();

            var show = s.Show();
            foreach (var line in new[] { "userName: Ana\n", "userHealths: $ 0", "userLevelNumber: Nível 1", "imcText: 22.0", "experienceCircle: 50% filled", "expFill: 50% filled" })
            {
                Assert.Contains(line, show);
            }

            // A running upload holds back the section buttons: the first click is ignored, and the
            // second, after a wait of 1, opens section 2 with its LogOff button.
            Object.FindObjectOfType<MainHub>().SendChangesToServer();
            s.Run("click ChangeSection2", "wait 1");
            Assert.DoesNotContain("(LogOff)", s.Show());
            s.Run("click ChangeSection2", "wait 1");
            Assert.Contains("(LogOff)", s.Show());
            Assert.Equal(2, PlayerPrefs.GetInt("selected-section"));

            // CoroutineWithData runs API.GetName on the hub and keeps its result, here a JSON
            // string with a nome field.
            var name = new CoroutineWithData(Object.FindObjectOfType<MainHub>(), API.GetName());
            s.Run("wait 0.1");
            Assert.Equal("Ana Souza", (string)JObject.Parse((string)name.result)["nome"]);
        }

        [Theory]
        [InlineData("Agree", 0)]
        [InlineData("Disagree", 1)]
        public void ACompanysRequestShowsOnReachingTheHubAndOnlyAgreeingResetsTheProgress(string answer, int missionsLeft)
        {
            using var s = new Session();
            s.Register(Email);
            // The request is posted as a company would post it. CompleteMission then gives local
            // progress that only Agree is expected to clear.
            s.Call("POST", "solicitacao", "{\"email\":\"" + Email + "\",\"nome_empresa\":\"Empresa X\"}");
            PlayerPrefs.SetString("current-account", Email);
            SystemState.CompleteMission(0, 0);
            s.EnterHub();

            Assert.Contains("description: A empresa Empresa X gostaria de acompanhar seu desempenho.", s.Show());
            Assert.False(SectionManager.canChangeSection);

            s.Run("click " + answer, "wait 2");
            Assert.DoesNotContain("description:", s.Show());
            // Either answer clears the server's notification list, which reads back as an empty
            // JSON array.
            Assert.Equal("[]", s.Call("GET", "notificacao?token=" + s.Token()));
            Assert.Equal(missionsLeft, SystemState.LoadState().missions.Count);
        }

        [Fact]
        public void OptionsSaveTheSoundToggleAndResetTheProgressBehindTheConfirmation()
        {
            using var s = new Session();
            s.Register(Email);
            string token = s.Token();
            s.Call("PUT", "moeda?token=" + token, "{\"moeda\":40}");
            s.Call("PUT", "xp?token=" + token, "{\"xp\":\"300\"}");
            s.Call("PUT", "nivel?token=" + token, "{\"nivel\":\"2\"}");
            PlayerPrefs.SetString("current-account", Email);
            SystemState.CompleteMission(1, 0);
            s.EnterHub();
            Assert.Contains("userHealths: $ 40", s.Show());

            // Section 2 holds the options. Toggling sound sets both the saved sfxVolume and the
            // sound source to 0, and GenerateMessage adds exactly one message.
            s.Run("click ChangeSection2", "wait 1", "click ToggleSfxVolume", "click GenerateMessage");
            Assert.Equal(0, SystemState.LoadState().sfxVolume);
            Assert.Equal(0, Named<AudioSource>("sound").volume);
            Assert.Single(SystemState.LoadState().messages);

            // The reset asks first. Confirming sets coins, xp and level to 0 on the server and
            // clears the local missions.
            s.Run("click OpenResetConfirmation", "wait 1", "click Confirm", "wait 2");
            var stats = s.Stats(Email);
            Assert.Equal(("0", "0", "0"), ((string)stats["moeda"], (string)stats["xp"], (string)stats["nivel"]));
            Assert.Empty(SystemState.LoadState().missions);
            Assert.Contains("userHealths: $ 0", s.Show());

            // A token the server no longer knows: its calls fail, and the window says so.
            PlayerPrefs.SetString("lastToken", "expirado");
            s.Run("click OpenResetConfirmation", "wait 1", "click Confirm", "wait 0.3");
            Assert.Contains("result: Erro...", s.Show());
        }

        [Fact]
        public void TheYouSectionShowsTheServersMeasurementsAndRecordsTodaysOnceForTheGraphs()
        {
            using var s = new Session();
            s.Register(Email);
            s.Call("POST", "atualiza?token=" + s.Token(), "{\"glicemia\":95.5}");
            PlayerPrefs.SetString("current-account", Email);
            var state = UserState.LoadState();
            // Two local weights are saved, one a week old and one for today, before the hub loads.
            state.weight.Add(new MeasureData { value = 62, date = new Date(DateTime.Today.AddDays(-7)) });
            state.weight.Add(new MeasureData { value = 61, date = new Date(DateTime.Today) });
            state.SaveState();
            s.EnterHub();

            var show = s.Show();
            Assert.Contains("glicemiaText: 95.5", show);
            Assert.Contains("weightText: 60", show);
            state = UserState.LoadState();
            Assert.Equal(95.5f, state.glicemia.Single().value);
            // Today's entry becomes 60 in place of the local 61 rather than a third entry, and the
            // server's glicemia becomes the only glicemia entry.
            Assert.Equal(new[] { 62f, 60f }, state.weight.Select(m => m.value));
            // Each Graph draws one point per entry under its first child, so the two graphs hold 2
            // and 1 points.
            Assert.Equal(new[] { 2, 1 }, Object.FindObjectsOfType<Graph>().Select(g => g.transform.GetChild(0).childCount));
        }

        [Fact]
        public void AnEquippedItemIsSavedAndWornOnTheNextVisit()
        {
            using var s = new Session();
            s.EnterHub();
            // The button numbered 2 saves body index 1, so the button's number is one more than
            // the index.
            s.Run("click EquipBodyItem 2");
            Assert.Equal(1, UserState.LoadState().body.index);

            s.Open("MainHub");
            s.Run("wait 2");
            // Reopening MainHub must load that index and put the first sprite of allBodyClothes[1]
            // on the torso image.
            Assert.Equal(Assets.Customization.allBodyClothes[1].clothe[0], Named<Image>("torsoClothe").sprite);
        }
    }
}
