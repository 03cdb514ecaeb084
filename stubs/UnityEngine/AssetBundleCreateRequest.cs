// Stand-in for Unity's UnityEngine.AssetBundleCreateRequest: the result of AssetBundle.LoadFromFileAsync.
namespace UnityEngine
{
    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest(AssetBundle bundle)
        {
            assetBundle = bundle;
        }

        public AssetBundle assetBundle { get; }
    }
}
