/*
 * Keeps one ad manager alive across scenes and routes every ad call through
 * CalnebexBroker.Instance. The first Start initializes the broker, attaches handlers for
 * interstitial close and for rewarded complete, skip and close, preloads the default placements
 * and reads the saved ad-removed flag. Those handlers pass each broker event on to the static
 * delegates and the instance events. After a close they reload the placement last given to
 * ShowInter or last shown by ShowRewardVideo. AdRemoved blocks banners, native ads and
 * interstitial readiness, while the rewarded checks ignore it.
 */
using AudienceNetwork;
using System;
using Ad;
using UnityEngine;
using UnityEngine.Advertisements;

public class WWGMADManager : MonoBehaviour
{
    public delegate void RewardAdComplete(int cnt);

    public delegate void RewardAdSkip();

    public static WWGMADManager Instance;

    /// <summary>
    /// Static, so broker setup and handler subscription in Start happen once per run, not once per
    /// instance.
    /// </summary>
    private static bool inited = false;

    /// <summary>
    /// Stays at its default unless the adremoved pref holds 1 or RemoveAds is called.
    /// </summary>
    public bool AdRemoved;

    public event EventHandler<EventArgs> OnRewardClose;

    public event EventHandler<EventArgs> OnRewardComplete;

    public event EventHandler<EventArgs> OnRewardSkip;

    public event EventHandler<EventArgs> OnRewardReady;

    public event EventHandler<EventArgs> OnRewardClick;

    public event EventHandler<EventArgs> OnInterClose;

    public event EventHandler<EventArgs> OnInterClick;

    public event EventHandler<EventArgs> OnNativeClick;

    /// <summary>
    /// Public static delegate fields: assigning with = replaces every earlier subscriber, while +=
    /// adds one.
    /// </summary>
    public static RewardAdComplete OnRewardAdComplete;

    public static RewardAdSkip OnRewardAdSkip;

    public const string INTER_DEFAULT = "main_inter";
    public const string INTER_CONTROL = "inter";

    public const string REWARD_DEFAULT = "main_reward";
    public const string REWARD_CONTROL = "reward";

    protected string CurrentScene = "";

    protected string CurrentRewardScene = "";

    private SandwichScheduler scheduler;

