/*
 * A scene component that starts the Unity Monetization SDK in test mode, builds one interstitial
 * and one rewarded broker, and requests each once. Its public methods let callers reload or show
 * either ad, and pass native-ad calls on to WWGMADManager. These brokers are used directly rather
 * than through a UnitLoadScheduler, so a failed load here is not retried on its own.
 */
using UnityEngine;
using UnityEngine.Monetization;

public class UnityMediation : MonoBehaviour
{
    protected UnityInterstitialBroker mInterBroker;
    protected UnityRewardVideoBroker mRewardBroker;

    public GameObject NativePanel;

    // Start is called before the first frame update
    void Start()
    {
        //初始化
        Monetization.Initialize("YOUR_UNITY_GAME_ID", true);
        

        //将默认策略改为每次进入场景加载广告，UI按钮直接控制

        mInterBroker = new UnityInterstitialBroker(new AdUnit { unitId = "video",
            adType = "inter",
            adPlatform = "unity", priority = 0f,
            loadPriority = 0f
        }, gameObject);
        // If the SDK is not ready yet, the state stays Waiting and the load is reported only when
        // the SDK's state callback arrives.
        mInterBroker.LoadAD();
        

        mRewardBroker = new UnityRewardVideoBroker(new AdUnit {
            unitId = "rewardedVideo",
            adType = "reward",
            adPlatform = "unity", 
            priority = 0f, 
            loadPriority = 0f
        });
        mRewardBroker.LoadAD();
    }

    public void LoadInter()
    {
        mInterBroker.LoadAD();
    }

    public void InterShow()
    {       
        // Only logs, without playing anything, unless a Ready state was reported since the last
        // show.
        mInterBroker.Show();
    }

    public void LoadReward()
    {
        mRewardBroker.LoadAD();
    }

    public void RewardShow()
    {
        mRewardBroker.Show();
    }

    //原生广告
    public void ShowNative()
    {        
        WWGMADManager.Instance.ShowNative(NativePanel);
    }
    public void HideNative()
    {
        WWGMADManager.Instance.HideNative();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
