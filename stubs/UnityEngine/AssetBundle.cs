// Stand-in for Unity's UnityEngine.AssetBundle: a bundle is a folder at the given path whose files are its assets
// (TextAssets). LoadFromFileAsync's request has a null assetBundle when there is no such folder; LoadAssetAsync's
// request has the file named so (any extension), or null. Both are done at once and can be yielded.
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private readonly string folder;

        private AssetBundle(string folder)
        {
            this.folder = folder;
            name = Path.GetFileName(folder);
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var request = new AssetBundleCreateRequest(Directory.Exists(path) ? new AssetBundle(path) : null);
            request.Complete();
            return request;
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            string file = Resources.FindFile(folder, name);
            Object asset = file == null
                ? null
                : new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file)) as T;
            var request = new AssetBundleRequest(asset);
            request.Complete();
            return request;
        }
    }
}
