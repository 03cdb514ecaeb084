/*
 * Adapts one Unity Monetization interstitial placement to the broker interface. The SDK's static
 * state-change event is filtered by placement id and stored through currentState. The setter
 * passes the state on only after LoadAD has set mRequestLoaded, so earlier states are kept but not
 * reported. HandleStateChange turns Ready into a loaded event and Disabled, NoFill or NotAvailable
 * into a failure; Waiting is left to a later SDK callback. After each show, HandleShowResult
 * clears the request and marks the state NotAvailable, so the next LoadAD has to find the
 * placement ready again.
 */
using UnityEngine;
using UnityEngine.Monetization;

public class UnityInterstitialBroker : InterstitialBroker
{
  
    /// <summary>
    /// Captured from the SDK when the placement becomes Ready, or by polling in LoadAD; Show plays
    /// it.
    /// </summary>
    protected ShowAdPlacementContent interstitial;
    protected bool mRequestLoaded = false;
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
            if (mRequestLoaded)
            {
                HandleStateChange(mCurrentState);
            }
        }
    }
    
    public UnityInterstitialBroker(AdUnit unitID, GameObject root) : base(unitID)
    {
        mRoot = root;
        // Every instance subscribes to the same static SDK event, and the handler drops other
        // placements' ids.
        Monetization.onPlacementContentStateChange += HandlePlacementContentStateChange;
    }

    protected void HandleStateChange(PlacementContentState state)
    {
        // Nothing is reported before LoadAD, and a loaded ad is not reported twice until Show
        // clears isLoaded.
        if (!mRequestLoaded || isLoaded)
        {
            return;
        }

        DebugUtils.DebugLog("Broker log HandleStateChange:" + state);
        switch (state)
        {
            case PlacementContentState.Disabled:
                {

                    // None of these failure messages contains "Network Error" or "Internal error",
                    // so UnitLoadScheduler.tryLoad backs them off with the longer cap of 6.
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

    protected void HandlePlacementContentStateChange(object sender, PlacementContentStateChangeEventArgs args)
    {

        if (args.placementId.Equals(mAdUnit.unitId))
        {
            Debug.Log("Broker log HandlePlacementContentStateChange:" + args.placementId + " " + args.newState + " mRequestLoaded:" + mRequestLoaded);
            if (args.newState == PlacementContentState.Ready)
            {
                interstitial = args.placementContent as ShowAdPlacementContent;
            }

            // The state goes through the setter, so a state that arrives after LoadAD is handled
            // at once.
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
            // The SDK is polled in case it became ready without a callback. The field is written
            // directly, so the state is handled once by the call below and not again by the
            // setter. Right after construction with the SDK not ready, the state stays Waiting and
            // nothing is reported; after a show it is NotAvailable, and this call reports a
            // failure.
            if (Monetization.IsReady(mAdUnit.unitId))
            {
                interstitial = Monetization.GetPlacementContent(mAdUnit.unitId) as ShowAdPlacementContent;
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
            // isLoaded is cleared so that the next Ready is reported again; base.Show runs whether
            // or not an ad was played.
            interstitial.Show(HandleShowResult);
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
        // Clearing the request stops late SDK states from being reported until LoadAD is called
        // again.
        mRequestLoaded = false;
        mCurrentState = PlacementContentState.NotAvailable;
        switch (result)
        {
            case ShowResult.Finished:
                DebugUtils.DebugLog("Broker log The ad was successfully shown.");
                // Every show result ends as a close, which UnitLoadScheduler uses to re-queue this
                // broker for a fresh load.
                HandleAdClosed(this, new System.EventArgs());
                break;
            case ShowResult.Skipped:
                HandleAdClosed(this, new System.EventArgs());
                DebugUtils.DebugLog("Broker log The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                HandleAdClosed(this, new System.EventArgs());
                DebugUtils.DebugLog("Broker log The ad failed to be shown.");
                break;
        }
    }
}
