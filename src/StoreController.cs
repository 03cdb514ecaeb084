/*
 * Runs the in-game store page. Its buttons start in-app purchases of the remove-ads product and
 * the star packs, restore purchases, or play a rewarded video for stars. OnEnable slides the item
 * rows in from alternating sides, starts the special remove-ads countdown and subscribes the
 * purchase and restore callbacks, and OnDisable removes those callbacks again. A completed
 * purchase logs its receipt fields and then grants the product by name. Star grants go through
 * FlyStarEff, which tweens the rows out, passes the count to the reward-star panel and hides the
 * store. The other closing paths use CloseGoAaway and then ReturnGamePlay to go back to the page
 * that opened the store.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using EasyMobile;
using DG.Tweening;
using System;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using TMPro;
using Newtonsoft.Json;


/// <summary>
/// Extends GameParentScript for the rewarded-video plumbing: AddRewardListener,
/// RemoveRewardListener and the rewardComplete flag that RewardAdClose reads are not declared here.
/// </summary>
public class StoreController : GameParentScript
{
	/// <summary>
	/// Parent of the store item rows. Its children are animated by index: even ones enter from and
	/// leave to the right, odd ones the left.
	/// </summary>
	[SerializeField]
	private GameObject items;
	/// <summary>
	/// Stagger between row entrances in seconds. Row i starts after i * delaygap, so with 0.5 the
	/// row at index 3 waits 1.5 s.
	/// </summary>
	[SerializeField]
	private float delaygap = 0.5f;
	/// <summary>
	/// Horizontal local offset of the off-screen position. Even rows use +flyDistance and odd rows
	/// -flyDistance, for both entry and exit.
	/// </summary>
	[SerializeField]
	private float flyDistance = 1000f;
	/// <summary>
	/// Length of one row tween. In CloseGoAaway the rows run one after another, so four rows take 4
	/// * 0.3 = 1.2 s.
	/// </summary>
	[SerializeField]
	private float moveDurationTime = 0.3f;
	[SerializeField]
	private GameObject playManager;
	[SerializeField]
	private GameObject adPop;
	[SerializeField]
	private GameObject warningBg;
	[SerializeField]
	private GameObject StoreVideoPop;

	/// <summary>
	/// Set by whoever opens the store. ReturnGamePlay and FlyStarEff branch on it to go back to
	/// that page and to pick the reward-star type.
	/// </summary>
	[SerializeField]
	public OpenStorePage openStorePage;
	[SerializeField]
	protected GameObject cutDownTxt;
	[SerializeField]
	protected GameObject removeADSpRoot;
	[SerializeField]
	protected GameObject removeADRoot;
	[SerializeField]
	private GameObject rewardStarPanel;
	protected Vector3 warningBgOriPos;
	/// <summary>
	/// Product id that BuyRemoveAd purchases. UpdateCntDown switches it to spremovead while the
	/// daily special countdown runs and back to removead afterwards.
	/// </summary>
	private string removeAdPTName = "removead";

	/// <summary>
	/// Stars granted for one completed store rewarded video.
	/// </summary>
	public int VideoStar = 25;

	public enum OpenStorePage
	{
		HOME = 1,
		GAMEPLAY = 2,
		GAMEOVER = 3,
		GAMELEVEL = 4
	}

	/// <summary>
	/// Initializes the EasyMobile runtime in Awake, which runs before OnEnable subscribes to the
	/// purchasing events.
	/// </summary>
	void Awake()
	{
		// Perform initialization immediately if not already done.
		if (!RuntimeManager.IsInitialized())
			RuntimeManager.Init();

	}

	void Start()
	{

	}

	public void BuyRemoveAd()
	{

		MusicController.PlaySoundByName("button");

		// There are three cases. If ads are already removed, only the confirmation popup is shown.
		// If ApplicationModel already records a remove-ad purchase, removal is applied now.
		// Otherwise a purchase starts, and the grant happens later in PurchaseCompleted.
		if (WWGMADManager.Instance.AdRemoved)
		{
			adPop.SetActive(true);
		}
		else
		{
			if (ApplicationModel.CheckPurchasedRemovedAd())
			{
				// 刚购买的永久
				WWGMADManager.Instance.HideBanner();
				WWGMADManager.Instance.RemoveAds();
				adPop.SetActive(true);
			}
			else
			{
				ApplicationModel.InAppPurchaseClick = true;
				// Uses removeAdPTName, so during the special countdown this buys spremovead
				// instead of removead.
				InAppPurchasing.Purchase(removeAdPTName);

				LogController.StorePurchaseClick(removeAdPTName);
			}
		}
	}

	public void VideoStarClick()
	{

		MusicController.PlaySoundByName("button");

		LogController.StoreRewardClick();

		// Checks reward-ad readiness under the store's game type, mode and position. When no ad is
		// ready, no video is shown; the unload result is logged and a warning appears.
		if (!LogController.CheckRewardAdReadyLog(LogModel.Instance.adGameType.store, LogModel.Instance.adGamemode.store, LogModel.Instance.adPosition.store, "main_reward"))
		{
			DebugUtils.DebugLog("reward store not ready");
			LogController.StoreRewardResult(LogModel.Instance.adResultStatus.unload);
			StatisticsController.Instance.LogEvent(AnalyseEventId.EventStoreVideoUnLoad);

			warningBg.SetActive(true);
			warningBg.GetComponent<AdUnLoadWarningCon>().ChangeWarningBg();
		}
		else
		{
			DebugUtils.DebugLog("reward store ready");
			warningBg.SetActive(false);

			// Paired with RemoveRewardListener in RewardAdClose, so the listeners are held only
			// while a store video is open.
			AddRewardListener();

			WWGMADManager.Instance.ShowRewardVideo("main_reward");

			StatisticsController.Instance.LogRewardAdTrigger(LogModel.Instance.adGameType.store, LogModel.Instance.adGamemode.store, LogModel.Instance.adPosition.store);
		}
	}

	/// <summary>
	/// The star-pack buttons differ only in product id. The number of stars granted is decided by
	/// product name in PurchaseCompleted, not here.
	/// </summary>
	public void Buy120Star()
	{

		MusicController.PlaySoundByName("button");

		ApplicationModel.InAppPurchaseClick = true;

		InAppPurchasing.Purchase("120star");

		LogController.StorePurchaseClick("120star");

	}

	public void Buy660Star()
	{
		MusicController.PlaySoundByName("button");

		ApplicationModel.InAppPurchaseClick = true;

		InAppPurchasing.Purchase("660star");

		LogController.StorePurchaseClick("660star");
	}

	public void Buy1440Star()
	{
		MusicController.PlaySoundByName("button");

		ApplicationModel.InAppPurchaseClick = true;

		InAppPurchasing.Purchase("1440star");

		LogController.StorePurchaseClick("1440star");
	}


	public void Buy3120Star()
	{
		MusicController.PlaySoundByName("button");

		ApplicationModel.InAppPurchaseClick = true;

		InAppPurchasing.Purchase("3120star");

		LogController.StorePurchaseClick("3120star");
	}

	public void RestoreBtnClick()
	{
		MusicController.PlaySoundByName("button");

		ApplicationModel.InAppPurchaseClick = true;

		LogController.StoreRePruchaseClick();

		// The restore result arrives through restoreComplete or RestoreFailedWithReason, which
		// OnEnable subscribes.
		InAppPurchasing.RestorePurchases();
	}

	// 设置飞入时的起始位置
	private void SetItemStartPos()
	{
		// Only x changes; y and z are kept. Even indexes go to +flyDistance and odd ones to
		// -flyDistance, so the rows alternate sides.
		for (int i = 0; i < items.transform.childCount; i++)
		{
			Transform target = items.transform.GetChild(i);
			if (i % 2 == 0)
			{
				target.localPosition = new Vector3(flyDistance, target.localPosition.y, target.transform.localPosition.z);
			}
			else
			{
				target.localPosition = new Vector3(-1 * flyDistance, target.localPosition.y, target.transform.localPosition.z);
			}
		}
	}

	private void flyin()
	{
		for (int i = 0; i < items.transform.childCount; i++)
		{

			Transform target = items.transform.GetChild(i);
			if (i % 2 == 0)
			{
				// Each row slides to x = 0 over moveDurationTime after i * delaygap. With the
				// defaults 0.5 and 0.3, the row at index 2 moves from 1.0 s to 1.3 s.
				target.DOLocalMoveX(0, moveDurationTime).SetDelay(i * delaygap).SetEase(Ease.OutSine);
			}
			else
			{
				target.DOLocalMoveX(0, moveDurationTime).SetDelay(i * delaygap).SetEase(Ease.OutSine);
			}
		}
	}

	public override void RewardAdClose(System.Object sender, EventArgs args)
	{
		DebugUtils.DebugLog("reward store ad RewardAdClose");

		base.RewardAdClose(sender, args);

		RemoveRewardListener();

		// Only a completed video grants VideoStar stars through FlyStarEff. A skipped one just
		// logs the interrupt.
		if (rewardComplete)
		{
			DebugUtils.DebugLog("reward store ad RewardAdComplete");

			LogController.StoreRewardResult(LogModel.Instance.adResultStatus.complete);

			StatisticsController.Instance.LogRewardAdComplete(LogModel.Instance.adGameType.store, LogModel.Instance.adGamemode.store, LogModel.Instance.adPosition.store);

			LogController.StoreObtainStar("store_reward_ad", VideoStar);

			FlyStarEff(VideoStar);
		}
		else
		{
			DebugUtils.DebugLog("reward store ad RewardAdSkiped");

			LogController.StoreRewardResult(LogModel.Instance.adResultStatus.interrupt);

			StatisticsController.Instance.LogRewardAdInterrupt(LogModel.Instance.adGameType.store, LogModel.Instance.adGamemode.store, LogModel.Instance.adPosition.store);
		}

		// Reset here so the next video starts as not complete.
		rewardComplete = false;
	}

	public override void RewardAdClick(System.Object sender, EventArgs args)
	{
		base.RewardAdClick(sender, args);

		DebugUtils.DebugLog("reward store ad RewardAdClick");
		StatisticsController.Instance.LogRewardAdClick(LogModel.Instance.adGameType.store, LogModel.Instance.adGamemode.store, LogModel.Instance.adPosition.store);

		// Unsubscribes after the first click, so later clicks during the same video are not logged
		// again.
		WWGMADManager.Instance.OnRewardClick -= this.RewardAdClick;
	}

	private void OnEnable()
	{
		LogController.StorePageIn();


		// Unity stops coroutines when the object is deactivated. Starting this on each enable
		// refreshes the countdown state every time the page opens.
		StartCoroutine(UpdateCntDown());

		warningBgOriPos = warningBg.transform.localPosition;

		this.gameObject.transform.localScale = Vector3.one;

		// Order matters: the rows are placed off-screen first, and then flyin tweens them back to
		// x = 0.
		SetItemStartPos();

		flyin();


		// 订阅相关购买事件方法

		// 购买 成功
		InAppPurchasing.PurchaseCompletedWithProduct += PurchaseCompleted;

		// 购买失败 
		InAppPurchasing.PurchaseFailedWithReason += purchaseFailed;

		// 恢复购买成功
		InAppPurchasing.RestoreCompleted += restoreComplete;
		// 恢复购买失败
		InAppPurchasing.RestoreFailedWithReason += RestoreFailedWithReason;

	}


	IEnumerator UpdateCntDown()
	{

		DebugUtils.DebugLog("UpdateCntDownApp licationModel.daliySPRemoveAd.isCountDown ==="
				+ ApplicationModel.daliySPRemoveAd.isCountDown);

		// Without the special countdown, the regular removead product and its root are shown, and
		// the coroutine ends at once.
		if (!ApplicationModel.daliySPRemoveAd.isCountDown)
		{
			removeAdPTName = "removead";
			removeADRoot.SetActive(true);
			removeADSpRoot.SetActive(false);
		}
		else
		{
			removeADRoot.SetActive(false);
			removeADSpRoot.SetActive(true);
			removeAdPTName = "spremovead";

			TextMeshProUGUI textMesh = cutDownTxt.GetComponent<TextMeshProUGUI>();


			// Polls every 0.3 s for as long as the countdown flag stays set. At 0 or fewer
			// remaining seconds it ends the countdown through ApplicationModel and writes no text.
			// The loop exits only once isCountDown reads false.
			while (ApplicationModel.daliySPRemoveAd.isCountDown)
			{
				int dis = (int)ApplicationModel.GetSpRemoveAdWFCnt();

				DebugUtils.DebugLog("UpdateCntDownApp dis" + ApplicationModel.daliySPRemoveAd.isCountDown);

				if (dis <= 0)
				{
					ApplicationModel.SetDaliySPRemoveAdEndCutDown();
				}
				else
				{
					textMesh.text =
					GameUtils.TimeFormateStr(dis, "second");
				}
				yield return new WaitForSeconds(0.3f);
			}
			// Once the countdown is over, switches back to the regular product and root, so later
			// taps buy removead.
			removeAdPTName = "removead";
			removeADRoot.SetActive(true);
			removeADSpRoot.SetActive(false);
		}
	}

	/// <summary>
	/// Removes exactly the four handlers that OnEnable added. Without this, every reopening would
	/// add another copy, and one purchase would be handled once for each past opening.
	/// </summary>
	private void OnDisable()
	{
		// 购买 成功
		InAppPurchasing.PurchaseCompletedWithProduct -= PurchaseCompleted;

		// 购买失败 
		InAppPurchasing.PurchaseFailedWithReason -= purchaseFailed;

		// 恢复购买成功
		InAppPurchasing.RestoreCompleted -= restoreComplete;
		// 恢复购买失败
		InAppPurchasing.RestoreFailedWithReason -= RestoreFailedWithReason;

	}

	void Update()
	{

	}

	private void restoreComplete()
	{
		// A successful restore shows the ad-removed popup; no product is checked here.
		adPop.SetActive(true);
		LogController.StoreRePurchaseResult("success");
	}

	// 恢复购买失败
	private void RestoreFailedWithReason(PurchaseFailureReason purchaseFailureReason)
	{
		// Every reason ends with the fail log below. The cases that show an alert also set
		// InAppIngoreFocus, while cancelled and declined payments stay silent.
		switch (purchaseFailureReason)
		{
			case PurchaseFailureReason.PurchasingUnavailable:
				// IAP is disabled in your device's settings.
				NativeUI.Alert("Notice", "Purchasing Unavailable");
				ApplicationModel.InAppIngoreFocus = true;
				break;
			case PurchaseFailureReason.ExistingPurchasePending:
				NativeUI.Alert("Notice", "Existing Purchase Pending");
				ApplicationModel.InAppIngoreFocus = true;
				break;
			case PurchaseFailureReason.ProductUnavailable:
				NativeUI.Alert("Notice", "Product Unavailable");
				ApplicationModel.InAppIngoreFocus = true;
				break;
			case PurchaseFailureReason.SignatureInvalid:
				NativeUI.Alert("Notice", "Signature Invalid");
				ApplicationModel.InAppIngoreFocus = true;
				// A suspected attack on IAP. Invalid signature on the product (e.g. receipt or transaction ID)
				break;
			case PurchaseFailureReason.UserCancelled:
				break;
			case PurchaseFailureReason.PaymentDeclined:
				break;


			case PurchaseFailureReason.DuplicateTransaction:
				// 重复购买的去广告

				WWGMADManager.Instance.HideBanner();
				// Here DuplicateTransaction counts as already owning the remove-ad product, so ads
				// are removed and the popup is shown just as on success.
				WWGMADManager.Instance.RemoveAds();
				adPop.SetActive(true);
				break;
			case PurchaseFailureReason.Unknown:
				NativeUI.Alert("Notice", "Unknown Error");
				ApplicationModel.InAppIngoreFocus = true;

				break;
		}

		LogController.StoreRePurchaseResult("fail");
	}

	public void FlyStarEff(int starCnt)
	{
		Debug.Log("store reward ad FlyStarEff starCnt ===" + starCnt);
		// Stars are added to StarNum before any animation, so the count is already kept when the
		// tween starts.
		ApplicationModel.StarNum += starCnt;

		// 关闭动画
		GameOverFlyStarCon gameOverFlyStarCon = rewardStarPanel.GetComponent<GameOverFlyStarCon>();

		// The panel gets the count now. Its reward type is set only after the rows have flown out.
		gameOverFlyStarCon.addStarNumInt = starCnt;
		Sequence seq = CloseGoAaway();
		seq.OnComplete(() =>
		{
			Debug.Log("store reward ad FlyStarEff tween complete");
			// Maps the opening page to the panel's reward type; any other value leaves the type
			// unchanged. Hiding the store afterwards runs OnDisable.
			if (openStorePage == OpenStorePage.GAMEPLAY)
			{
				gameOverFlyStarCon.rewardStarType
				= GameOverFlyStarCon.RewardStarType.PLAYSTORE;
			}
			else if (openStorePage == OpenStorePage.HOME)
			{
				gameOverFlyStarCon.rewardStarType
				= GameOverFlyStarCon.RewardStarType.HOMESTORE;
			}
			else if (openStorePage == OpenStorePage.GAMEOVER)
			{
				gameOverFlyStarCon.rewardStarType
				= GameOverFlyStarCon.RewardStarType.OVERSTORE;
			}
			else if (openStorePage == OpenStorePage.GAMELEVEL)
			{
				gameOverFlyStarCon.rewardStarType
				= GameOverFlyStarCon.RewardStarType.LEVELSTORE;
			}
			rewardStarPanel.SetActive(true);
			this.gameObject.SetActive(false);
		});
	}

	//返回原页面
	public void ReturnGamePlay()
	{
		// From any page other than gameplay, hiding the store is enough. From gameplay, the play
		// manager for the current game type is first told to bring back its options; if no game
		// type matches, the store is only hidden.
		if (openStorePage != OpenStorePage.GAMEPLAY)
			this.gameObject.SetActive(false);
		else
		{
			if (LogModel.Instance.gametype == GameFinalData.LogGameLapsType)
			{
				playManager.GetComponent<LapsPlayManager>().BackGameOption();
			}
			else if (LogModel.Instance.gametype == GameFinalData.LogGameRingType)
			{
				playManager.GetComponent<PlayManagerController>().BackGameOption();
			}
			else if (LogModel.Instance.gametype == GameFinalData.LogGameCubesType)
			{
				playManager.GetComponent<CubesPlayManagerController>().BackGameOption();
			}
			this.gameObject.SetActive(false);
		}
	}



	public void PurchaseCompleted(IAPProduct product, Product productinfo)
	{

		ProductDefinition definition = productinfo.definition;
		ProductMetadata metadata = productinfo.metadata;

		// These debug lines only print product, definition and metadata fields; nothing below
		// depends on them.
		DebugUtils.DebugLog("store purse complete product name:::" + product.Name);
		DebugUtils.DebugLog("store purse complete product Id:::" + product.Id);
		DebugUtils.DebugLog("store purse complete product Type:::" + product.Type);
		DebugUtils.DebugLog("store purse complete product Price:::" + product.Price);
		DebugUtils.DebugLog("store purse complete product Description:::" + product.Description);

		DebugUtils.DebugLog("store purse complete args availableToPurchase:::" + productinfo.availableToPurchase);
		DebugUtils.DebugLog("store purse complete args transactionID:::" + productinfo.transactionID);
		DebugUtils.DebugLog("store purse complete args hasReceipt:::" + productinfo.hasReceipt);
		DebugUtils.DebugLog("store purse complete args receipt length:::" + (productinfo.receipt == null ? 0 : productinfo.receipt.Length));
		DebugUtils.DebugLog("store purse complete args definition:::" +
		" id==" + definition.id +
		"::: storeSpecificId==" + definition.storeSpecificId +
		"::: type==" + definition.type +
		"::: enabled==" + definition.enabled +
		"::: payouts==" + definition.payouts +
		"::: payout==" + definition.payout);

		DebugUtils.DebugLog("store purse complete args definition:::" +
	  " metadata localizedPriceString==" + metadata.localizedPriceString +
	  "::: localizedTitle==" + metadata.localizedTitle +
	  "::: localizedDescription==" + metadata.localizedDescription +
	  "::: isoCurrencyCode==" + metadata.isoCurrencyCode +
	  "::: localizedPrice==" + metadata.localizedPrice);

		string receiptStr = productinfo.receipt;
		string transactionID = productinfo.transactionID;

		// Three parameter sets: paramsForPage goes to the purchase result log,
		// paramsForProductToken to the token log and paramsForSignature to the signature log.
		Dictionary<string, string> paramsForPage = new Dictionary<string, string>();

		Dictionary<string, object> paramsForProductToken = new Dictionary<string, object>();

		Dictionary<string, object> paramsForSignature = new Dictionary<string, object>();

		if (transactionID != null && transactionID.Length > 0)
		{
			// The page copies of transactionID and purchaseTime get a fixed prefix, while the
			// token and signature sets get the raw values.
			paramsForPage["transactionID"] = "ALVIVIK_" + transactionID;
			paramsForProductToken["transactionID"] = transactionID;
		}
		// The receipt is nested JSON. The outer object's Payload string is JSON holding json and
		// signature, and json is JSON again with productId, purchaseTime, purchaseState and
		// purchaseToken. A missing key just leaves its entries out.
		Dictionary<string, string> receitp = JsonConvert.DeserializeObject<Dictionary<string, string>>(receiptStr);
		if (receitp.ContainsKey("Payload"))
		{
			string iapReceiptPaymentStr = receitp["Payload"];


			Dictionary<string, string> iapReceiptPayment = JsonConvert.DeserializeObject<Dictionary<string, string>>(iapReceiptPaymentStr);
			if (iapReceiptPayment.ContainsKey("json"))
			{
				string iapPaymentJsonStr = iapReceiptPayment["json"];


				Dictionary<string, string> iapPaymentJson = JsonConvert.DeserializeObject<Dictionary<string, string>>(iapPaymentJsonStr);
				if (iapPaymentJson.ContainsKey("productId"))
				{
					string productStr = iapPaymentJson["productId"];
					if (productStr != null && productStr.Length > 0)
					{
						paramsForProductToken["productId"] = productStr;
						paramsForPage["productId"] = productStr;
						paramsForSignature["productId"] = productStr;
					}
				}
				if (iapPaymentJson.ContainsKey("purchaseTime"))
				{
					string iapPurchaseTime = iapPaymentJson["purchaseTime"];
					if (iapPurchaseTime != null && iapPurchaseTime.Length > 0)
					{
						paramsForProductToken["purchaseTime"] = iapPurchaseTime;
						paramsForPage["purchaseTime"] = "ALVIVIK_" + iapPurchaseTime;
						paramsForSignature["purchaseTime"] = iapPurchaseTime;
					}
				}
				if (iapPaymentJson.ContainsKey("purchaseState"))
				{
					string iapPurchaseState = iapPaymentJson["purchaseState"];
					if (iapPurchaseState != null && iapPurchaseState.Length > 0)
					{
						paramsForProductToken["purchaseState"] = iapPurchaseState;
						paramsForPage["purchaseState"] = iapPurchaseState;
						paramsForSignature["purchaseState"] = iapPurchaseState;
					}
				}
				if (iapPaymentJson.ContainsKey("purchaseToken"))
				{
					string iapPurchaseToken = iapPaymentJson["purchaseToken"];
					int iapPurchaseTokenLen = iapPurchaseToken.Length;
					// A token longer than 50 characters is split into 50-character pieces keyed
					// purchaseToken_0, purchaseToken_1 and so on. For example, 130 characters
					// gives ceil(2.6) = 3 pieces of 50, 50 and 30. A token of 50 characters or
					// fewer goes in whole under purchaseToken.
					if (iapPurchaseTokenLen > 50)
					{
						int timer = (int)Mathf.Ceil(iapPurchaseTokenLen / 50f);
						for (int i = 0; i < timer; i++)
						{
							// Every piece but the last takes exactly 50 characters; the last takes
							// the remainder, which is 1 to 50 characters long.
							if (i < (timer - 1))
							{
								//复制字符串字符串是以0开始的
								string iapPurchaseTokenSegment = iapPurchaseToken.Substring(i * 50, 50);
								if (iapPurchaseTokenSegment != null && iapPurchaseTokenSegment.Length > 0)
								{
									paramsForProductToken["purchaseToken_" + i] = iapPurchaseTokenSegment;
								}
								DebugUtils.DebugLog("store purse complete purchaseToken" + i + "==" + iapPurchaseTokenSegment.Length);
							}
							else
							{
								//复制字符串字符串是以0开始的
								//从start开始 所有字符
								string iapPurchaseTokenSegment = iapPurchaseToken.Substring(i * 50);
								if (iapPurchaseTokenSegment != null && iapPurchaseTokenSegment.Length > 0)
								{
									paramsForProductToken["purchaseToken_" + i] = iapPurchaseTokenSegment;
								}
								DebugUtils.DebugLog("store purse complete purchaseToken" + i + "==" + iapPurchaseTokenSegment.Length);
							}
						}
					}
					else
					{
						if (iapPurchaseToken != null && iapPurchaseToken.Length > 0)
						{
							paramsForProductToken["purchaseToken"] = iapPurchaseToken;
						}

					}
					// The token log is sent only when the purchaseToken key exists.
					LogController.StorePurchaseSuccessPurchaseToken(product.Name, product.Price,
							paramsForProductToken);
				}
			}
			if (iapReceiptPayment.ContainsKey("signature"))
			{
				string iapSignature = iapReceiptPayment["signature"];
				int iapSignatureLen = iapSignature.Length;
				// The signature is split the same way into 50-character pieces, keyed signature_0,
				// signature_1 and so on.
				if (iapSignatureLen > 50)
				{
					int timer = (int)Mathf.Ceil(iapSignatureLen / 50f);
					for (int i = 0; i < timer; i++)
					{
						//复制字符串字符串是以0开始的
						if (i < (timer - 1))
						{

							string iapSignatureSegment = iapSignature.Substring(i * 50, 50);
							if (iapSignatureSegment != null && iapSignatureSegment.Length > 0)
							{
								paramsForSignature["signature_" + i] = iapSignatureSegment;
							}
							DebugUtils.DebugLog("store purse complete signature_" + i + "==" + iapSignatureSegment.Length);
						}
						else
						{
							//复制字符串字符串是以0开始的
							//从start开始 所有字符
							string iapSignatureSegment = iapSignature.Substring(i * 50);
							if (iapSignatureSegment != null && iapSignatureSegment.Length > 0)
							{
								paramsForSignature["signature_" + i] = iapSignatureSegment;
							}
							DebugUtils.DebugLog("store purse complete" + i + "==" + iapSignatureSegment.Length);
						}
					}
				}
				else
				{
					if (iapSignature != null && iapSignature.Length > 0)
					{
						paramsForSignature["signature"] = iapSignature;
					}
				}
				LogController.StorePurchaseSuccessSignature(product.Name, product.Price, paramsForSignature);
			}
		}

		// 推送服务器事件
		LogController.StorePurchaseResult(product.Name, product.Price, "success", paramsForPage);

		// Grants the product by name after the success log. The remove-ad products close the store
		// without stars, and the star packs go through FlyStarEff. The 660, 1440 and 3120 packs
		// also hide the banner, and 660 and 3120 remove ads as well. Names not listed get nothing.
		switch (product.Name)
		{
			case "spremovead":
			case "removead":
				WWGMADManager.Instance.HideBanner();
				WWGMADManager.Instance.RemoveAds();

				// The rows tween out first, and then ReturnGamePlay goes back to the opening page.
				Sequence seq = CloseGoAaway();
				seq.OnComplete(() =>
				{
					ReturnGamePlay();
				});
				break;

			case "120star":

				LogController.StoreObtainStar(product.Name, 120);

				FlyStarEff(120);

				break;

			case "660star":
				WWGMADManager.Instance.HideBanner();
				WWGMADManager.Instance.RemoveAds();

				LogController.StoreObtainStar(product.Name, 660);
				FlyStarEff(660);
				break;
			case "1440star":
				WWGMADManager.Instance.HideBanner();

				LogController.StoreObtainStar(product.Name, 1440);
				FlyStarEff(1440);
				break;

			case "3120star":
				WWGMADManager.Instance.HideBanner();
				WWGMADManager.Instance.RemoveAds();

				LogController.StoreObtainStar(product.Name, 3120);
				FlyStarEff(3120);
				break;

		}
	}


	public void purchaseFailed(IAPProduct product, PurchaseFailureReason purchaseFailureReason)
	{

		// The fail result is logged first, with empty parameters, whatever the reason.
		LogController.StorePurchaseResult(product.Name, product.Price, "fail", new Dictionary<string, string>());
		// Only the regular removead product with DuplicateTransaction counts as already owned and
		// grants ad removal. spremovead with the same reason gets the duplicate alert instead.
		if (product.Name == "removead" && purchaseFailureReason == PurchaseFailureReason.DuplicateTransaction)
		{
			adPop.SetActive(true);
			WWGMADManager.Instance.HideBanner();
			WWGMADManager.Instance.RemoveAds();
		}
		else
		{
			switch (purchaseFailureReason)
			{

				case PurchaseFailureReason.PurchasingUnavailable:
					// IAP is disabled in your device's settings.
					NativeUI.Alert("Notice", "Purchasing Unavailable");
					break;
				case PurchaseFailureReason.ExistingPurchasePending:
					NativeUI.Alert("Notice", "Existing Purchase Pending");

					break;
				case PurchaseFailureReason.ProductUnavailable:
					NativeUI.Alert("Notice", "Product Unavailable");

					break;
				case PurchaseFailureReason.SignatureInvalid:
					NativeUI.Alert("Notice", "Signature Invalid");

					// A suspected attack on IAP. Invalid signature on the product (e.g. receipt or transaction ID)
					break;
				case PurchaseFailureReason.UserCancelled:
					break;
				case PurchaseFailureReason.PaymentDeclined:

					break;


				case PurchaseFailureReason.DuplicateTransaction:
					NativeUI.Alert("Notice", "Duplicate Transaction");
					break;

				case PurchaseFailureReason.Unknown:
					NativeUI.Alert("Notice", "Unknown error");

					break;
			}
		}
	}

	public void OnCloseBtnClick()
	{
		MusicController.PlaySoundByName("button");
		LogController.StoreCloseClick();
		string localLanguage = LanguageHelper.GetLocaleCodeSystemLanguage();

		// The close button opens StoreVideoPop rather than leaving the store directly.
		StoreVideoPop.SetActive(true);
	}

	public void ClosePageReturnGame()
	{
		// This closing path tweens the rows out before going back to the opening page.
		Sequence seq = CloseGoAaway();
		seq.OnComplete(() =>
		{
			ReturnGamePlay();
		});
	}

	public Sequence CloseGoAaway()
	{
		Sequence mySequence = DOTween.Sequence();

		// Appends each row's exit, so the rows leave one after another: even ones to +flyDistance,
		// odd ones to -flyDistance. Callers attach OnComplete to the returned sequence; with 4
		// rows and 0.3 s each, it completes after 1.2 s.
		for (int i = 0; i < items.transform.childCount; i++)
		{
			Transform target = items.transform.GetChild(i);
			if (i % 2 == 0)
			{
				mySequence.Append(target.DOLocalMoveX(flyDistance, moveDurationTime)
						.SetEase(Ease.InOutBack));
			}
			else
			{
				mySequence.Append(target.DOLocalMoveX(-1 * flyDistance, moveDurationTime)
						.SetEase(Ease.InOutBack));
			}
		}

		return mySequence;
	}
}

/// <summary>
/// Plain data holder for a flying star object, its move duration and its rotation.
/// </summary>
public class FlyStarInfo
{
	public GameObject fly_star;
	public float moveDuration;
	public float rotate;
	public FlyStarInfo()
	{
	}

	public FlyStarInfo(GameObject fly_star, float moveDuration, float rotate)
	{
		this.fly_star = fly_star;
		this.moveDuration = moveDuration;
		this.rotate = rotate;
	}
}
