/*
 * Wraps an AdMob InterstitialAd. Each LoadAD replaces the ad object with a new one wired to the
 * base handlers. Show displays the ad only if it has loaded, and Hide does nothing.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;


public class AdmobInterstitialBroker : InterstitialBroker
{
    protected InterstitialAd interstitial;
    public AdmobInterstitialBroker(AdUnit unitID) : base(unitID)
    {
    }
    public override void LoadAD()
    {
        // The previous interstitial is destroyed before it is replaced, so the old native object
        // is released.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(mAdUnit.unitId);

        // Register for ad events.
        interstitial.OnAdLoaded += HandleAdLoaded;
        interstitial.OnAdFailedToLoad += HandleAdFailedToLoad;
        interstitial.OnAdOpening += HandleAdOpened;
        interstitial.OnAdClosed += HandleAdClosed;
        interstitial.OnAdLeavingApplication += HandleAdLeftApplication;

        // Load an interstitial ad.
        interstitial.LoadAd(CreateAdRequest());
        base.LoadAD();
    }
    /// <summary>
    /// Converts the SDK failure args into FailedEventArgs for the base handler.
    /// </summary>
    public void HandleAdFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
    {
        FailedEventArgs fargs = new FailedEventArgs();
        fargs.Message = args.Message;
        HandleAdFailedToLoad(sender, fargs);
    }
    public override bool IsLoaded()
    {
        // Reports false until LoadAD has created an interstitial.
        return interstitial != null ? interstitial.IsLoaded() : false;
    }
    /// <summary>
    /// When nothing is loaded, nothing is displayed, but base.Show still stamps the start time and
    /// logs a show request.
    /// </summary>
    public override void Show()
    {
        if (interstitial != null)
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
        }
        base.Show();
    }
    public override void Hide()
    {
    }
}
