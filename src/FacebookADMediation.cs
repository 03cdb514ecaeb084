/*
 * Sample MonoBehaviour that builds one Facebook banner, interstitial, rewarded and native broker
 * in Start and sends each broker's load results to statusLabel. Each public method writes a status
 * line, then loads or shows one broker. The null checks cover calls made before Start has run. The
 * native ad is shown into NativePanel, which ChangeNativeState toggles.
 */
using AudienceNetwork;
using UnityEngine;
using UnityEngine.UI;

public class FacebookADMediation : MonoBehaviour
{
	private FacebookBannerBroker banner;
	private FacebookInterstitialBroker inter;
	private FacebookRewardBroker rewardBroker;
	private FacebookNativeBroker nativeBroker;

	public Text statusLabel;

	public GameObject NativePanel;

	// Use this for initialization
	void Start()
	{
		// One AdUnit variable is rebuilt for each ad type. Each broker receives its own object, so
		// reassigning the variable leaves earlier brokers unchanged.
		AdUnit _adUnit = new AdUnit { unitId = "YOUR_BANNER_PLACEMENT_ID", adPlatform = "facebook", adType = "banner", priority = 0 };

		// Test devices are added before any broker is created or loaded.
		AudienceNetwork.AdSettings.AddTestDevice("YOUR_TEST_DEVICE_ID_1");
		AudienceNetwork.AdSettings.AddTestDevice("YOUR_TEST_DEVICE_ID_2");

		//banner init
		banner = new FacebookBannerBroker(_adUnit, this.gameObject);
		// These handlers only update statusLabel. The failure text is the message the broker
		// derives from the SDK error.
		banner.OnAdFailedToLoad += (sender, args) => { statusLabel.text = "Loading Banner failed:" + args.Message; };
		banner.OnAdLoaded += (sender, args) => { statusLabel.text = " Banner loaded!"; };

		//inter init
		_adUnit = new AdUnit { unitId = "YOUR_INTERSTITIAL_PLACEMENT_ID", adPlatform = "facebook", adType = "inter", priority = 0 };
		inter = new FacebookInterstitialBroker(_adUnit, this.gameObject);
		inter.OnAdFailedToLoad += (sender, args) => { statusLabel.text = "Load inter failed:" + args.Message; };
		inter.OnAdLoaded += (sender, args) => { statusLabel.text = "inter loaded!"; };

		//reward init
		_adUnit = new AdUnit { unitId = "YOUR_REWARDED_PLACEMENT_ID", adPlatform = "facebook", adType = "reward", priority = 0 };
		rewardBroker = new FacebookRewardBroker(_adUnit, this.gameObject);
		rewardBroker.OnAdFailedToLoad += (sender, args) => { statusLabel.text = "Load reward failed:" + args.Message; };
		rewardBroker.OnAdLoaded += (sender, args) => { statusLabel.text = " reward loaded!"; };

		//native init
		_adUnit = new AdUnit { unitId = "YOUR_NATIVE_PLACEMENT_ID", adPlatform = "facebook", adType = "native", priority = 0 };
		nativeBroker = new FacebookNativeBroker(_adUnit, this.gameObject);
		nativeBroker.OnAdLoaded += (sender, args) => { statusLabel.text = " native loaded!"; };
		nativeBroker.OnAdFailedToLoad += (sender, args) => { statusLabel.text = "Loaded native failed:" + args.Message; };
		// Native also reports close, raised by the broker's Hide or by onPanelDisable after a
		// Show.
		nativeBroker.OnAdClosed += (sender, args) => { statusLabel.text = "Loaded native OnAdClosed!"; };
	}

	public void loadBanner()
	{
		statusLabel.text = "Loading Banner...";
		if (banner != null)
		{
			banner.LoadAD();
		}
	}

	public void showBanner()
	{
		statusLabel.text = "show Banner ...";
		if (banner != null)
		{
			banner.Show();
		}
	}

	public void HideBanner()
	{
		statusLabel.text = "Hide Banner ...";
		if (banner != null)
		{
			banner.Hide();
		}
	}

	public void loadInter()
	{
		statusLabel.text = "load Inter ...";
		if (inter != null)
		{
			inter.LoadAD();
		}
	}

	public void showInter()
	{
		statusLabel.text = "show Inter ...";
		if (inter != null)
		{
			inter.Show();
		}
	}

	public void loadReward()
	{
		statusLabel.text = "loadReward ...";
		if (rewardBroker != null)
		{
			rewardBroker.LoadAD();
		}
	}

	public void showReward()
	{
		statusLabel.text = "showReward ...";
		if (rewardBroker != null)
		{
			rewardBroker.Show();
		}
	}

	public void loadNative()
	{
		statusLabel.text = "loadNative ...";
		if (nativeBroker != null)
		{
			nativeBroker.LoadAD();
		}
	}

	public void ChangeNativeState()
	{
		// If a native ad was shown into this panel, its broker has a handler on the panel's
		// BehaviorHelper OnDisableHandler, and that handler raises the close reported in Start.
		NativePanel.SetActive(!NativePanel.activeSelf);
	}

	public void showNative()
	{
		statusLabel.text = "showNative ...";
		if (nativeBroker != null)
		{
			// Show does nothing unless the native ad is loaded and valid. NativePanel must contain
			// every child object the broker looks up by name.
			nativeBroker.Show(NativePanel);
		}
	}

	// Update is called once per frame
	void Update()
	{

	}
}
