/*
 * Abstract base for play screens, holding shared UI references and session flags. It resets saved
 * score and resurrection counters when enabled and disabled. It decides on interstitial ads and
 * the follow-up remove-ads popup, and tests whether the pointer is over a button. Subclasses fill
 * in the empty virtual hooks such as pausing and returning to the game. BaseStageController reads
 * stageBoxPopTime and gameover from here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class PlayController : GameParentScript
{
    [SerializeField]
    public GameObject Canvas;
    [SerializeField]
    public GameObject rewardStarPanel;
    [SerializeField]
    public GameObject PauseGame;
    [SerializeField]
    public GameObject storeStarInfo;
    [SerializeField]
    public GameObject Resurrection;
    [SerializeField]
    public GameObject SpRemoveAdPopPre;
    [SerializeField]
    public StageController stageController;
    [SerializeField]
    public GameObject StagePage;//场景选择页面
    [SerializeField]
    public GameObject Stage;
    [SerializeField]
    public GameInAniController gameInAniController;
    [HideInInspector]
    public bool gameover=false;
    public bool pause;
    protected bool isLearn;
    [HideInInspector]
    public bool isSpRemoveAdShow = false;
    /// <summary>
    /// Counts stage box video prompts shown in this session. It is set back to 0 in OnEnable.
    /// </summary>
    [HideInInspector]
    public int stageBoxPopTime = 0;

    public void DisableFunc()
    {
        // KillAll stops every active DOTween tween, not only those started by this controller.
        ApplicationModel.Score = 0;          
        ApplicationModel.HighScore = 0;
        ApplicationModel.resurrectionVideoTime = 0;
        ApplicationModel.ResurrectionTime = 0;
        // 释放tweeen
        DG.Tweening.DOTween.KillAll();
    }

    public virtual bool ShowInter(int playTime)
    {
        // ShowInterAndLog decides from the play time and the configured interval. A true result
        // means the interstitial was requested.
        if (ApplicationModel.ShowInterAndLog(playTime, GameFinalData.showInterAdGameTime, LogModel.Instance.gametype, LogModel.Instance.gamemode, LogModel.Instance.adPos, "main_inter"))
        {
            AdBreakShowInter("main_inter");
            return true;
        }
        return false;
    }


    public override void InterAdClose(object sender, System.EventArgs args)
    {
        base.InterAdClose(sender, args);
        // The remove-ads popup is only considered after an interstitial closes.
        ShowSpRemoveAdPage();
    }

    public void ShowSpRemoveAdPage()
    {
        // The popup needs at least 5 ad shows today and no popup yet today. Four shows returns
        // early; five shows with a pop count of 0 goes on.
        if (ApplicationModel.daliySPRemoveAd.dailyAdShowTime < 5||ApplicationModel.daliySPRemoveAd.dailySpPopTime >= 1)
        {
            return;
        }

         GameObject popObj = GameObject.Instantiate(SpRemoveAdPopPre,Canvas.transform);
         popObj.transform.localScale = Vector3.one;
         popObj.SetActive(true);
         SPRemoveAd pop = popObj.GetComponent<SPRemoveAd>();
        // The popup calls CloseSpRemoveAdPage back on this controller when it closes.
        pop.playManager = this;
         isSpRemoveAdShow = true;
        
    }

    public virtual void CloseSpRemoveAdPage()
    {
       
    }

    public void SetOpenStorePage()
    {
        StoreController storeController = storeStarInfo.GetComponent<StoreController>();
        // Marks the store as opened from gameplay for any store page opened from here.
        storeController.openStorePage = StoreController.OpenStorePage.GAMEPLAY;
    }

    public void OnEnableFunc()
    {
        ApplicationModel.resurrectionVideoTime = 0;
        ApplicationModel.ResurrectionTime = 0;

        LogController.GameIn();
        SetOpenStorePage();
    }

    public virtual void PauseFun()
    {

    }

    public virtual void BackGameOption()
    {
    }

    public virtual void PassStageBackGameOption()
    {

    }

    public virtual void ResurrectionBackGame()
    {

    }

    public virtual void PropLearnEffectCancel()
    {

    }

    public virtual void GameOverAnimation()
    {

    }

    public bool ifPointOnSomeBtn()
    {
        //是否点击到按钮上
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        // Casts at the current mouse position through every raycaster in the event system.
        eventData.position = Input.mousePosition;
        List<RaycastResult> raycastResultList = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, raycastResultList);
        if (raycastResultList.Count > 0)
        {
            foreach (RaycastResult result in raycastResultList)
            {
                // GetComponentInChildren also checks the hit object itself. A hit on a button, or
                // on anything that has a button below it, counts.
                if (result.gameObject.GetComponentInChildren<Button>() != null)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public virtual void OnEnable()
    {
        isSpRemoveAdShow = false;
        // Incremented on every enable. BaseStageController sets it to 0 when it shows its prompt.
        ApplicationModel.CountForShowStageBoxPop ++;
        stageBoxPopTime = 0;
    }
}
