/*
 * Drives one Unity Monetization rewarded placement through the same request and state cycle as the
 * interstitial broker, but keeps its own isLoaded flag. SDK state changes for this placement id
 * are stored through currentState and reported through HandleStateChange only after LoadAD. Ready
 * becomes a loaded event, and Disabled, NoFill or NotAvailable become failures. When a show ends,
 * only a finished video raises the rewarded event, and every result then raises a close. After
 * that, the request is cleared and the state is left NotAvailable until the SDK reports Ready
 * again.
 */
using UnityEngine;
using UnityEngine.Monetization;

public class UnityRewardVideoBroker : RewardVideoBroker
{
    /// <summary>
    /// Set from the Ready event or from polling in LoadAD; Show plays this content.
    /// </summary>
    protected ShowAdPlacementContent rewardVideo;
    protected bool mRequestLoaded = false;
    /// <summary>
    /// Set on Ready and cleared by Show; while true, HandleStateChange reports nothing more.
    /// </summary>
    protected bool isLoaded = false;
    protected PlacementContentState mCurrentState = PlacementContentState.Waiting;
    protected PlacementContentState currentState
    {
        get
        {
            return mCurrentState;
        }
        set
        {
            mCurrentState = value;
            // States that arrive before LoadAD are only stored, and LoadAD replays them.
            if (mRequestLoaded)
            {
                HandleStateChange(mCurrentState);
            }
        }
    }

    public UnityRewardVideoBroker(AdUnit unitID) : base(unitID)
    {
        // Unlike the interstitial broker, this one takes no root object; every instance listens to
        // the shared static SDK event.
        Monetization.onPlacementContentStateChange += HandlePlacementContentStateChange;
    }

    protected void HandleStateChange( PlacementContentState state)
    {
        // Returns early before a request is made, or while a loaded ad is still waiting to be
        // shown.
        if (!mRequestLoaded || isLoaded)
        {
            return;
        }

        DebugUtils.DebugLog("Broker log HandleStateChange:" + state);
        switch (state)
        {
            case PlacementContentState.Disabled:
                {

                    // These messages fall outside tryLoad's network check, so a scheduler retries
                    // them with the exponent capped at 6.
                    FailedEventArgs args = new FailedEventArgs();
                    args.Message = "disabled";
                    HandleAdFailedToLoad(this, args);
                    break;
                }
            case PlacementContentState.NoFill:
                {
                    FailedEventArgs args = new FailedEventArgs();
                    args.Message = "No Fill";
                    HandleAdFailedToLoad(this, args);
                    break;
                }
            case PlacementContentState.NotAvailable:
                {

                    FailedEventArgs args = new FailedEventArgs();
                    args.Message = "NotAvailable";
                    HandleAdFailedToLoad(this, args);
                    break;
                }
            case PlacementContentState.Ready:
                {
                    isLoaded = true;
                    HandleAdLoaded(this, new System.EventArgs());
                    break;
                }

            case PlacementContentState.Waiting:
                {
                    break;
                }
        }
    }

    //不同的Mediation广告执行相同操作逻辑，根据场景的成功与否触发不同的响应
    protected void HandlePlacementContentStateChange(object sender, PlacementContentStateChangeEventArgs args)
    {

        // Only this broker's placement id is handled; the content is taken before the state is
        // set, so a Ready report finds it in place.
        if (args.placementId.Equals(mAdUnit.unitId))
        {
            Debug.Log("Broker log HandlePlacementContentStateChange:" + args.placementId + " " + args.newState + " mRequestLoaded:" + mRequestLoaded);
            if (args.newState == PlacementContentState.Ready)
            {
                rewardVideo = args.placementContent as ShowAdPlacementContent;
            }

            currentState = args.newState;
        }

    }

    public override void Hide()
    {
    }

    public override void LoadAD()
    {
        base.LoadAD();
        mRequestLoaded = true;
        Debug.Log("Broker log HandlePlacementContentStateChange: LoadAD mRequestLoaded:" + mRequestLoaded);
        //重复加载，需调用未处理HandleStateChange逻辑
        if (currentState == PlacementContentState.Ready)
        {
            HandleStateChange(mCurrentState);
        }
        else
        {
            // Polls the SDK in case it was already ready, writing the field directly so the state
            // is handled just once by the call below.
            if (Monetization.IsReady(mAdUnit.unitId))
            {
                rewardVideo = Monetization.GetPlacementContent(mAdUnit.unitId) as ShowAdPlacementContent;
                mCurrentState = PlacementContentState.Ready;
            }

            HandleStateChange(mCurrentState);
        }
    }

    public override bool IsLoaded()
    {
        return isLoaded;
    }

    public override void Show()
    {
        DebugUtils.DebugLog("Broker log Show:" + mAdUnit);
        if (isLoaded)
        {
            // Clearing isLoaded means a second Show only logs until the next Ready is reported.
            rewardVideo.Show(HandleShowResult);
            isLoaded = false;            
        }
        else
        {
            DebugUtils.DebugLog("Broker log Ad not loaded:" + mAdUnit);
        }
        base.Show();
    }

    protected void HandleShowResult(ShowResult result)
    {
        // Resetting the request and state means a later LoadAD reports a failure unless the SDK
        // says the placement is ready again.
        mRequestLoaded = false;
        mCurrentState = PlacementContentState.NotAvailable;
        switch (result)
        {
            case ShowResult.Finished:
                DebugUtils.DebugLog("Broker log The ad was successfully shown.");
                // Only Finished raises the rewarded event; Skipped and Failed just log here, and
                // no reward-skipped event is raised.
                HandleRewardBasedVideoRewarded(this, new System.EventArgs());
                break;
            case ShowResult.Skipped:
                DebugUtils.DebugLog("Broker log The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                DebugUtils.DebugLog("Broker log The ad failed to be shown.");
                break;
        }
        // Every result, skipped and failed included, ends in a close, and on Finished that comes
        // after the reward.
        HandleAdClosed(this, new System.EventArgs());
    }
}
