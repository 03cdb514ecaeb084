/*
 * Component that initializes the Mobile Ads SDK in Start and manages one interstitial broker.
 * Start stores the interstitial unit id in the shared uintId field. InterLoad builds the broker
 * from that field on first use and loads it, and showInter shows it. Reward events from a reward
 * broker are forwarded through this component's own events. InterLoad relies on Start having run
 * first, otherwise the unit id is null.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class AdmobMediation : MonoBehaviour
{
  // 广告单元id
  string uintId;
  // banner广告管理
  BannerBroker bannerBroker;
  // 插页广告管理
  InterstitialBroker interBroker;
  // 视频广告
  RewardVideoBroker rewordBroker;
  //admob
  string appid_and = "YOUR_ADMOB_APP_ID";
  string banner_and = "YOUR_ADMOB_BANNER_UNIT_ID";
  string inter_and = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
  string video_and = "YOUR_ADMOB_REWARDED_UNIT_ID";
  

      // 添加事件
  public event EventHandler<EventArgs> OnAdRewarded;
  public event EventHandler<EventArgs> OnAdRewardSkiped;
  // Use this for initialization
  // 调用广告的方法入口，在这里初始化广告
  public void Start()
    {
     
        initAdmobAppId();
        initInterAds();
   

    }
    // 展示插页广告
    public void showInter()
    {
    // Does nothing until InterLoad has created the broker. The broker itself skips display when no
    // ad is loaded.
    Debug.Log("interBroker:showInter!");
        if (interBroker != null)
            interBroker.Show();
    }
    // 初始化自动加载 Banner 广告
    private void initBannerAds()
    {
        // uintId is shared with the interstitial setup, so whichever init ran last decides the id
        // that InterLoad uses.
        uintId = banner_and;
        bannerBroker = new AdmobBannerBroker(new AdUnit() { unitId = this.uintId }, BannerBroker.BannerPosition.Bottom);
        bannerBroker.LoadAD();
    }
    /// <summary>
    /// 初始化插页广告
    /// </summary>
    private void initInterAds()
    {
        // Only records the unit id. Creating and loading the broker is left to InterLoad.
        uintId = inter_and;
    Debug.Log("interBroker:LoadAD!");
    }
    public void InterLoad(){
// The broker is created once, so the unit id is fixed at the first call. Every call starts a new
// load.
if (interBroker == null)
            interBroker = new AdmobInterstitialBroker(new AdUnit()
            {
           adType ="inter",
                unitId = this.uintId,
                adPlatform = "admob",
                priority = 3
            });
        interBroker.LoadAD();
    }
  /// <summary>
  /// 初始化视频广告
  /// </summary>
  private void initRewardAds()
  {
    // Uses video_and directly rather than the shared uintId.
    rewordBroker = new AdmobRewardVideoBroker(new AdUnit()
    {
       adType ="reward",
      unitId = video_and,
      adPlatform = "admob",
      priority = 3
    });

    // Handlers are attached before LoadAD, so rewards from this load reach them. The broker
    // already dispatches these events onto the main thread.
    this.rewordBroker.OnAdRewarded += this.HandleRewarded;
    this.rewordBroker.OnAdRewardSkiped += this.HandleRewardSkiped;

    this.rewordBroker.LoadAD();
  }

  /// <summary>
  /// Admob初始化 设置admob的APPID
  /// </summary>
  private void initAdmobAppId()
  {
    // Sets iOS pause-on-background before the SDK is initialized.
    MobileAds.SetiOSAppPauseOnBackground(true);

    // Initialize the Google Mobile Ads SDK.
    MobileAds.Initialize(appid_and);
  }

  /// <summary>
  /// 跳过广告触发事件 HandleRewardSkiped
  /// </summary>
  /// <param name="sender">Sender.</param>
  /// <param name="args">Arguments.</param>
  protected void HandleRewardSkiped(object sender, EventArgs args)
  {

    if (this.OnAdRewardSkiped != null)
    {
      // Forwards the broker as sender, not this component.
      this.OnAdRewardSkiped(sender, args);
    }
  }
  /// <summary>
  /// 广告正常展示触发事件HandleRewarded
  /// </summary>
  /// <param name="sender">Sender.</param>
  /// <param name="args">Arguments.</param>
  protected void HandleRewarded(object sender, EventArgs args)
  {

    if (this.OnAdRewarded != null)
    {
      this.OnAdRewarded(sender, args);
    }
  }
}
