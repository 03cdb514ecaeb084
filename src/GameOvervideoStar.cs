using UnityEngine;
using DG.Tweening;

/// <summary>
/// Spins the star icon forever, one full turn per second.
/// </summary>
public class GameOvervideoStar : MonoBehaviour
{
	Tween spinTween;

	public void OnEnable()
	{
		// The spin of an earlier enable is killed, so only one tween turns the star.
		if (spinTween != null)
		{
			spinTween.Kill();
		}
		// Incremental loops with FastBeyond360 keep adding -360 instead of snapping back, so the
		// spin never stutters.
		spinTween = transform.DORotate(new Vector3(0,-360,0),1.0f,RotateMode.FastBeyond360).SetLoops(-1,LoopType.Incremental);
	}
}
