using System;
using System.IO;
using System.Net.Http;
using System.Text;
using DeadMosquito.AndroidGoodies;
using Example;
using GameServerStub;
using Newtonsoft.Json.Linq;
using SA.iOS.UserNotifications;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// One test's world: the server stand-in on a free loopback port with its own file, its own data
    /// folder, and the example's engine started clean.
    /// </summary>
    public sealed class Session : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        public readonly GameServer Server;

        public Session(string platform = null, string healthQuiz = null)
        {
            Directory.CreateDirectory(folder);
            Server = new GameServer(GameServer.FreePort(), ServerFile);
            Server.Start();
            Environment.SetEnvironmentVariable("GAME_SERVER", Server.Address);
            Environment.SetEnvironmentVariable("GAME_DATA", Path.Combine(folder, "data"));
            Environment.SetEnvironmentVariable("GAME_PLATFORM", platform);
            Environment.SetEnvironmentVariable("GAME_HEALTH_QUIZ", healthQuiz);
            Engine.Reset();
            Setup.Configure();
            SectionManager.canChangeSection = true;
            AGNotificationManager.Reset();
            AGFileUtils.Reset();
            AGShare.Reset();
            ISN_UNUserNotificationCenter.Reset();
            Application.openedURLs.Clear();
        }

        public string ServerFile => Path.Combine(folder, "server.json");

        public void Open(string scene)
        {
            Engine.LoadScene(scene);
            Engine.Frame();
        }

        /// <summary>
        /// Runs the example's commands in order and returns what they printed.
        /// </summary>
        public string Run(params string[] commands)
        {
            var output = new StringBuilder();
            foreach (var command in commands) output.Append(Commands.Run(command));
            return output.ToString();
        }

        public string Show() => Run("show");

        /// <summary>
        /// Calls the server stand-in directly, as the company's side or a check would.
        /// </summary>
        public string Call(string method, string path, string body = null)
        {
            var request = new HttpRequestMessage(new HttpMethod(method), Server.Address + path);
            if (body != null) request.Content = new StringContent(body, Encoding.UTF8, "application/json");
            return http.Send(request).Content.ReadAsStringAsync().Result;
        }

        public void Register(string email, string password = "segredo", string name = "Ana Souza", int height = 165, int weight = 60)
        {
            Call("POST", "registrar-jogador", "{\"name\":\"" + name + "\",\"email\":\"" + email + "\",\"password\":\"" + password +
                "\",\"cpf\":\"12345678900\",\"altura\":" + height + ",\"peso\":" + weight + ",\"data_nascimento\":\"1990-5-3\"}");
        }

        /// <summary>
        /// A fresh token for the account, as the company's side or a check would get it.
        /// </summary>
        public string Token(string email = "ana@exemplo.com", string password = "segredo")
        {
            return (string)JObject.Parse(Call("POST", "login", "{\"email\":\"" + email + "\",\"password\":\"" + password + "\"}"))["token"];
        }

        /// <summary>
        /// The account's stats as the server holds them, read with a fresh token.
        /// </summary>
        public JObject Stats(string email, string password = "segredo")
        {
            return JObject.Parse(Call("GET", "jogador?token=" + Token(email, password)));
        }

        /// <summary>
        /// Registers an account, logs in through the Login scene and waits in the hub.
        /// </summary>
        public void EnterHub(string email = "ana@exemplo.com")
        {
            Register(email);
            Open("Login");
            Run("type email " + email, "type password segredo", "click Login", "wait 3");
            Assert.Equal("MainHub", Engine.sceneName);
        }

        public void Dispose()
        {
            Engine.Reset();
            Server.Dispose();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }
    }
}
