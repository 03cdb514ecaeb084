using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Base of the game's screens and pop-ups: a tap lock (clickable) and the rewarded-video and
/// interstitial listeners on WWGMADManager. Declares no Unity lifecycle methods, so each
/// subclass keeps its own Awake/OnEnable/OnDisable with the access it chose.
/// </summary>
public class GameParentScript : MonoBehaviour
{
    /// <summary>
    /// Tap lock of the screen; starts unlocked.
    /// </summary>
    protected bool clickable = true;

    /// <summary>
    /// Set when the video of the current AddRewardListener finishes; the close handler reads it
    /// to pay or not.
    /// </summary>
    protected bool rewardComplete = false;

    private GameObject pressedButton;
    private Vector3 pressedButtonScale;

    #region Rewarded video
    /// <summary>
    /// Subscribes this screen to the next rewarded video. Calling it again does not subscribe
    /// twice, and each call starts with rewardComplete false.
    /// </summary>
    public void AddRewardListener()
    {
        RemoveRewardListener();
        rewardComplete = false;
        WWGMADManager.Instance.OnRewardComplete += RewardAdComplete;
        WWGMADManager.Instance.OnRewardClick += RewardAdClick;
        WWGMADManager.Instance.OnRewardClose += RewardAdClose;
    }

    public void RemoveRewardListener()
    {
        WWGMADManager.Instance.OnRewardComplete -= RewardAdComplete;
        WWGMADManager.Instance.OnRewardClick -= RewardAdClick;
        WWGMADManager.Instance.OnRewardClose -= RewardAdClose;
    }

    /// <summary>
    /// Raised before the close; only records that the reward was earned.
    /// </summary>
    private void RewardAdComplete(object sender, EventArgs args)
    {
        rewardComplete = true;
    }

    public virtual void RewardAdClick(object sender, EventArgs args)
    {
        DebugUtils.DebugLog("RewardAdClick " + name);
    }

    /// <summary>
    /// Subclasses pay here when rewardComplete is true; the base pays nothing.
    /// </summary>
    public virtual void RewardAdClose(object sender, EventArgs args)
    {
        DebugUtils.DebugLog("RewardAdClose " + name + " rewardComplete=" + rewardComplete);
    }
    #endregion

    #region Interstitial
    /// <summary>
    /// Shows the interstitial of scene with this screen's close and click handlers attached, and
    /// counts it for the daily remove-ads offer. The caller has checked that it is ready.
    /// </summary>
    public void AdBreakShowInter(string scene)
    {
        WWGMADManager.Instance.OnInterClose -= InterAdClose;
        WWGMADManager.Instance.OnInterClick -= InterAdClick;
        WWGMADManager.Instance.OnInterClose += InterAdClose;
        WWGMADManager.Instance.OnInterClick += InterAdClick;
        ApplicationModel.ChangeDaliySPRemoveAdAdTime();
        WWGMADManager.Instance.ShowInter(scene);
    }

    public virtual void InterAdClick(object sender, EventArgs args)
    {
        StatisticsController.Instance.LogInterAdClick(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPos);
        RemoveInterAdClickListener();
    }

    /// <summary>
    /// Detaches both handlers and logs the close at LogModel's current ad position, which
    /// overrides set before calling this.
    /// </summary>
    public virtual void InterAdClose(object sender, EventArgs args)
    {
        WWGMADManager.Instance.OnInterClose -= InterAdClose;
        RemoveInterAdClickListener();
        StatisticsController.Instance.LogInterAdClose(LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPos);
    }

    public void RemoveInterAdClickListener()
    {
        WWGMADManager.Instance.OnInterClick -= InterAdClick;
    }
    #endregion

    /// <summary>
    /// Press feedback for buttons marked with ButtonTouch: on press (true) the one under the
    /// pointer shrinks a little, on release (false) it returns to its size.
    /// </summary>
    public void GetMousePointLayerButton(bool press)
    {
        if (!press)
        {
            if (pressedButton != null)
            {
                pressedButton.transform.DOScale(pressedButtonScale, 0.1f);
                pressedButton = null;
            }
            return;
        }
        // Without an event system nothing of the UI can be under the pointer.
        if (EventSystem.current == null)
        {
            return;
        }
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = Input.mousePosition;
        List<RaycastResult> raycastResultList = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, raycastResultList);
        foreach (RaycastResult result in raycastResultList)
        {
            if (result.gameObject.GetComponent<ButtonTouch>() != null)
            {
                pressedButton = result.gameObject;
                pressedButtonScale = pressedButton.transform.localScale;
                pressedButton.transform.DOScale(pressedButtonScale * 0.9f, 0.1f);
                return;
            }
        }
    }
}
