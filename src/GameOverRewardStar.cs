/*
 * Offers the player extra end-of-game stars for watching a reward video, with a countdown bar as
 * the time limit. When it is enabled, the panel drops in from the top, the bar refills and the
 * text shows how many stars a video would add. There are three ways out: decline, finish or skip
 * the video, or let the bar run empty. Each of them ends in GameOverFun, which slides the panel
 * off to the right, hides this object and shows GameOver. A completed video multiplies
 * ApplicationModel.addStar and sets the doubled flag.
 */
using UnityEngine;
using DG.Tweening;
using Mgl;

public class GameOverRewardStar : MonoBehaviour
{
	[SerializeField]
	private GameObject TimeBar;//倒计时条
	[SerializeField]
	private GameObject StarNumText;//双倍星星数
	[SerializeField]
	private GameObject GameOver;
	[SerializeField]
	private GameObject CloseButton;//不看视频按钮
	[SerializeField]
	private GameObject AgreeButton;
	[SerializeField]
	private GameObject descText;//弹出框大文字
	[SerializeField]
	private GameObject item;//弹出框整体

	/// <summary>
	/// While true, Update drains the bar. It is cleared when the video starts or the bar empties,
	/// so the timeout fires at most once per showing.
	/// </summary>
	private bool TimeBarOption=false;

	/// <summary>
	/// Set for the length of the exit slide so a second click cannot start another exit. It is
	/// cleared in that tween's completion.
	/// </summary>
	private bool buttonNotCanCick = false;

	private float itemMoveTime = 0.8f;

	//不看视频按钮
	public void OnCloseButtonClick()
	{
		if (buttonNotCanCick)
		{
			return;
		}
		MusicController.PlaySoundByName("button");
		LogController.BonusDoubleBottonClose();
		GameOverFun();
	}

	public void OnAgreeButtonClick()
	{
		if (buttonNotCanCick)
		{
			return;
		}
		LogController.BonusDoubleRewardClick();
		MusicController.PlaySoundByName("button");
		// If no video is ready, the click only logs and plays a sound, and the countdown keeps
		// running.
		if (WWGMADManager.Instance.IsRewardAdReady("main_reward")) 
		{
			// Handlers are attached here and detached in the complete or skip handler, so ad
			// results reach this panel only while its video is pending.
			AddRewardListener ();
			// Stopping the countdown keeps the bar from closing the panel while the video plays.
			TimeBarOption = false;
			StatisticsController.Instance.LogRewardAdTrigger(LogModel.Instance.gametype,LogModel.Instance.gamemode,LogModel.Instance.adPosition.bonus_double);

			WWGMADManager.Instance.ShowRewardVideo ("main_reward");

		}
	}


	//视频播放完成
	private void RewardAdComplete(int cnt){
		LogController.BonusDoubleRewardResult (LogModel.Instance.adResultStatus.complete);
		// addStar is scaled in place, e.g. 10 stars with a multiple of 2 become 20. The text shown
		// earlier already gave the difference.
		ApplicationModel.addStar *= GameFinalData.GameOverSeeVideoStarMutiple;
		ApplicationModel.gameOverAddStarDouble = true;
		StatisticsController.Instance.LogRewardAdComplete(LogModel.Instance.gametype,LogModel.Instance.gamemode,LogModel.Instance.adPosition.bonus_double);
		RemoveRewardListener ();
		GameOverFun();
	}

	//视频被跳过
	private void RewardAdSkiped(){
		ApplicationModel.gameOverAddStarDouble = false;
		LogController.BonusDoubleRewardResult (LogModel.Instance.adResultStatus.interrupt);
		StatisticsController.Instance.LogRewardAdInterrupt(LogModel.Instance.gametype,LogModel.Instance.gamemode,LogModel.Instance.adPosition.bonus_double);
		RemoveRewardListener ();
		GameOverFun();
	}

	public void SetGameTypemode(){
	}

	private void OnEnable()
	{
		SetGameTypemode();
		SetItemMoveIn();
		TimeBar.GetComponent<UnityEngine.UI.Image>().fillAmount = 1;
		TimeBarOption = true;
		ChangeStarNumText();
	}

	public void AddRewardListener(){
		WWGMADManager.OnRewardAdComplete += RewardAdComplete;
		WWGMADManager.OnRewardAdSkip += RewardAdSkiped;
		WWGMADManager.Instance.OnRewardClick += RewardAdClick;

    }

	public void RemoveRewardListener(){
		WWGMADManager.OnRewardAdComplete -= RewardAdComplete;
		WWGMADManager.OnRewardAdSkip -= RewardAdSkiped;
		WWGMADManager.Instance.OnRewardClick -= RewardAdClick;

    }
	public void RewardAdClick(object sender,System.EventArgs args)
	{
		StatisticsController.Instance.LogRewardAdClick(LogModel.Instance.gametype,LogModel.Instance.gamemode,LogModel.Instance.adPosition.bonus_double);
		WWGMADManager.Instance.OnNativeClick -= RewardAdClick;
    }

	private void OnDisable()
	{
	}

	private void GameOverFun(){
		buttonNotCanCick = true;
		// A drop still running is finished first, so that oriPos is the panel's place.
		item.transform.DOComplete();
		Vector3 oriPos = item.transform.localPosition;
		// Slides horizontally to screenW plus half the panel's width, keeping y and z, so the
		// panel leaves to the right.
		item.transform.DOLocalMove(new Vector3(ApplicationModel.screenW + item.GetComponent<RectTransform>().rect.width / 2,oriPos.y,oriPos.z),itemMoveTime).SetEase(Ease.InOutBack).OnComplete(()=>{
			buttonNotCanCick = false;
			// Put back in its place, so that the next showing drops in on screen.
			item.transform.localPosition = oriPos;
			gameObject.SetActive(false);
			GameOver.SetActive(true);
		});
	}

	public void ChangeStarNumText(){
		// Shows only the extra stars: with addStar 10 and a multiple of 2 this is 20 - 10 = 10.
		StarNumText.GetComponent<TMPro.TextMeshProUGUI>().text = (ApplicationModel.addStar*GameFinalData.GameOverSeeVideoStarMutiple - ApplicationModel.addStar)+"";
		descText.GetComponent<TMPro.TextMeshProUGUI>().text = I18n.Instance.__("额外获得{0}颗星星",ApplicationModel.addStar*GameFinalData.GameOverSeeVideoStarMutiple - ApplicationModel.addStar);
	}

	private void SetItemMoveIn()
	{
		Vector3 oriPos = item.transform.localPosition;
		// Starts the panel at y = screenH and bounces it down to the position it had on enable,
		// which GameOverFun restores after every exit.
		item.transform.localPosition = new Vector3(oriPos.x, ApplicationModel.screenH, oriPos.z);
		item.transform.DOLocalMove(new Vector3(oriPos.x, oriPos.y, oriPos.z),itemMoveTime).SetEase(Ease.OutBounce);
	}

	//Update is called once per frame
	void Update()
	{
		if(TimeBarOption)
		{
			// Drains 1/resurrentShowTime of the bar per second, so it empties after
			// resurrentShowTime seconds, e.g. 0.2 per second for 5.
			TimeBar.GetComponent<UnityEngine.UI.Image>().fillAmount -= 1.0f/GameFinalData.resurrentShowTime * Time.deltaTime;
			if(TimeBar.GetComponent<UnityEngine.UI.Image>().fillAmount <= 0)
			{
				TimeBarOption = false;
				LogController.BonusDoubleClose();
				GameOverFun();
			}
		}

	}
}