    void Awake()
    {
        AdSettings.AddTestDevice("TEST_DEVICE_ID");
        
        // Only the first instance becomes Instance. A later one, made when its scene loads again,
        // is destroyed with its object.
        if (WWGMADManager.Instance == null)
        {
            WWGMADManager.Instance = this;
        }
        else if (WWGMADManager.Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        // DontDestroyOnLoad on a component keeps its whole GameObject hierarchy across scene
        // loads.
        DontDestroyOnLoad(this);

        UnityMainThreadDispatcher.Instance();
    }

    void Update()
    {
        // realtimeSinceStartup is not affected by Time.timeScale, so the value passed each frame
        // keeps advancing while the game is paused.
        ADUtil.OnUpdate(Time.realtimeSinceStartup);
    }

    #region Unity lifecycle

    private void Start()
    {
        if (!inited)
        {
            inited = true;

            CalnebexBroker.Instance.InitAd(gameObject);
            
            // Handlers are attached before the first loads are requested below.
            CalnebexBroker.Instance.OnInterClose += HandleAdInterClose;
            CalnebexBroker.Instance.OnRewardComplete += HandleAdRewarded;
            CalnebexBroker.Instance.OnRewardSkip += HandleRewardSkip;
            CalnebexBroker.Instance.OnRewardClose += HandleRewardClose;
            
            CalnebexBroker.Instance.LoadInterAd(INTER_DEFAULT);
            CalnebexBroker.Instance.LoadRewardAd(REWARD_DEFAULT);

            if (PlayerPrefs.HasKey("adremoved"))
            {
                // Any stored value other than 1 sets the flag false; with no key the field keeps
                // its current value.
                AdRemoved = PlayerPrefs.GetInt("adremoved") == 1 ? true : false;
            }

            NetworkUtils.ReportNetState();

            Debug.Log("WWGMADManager-Start-initial:" + Time.realtimeSinceStartup);
        }        
    }
    #endregion Unity lifecycle

    private void HandleRewardReady(System.Object sender, EventArgs args)
    {
        if (OnRewardReady != null)
        {
            OnRewardReady(sender, args);
        }
    }

    private void HandleRewardSkip(System.Object sender, EventArgs args)
    {
        // The static delegate is called before the instance event, here and in HandleAdRewarded.
        if (OnRewardAdSkip != null)
        {
            DebugUtils.DebugLog("call OnRewardAdSkip");
            OnRewardAdSkip();
        }

        if (OnRewardSkip != null)
        {
            OnRewardSkip(sender, args);
        }
    }

    public string Readyplatform(string adType)
    {
        // Returns the same fixed string whatever adType is passed.
        return "facebook";
    }

    private void HandleRewardClose(System.Object sender, EventArgs args)
    {
        DebugUtils.DebugLog("AdSample-reward-call OnRewardClick:" + CurrentRewardScene);

        // Reload the placement last shown by ShowRewardVideo, kept apart from the interstitial's.
        CalnebexBroker.Instance.LoadRewardAd(CurrentRewardScene);
        
        if (OnRewardClose != null)
        {
            OnRewardClose(sender, args);
        }
    }

    private void HandleAdRewarded(System.Object sender, EventArgs args)
    {
        if (OnRewardAdComplete != null)
        {
            DebugUtils.DebugLog("call rewardVideoRewarded");
            // Always reports a count of 1, whatever the broker event carries.
            OnRewardAdComplete(1);
        }

        if (OnRewardComplete != null)
        {
            OnRewardComplete(sender, args);
        }
    }

    private void HandleAdRewardClick(System.Object sender, EventArgs args)
    {
        if (OnRewardClick != null)
        {
            DebugUtils.DebugLog("reward-call OnRewardClick!");

            OnRewardClick(sender, args);
        }
    }

    private void HandleAdInterClick(System.Object sender, EventArgs args)
    {
        if (OnInterClick != null)
        {
            OnInterClick(sender, args);
        }
    }

    private void HandleAdInterClose(System.Object sender, EventArgs args)
    {
        DebugUtils.DebugLog("AdSample-inter-call HandleAdInterClose:" + CurrentScene);

        // CurrentScene is the placement last passed to ShowInter, even if that call found it not
        // ready.
        CalnebexBroker.Instance.LoadInterAd(CurrentScene);

        if (OnInterClose != null)
        {
            DebugUtils.DebugLog("inter-call HandleAdInterClose!");

            OnInterClose(sender, args);
        }
    }

    private void HandleNativeClick(System.Object sender, EventArgs args)
    {
        if (OnNativeClick != null)
        {
            OnNativeClick(sender, args);
        }
    }
    #region public api            

    public void LoadNative()
    {
        CalnebexBroker.Instance.LoadNativeAd("native");
    }

    public void LoadInter(string scene)
    {
        CalnebexBroker.Instance.LoadInterAd(scene);
    }

    public void LoadReward(string scene)
    {
        CalnebexBroker.Instance.LoadRewardAd(scene);
    }
    
    public void ShowBanner()
    {
        DebugUtils.DebugLog("ShowBanner:" + AdRemoved);
        if (AdRemoved)
            return;

        CalnebexBroker.Instance.ShowBanner();
    }
    
    public void HideBanner()
    {
        if (AdRemoved)
            return;

        CalnebexBroker.Instance.HideBanner();
    }

    public void RemoveAds()
    {
        AdRemoved = true;

        // Saved so Start restores the flag on the next launch.
        PlayerPrefs.SetInt("adremoved", 1);
    }

    public bool IsNativeAdReady()
    {
        return false;
    }

    /// <summary>
    /// Does not consult AdRemoved, so rewarded videos stay available after RemoveAds.
    /// </summary>
    public bool IsRewardAdReady(string scense= REWARD_DEFAULT)
    {
        return CalnebexBroker.Instance.IsSceneReady(scense);
    }
    
    public void ShowRewardVideo(string scense= REWARD_DEFAULT)
    {
        // When not ready nothing is shown, no callback fires and CurrentRewardScene keeps its
        // earlier value, so callers must handle the silent case.
        if (IsRewardAdReady(scense))
        {
            CurrentRewardScene = scense;
            CalnebexBroker.Instance.ShowRewardAd(scense);
        }
    }

    public void ShowInter(string scense= INTER_DEFAULT)
    {
        DebugUtils.DebugLog("Broker log try to show interad AdRemoved:"+AdRemoved);
        
        // Set before the readiness check, so the next interstitial close reloads this placement.
        CurrentScene = scense;
        if (IsInterReady(scense))
        {
            CalnebexBroker.Instance.ShowInterAd(scense);
        }
    }

    public void ShowNative(GameObject template)
    {        
        if (AdRemoved)
            return;

        CalnebexBroker.Instance.ShowNative(template);
    }

    public void HideNative()
    {
        if (AdRemoved)
            return;

        CalnebexBroker.Instance.HideNative();
    }

    public string getAdState(string adType, string scense= INTER_DEFAULT)
    {
        // adType is not used; once ads are removed this string is returned instead of the broker's
        // state.
        if (AdRemoved)
            return "AdRemoved";

        return CalnebexBroker.Instance.SceneState(scense);
    }

    public bool IsInterReady(string scense= INTER_DEFAULT)
    {
        DebugUtils.DebugLog("AdSample-IsInterReady:"+scense+" "+AdRemoved);
        if (AdRemoved)
            return false;

        return
            CalnebexBroker.Instance.IsSceneReady(scense);
    }
    #endregion
}
