/*
 * Mode-selection panel for the Laps game. Each time the panel is enabled, it slides its item group
 * into view and shows two high scores read from saved preferences. Each mode button counts the
 * play, adds the mode's name to a saved comma-separated list and bumps a saved count of distinct
 * modes, sets the current mode, and then slides the items out. ItemsDoMoveOut's completion
 * callback decides what happens next: it either hides the panel or shows ads and loads the "Laps"
 * scene, so nothing changes until the 0.4 s slide ends.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = System.Random;

public class LapsModelSelectController : MonoBehaviour
{
    // Start is called before the first frame update
    [SerializeField]
    private GameObject EndLessScoreText;
    [SerializeField]
    private GameObject ChallengeScoreText;
    [SerializeField]
    private GameObject items;

    void Start()
    {
            
    }

    public void OnEnable()
    {
        // Returns the items to local x 0 over 0.3 s, undoing the 1200 offset that an earlier
        // slide-out left behind.
        ItemsDoMoveIn();
        
        // The labels are refreshed on every enable, so they show whatever scores were saved since
        // the panel was last open.
        ChangeEndLessScoreText();

    }
    
    public void OnDisable()
    {
            
    }


    public void ItemsDoMoveOut(bool close)
    {
        // The callback runs only when the 0.4 s tween completes, so hiding the panel or leaving
        // the scene always waits for the slide out.
        items.transform.DOLocalMoveX(1200, 0.4f).OnComplete(delegate
        {
            if (close)
            {
                // Deactivating means the next activation runs OnEnable again, which slides the
                // items back in.
                gameObject.SetActive(false);
                
            }
            else
            {
                ShowInterAndBanner();
                SceneManager.LoadScene("Laps");
            }
        });
    }
    
    
    
    public void ItemsDoMoveIn()
    {
        items.transform.DOLocalMoveX(0, 0.3f);
    }

    public void ChangeEndLessScoreText()
    {
        // Concatenating with an empty string turns the stored int into label text.
        EndLessScoreText.GetComponent<TextMeshProUGUI>().text = "" + GameUtils.GetPreInt(LapsFinalData.EndLessHighScoreKey);
        ChallengeScoreText.GetComponent<TextMeshProUGUI>().text = "" + GameUtils.GetPreInt(LapsFinalData.NumBerOfTrunsHighScoreKey);

    }

    public void EndLessModelButtonClick()
    {
        
        
        ApplicationModel.LapsPlayTime++;

        //save Play Model
        var lapsPlayModelNames = GameUtils.GetPreString(GameFinalData.LapsPlayModelNamesKey);
        ApplicationModel.LastPlayGame = GameFinalData.LapsName;
        // A null list means no mode has been recorded yet, so the list starts with this mode alone
        // and the count starts at 1.
        if (lapsPlayModelNames == null)
        {
            lapsPlayModelNames = LapsFinalData.ModelEndlessName;
            GameUtils.SavePreString(GameFinalData.LapsPlayModelNamesKey, lapsPlayModelNames);
            GameUtils.SavePrefInt(GameFinalData.LapsPlayModelNumKey, 1);
        }else if (!lapsPlayModelNames.Contains(LapsFinalData.ModelEndlessName))
        {
            // The name is appended only when the Contains check fails, so the count rises at most
            // once per mode. For example, a one-name list becomes "thatName,endlessName" and the
            // count goes from 1 to 2.
            lapsPlayModelNames += "," + LapsFinalData.ModelEndlessName;
            GameUtils.SavePreString(GameFinalData.LapsPlayModelNamesKey, lapsPlayModelNames);
            GameUtils.SavePrefInt(GameFinalData.LapsPlayModelNumKey, GameUtils.GetPreInt(GameFinalData.LapsPlayModelNumKey) + 1);
        }
        
        
        // This must be set before ItemsDoMoveOut, because the scene load that follows the tween
        // relies on the chosen mode.
        ApplicationLapsModel.CurrentModel = LapsFinalData.ModelEndlessName;
        ItemsDoMoveOut(false);
    }

    private void ShowInterAndBanner()
    {
        if (!ApplicationModel.noAds)
        {
            // When noAds is set, both ads are skipped. Otherwise an interstitial appears only if
            // ads are not removed and one is ready, while the banner is requested either way.
            if (!WWGMADManager.Instance.AdRemoved && WWGMADManager.Instance.IsInterReady())
            {
                WWGMADManager.Instance.ShowInter();
            }
            WWGMADManager.Instance.ShowBanner();
        }
    }
    
    public void ChangleModelButtonClick()
    {
        
        
        ApplicationModel.LapsPlayTime++;

        //save Play Model
        var lapsPlayModelNames = GameUtils.GetPreString(GameFinalData.LapsPlayModelNamesKey);
        ApplicationModel.LastPlayGame = GameFinalData.LapsName;
        if (lapsPlayModelNames == null)
        {
            lapsPlayModelNames = LapsFinalData.ModelNumberOfTrunsName;
            GameUtils.SavePreString(GameFinalData.LapsPlayModelNamesKey, lapsPlayModelNames);
            GameUtils.SavePrefInt(GameFinalData.LapsPlayModelNumKey, 1);
        }else if (!lapsPlayModelNames.Contains(LapsFinalData.ModelNumberOfTrunsName))
        {
            lapsPlayModelNames += "," + LapsFinalData.ModelNumberOfTrunsName;
            GameUtils.SavePreString(GameFinalData.LapsPlayModelNamesKey, lapsPlayModelNames);
            GameUtils.SavePrefInt(GameFinalData.LapsPlayModelNumKey, GameUtils.GetPreInt(GameFinalData.LapsPlayModelNumKey) + 1);
        }
        ApplicationLapsModel.CurrentModel = LapsFinalData.ModelNumberOfTrunsName;
        ItemsDoMoveOut(false);
    }

    public void CloseButtonClick()
    {
        StatisticsController.Instance.LogEvent(AnalyseEventId.EventLapsModelPageClose);
        
        
        // Passing true hides the panel after the slide instead of loading the game scene.
        ItemsDoMoveOut(true);
    }

    // Update is called once per frame
    void Update()
    {
            
    }
}
