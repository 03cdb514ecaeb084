/*
 * Lazily created singleton that connects the game to the ad plugin. InitAd passes the plugin
 * screen metrics, a main-thread queue, and camera and analytics callbacks, then deploys the JSON
 * config read from Resources. Load, Show and state queries forward a scene key to ADTrader.inst.
 * Show completions come back through private handlers that raise the public events. Only one
 * native wrapper is held at a time, and HideNative releases it so another can be requested.
 */
using System;
using UnityEngine;

public class CalnebexBroker
{
    /// <summary>
    /// Set on the first read of Instance and returned on every later read.
    /// </summary>
    static CalnebexBroker _instance;
    public static CalnebexBroker Instance 
    {
        get 
        {
            if (_instance == null)
            {
                _instance = new CalnebexBroker();
            }
            return _instance;
        }
    }

    /// <summary>
    /// While this is non-null, InitNativeAd returns early, so no further native ad is requested
    /// until HideNative clears it.
    /// </summary>
    private Ad.INativeWrapper _nativeWrapper;
    private Ad.FBNativeAd _fbNative;
    /// <summary>
    /// Last template given to ShowNative, read later by ShowFBNative when the plugin's callback
    /// arrives.
    /// </summary>
    private GameObject NativeTemplate;

    #region ========= 广告事件 =========

    /// <summary>
    /// 视频播放回调
    /// </summary>
    public event EventHandler<EventArgs> OnRewardClose;        //表示播放关闭
    public event EventHandler<EventArgs> OnRewardComplete;     //表示正常播放结束
    public event EventHandler<EventArgs> OnRewardSkip;         //表示跳过播放   
    public event EventHandler<EventArgs> OnRewardReady;        //视频已准备好
    public event EventHandler<EventArgs> OnRewardClick;        //点击视频

    /// <summary>
    /// 插屏和多层开屏回调
    /// </summary>
    public event EventHandler<EventArgs> OnInterClose;        //插屏和开屏关闭 全屏多层才监听这一个回调
    public event EventHandler<EventArgs> OnInterClick;        //点击插屏     
    #endregion

    #region ========= 插件初始化 =========
    public void InitAd(GameObject root)
    {
        // Enqueue is passed so plugin callbacks can be queued onto Unity's main thread rather than
        // run on the caller's thread.
        Ad.ADUtil.Init(root, Display.main.systemWidth, Display.main.systemHeight, Screen.dpi
             , UnityMainThreadDispatcher.Instance().Enqueue
             , FetchMainCamera, CollectAdData, GetCountryCode(), GetStandDpi(), false);

        // Assigned before DeployAd runs, so the handler is already in place during deployment.
        Ad.ADUtil.calleeVideoStateChange = OnVideoStateChange;
        DeployAd();
    }

    Camera FetchMainCamera()
    {
        return Camera.main;
    }

    /// <summary>
    /// Only logs, and defaults such as loadSec -1 or game -1 stand for fields the caller left out.
    /// </summary>
    void CollectAdData(string strEvent,string source, string unit, string reason = "", double loadSec = -1, long game = -1, long fcnt = 0, long ftotal = 0, string scene = "", string group = "")
    {
        DebugUtils.DebugLog("AdSample-CollectAdData:" + strEvent + ":" + source + ":" + unit + " reason: " + reason + " scene: "+scene + " group:" +group);
    }

    string GetCountryCode()
    {
        return string.Empty;
    }

	int GetStandDpi()
	{
		return 160;
	}

	#region ========= 广告投放 =========

	void DeployAd()
	{
		string json = ReadAdCfg();
		ADTrader.inst.Deploy(json);
	}

	string ReadAdCfg()
	{
		// The path is relative to a Resources folder and has no file extension.
		TextAsset file = Resources.Load("Json/cfg/AdCfg") as TextAsset;
		return file.text;
	}

    #endregion
    #endregion

    #region ========= 横幅和全屏广告 =========

    #region 视频回调

    void OnVideoStateChange(bool avaiable)
    {

    }

	#endregion

	#region ========= 横幅-全屏 =========

    /// <summary>
    /// 请求加载
    /// </summary>
    public void LoadInterAd(string scense) {
        // The same call serves every ad type, so the scene key alone decides what gets loaded.
        ADTrader.inst.Load(scense);
    }
    /// <summary>
    /// 主动请求 原生渲染
    /// </summary>
    public void LoadNativeAd(string scense)
    {
        ADTrader.inst.Load(scense);
    }

