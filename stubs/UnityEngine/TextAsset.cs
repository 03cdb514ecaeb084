// Stand-in for Unity's UnityEngine.TextAsset: a text file's contents (from Resources.Load or an AssetBundle).
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal TextAsset(string file)
        {
            text = File.ReadAllText(file);
        }

        public string text { get; }
    }
}
