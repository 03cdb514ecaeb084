// Stand-in for the closed ad SDK's native ad view (Ad.FBNativeAd), a component of the game's native
// template: no ad content is fetched, so Show draws nothing.
using UnityEngine;

namespace Ad
{
    public class FBNativeAd : MonoBehaviour
    {
        public void Show(INativeWrapper wrapper)
        {
        }
    }
}
