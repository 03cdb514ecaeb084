using UnityEngine;
using DG.Tweening;

/// <summary>
/// Spins the star icon forever, one full turn per second.
/// </summary>
public class GameOvervideoStar : MonoBehaviour
{
	
	public void OnEnable()
	{
		// Incremental loops with FastBeyond360 keep adding -360 instead of snapping back, so the
		// spin never stutters.
		transform.DORotate(new Vector3(0,-360,0),1.0f,RotateMode.FastBeyond360).SetLoops(-1,LoopType.Incremental);
	}
}
