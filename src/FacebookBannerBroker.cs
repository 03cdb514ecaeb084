/*
 * Wraps one Audience Network AdView as a banner broker. LoadAD replaces the view and maps its
 * callbacks to the base events. Show places the view at the position chosen in the constructor.
 * Hide disposes the view, so another LoadAD is needed before the next Show.
 */
using AudienceNetwork;

public class FacebookBannerBroker : BannerBroker
{
	private AdView bannerView;

	AdPosition adPosition;

	public FacebookBannerBroker(AdUnit unitID, UnityEngine.GameObject root, BannerPosition pos = BannerPosition.Bottom) : base(unitID, root)
	{
		// Center maps to CUSTOM, and any unlisted value falls back to BOTTOM.
		switch (pos)
		{
			case BannerPosition.Bottom:
				adPosition = AdPosition.BOTTOM;
				break;
			case BannerPosition.Top:
				adPosition = AdPosition.TOP;
				break;
			case BannerPosition.Center:
				adPosition = AdPosition.CUSTOM;
				break;
			default:
				adPosition = AdPosition.BOTTOM;
				break;
		}
	}

	public override void LoadAD()
	{
		if (bannerView != null)
		{
			bannerView.Dispose();
		}
		// mIsReady is cleared here and set only by the load callback, which also feeds IsLoaded.
		mIsReady = false;

		this.bannerView = new AdView(mAdUnit.unitId, AdSize.BANNER_HEIGHT_50);

		bannerView.Register(mRoot);

		// Set delegates to get notified on changes or when the user interacts with the ad.
		bannerView.AdViewDidLoad = (delegate ()
		{
			mIsReady = true;
			this.HandleAdLoaded(this, new System.EventArgs());
		});
		bannerView.AdViewDidFailWithError = this.OnBannerFailedToLoad;
		bannerView.AdViewWillLogImpression = (delegate ()
		{
			this.HandleAdOpened(this, new System.EventArgs());
		});
		bannerView.AdViewDidClick = (delegate ()
		{

			this.HandleAdLeftApplication(this, new System.EventArgs());

		});

		bannerView.LoadAd();

		base.LoadAD();
	}

	public override void Show()
	{

		// After Hide or before any LoadAD, there is no view, and only base.Show runs.
		if (bannerView != null)
		{
			bannerView.Show(adPosition);
		}

		base.Show();
	}

	public override void Hide()
	{
		mIsReady = false;
		DebugUtils.DebugLog("Broker log   FacebookBannerBroker  Hide");
		if (bannerView != null)
		{
			bannerView.Dispose();
		}

		bannerView = null;

	}

	public override bool IsLoaded()
	{
		return mIsReady;
	}

	private void OnBannerFailedToLoad(string error)
	{
		FailedEventArgs args = new FailedEventArgs();
		string[] subStr = error.Split(":".ToCharArray());
		// The error text is split on every colon. "a:b" yields "b", while "a:b:c" or text with no
		// colon is kept whole.
		args.Message = subStr.Length != 2 ? error : subStr[1];
		this.HandleAdFailedToLoad(this, args);
	}
}
