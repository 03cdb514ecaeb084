/*
 * Shows a network-problem panel over the game-over screen: the backdrop fades in, bg slides up
 * from the bottom, and the current network state is logged as a short string. The close button
 * slides the panel out and tells gameOverController true. The open button sends the player to
 * system settings, and when the app regains focus after that, game services are re-initialised,
 * the panel slides out and gameOverController gets false. The inherited clickable flag blocks
 * further clicks until an exit chain finishes.
 */
using UnityEngine;
using DG.Tweening;
using Facebook.Unity;

public class NetworkTipsController : GameParentScript
{

	[SerializeField]
	private UnityEngine.UI.Image imgPanel;
	[SerializeField]
	private GameObject bg;

	private UIScreenPos bgPos;

	[HideInInspector]
	public GameOverController gameOverController;
	private string netstate;
	private bool isnetworkClick = false;

	//初始化执行函数
	public void OnEnable(){
		// Positions are computed once, on the first enable. Later enables put bg back at endPos,
		// where the exit slides leave it, so it can slide in again.
		if (bgPos == null){
			bgPos =  GameUtils.SetUIToButtomScreen(bg);
		}else{
			bg.transform.localPosition = bgPos.endPos;
		}
		imgPanel.color = new Color(0,0,0,0);
		ItemMoveIn();
		clickable = true;

		CheckInternetOption.NetworkState state = CheckInternetOption.GetInstance ().netState;
		isnetworkClick = false;
		// States not matched below, such as a reachable network, are logged under this default.
		netstate = "unknow";

		switch (state) {
			case CheckInternetOption.NetworkState.NOTREACHABLE:
				netstate = "notReachable";
				break;
			case CheckInternetOption.NetworkState.CELLULAR_RESTRICTED:
				netstate = "cellularRestricted";
				break;
			case CheckInternetOption.NetworkState.WIFI_RESTRICTED:
				netstate = "wifiRestricted";
				break;
			case CheckInternetOption.NetworkState.NETWORK_RESTRICTED:
				netstate = "networkRestricted";
				break;	
		}
        LogController.NetworkSetPageIn(netstate);
	}

	//签页动画执行函数
	public void ItemMoveIn(){
		// The backdrop fades to 0.8 alpha first, and only then does bg rise to its on-screen
		// position.
		imgPanel.DOFade(0.8f,0.3f).OnComplete(()=>{
			GameUtils.UIBottomToTargetTween(bg,bgPos.oriPos);
		});
	}

	//退出按钮直接退出
	public void OnCloseBtnClick()
	{
		if(!clickable)
		return;
		clickable = false;
		LogController.NetworkSetCloseClickLog();
		// Slide out, then fade, then report to gameOverController and hide. clickable stays false
		// until the whole chain finishes.
		GameUtils.UITargetToButtomTween(bg,bgPos.endPos).OnComplete(() => {
			imgPanel.DOFade(0f,0.3f).OnComplete(()=>{
				clickable = true;
				gameOverController.OnEnableSignOption(true);
				gameObject.SetActive(false);
			});
		});
	}

	public void OnOpenNetWorkClick()
	{
		if(!clickable)
		return;
		clickable = false;
		isnetworkClick = true;
		LogController.NetworkSetOpenClickLog();
			

		// The three restricted states open the app's own settings page. Any other state opens the
		// general settings.
		CheckInternetOption.NetworkState state = CheckInternetOption.GetInstance ().NetState;
			switch (state) {

				case CheckInternetOption.NetworkState.CELLULAR_RESTRICTED:
					OpenAndroidSysSettings.Instance.OpenAndroidApplicationSettings();
					break;
				case CheckInternetOption.NetworkState.NETWORK_RESTRICTED:
					OpenAndroidSysSettings.Instance.OpenAndroidApplicationSettings();
					break;
				case CheckInternetOption.NetworkState.WIFI_RESTRICTED:
					OpenAndroidSysSettings.Instance.OpenAndroidApplicationSettings();
					break;
				default:
					OpenAndroidSysSettings.Instance.OpenAndroidSettings();
					break;
			}
	}

	private void PauseTime(){

	}

	private void ResumeApp()
	{
		DebugUtils.DebugLog("NeworkTipsController  ResumeApp");
		// Only a focus return that follows the open-settings click closes the panel. Other focus
		// changes are ignored.
		if(isnetworkClick){
			DebugUtils.DebugLog("NeworkTipsController  isnetworkClick");
			isnetworkClick = false;
			// Game services are re-initialised before closing. gameOverController receives false
			// here, where the close button passes true.
			GameServiceOption.Instance.GameServiceInitPassive();
			GameUtils.UITargetToButtomTween(bg,bgPos.endPos).OnComplete(() => {
				imgPanel.DOFade(0f,0.3f).OnComplete(()=>{
					clickable = true;
					gameOverController.OnEnableSignOption(false);
					gameObject.SetActive(false);
				});
			});
		}
	}


	private void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus)
		{
			PauseTime();
		}
	}

	private void OnApplicationFocus(bool hasFocus)
	{
		
		if (hasFocus) {
			ResumeApp();
		}
	}
}
