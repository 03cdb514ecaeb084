// Stand-in for Unity's UnityEngine.Resources: Load(path) gives a TextAsset of the file Resources/<path>.<any extension>
// in the program's folder (path parts matched without regard to case); null when there is no such file.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = FindFile(Path.Combine(AppContext.BaseDirectory, "Resources"), path);
            return file == null ? null : new TextAsset(file);
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        // The file under folder whose path (folders, then the name without its extension) matches, ignoring case.
        internal static string FindFile(string folder, string path)
        {
            string[] parts = path.Split('/');
            string current = folder;
            for (int i = 0; i < parts.Length - 1 && current != null; i++)
            {
                current = Directory.GetDirectories(current)
                    .FirstOrDefault(d => SameName(Path.GetFileName(d), parts[i]));
            }
            return current == null
                ? null
                : Directory.GetFiles(current)
                    .FirstOrDefault(f => SameName(Path.GetFileNameWithoutExtension(f), parts[parts.Length - 1]));
        }

        private static bool SameName(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }
    }
}
