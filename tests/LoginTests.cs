using EvvoVio.Network;
using GameServerStub;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Log in, auto-login, create an account; and the server rules they rest on.
    /// </summary>
    public class LoginTests
    {
        [Fact]
        public void AGoodPairOpensTheHubAndAWrongOneShowsTheWarning()
        {
            using var s = new Session();
            s.Register("ana@exemplo.com");
            s.Open("Login");
            // Before any attempt, the warning label is not among the shown lines.
            Assert.DoesNotContain("wrongPasswordText", s.Show());

            // "errada" differs from the password that Register sends by default ("segredo"), so
            // the server refuses the pair and the scene stays on Login.
            s.Run("type email ana@exemplo.com", "type password errada", "click Login", "wait 2");
            Assert.Contains("wrongPasswordText: Email ou senha incorretos.", s.Show());
            Assert.Equal("Login", Engine.sceneName);

            s.Run("type password segredo", "click Login", "wait 2");
            Assert.Equal("MainHub", Engine.sceneName);
            // A successful login stores the account under "current-account" and the typed pair as
            // JSON under "lastLoginInfo", with autoLogin false because the toggle was never
            // clicked.
            Assert.Equal("ana@exemplo.com", PlayerPrefs.GetString("current-account"));
            var saved = JsonUtility.FromJson<LoginInfo>(PlayerPrefs.GetString("lastLoginInfo"));
            Assert.Equal(("ana@exemplo.com", "segredo", false), (saved.email, saved.password, saved.autoLogin));
        }

        [Fact]
        public void WithAutoLoginTheNextStartLogsInByItself()
        {
            using var s = new Session();
            s.Register("ana@exemplo.com");
            s.Open("Login");
            s.Run("type email ana@exemplo.com", "type password segredo", "toggle autoLogin", "click Login", "wait 2");

            // The test relies on the saved login info outliving Engine.Reset, so reopening Login
            // finds autoLogin set and reaches the hub with no typing.
            Engine.Reset();
            s.Open("Login");
            s.Run("wait 2");
            Assert.Equal("MainHub", Engine.sceneName);
        }

        [Fact]
        public void TheFormRegistersTheAccountAndATakenEmailStays()
        {
            using var s = new Session();
            s.Open("CreateAccount");
            string[] form =
            {
                "type personName Bruno Lima", "type cpf 98765432100", "type height 180", "type weight 81",
                "type birthDay 3", "type birthMonth 5", "type birthYear 1990", "type email bruno@exemplo.com", "type password abc123"
            };
            // The same form array is typed again below, so the second attempt uses an email that
            // is already registered.
            s.Run(form);
            s.Run("click CreateAccount", "wait 3");
            Assert.Equal("Login", Engine.sceneName);
            // Stats logs in with a fresh token and reads the registered name back under "nome".
            Assert.Equal("Bruno Lima", (string)s.Stats("bruno@exemplo.com", "abc123")["nome"]);

            s.Open("CreateAccount");
            s.Run(form);
            s.Run("click CreateAccount", "wait 3");
            Assert.Equal("CreateAccount", Engine.sceneName);
            // The extra click runs inside the Run whose output is checked, and the feedback shows
            // the server's error list as raw JSON.
            Assert.Contains("feedback: [\"email ja cadastrado\"]", s.Run("click CreateAccount", "show"));
        }

        [Fact]
        public void ANonNumericHeightStopsTheFormBeforeAnyRequest()
        {
            using var s = new Session();
            s.Open("CreateAccount");
            s.Run("type personName Bruno", "type height alto", "type weight 81", "type email bruno@exemplo.com", "type password abc123");

            // Parsing "alto" as a number throws, and Commands.Run returns the exception text as
            // printed output instead of failing the test.
            Assert.Contains("FormatException", s.Run("click CreateAccount"));
            s.Run("wait 3");
            Assert.Equal("CreateAccount", Engine.sceneName);
            // Logging in directly is refused, which proves the form sent no registration.
            Assert.Contains("email ou senha incorretos", s.Call("POST", "login", "{\"email\":\"bruno@exemplo.com\",\"password\":\"abc123\"}"));
        }

        [Fact]
        public void TheServerComputesStatsKeepsAccountsAcrossARestartAndRefusesUnknownTokens()
        {
            using var s = new Session();
            // Height 175 and weight 70 give the IMC checked below.
            s.Register("ana@exemplo.com", height: 175, weight: 70);
            s.Server.Dispose();
            // Restarts the server on the same port with the same file, so the account must be read
            // back from that file.
            using var again = new GameServer(new System.Uri(s.Server.Address).Port, s.ServerFile);
            again.Start();

            var stats = s.Stats("ana@exemplo.com");
            // IMC = 70 / 1.75² = 70 / 3.0625 ≈ 22.857, compared to two decimals.
            Assert.Equal(22.86, (double)stats["IMC"], 2);
            Assert.Equal(("0", "0", "0"), ((string)stats["moeda"], (string)stats["xp"], (string)stats["nivel"]));
            // The age comes from the birth date Register sends, 1990-5-3.
            Assert.True(int.Parse((string)stats["idade"]) >= 36);
            // An unknown token gets an empty body rather than an error object.
            Assert.Equal("", s.Call("GET", "jogador?token=desconhecido"));
        }
    }
}
