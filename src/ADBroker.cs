/*
 * Base class for ad-network wrappers. A subclass creates the network's ad object, subscribes its
 * callbacks to the protected Handle methods here, and calls base.LoadAD and base.Show so that load
 * and show timings get recorded. The handlers re-raise the matching public events through
 * UnityMainThreadDispatcher, so subscribers run on Unity's main thread, and they report results to
 * StatisticsController. mHasLoaded limits each load to one success-or-failure statistic.
 * obtainReward is set by the reward callback and cleared when an ad loads or closes.
 */
using System;
using Facebook.Unity;
using GoogleMobileAds.Api;
using UnityEngine;
using Random = UnityEngine.Random;

public abstract class ADBroker
{
    public event EventHandler<EventArgs> OnAdLoaded;

    public event EventHandler<FailedEventArgs> OnAdFailedToLoad;

    public event EventHandler<EventArgs> OnAdOpening;

    public event EventHandler<EventArgs> OnAdClosed;

    public event EventHandler<EventArgs> OnAdLeavingApplication;

    public event EventHandler<EventArgs> OnAdRewarded;

    public event EventHandler<EventArgs> OnAdRewardSkiped;

    /// <summary>
    /// Unit configuration for this broker. Its unitId is what the network receives, and the whole
    /// unit is what statistics calls are keyed by.
    /// </summary>
    protected AdUnit mAdUnit;
    public AdUnit AdUnit { get { return mAdUnit; } }
    protected string mAdType;
    protected float mAutoRetryInterval = 60f;


    /// <summary>
    /// Set true as soon as the reward callback arrives, on the caller's thread. Cleared by
    /// HandleAdLoaded and HandleAdClosed.
    /// </summary>
    protected bool obtainReward = false;
    public ADBroker(AdUnit adUnit, string adType)
    {
        mAdUnit = adUnit;
        mAdType = adType;
    }

    /// <summary>
    /// Builds a fresh AdMob request on each call. The simulator and the listed device ids are
    /// registered as test devices, and the request is marked as not child-directed. Subclasses pass
    /// the result straight to their LoadAd call.
    /// </summary>
    protected AdRequest CreateAdRequest()
    {
        AdRequest.Builder builder=new AdRequest.Builder();
        builder.AddTestDevice(AdRequest.TestDeviceSimulator);
        builder.AddTestDevice("TEST_DEVICE_ID_1");
        builder.AddTestDevice("TEST_DEVICE_ID_2");
        builder.AddTestDevice("TEST_DEVICE_ID_3");
        builder.AddTestDevice("TEST_DEVICE_ID_4");
        builder.AddTestDevice("TEST_DEVICE_ID_5");
        builder.AddTestDevice("TEST_DEVICE_ID_6");

        builder.TagForChildDirectedTreatment(false);
        return builder.Build();
    }
    public abstract bool IsLoaded();
    public abstract void Hide();
    /// <summary>
    /// Stamps startShowTime and logs a show request. HandleAdOpened later measures the show delay
    /// from this stamp, so subclasses call this after they trigger the network show.
    /// </summary>
    public virtual void Show()
    {
        startShowTime = Time.realtimeSinceStartup;
        StatisticsController.Instance.LogAdRequestStartShow(mAdUnit);

    }
    public abstract void Show(UnityEngine.GameObject panel);
    protected double startLoadTime;
    protected double startShowTime;
    /// <summary>
    /// Stamps startLoadTime, logs a load request and clears mHasLoaded, so the next loaded or
    /// failed callback records one outcome statistic for this load.
    /// </summary>
    public virtual void LoadAD()
    {
        DebugUtils.DebugLog("Broker log  start  LoadAD:"+mAdUnit);
        startLoadTime = Time.realtimeSinceStartup;
        StatisticsController.Instance.LogAdRequestLoad(mAdUnit);
        mHasLoaded = false;
    }
    /// <summary>
    /// False after LoadAD and set by the first loaded or failed callback. A second callback in the
    /// same cycle, such as a failure after a load, still raises its event but logs no statistic.
    /// </summary>
    protected bool mHasLoaded = false;
    /// <summary>
    /// obtainReward is cleared right away on the calling thread, while the event and the statistic
    /// run later in the queued action. Example: LoadAD at 10.0 s and the callback dispatched at
    /// 12.5 s gives a logged delay of 2.5.
    /// </summary>
    protected void HandleAdLoaded(object sender, EventArgs args)
    {
        obtainReward = false;
        UnityMainThreadDispatcher.Instance().Enqueue(() =>
        {
            if (OnAdLoaded != null)
            {
                OnAdLoaded(this, args);
            }
            DebugUtils.DebugLog ("Broker log  Ad Loaded Delay:" + (Time.realtimeSinceStartup - startLoadTime));
            if (!mHasLoaded)
            {
                mHasLoaded = true;
                StatisticsController.Instance.LogAdRequestSuccess(mAdUnit, Time.realtimeSinceStartup - startLoadTime);
            }
        });
        DebugUtils.DebugLog("Broker log Handle Ad Loaded event received");
    }
    /// <summary>
    /// Mirrors HandleAdLoaded. A failure counts as this load's outcome, so it also sets mHasLoaded
    /// and blocks a later success statistic.
    /// </summary>
    protected void HandleAdFailedToLoad(object sender, FailedEventArgs args)
    {
      DebugUtils.DebugLog("Broker log Handle  FailedToLoad event received with message: " + args.Message +" "+ mAdUnit);
        UnityMainThreadDispatcher.Instance().Enqueue(() => {
            if (OnAdFailedToLoad != null)
            {
                OnAdFailedToLoad(this, args);
            }
            if (!mHasLoaded)
            {
                mHasLoaded = true;
                StatisticsController.Instance.LogAdRequestFail(mAdUnit, args.Message, Time.realtimeSinceStartup - startLoadTime);
            }
            DebugUtils.DebugLog("Broker log   AdFailedToLoad Delay:" + (Time.realtimeSinceStartup - startLoadTime)+" "+ mAdUnit);
        });
    }

   

