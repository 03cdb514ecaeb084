/*
 * Mode-selection panel for the Loops game, using the Rings keys and counters. Enabling the panel
 * slides the items in and fills the endless and time high-score labels from saved ints. Each mode
 * button increments the Rings play count, records the mode's name in a saved comma-separated list
 * along with a distinct-mode count, sets the current Rings mode, and slides the items out. When
 * that 0.4 s tween finishes, the panel either deactivates or shows ads and loads the "Loops"
 * scene.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = System.Random;

public class LoopsModelSelectController : MonoBehaviour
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
        // Brings the items back to local x 0, the reverse of the 1200 slide-out.
        ItemsDoMoveIn();
        
        ChangeEndLessScoreText();

    }
    
    public void OnDisable()
    {
            
    }


    public void ItemsDoMoveOut(bool close)
    {
        // Control continues only in OnComplete, so the scene load or the hide happens after the
        // slide finishes.
        items.transform.DOLocalMoveX(1200, 0.4f).OnComplete(delegate
        {
            if (close)
            {
                gameObject.SetActive(false);
            }
            else
            {
                // Ads are requested just before the scene is replaced.
                ShowInterAndBanner();
                SceneManager.LoadScene("Loops");
            }
        });
    }
    
    
    
    public void ItemsDoMoveIn()
    {
        items.transform.DOLocalMoveX(0, 0.3f);
    }

    public void ChangeEndLessScoreText()
    {
        // The endless label and the time label each read their own saved high-score key.
        EndLessScoreText.GetComponent<TextMeshProUGUI>().text = "" + GameUtils.GetPreInt(RingsFinalData.EndLessHighScoreKey);
        ChallengeScoreText.GetComponent<TextMeshProUGUI>().text = "" + GameUtils.GetPreInt(RingsFinalData.TimeHighScoreKey);

    }

    public void EndLessModelButtonClick()
    {
        ApplicationModel.RingsPlayTime++;
      
        ApplicationModel.LastPlayGame = GameFinalData.RingsName;
        //save Play Model
        var ringsPlayModelNames = GameUtils.GetPreString(GameFinalData.RingsPlayModelNamesKey);
        // If nothing has been saved yet, the list starts with this mode name and the distinct-mode
        // count is set to 1.
        if (ringsPlayModelNames == null)
        {
            ringsPlayModelNames = RingsFinalData.ModelEndlessName;
            GameUtils.SavePreString(GameFinalData.RingsPlayModelNamesKey, ringsPlayModelNames);
            GameUtils.SavePrefInt(GameFinalData.RingsPlayModelNumKey, 1);
        }else if (!ringsPlayModelNames.Contains(RingsFinalData.ModelEndlessName))
        {
            // The name is appended only if the list does not already contain it, keeping the count
            // in step with the number of names stored.
            ringsPlayModelNames += "," + RingsFinalData.ModelEndlessName;
            GameUtils.SavePreString(GameFinalData.RingsPlayModelNamesKey, ringsPlayModelNames);
            GameUtils.SavePrefInt(GameFinalData.RingsPlayModelNumKey, GameUtils.GetPreInt(GameFinalData.RingsPlayModelNumKey) + 1);
        }
        
        ApplicationRingModel.CurrentModel = RingsFinalData.ModelEndlessName;
        ItemsDoMoveOut(false);
    }
    
    public void ChangleModelButtonClick()
    {
        // Unlike the endless handler, the mode is set first, but it still comes before the tween
        // that ends in the scene load.
        ApplicationRingModel.CurrentModel = RingsFinalData.ModelTimeName;
        ApplicationModel.RingsPlayTime++;
      
        ApplicationModel.LastPlayGame = GameFinalData.RingsName;
        //save Play Model
        var ringsPlayModelNames = GameUtils.GetPreString(GameFinalData.RingsPlayModelNamesKey);
        if (ringsPlayModelNames == null)
        {
            ringsPlayModelNames = RingsFinalData.ModelTimeName;
            GameUtils.SavePreString(GameFinalData.RingsPlayModelNamesKey, ringsPlayModelNames);
            GameUtils.SavePrefInt(GameFinalData.RingsPlayModelNumKey, 1);
        }else if (!ringsPlayModelNames.Contains(RingsFinalData.ModelTimeName))
        {
            // For example, if the list holds only the endless name, it becomes "endless,time" and
            // the count goes from 1 to 2.
            ringsPlayModelNames += "," + RingsFinalData.ModelTimeName;
            GameUtils.SavePreString(GameFinalData.RingsPlayModelNamesKey, ringsPlayModelNames);
            GameUtils.SavePrefInt(GameFinalData.RingsPlayModelNumKey, GameUtils.GetPreInt(GameFinalData.RingsPlayModelNumKey) + 1);
        }

        ItemsDoMoveOut(false);
    }
    
    private void ShowInterAndBanner()
    {
        if (!ApplicationModel.noAds)
        {
            // The interstitial needs ads not removed and one ready. The banner depends only on
            // noAds being false.
            if (!WWGMADManager.Instance.AdRemoved && WWGMADManager.Instance.IsInterReady())
            {
                WWGMADManager.Instance.ShowInter();
            }
            WWGMADManager.Instance.ShowBanner();
        }
    }

    public void CloseButtonClick()
    {
        // The close event is logged before the slide-out starts.
        StatisticsController.Instance.LogEvent(AnalyseEventId.EventRingsModelPageClose);
        
        
        ItemsDoMoveOut(true);
    }

    // Update is called once per frame
    void Update()
    {
            
    }
}
