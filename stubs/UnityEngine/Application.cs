// Stand-in for Unity's UnityEngine.Application: persistentDataPath is the folder named by the environment variable
// GAME_DATA, else ./PlayerData (created on demand); dataPath the program's folder; the network reachability is what
// Engine.Reachability says; the device language is English.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA");
                path = Path.GetFullPath(string.IsNullOrEmpty(path) ? "PlayerData" : path);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory; }
        }

        public static NetworkReachability internetReachability
        {
            get { return Engine.Reachability; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }
    }
}
