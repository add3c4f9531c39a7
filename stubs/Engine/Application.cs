// Stand-in for UnityEngine.Application and UnityEngine.RuntimePlatform: the data folder and the
// platform are set by the program that plays the engine's part; opened URLs are recorded.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "data");

        /// <summary>
        /// The folder exists whenever it is read, as on a device.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set => dataPath = value;
        }

        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static int targetFrameRate = -1;

        /// <summary>
        /// Every URL passed to OpenURL, in order.
        /// </summary>
        public static readonly List<string> openedURLs = new List<string>();

        public static void OpenURL(string url) => openedURLs.Add(url);
    }
}
