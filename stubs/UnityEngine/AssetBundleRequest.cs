// Stand-in for Unity's UnityEngine.AssetBundleRequest: the result of AssetBundle.LoadAssetAsync.
namespace UnityEngine
{
    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest(Object asset)
        {
            this.asset = asset;
        }

        public Object asset { get; }
    }
}
