// Stand-in for the closed ad SDK's native ad view (Ad.FBNativeAd), a component of the game's native
// template: Show keeps the native ad it draws until the next one.
using UnityEngine;

namespace Ad
{
    public class FBNativeAd : MonoBehaviour
    {
        INativeWrapper shown;

        public void Show(INativeWrapper wrapper)
        {
            shown = wrapper;
        }
    }
}