    /// <summary>
    /// Logs the time since the last Show call on every open. Unlike load outcomes, this is not
    /// limited to once per load.
    /// </summary>
    protected void HandleAdOpened(object sender, EventArgs args)
    {
        DebugUtils.DebugLog("Broker log   Handle  Ad Opened event received!");
        UnityMainThreadDispatcher.Instance().Enqueue(() =>
        {
            if (OnAdOpening != null)
            {
                OnAdOpening(this, args);
            }
            UnityEngine.MonoBehaviour.print ("Broker log show Delay:" + (Time.realtimeSinceStartup - startShowTime));
            StatisticsController.Instance.LogAdRequestShow(mAdUnit, Time.realtimeSinceStartup - startShowTime);
        });
    }

    /// <summary>
    /// The reward flag is reset before the close event is queued. A subscriber that checks
    /// obtainReward on close therefore sees false.
    /// </summary>
    protected void HandleAdClosed(object sender, EventArgs args)
    {
        obtainReward = false;
        DebugUtils.DebugLog("Broker log   Handle AD Closed event received "+mAdUnit);

        UnityMainThreadDispatcher.Instance().Enqueue(() =>
        {
            if (OnAdClosed != null)
            {
                OnAdClosed(this, args);
            }
        });

    }

    /// <summary>
    /// The event is queued only if a subscriber exists when the callback arrives. The statistic is
    /// logged immediately on the calling thread with mAdType and unitId.
    /// </summary>
    protected void HandleAdLeftApplication(object sender, EventArgs args)
    {
        DebugUtils.DebugLog("Broker log   Handle AD LeftApplication event received");
        if (OnAdLeavingApplication != null)
        {
            UnityMainThreadDispatcher.Instance().Enqueue(() =>
            {
                OnAdLeavingApplication(this, args);
            });
        }
        StatisticsController.Instance.LogAdLeavingApplication(mAdType, mAdUnit.unitId);

    }

    protected void HandleRewardSkiped(object sender, EventArgs args)
    {


        DebugUtils.DebugLog("Broker log   Handle AD HandleRewardSkiped event received");
        if (OnAdRewardSkiped != null)
        {
            UnityMainThreadDispatcher.Instance().Enqueue(() =>
            {
                OnAdRewardSkiped(this, args);
            });
        }

    }

    /// <summary>
    /// Public so it can be wired directly to a network reward callback. The flag is set before the
    /// event is queued, so it is already true by the time subscribers run.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, EventArgs args)
    {
        DebugUtils.DebugLog("Broker log   Handle RewardBasedVideoLoaded event received");
        obtainReward = true;
        if (OnAdRewarded != null)
        {
            UnityMainThreadDispatcher.Instance().Enqueue(() =>
            {
                OnAdRewarded(this, args);
            });
        }

    }
}
