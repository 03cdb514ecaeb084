/*
 * Bottom popup: on enable, the backdrop fades to 0.8 alpha over 0.3 s and then the panel slides up
 * from below the screen. The acknowledge button reverses this order and deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StoreRestorePopController : MonoBehaviour
{
	[SerializeField] private bool istrue = false;
	[SerializeField]
	private Image imgPanel;
	[SerializeField]
	private GameObject bg;
	private UIScreenPos bgPos;
	public void OnEnable()
	{
		// The screen positions are computed on the first enable only. Later enables just reset the
		// panel to the stored off-screen position before it slides in.
		if (null == bgPos)
			bgPos = GameUtils.SetUIToButtomScreen(bg);
		else bg.transform.localPosition = bgPos.endPos;
		ItemMoveIn();
		imgPanel.color = new Color(0f, 0f, 0f, 0f);
	}

	public void ItemMoveIn()
	{
		imgPanel.DOFade(0.8f, 0.3f).OnComplete(() =>
		{
			GameUtils.UIBottomToTargetTween(bg, bgPos.oriPos);
		});

	}

	public void ItemMoveOut()
	{
		GameUtils.UITargetToButtomTween(bg, bgPos.endPos).OnComplete(() =>
		{
			imgPanel.DOFade(0, 0.3f).OnComplete(() => { this.gameObject.SetActive(false); });
		});
	}

	public void OnKnowBtnClick()
	{
		MusicController.PlaySoundByName("button");
		ItemMoveOut();
	}
}
