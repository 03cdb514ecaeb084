/*
 * Wraps an AdMob BannerView. Every LoadAD destroys any existing view and creates a new
 * standard-size banner at the chosen position, routing its callbacks to the base handlers.
 * mIsReady is set on load and cleared by Hide, and Show reloads before showing.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;


public class AdmobBannerBroker : BannerBroker
{
    BannerView bannerView;
    protected AdPosition adPosition;
    /// <summary>
    /// The cast converts by numeric value, so BannerPosition values must line up with AdPosition
    /// (Bottom is 1 in both). No root object is passed to the base.
    /// </summary>
    public AdmobBannerBroker(AdUnit unitID, BannerPosition pos = BannerPosition.Bottom) : base(unitID, null)
    {
        adPosition = (AdPosition)pos;
    }
    public override bool IsLoaded()
    {
        return mIsReady;
    }
    public override void LoadAD()
    {
        // Hiding first destroys the previous view and resets mIsReady, so only one banner object
        // exists at a time.
        if (bannerView != null)
        {
            Hide();
        }

        bannerView = new BannerView(mAdUnit.unitId, AdSize.Banner, adPosition);

        // Register for ad events.
        bannerView.OnAdLoaded += (sender, args) =>
        {
            // Ready is marked before the base handler queues OnAdLoaded, so IsLoaded is already
            // true when subscribers run.
            mIsReady = true;
            HandleAdLoaded(sender, args);
        };
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        bannerView.OnAdOpening += HandleAdOpened;
        bannerView.OnAdClosed += HandleAdClosed;
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
        // Load a banner ad.
        bannerView.LoadAd(CreateAdRequest());
        base.LoadAD();
    }
    /// <summary>
    /// Adapts the SDK failure args to FailedEventArgs. The inner call picks the base overload
    /// because the argument type differs.
    /// </summary>
    public void HandleAdFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
    {
        FailedEventArgs fargs = new FailedEventArgs();
        fargs.Message = args.Message;
        HandleAdFailedToLoad(sender, fargs);
    }
    /// <summary>
    /// Each Show builds and loads a new banner, then shows it at once. mIsReady stays false until
    /// that new load completes.
    /// </summary>
    public override void Show()
    {
        LoadAD();
        DebugUtils.DebugLog("Broker log  Show   "+ (bannerView == null));
        bannerView.Show();
        base.Show();
    }
    public override void Hide()
    {
        DebugUtils.DebugLog("Broker log   AdmobBannerBroker  Hide");
        mIsReady = false;
        if (bannerView != null)
        {
            bannerView.Hide();
            bannerView.Destroy();
            bannerView = null;
        }
    }
}
