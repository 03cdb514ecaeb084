// Stand-in for Unity's UnityEngine.Resources: Load(path) gives a TextAsset of the file Resources/<path>.<any extension>
// in the program's folder (path parts matched without regard to case), the same object on each load; null when there
// is no such file or T is not a TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, TextAsset> loaded = new Dictionary<string, TextAsset>();

        public static Object Load(string path)
        {
            string file = FindFile(Path.Combine(AppContext.BaseDirectory, "Resources"), path);
            if (file == null)
            {
                return null;
            }
            if (!loaded.TryGetValue(file, out TextAsset asset))
            {
                asset = new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
                loaded[file] = asset;
            }
            return asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        // The file under folder whose path (folders, then the name without its extension) matches, ignoring case.
        internal static string FindFile(string folder, string path)
        {
            string[] parts = path.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return null;
            }
            string current = folder;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (!Directory.Exists(current))
                {
                    return null;
                }
                string part = parts[i];
                current = Directory.GetDirectories(current)
                    .FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase));
                if (current == null)
                {
                    return null;
                }
            }
            if (!Directory.Exists(current))
            {
                return null;
            }
            string last = parts[parts.Length - 1];
            return Directory.GetFiles(current).OrderBy(f => f, StringComparer.Ordinal)
                .FirstOrDefault(f => !f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase) &&
                                     string.Equals(Path.GetFileNameWithoutExtension(f), last,
                                         StringComparison.OrdinalIgnoreCase));
        }
    }
}
