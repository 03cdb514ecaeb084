/// <summary>
/// Analytics event names. Names are snake_case and at most 40 characters (Firebase's limit).
/// Events that LogController names inline (e.g. "game_over") are not repeated here.
/// </summary>
public static class AnalyseEventId
{
    #region Stars and purchases
    /// <summary>
    /// Only the string values are logged; member names can change without touching reports, while a
    /// changed value logs under a new event name.
    /// </summary>
    public const string EventObtainPluseStar = "obtain_star";
    /// <summary>
    /// obtain_star and cost_star pair up as the income and the spending of stars.
    /// </summary>
    public const string EventCostStar = "cost_star";
    public const string EventPurchase = "purchase";
    /// <summary>
    /// store_video_unload sits with stars and purchases rather than with the ad events below.
    /// </summary>
    public const string EventStoreVideoUnLoad = "store_video_unload";
    #endregion

    #region Mode pickers
    public const string EventLapsModelPageClose = "laps_model_page_close";
    public const string EventRingsModelPageClose = "rings_model_page_close";
    #endregion

    #region Rings game over
    /// <summary>
    /// Endless and challenge each have their own play-time, score and retry names.
    /// </summary>
    public const string EventRingsEndLessPlayTime = "rings_endless_play_time";
    public const string EventRingEndLessScore = "rings_endless_score";
    public const string EventRingChallengePlayTime = "rings_challenge_play_time";
    public const string EventRingChallengeScore = "rings_challenge_score";
    public const string EventRingsEndLessRetry = "rings_endless_retry";
    public const string EventRingsChallengeRetry = "rings_challenge_retry";
    #endregion

    #region Laps game over double-star video
    /// <summary>
    /// The values leave out the game_over of the member names; with it the endless fail name would
    /// run to 45 characters, past the 40-character limit.
    /// </summary>
    public const string EventLapsEndLessGameOverVideoDoubleStar = "laps_endless_video_double_star";
    public const string EventLapsChallengeGameOverVideoDoubleStar = "laps_challenge_video_double_star";
    public const string EventLapsEndLessGameOverVideoDoubleStarFail = "laps_endless_video_double_star_fail";
    /// <summary>
    /// At 37 characters this is the longest value here, three under the limit.
    /// </summary>
    public const string EventLapsChallengeGameOverVideoDoubleStarFail = "laps_challenge_video_double_star_fail";
    #endregion

    #region Ads (StatisticsController)
    /// <summary>
    /// Prefixes keep ad formats apart: reward_ for rewarded video, inter_ for interstitial, native_
    /// for native ads; the ad_ events name no format.
    /// </summary>
    public const string EventRewardAdTrigger = "reward_ad_trigger";
    public const string EventRewardAdClick = "reward_ad_click";
    public const string EventRewardAdComplete = "reward_ad_complete";
    public const string EventRewardAdInterrupt = "reward_ad_interrupt";
    public const string EventRewardAdReady = "reward_ad_ready";
    public const string EventRewardAdException = "reward_ad_exception";
    public const string EventInterAdShow = "inter_ad_show";
    public const string EventInterAdClick = "inter_ad_click";
    public const string EventInterAdClose = "inter_ad_close";
    public const string EventInterAdException = "inter_ad_exception";
    public const string EventNativeAdShow = "native_ad_show";
    public const string EventNativeAdClick = "native_ad_click";
    public const string EventNativeAdException = "native_ad_exception";
    /// <summary>
    /// The five ad_request_ names share a prefix, so they sort together in event lists.
    /// </summary>
    public const string EventAdRequestLoad = "ad_request_load";
    public const string EventAdRequestSuccess = "ad_request_success";
    public const string EventAdRequestFail = "ad_request_fail";
    public const string EventAdRequestStartShow = "ad_request_start_show";
    public const string EventAdRequestShow = "ad_request_show";
    public const string EventAdLeavingApplication = "ad_leaving_application";
    public const string EventAdShow = "ad_show";
    public const string EventAdFailureTime = "ad_failure_time";
    public const string EventBannerDuration = "banner_duration";
    public const string EventAdGuardOverTime = "ad_guard_over_time";
    #endregion

    #region App
    /// <summary>
    /// App-level events, not tied to any game or ad.
    /// </summary>
    public const string EventRemoteFetchDelay = "remote_fetch_delay";
    public const string EventNetState = "net_state";
    #endregion
}
