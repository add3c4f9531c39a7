/*
 * Configures the run from environment variables and registers every scene builder. Configure sets
 * the server address, creates the data folder and uses it as the persistent data path, picks the
 * platform, and names the health quiz scene. It then scans this assembly for static methods marked
 * with SceneAttribute and registers each one under its scene name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Marks a method that builds the scene of that name, as a scene file does in Unity.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SceneAttribute : Attribute
    {
        public string Name { get; }

        public SceneAttribute(string name) { Name = name; }
    }

    public static class Setup
    {
        /// <summary>
        /// Reads the settings from the environment (GAME_SERVER, GAME_DATA, GAME_PLATFORM,
        /// GAME_HEALTH_QUIZ) and registers every scene.
        /// </summary>
        public static void Configure()
        {
            API.server_address = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:5080/api/";
            // Without GAME_DATA, the folder is data under the current directory. CreateDirectory
            // does nothing if the folder already exists.
            string data = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "data");
            Directory.CreateDirectory(data);
            Application.persistentDataPath = data;
            // Any value other than Android or IPhonePlayer, including an unset variable, falls
            // back to LinuxPlayer.
            Application.platform = Environment.GetEnvironmentVariable("GAME_PLATFORM") switch
            {
                "Android" => RuntimePlatform.Android,
                "IPhonePlayer" => RuntimePlatform.IPhonePlayer,
                _ => RuntimePlatform.LinuxPlayer
            };
            // gameOrder is indexed by the GameType value, so its HEALTH_QUIZ entry must sit at
            // that position.
            Assets.App.gameOrder[(int)GameType.HEALTH_QUIZ].sceneName = Environment.GetEnvironmentVariable("GAME_HEALTH_QUIZ") ?? "HealthQuiz";

            var builders = typeof(Setup).Assembly.GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(m => m.IsDefined(typeof(SceneAttribute)));
            foreach (var method in builders)
            {
                // CreateDelegate throws unless the marked method is static, takes no parameters
                // and returns void, as every builder here does.
                var build = (Action)Delegate.CreateDelegate(typeof(Action), method);
                Engine.RegisterScene(method.GetCustomAttribute<SceneAttribute>().Name, build);
            }
        }
    }
}