    public void ShowInterAd(string scense)
    {
        // HandleInterClose is the completion callback, so OnInterClose is raised from the plugin's
        // close notification.
        ADTrader.inst.Show(scense,HandleInterClose);
    }

    protected void HandleInterClose() {
        OnInterClose?.Invoke(this, new EventArgs());
    }

    public bool IsSceneReady(string scense)
    {
        DebugUtils.DebugLog("AdSample-IsSceneReady:"+scense + " "+ ADTrader.inst.IsAvaiable(scense));
        return ADTrader.inst.IsAvaiable(scense); 
    }
    public string SceneState(string scense) {
        string state = ADTrader.inst.SceneState(scense);
        DebugUtils.DebugLog("AdSample-Scene:" + scense + " State:" + state);
        return state;
    }


    public bool IsNativeReady()
    {
        return ADTrader.inst.IsAvaiable("native");
    }
    #endregion

    #region ========= 视频奖励 =========

    /// <summary>
    /// 请求加载
    /// </summary>
    public void LoadRewardAd(string scense)
    {
        ADTrader.inst.Load(scense);
    }

    public void ShowRewardAd(string scense)
    {
        try
        {
			// An exception thrown while starting the show is logged and swallowed, so in that case
			// none of the reward events fire.
			ADTrader.inst.Show(scense,OnVideoReward);
        } catch (Exception e) {
            DebugUtils.DebugLog(e.Message);
        }
    }
    #endregion

    #region ========= 发现页广告 =========

    public void ShowBanner()
	{
        DebugUtils.DebugLog("AdSample-ShowBanner");
        try
		{
			// The banner is shown by loading the "banner" scene, and no separate Show call is
			// made.
			ADTrader.inst.Load("banner");
		} catch (Exception e) {
            DebugUtils.DebugLog(e.Message);
		}
    }

	public void HideBanner()
	{
		ADTrader.inst.HideBanner("banner");
	}

    void OnVideoReward(bool isReward)
    {
		DebugUtils.DebugLog("AdSample-OnVideoReward");

		// A true result raises Complete and a false one raises Skip, and Close follows in both
		// cases.
		if(isReward)
		{
			OnRewardComplete?.Invoke(this, new EventArgs());
		}
		else
		{
			OnRewardSkip?.Invoke(this, new EventArgs());
		}

        OnRewardClose?.Invoke(this, new EventArgs());
    }
	#endregion


	#endregion

	#region  ============== Private ========


	public void HideNative()
    {
        // Disposing and clearing the field lets the next ShowNative request a new ad.
        if (_nativeWrapper != null)
        {
            _nativeWrapper.Dispose();
            _nativeWrapper = null;
        }
    }

    public void ShowNative(GameObject template)
    {
        InitNativeAd(template);
    }

    void InitNativeAd(GameObject template)
    {
        // The template is stored even when the request below is skipped, so a later callback uses
        // the newest template.
        NativeTemplate = template;
        if (_nativeWrapper != null)
        {
            return;
        }
		if(!ADTrader.inst.IsAvaiable("native"))
		{
			return;
		}
        ADTrader.inst.ShowNative("native", OnShowNative);
    }

    void OnShowNative(Ad.INativeWrapper unit)
    {
        // A null unit leaves any held wrapper untouched.
        if(unit == null)
        {
            return;
        }
        _nativeWrapper = unit;
        // Custom-UI units are drawn through the template's FBNativeAd component, and all other
        // units go to AdaptNativeWrapper.
        if (unit.UseCustomUI())
        {
            ShowFBNative();
        }
        else
        {
            AdaptNativeWrapper();
        }
    }
  
    // adapt FBNativeAd
    void ShowFBNative()
    {
        if(NativeTemplate == null)
        {
            Debug.Log("create ad panel fail");
            return;
        }
        // GetComponentInChildren searches the template object itself as well as its children.
        _fbNative = NativeTemplate.GetComponentInChildren<Ad.FBNativeAd>();
        _fbNative.Show(_nativeWrapper);
    }

    void AdaptNativeWrapper()
    {
    }
    #endregion
}
