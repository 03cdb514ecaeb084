/*
 * Test component that drives WWGMADManager. Each Load method picks one of two scene names at
 * random and stores it, so that the matching Show call uses the same name. Native ads are loaded,
 * shown into NativeTemplate, and hidden with no scene name.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdSample : MonoBehaviour
{
    protected string inter_scene;
    protected string reward_scene;
    public GameObject NativeTemplate;
    public void LoadNative()
    {
       
        WWGMADManager.Instance.LoadNative();
    }

    public void ShowNative()
    {
        // The template is activated before it is handed to the manager, so the panel is visible
        // when filled.
        NativeTemplate.SetActive(true);
        WWGMADManager.Instance.ShowNative(NativeTemplate);
    }

    public void HideNative()
    {
        WWGMADManager.Instance.HideNative();
    }

    public void LoadInter()
    {
        // Random.Range with int arguments excludes the upper bound, so only 0 or 1 comes back and
        // one of the two cases always sets inter_scene.
        switch (Random.Range(0, 2))
        {
            case 0:
                inter_scene = "main_inter";
                WWGMADManager.Instance.LoadInter("main_inter");
                break;
            case 1:
                inter_scene = "inter";
                WWGMADManager.Instance.LoadInter("inter");
                break;
        }
        DebugUtils.DebugLog("AdSample-inter_scene:" + inter_scene);
    }

    public void ShowInter()
    {
    
        // If LoadInter was never called, inter_scene is still null and is passed through
        // unchanged.
        WWGMADManager.Instance.ShowInter(inter_scene);

        DebugUtils.DebugLog("AdSample-ShowInter:" + inter_scene);
    }

    public void LoadReward()
    {
     
        // Same 0-or-1 choice as LoadInter. reward_scene keeps the picked name for ShowReward.
        switch (Random.Range(0, 2))
        {
            case 0:
                reward_scene = "main_reward";
                WWGMADManager.Instance.LoadReward("main_reward");
                break;
            case 1:
                reward_scene = "reward";
                WWGMADManager.Instance.LoadReward("reward");
                break;
        }
        DebugUtils.DebugLog("AdSample-LoadReward:" + reward_scene);
    }

    public void ShowReward()
    {
        WWGMADManager.Instance.ShowRewardVideo(reward_scene);
        DebugUtils.DebugLog("AdSample-ShowReward:" + reward_scene);
    }
}
