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
            var request = new AssetBundleRequest(file == null ? null : new TextAsset(file) as T);
            request.Complete();
            return request;
        }

        // Nothing is held open here, so there is nothing to free.
        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }
}
