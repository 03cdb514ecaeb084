/*
 * Wraps an Audience Network native ad. LoadAD replaces the ad, maps its callbacks to base events,
 * and throttles requests as the interstitial broker does. Show fills a UI template from the ad and
 * registers it for interaction. Hide and a disable of the template's panel each end the showing;
 * both clear mTemplate, so a close is raised once per Show.
 */
using UnityEngine;
using AudienceNetwork;
using UnityEngine.UI;
using System;

public class FacebookNativeBroker : NativeBroker
{
	// Ad references.
	private NativeAd mNativeAd;
	private GameObject mRoot;

	//too fast load ad may case program close
	private float mLastRequestTime = -1;
	private bool mLoadQueued;

	private float mLoadInterval = 15.1f;

	public FacebookNativeBroker(AdUnit unitID, GameObject root) : base(unitID)
	{
		mRoot = root;
	}

	public override void Hide()
	{
		// Both fields are set only after a successful Show. If the panel was already disabled,
		// onPanelDisable cleared mTemplate, and this does nothing.
		if (mNativeAd != null && mTemplate != null)
		{
			mNativeAd.Dispose();
			mNativeAd = null;
			// Show always adds or finds a BehaviorHelper, so this lookup finds one.
			mTemplate.GetComponent<BehaviorHelper>().OnDisableHandler -= this.onPanelDisable;
			mTemplate = null;
			this.HandleAdClosed(this, new System.EventArgs());
		}
	}

	public override bool IsLoaded()
	{
		// A disposed or expired ad counts as not loaded even if the object still exists.
		return mNativeAd != null && mNativeAd.IsValid();
	}

	public override void LoadAD()
	{
		if (mNativeAd != null)
		{
			mNativeAd.Dispose();
		}

		mNativeAd = new NativeAd(mAdUnit.unitId);

		mNativeAd.RegisterGameObject(mRoot);

		// Set delegates to get notified on changes or when the user interacts with the ad.
		mNativeAd.NativeAdDidLoad = (delegate ()
		{
			this.HandleAdLoaded(this, new System.EventArgs());
			this.Log("Native ad HandleAdLoaded");
		});
		mNativeAd.NativeAdDidDownloadMedia = (delegate ()
		{
			this.Log("Native ad media downloaded");
		});
		mNativeAd.NativeAdDidFailWithError = this.OnNativeAdFailedToLoad;
		mNativeAd.NativeAdWillLogImpression = (delegate ()
		{
			this.HandleAdOpened(this, new System.EventArgs());
			this.Log("Native ad logged impression.");
		});
		mNativeAd.NativeAdDidClick = (delegate ()
		{
			HandleAdLeftApplication(this, new System.EventArgs());
			this.Log("Native ad clicked.");
		});

		// Same throttle as the interstitial: send at once when this is the first request or 15.1 s
		// have passed; otherwise queue at most one request for the remaining time.
		if (mLastRequestTime < 0 || this.mLoadInterval <= Time.realtimeSinceStartup - mLastRequestTime)
		{
			mNativeAd.LoadAd();
			base.LoadAD();
			mLastRequestTime = Time.realtimeSinceStartup;
		}
		else if (!mLoadQueued)
		{
			mLoadQueued = true;
			float delay = this.mLoadInterval - (Time.realtimeSinceStartup - mLastRequestTime);
			UnityMainThreadDispatcher.Instance().Enqueue(() =>
			{
				mLoadQueued = false;
				// Hide drops the ad a queued load was for.
				if (mNativeAd != null)
				{
					mNativeAd.LoadAd();
					base.LoadAD();
				}
			}, delay);
			mLastRequestTime = Time.realtimeSinceStartup + delay;
		}
	}

	public override void Show(GameObject template)
	{
		// A template is bound only to a valid ad. An invalid call leaves the current template
		// untouched.
		if (mNativeAd == null || !mNativeAd.IsValid())
		{
			Log("Show " + mAdUnit + " InValid!");
			return;
		}

		Log("Show native!");
		mTemplate = template;
		// The template must hold every child looked up by name here and below. Transform.Find
		// returns null for a missing child, and .gameObject on it then throws.
		var mediaView = mTemplate.transform.Find("Media View").gameObject;

		// "Icon View" is cast with as, so a child that is not a RectTransform passes null.
		mNativeAd.RegisterGameObjectsForInteraction(mTemplate.transform.Find("Media View").GetComponent<RectTransform>(), mTemplate.gameObject.GetComponent<RectTransform>(), mTemplate.transform.Find("Icon View") as RectTransform);

		var adChoicesGO = mTemplate.transform.Find("AdChoices").gameObject;
		// The first Show on a template adds its AdChoices component and button listener; later
		// ones set the new ad on that same component.
		var adChoices = adChoicesGO.GetComponent<AudienceNetwork.AdChoices>();
		bool firstShow = adChoices == null;
		if (firstShow)
		{
			adChoices = adChoicesGO.AddComponent<AudienceNetwork.AdChoices>();
		}
		adChoices.image = adChoicesGO.transform.Find("AdChoicesImage").gameObject.GetComponent<Image>();
		adChoices.text = adChoicesGO.transform.Find("AdChoicesText").gameObject.GetComponent<Text>();
		adChoices.canvasGroup = adChoicesGO.GetComponent<CanvasGroup>();
		adChoices.SetAd(mNativeAd);

		var adChoicesButton = adChoicesGO.transform.Find("AdChoices Button").gameObject;
		if (firstShow)
		{
			adChoicesButton.GetComponent<Button>().onClick.AddListener(() => { adChoices.AdChoicesTapped(); });
		}

		mTemplate.transform.Find("Advertiser Name").gameObject.GetComponent<Text>().text = mNativeAd.AdvertiserName;
		mTemplate.transform.Find("Social Context").gameObject.GetComponent<Text>().text = mNativeAd.SocialContext;
		mTemplate.transform.Find("Body").gameObject.GetComponent<Text>().text = mNativeAd.Body;
		mTemplate.transform.Find("Sponsored Label").gameObject.GetComponent<Text>().text = mNativeAd.SponsoredTranslation;

		var callToActionButton = mTemplate.transform.Find("Call To Action Button").gameObject;
		// The button's text is taken from its first Text child.
		callToActionButton.GetComponentInChildren<Text>().text = mNativeAd.CallToAction;
		base.Show(mTemplate);
		// The disable handler is added last, so turning the panel off only reports a close after
		// the panel has been filled; the template keeps one helper with this handler once.
		BehaviorHelper helper = mTemplate.GetComponent<BehaviorHelper>();
		if (helper == null)
		{
			helper = mTemplate.AddComponent<BehaviorHelper>();
		}
		helper.OnDisableHandler -= this.onPanelDisable;
		helper.OnDisableHandler += this.onPanelDisable;
	}

	public override void Show()
	{
		base.Show();

	}

	private void Log(string s)
	{
		DebugUtils.DebugLog("Broker log FacebookNativeBroker " + s);
	}

	private void OnNativeAdFailedToLoad(string error)
	{
		FailedEventArgs args = new FailedEventArgs();
		string[] subStr = error.Split(":".ToCharArray());
		// Unlike the interstitial broker, this keeps the split message without any network
		// remapping.
		args.Message = subStr.Length != 2 ? error : subStr[1];
		this.HandleAdFailedToLoad(this, args);
		Log("Native ad failed to load with error: " + error);
	}
}
