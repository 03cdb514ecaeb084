// Stand-in for DOTween's runner component: lives on the "[DOTween]" GameObject and advances the tweens each frame.
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update();
        }

        void OnDestroy()
        {
            DOTween.Drop();
        }
    }
}
