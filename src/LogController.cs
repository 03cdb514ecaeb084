/*
 * Turns game, store, gift, sign-in, ad and purchase moments into analytics events: each static
 * method builds a string-keyed parameter dictionary and hands it to StatisticsController.Instance
 * under a fixed event name or an AnalyseEventId. Most in-game events are tagged with the gametype
 * and gamemode held on LogModel.Instance, so InstantiateLogAndAdObject, which feeds LogModel the
 * active scene name, should run before them. Several click methods write
 * LogModel.Instance.storeOrigin or originHome, and the store and home logs read those fields
 * later, so an origin stays in place until another method overwrites it. Star gains and star costs
 * go through ObtainPluseStarLog and CostStarLog.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Although the class derives from MonoBehaviour, every member shown is static, so callers use the
/// class name and no instance has to be placed in a scene.
/// </summary>
public class LogController : UnityEngine.MonoBehaviour
{
    #region LogMethod
    /// <summary>
    /// The active scene's name is the only input LogModel gets for setting its game type and mode;
    /// later logs here read LogModel.Instance.gametype and gamemode and so report whatever this
    /// call, or an earlier one, left there.
    /// </summary>
    public static void InstantiateLogAndAdObject()
    {
        // Only when LogModel.Instance tests true is the scene name passed on; otherwise the call
        // does nothing and LogModel keeps its previous type and mode.
        if (LogModel.Instance)
        {
            LogModel.Instance.SetGameTypeMode(SceneManager.GetActiveScene().name);
        }
    }

    /// <summary>
    /// Every star-gain log in this class ends here. It packs product_type, origin and the star
    /// count as text under EventObtainPluseStar. Callers differ only in how they build origin and
    /// product_type; for example FirstLoginObtainStarLog(5) sends origin first_login, product_type
    /// first_login and star_num 5.
    /// </summary>
    public static void ObtainPluseStarLog(string origin, string product_type, int starnum)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // Assigning through the indexer overwrites an existing key instead of throwing, which is
        // why the later methods can write into dictionaries that callers may have filled already.
        parameters["product_type"] = product_type;
        parameters["origin"] = origin;
        // Concatenating with string.Empty turns the int into its decimal text, so 120 becomes
        // "120". Every number in this class is turned into text the same way.
        parameters["star_num"] = starnum + string.Empty;
        StatisticsController.Instance.LogEventWithParamListCalculation(AnalyseEventId.EventObtainPluseStar, parameters);
    }

    /// <summary>
    /// Counterpart of ObtainPluseStarLog for spending stars. It sends the same three keys under
    /// EventCostStar instead, so gains and costs land in separate events. PropConsumeStarEvent is
    /// the caller shown here.
    /// </summary>
    public static void CostStarLog(string origin, string product_type, int starnum)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["product_type"] = product_type;
        parameters["origin"] = origin;
        parameters["star_num"] = starnum + string.Empty;
        StatisticsController.Instance.LogEventWithParamListCalculation(AnalyseEventId.EventCostStar, parameters);
    }

    /// <summary>
    /// Builds the origin for a prop paid for with stars from the scene name and that game's current
    /// mode, then logs the spend with product_type prop. For the rings scene, a mode other than the
    /// endless name and prop bomb, origin becomes rings_challenge_bomb.
    /// </summary>
    public static void PropConsumeStarEvent(string propname, int starnum, string sceneName)
    {
        string origin = "unkown";
        string product_type = "prop";
        // Scene names are compared as plain strings, so a scene whose name differs from the
        // GameFinalData constants falls through to the LogModel branch at the end.
        if (sceneName == GameFinalData.LapsSceneName)
        {
            // Any laps mode that is not the endless name, including an unset one, is labelled
            // challenge.
            if (ApplicationLapsModel.CurrentModel == LapsFinalData.ModelEndlessName)
            {
                origin = "laps_endless_" + propname;
            }
            else
            {
                origin = "laps_challenge_" + propname;
            }
        }
        else if (sceneName == GameFinalData.RingsSceneName)
        {
            // Same endless-or-challenge split as laps, but it reads the rings model's own
            // CurrentModel.
            if (ApplicationRingModel.CurrentModel == RingsFinalData.ModelEndlessName)
            {
                origin = "rings_endless_" + propname;
            }
            else
            {
                origin = "rings_challenge_" + propname;
            }
        }
        else if (sceneName == GameFinalData.CubesSceneName)
        {
            // The cubes branch reads ApplicationCubesModel and compares it with CubeFinalData's
            // endless name.
            if (ApplicationCubesModel.CurrentModel == CubeFinalData.ModelEndlessName)
            {
                origin = "cubes_endless_" + propname;
            }
            else
            {
                origin = "cubes_challenge_" + propname;
            }
        }
        else
        {
            // Other scenes take type and mode from LogModel rather than from a per-game model.
            // With gametype laps, gamemode endless and prop bomb this gives laps_endless_bomb,
            // which matches the shape of the fixed-scene branches.
            origin = LogModel.Instance.gametype + "_" + LogModel.Instance.gamemode + "_" + propname;
        }

        // The spend is always logged as a cost, never as a gain, whichever branch chose the
        // origin.
        CostStarLog(origin, product_type, starnum);
    }
    // 其他來源獲得星星統計



    public static void StoreObtainStar(string name, int starnum)
    {
        //--新添加獲得星星統計
        string origin = name;
        // Store gains use the item name passed in as origin, and product_type is fixed to store.
        string product_type = "store";
        ObtainPluseStarLog(origin, product_type, starnum);
    }

    public static void SpOfferObtainStarEvent(string name, int starnum)
    {
        //--新添加獲得星星統計
        string origin = name;
        // Same shape as StoreObtainStar, but product_type SPOffer lets reports separate
        // special-offer gains from ordinary store items.
        string product_type = "SPOffer";
        ObtainPluseStarLog(origin, product_type, starnum);
    }

    /// <summary>
    /// origin records whether the gift was doubled (gift_reward_double) or not (gift). product_type
    /// stays gift in both cases, so all gift stars can be grouped together while the two origins
    /// still split them.
    /// </summary>
    public static void HomeGiftObtainStarEvent(bool doubleStar, int starNum)
    {
        string product_type = "gift";
        string origin = "gift";
        if(doubleStar)
            origin = "gift_reward_double";
        else
            origin = "gift";
        ObtainPluseStarLog(origin, product_type, starNum);
    }

    public static void FirstLoginObtainStarLog(int starnum)
    {
        // First-login stars use first_login for both origin and product_type, so either key can be
        // used to find them.
        ObtainPluseStarLog("first_login", "first_login", starnum);
    }

    /// <summary>
    /// Sign-in stars get origin sign_video_double when isVideo is true and sign otherwise.
    /// product_type is always sign.
    /// </summary>
    public static void SignObtainPluseStarLog(int starnum, bool isVideo)
    {
        string origin;
        if (isVideo)
            origin = "sign_video_double";
        else 
            origin = "sign";
        ObtainPluseStarLog(origin, "sign", starnum);
    }

    /// <summary>
    /// origin joins the passed gametype and gamemode with the suffix. Inputs laps, endless and 3
    /// stars give origin laps_endless_play_free_star and star_num 3. Type and mode come from the
    /// parameters, not from LogModel, so the caller decides what is recorded.
    /// </summary>
    public static void PlayGameFreeAdObtionStar(int _addStar, string gametype, string gamemode)
    {
        string origin = gametype + "_" + gamemode + "_play_free_star";
        string product_type = "play_free_star";
        ObtainPluseStarLog(origin, product_type, _addStar);
    }

    /// <summary>
    /// Follows the same pattern as PlayGameFreeAdObtionStar, with stage_gift as both the origin
    /// suffix and the product_type.
    /// </summary>
    public static void PlayStageGiftObtionStar(int _addStar, string gametype, string gamemode)
    {
        string origin = gametype + "_" + gamemode + "_stage_gift";
        string product_type = "stage_gift";
        ObtainPluseStarLog(origin, product_type, _addStar);
    }
    /// <summary>
    /// origin is built from the arguments. product_type depends on
    /// ApplicationModel.gameOverAddStarDouble as it stands when the call is made, so the flag has
    /// to be set before this runs if the doubled label is wanted.
    /// </summary>
    public static void GameOverObtainStarEvent(int _addStar, string gametype, string gamemode)
    {
        string product_type = "unknow";
        string origin = gametype + "_" + gamemode + "_game_over";

        if (ApplicationModel.gameOverAddStarDouble)
        {
            product_type = "gameover_ad_double";
        }
        else
        {
            product_type = "game_over";
        }
        // The "gametype_gamemode_game_over" string goes into origin and
        // "gameover_ad_double"/"game_over" goes into product_type. A caller filtering by origin
        // sees the game name, not the ad-double flag.
        ObtainPluseStarLog(origin, product_type, _addStar);
    }
    #endregion

    #region PurchaseLog
    /// <summary>
    /// Both purchase logs share EventPurchase and are told apart by product_type. Adding
    /// string.Empty turns a null price into an empty string instead of storing null.
    /// </summary>
    public static void StorePurchaseEventLog(string name, string price)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["product_type"] = "store";
        parameters["origin"] = name;
        parameters["price"] = price + string.Empty;
        StatisticsController.Instance.LogEventWithParamListCalculation(AnalyseEventId.EventPurchase, parameters);
    }
    /// <summary>
    /// Unlike StorePurchaseEventLog, price goes in exactly as passed, so a null price stays null in
    /// the dictionary.
    /// </summary>
    public static void SpOfferPurchaseEventLog(string name, string price)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["product_type"] = "SPOffer";
        parameters["origin"] = name;
        parameters["price"] = price ;
        StatisticsController.Instance.LogEventWithParamListCalculation(AnalyseEventId.EventPurchase, parameters);    
    }
    #endregion

    //================================DropOutTime=====================================
    public static void LogGameTypeDropOutTime(float timeSince,string scenceName)
    {
        // Works out how long the player stayed in a game scene before leaving. For laps, rings and
        // cubes, timeSince is handed to that game's not-back-home add method, the counter is read
        // as the time to log, and then it is zeroed so the next visit starts from nothing. Doku
        // logs timeSince directly with mode all. Any other scene returns before anything is
        // logged.
        float time = 0;
		// mode starts as LogModel's gamemode, and only the doku branch replaces it.
		string mode = LogModel.Instance.gamemode;

        if (scenceName == GameFinalData.LapsSceneName)
        {
            // The debug line prints the counter before the add, so comparing it with the later
            // time line shows what this drop-out contributed.
            DebugUtils.DebugLog("LogGameTypeDropOutTime playLapsTimeNotBackHome==="+ApplicationLapsModel.playLapsTimeNotBackHome);
            // The counter is read only after this add call, so the logged time includes it. The
            // zeroing two lines down keeps the same seconds from being reported again on a later
            // drop-out.
            ApplicationLapsModel.addPlayLapsTimeNotBackHome(timeSince);
            time = ApplicationLapsModel.playLapsTimeNotBackHome;
			ApplicationLapsModel.playLapsTimeNotBackHome = 0f;
        }
        else if (scenceName == GameFinalData.RingsSceneName)
        {
            DebugUtils.DebugLog("LogGameTypeDropOutTime playRingsTimeNotBackHome===" + ApplicationRingModel.playRingsTimeNotBackHome);
            // Rings follows the laps order exactly: add, read, then reset, all on
            // ApplicationRingModel's own counter.
            ApplicationRingModel.addPlayRingsTimeNotBackHome(timeSince);
            time = ApplicationRingModel.playRingsTimeNotBackHome;
			ApplicationRingModel.playRingsTimeNotBackHome = 0f;
        }

        else if (scenceName == GameFinalData.CubesSceneName)
        {
            DebugUtils.DebugLog("LogGameTypeDropOutTime playCubesTimeNotBackHome===" + ApplicationCubesModel.playCubesTimeNotBackHome);
            // Cubes repeats the same add, read and reset order on ApplicationCubesModel's counter.
            // Reordering these three lines in any branch would lose or double-count time.
            ApplicationCubesModel.addPlayCubesTimeNotBackHome(timeSince);
            time = ApplicationCubesModel.playCubesTimeNotBackHome;
			ApplicationCubesModel.playCubesTimeNotBackHome = 0f;
        }

        else if (scenceName == GameFinalData.DokuSceneName)
        {
            // Doku keeps no counter here; the caller's timeSince is logged as it is, and mode is
            // forced to all.
            time = timeSince;
            mode = "all";
        }
        
        else
        {
            // Scenes outside the four known names produce no dropOutTime event and leave all
            // counters untouched.
            return;
        }
        DebugUtils.DebugLog("LogGameTypeDropOutTime time==="+time);
        Dictionary<string,string> parameter=new Dictionary<string,string>();
        parameter["gametype"]=LogModel.Instance.gametype;
        parameter["gamemode"]=mode;
        // float text follows the current culture's format, so the decimal separator can differ
        // between devices.
        parameter["time"]=time + string.Empty;
        
        // The parameter event carries mode, which is all for doku, while the key on the next line
        // is built from LogModel.Instance.gamemode. For doku the two can therefore differ.
        StatisticsController.Instance.LogEventWithParamListCalculation("dropOutTime", parameter);
        // Key example: gametype laps and gamemode endless give laps_endless_dropOutTime, with the
        // float time as the value.
        StatisticsController.Instance.LogEventIdCalculate(LogModel.Instance.gametype + "_" + LogModel.Instance.gamemode + "_dropOutTime", time);
    }

    /// <summary>
    /// Asks the ad manager whether the reward ad for scense is ready (main_reward unless another is
    /// given), reports the answer through both LogRewardAdException and LogRewardAdReady, and
    /// returns it, so a caller can log and branch in one call.
    /// </summary>
    public static bool CheckRewardAdReadyLog(string gametype, string gamemode, string position, string scense="main_reward")
    {
        bool isReady = WWGMADManager.Instance.IsRewardAdReady(scense);
        // The two branches differ only in the flag they pass, print and return. Both always call
        // the two StatisticsController methods in the same order.
        if(!isReady)
        {
            StatisticsController.Instance.LogRewardAdException(gametype, gamemode, position, false, scense);
            StatisticsController.Instance.LogRewardAdReady(gametype, gamemode, position, false);
            DebugUtils.DebugLog("CheckRewardAdReadyLog gametype="+gametype+", gamemode="+gamemode+",position="+position+",scense="+scense+",ready==="+false);
            return false;
        }
        else
        {
            StatisticsController.Instance.LogRewardAdException(gametype, gamemode, position, true, scense);
            StatisticsController.Instance.LogRewardAdReady(gametype, gamemode, position, true);
            DebugUtils.DebugLog("CheckRewardAdReadyLog gametype=" + gametype + ", gamemode=" + gamemode + ",position=" + position + ",scense=" + scense + ",ready==="+true);
            return true;
        }
    }
    //====================================Custom LogEvent======================================
    public static void HomePageStarLog()
    {
        // The two clickable flags go out as the literal text true or false.
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gift_clickable"]=(LogModel.Instance.giftClickable)?"true":"false";
        parameters["level_clickable"]=(LogModel.Instance.levelClickable)?"true":"false";
        // originHome is set by PauseReturnHomeClick and GameOverHomeClick in this class, so the
        // home event names the screen the player last left through one of those clicks.
        parameters["origin"]=LogModel.Instance.originHome;
        StatisticsController.Instance.LogEventWithParamCount("home", parameters);
    }

    public static void HomeSinceStarSinceTimeLog(float time)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // The float is written in the current culture's format, as with every other time value
        // here.
        parameters["time"] = time + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("home_start_since_time", parameters);
    }

    public static void HomePageRewadAdReady(bool ready)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // The readiness flag comes from the caller; this method does not ask the ad manager
        // itself, unlike CheckRewardAdReadyLog.
        parameters["ready"] = (ready) ? "true" : "false";
        StatisticsController.Instance.LogEventWithParamCount("home_reward_ready", parameters);
    }

    public static void UnLockModePageLog()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // origin is fixed to home for both unlock-mode events, so they pair up in reports.
        parameters["origin"] = "home";
        StatisticsController.Instance.LogEventWithParamCount("unlock_mode", parameters);
    }

    public static void UnLockModeSuccessLog()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["origin"] = "home";
        StatisticsController.Instance.LogEventWithParamCount("unlock_mode_success", parameters);
    }

    public static void GiftDoubleRewardResult(string status)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // status is passed through unchanged; no mapping to star_type happens here, unlike
        // GiftReciveResult.
        parameters["status"] = status;
        StatisticsController.Instance.LogEventWithParamCount("gift_double_reward_result", parameters);
    }

    public static void GiftRewardAd(bool adReady)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // The gift reward, receive and close events all carry only the caller's ad_ready flag,
        // which lets reports compare clicks by ad availability.
        parameters["ad_ready"] = (adReady) ? "true" : "false";
        StatisticsController.Instance.LogEventWithParamCount("gift_reward_ad", parameters);
    }

    public static void GiftReceiveClick(bool adReady)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["ad_ready"] = (adReady) ? "true" : "false";
        StatisticsController.Instance.LogEventWithParamCount("gift_receive_click", parameters);
    }

    public static void GiftCloseClick(bool adReady)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["ad_ready"] = (adReady) ? "true" : "false";
        StatisticsController.Instance.LogEventWithParamCount("gift_close_click", parameters);
    }

    /// <summary>
    /// star_type is double only when status equals LogModel's adResultStatus.complete. Any other
    /// status, including null, is logged as single.
    /// </summary>
    public static void GiftReciveResult(string status)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["status"] = status;
        if (status == LogModel.Instance.adResultStatus.complete)
            parameters["star_type"] = "double";
        else
            parameters["star_type"] = "single";
        StatisticsController.Instance.LogEventWithParamCount("gift_receive_result", parameters);
    }

    public static void SpOfferPurchaseClick(string name)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // name is stored as given, so the caller's label is what reports group by.
        parameters["name"] = name;
        StatisticsController.Instance.LogEventWithParamCount("sp_offer_purchase_click", parameters);
    }

    /// <summary>
    /// This is the only sp_offer event sent through LogEventWithParamListCalculation. string.Empty
    /// + price turns a null price into an empty string.
    /// </summary>
    public static void SpOfferPruchaseResult(string name, string price, string status)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["name"] = name;
        parameters["price"] = string.Empty+price;
        parameters["status"] = status;
        StatisticsController.Instance.LogEventWithParamListCalculation("sp_offer_purchase_result", parameters);
    }

    public static void HomeLevelResult(string status)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["status"] = status;
        StatisticsController.Instance.LogEventWithParamCount("home_level_result", parameters);
    }

    /// <summary>
    /// Writes name, price and status into the caller's dictionary and logs that same dictionary.
    /// The caller sees the three keys afterwards, any same-named keys it had set are overwritten,
    /// and a null dictionary throws NullReferenceException.
    /// </summary>
    public static void HomeNoAdPurchaseResult(string name, string price, string status, Dictionary<string, string> attributes)
    {
        attributes["name"] = name;
        attributes["price"] = price;
        attributes["status"] = status;
        StatisticsController.Instance.LogEventWithParamListCalculation("home_no_ads_result", attributes);
    }

    //store
    public static void StorePopVideoPageIn()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // Each store event here tags origin with LogModel.Instance.storeOrigin. Clicks such as
        // GameStarClick, GameOverSpCartClick, GameOverStarBtnClick or a GamePropClick with status
        // false set it, so those clicks must run before the store logs for the origin to be
        // accurate.
        parameters["origin"] = LogModel.Instance.storeOrigin;
        StatisticsController.Instance.LogEventWithParamCount("store_pop", parameters);
    }

    public static void StorePageIn()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["origin"] = LogModel.Instance.storeOrigin;
        StatisticsController.Instance.LogEventWithParamCount("store", parameters);
    }

    public static void StorePopRewardResult(string status)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // status comes from the caller, and origin again comes from storeOrigin, so the result is
        // tied to whichever click opened the store.
        parameters["origin"] = LogModel.Instance.storeOrigin;
        parameters["status"] = status;
        StatisticsController.Instance.LogEventWithParamCount("store_pop_receive_result", parameters);
    }

    public static void StorePopReciveClick()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["origin"] = LogModel.Instance.storeOrigin;
        StatisticsController.Instance.LogEventWithParamCount("store_pop_receive_click", parameters);
    }

    public static void StorePopRewardAdReady(bool ready)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // Unlike most store logs, this one also carries the caller's ad_ready flag next to the
        // origin.
        parameters["ad_ready"] = (ready) ? "true" : "false";
        parameters["origin"] = LogModel.Instance.storeOrigin;
        StatisticsController.Instance.LogEventWithParamCount("store_pop_reward_ad_ready", parameters);
    }

    public static void StorePopCloseClick()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["origin"] = LogModel.Instance.storeOrigin;
        StatisticsController.Instance.LogEventWithParamCount("store_pop_close_click", parameters);
    }

    public static void StoreCloseClick()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["origin"] = LogModel.Instance.storeOrigin;
        StatisticsController.Instance.LogEventWithParamCount("store_close_click", parameters);
    }

    public static void StoreRePruchaseClick()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["origin"] = LogModel.Instance.storeOrigin;
        // The re-purchase click and result use the same origin source, so they can be matched.
        StatisticsController.Instance.LogEventWithParamCount("store_re_purchase_click", parameters);
    }

    public static void StoreRePurchaseResult(string status)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["origin"] = LogModel.Instance.storeOrigin;
        parameters["status"] = status;
        StatisticsController.Instance.LogEventWithParamCount("store_re_purchase_result", parameters);
    }

    public static void StorePurchaseClick(string name)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["origin"] = LogModel.Instance.storeOrigin;
        parameters["name"] = name;
        StatisticsController.Instance.LogEventWithParamCount("store_purchase_click", parameters);
    }

    /// <summary>
    /// Same in-place pattern as HomeNoAdPurchaseResult, plus origin from storeOrigin. A dictionary
    /// reused across calls therefore always carries the latest origin.
    /// </summary>
    public static void StorePurchaseResult(string name, string price, string status, Dictionary<string, string> attributes)
    {
        attributes["origin"] = LogModel.Instance.storeOrigin;

        attributes["name"] = name;
        attributes["price"] = price;
        attributes["status"] = status;
        StatisticsController.Instance.LogEventWithParamListCalculation("store_purchase_result", attributes);
    }

    /// <summary>
    /// Takes an object-valued dictionary so non-string attributes can be sent, and uses the Obj
    /// variant of the list calculation. name and price are added in place, as in the string
    /// versions.
    /// </summary>
    public static void StorePurchaseSuccessPurchaseToken(string name, string price, Dictionary<string, object> attributes)
    {
        attributes["name"] = name;
        attributes["price"] = price;
        StatisticsController.Instance.LogEventWithParamListCalculationObj("store_purchase_success_ptk", attributes);
    }

    /// <summary>
    /// Identical to StorePurchaseSuccessPurchaseToken except that the event name is
    /// store_purchase_success_st.
    /// </summary>
    public static void StorePurchaseSuccessSignature(string name, string price, Dictionary<string, object> attributes)
    {
        attributes["name"] = name;
        attributes["price"] = price;
        StatisticsController.Instance.LogEventWithParamListCalculationObj("store_purchase_success_st", attributes);
    }
    
    
    public static void StoreRewardClick()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // The reward click and result both read storeOrigin, which ties them to the same entry
        // point into the store.
        parameters["origin"] = LogModel.Instance.storeOrigin;
        StatisticsController.Instance.LogEventWithParamCount("store_reward_click", parameters);
    }
    public static void StoreRewardResult(string status)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["origin"] = LogModel.Instance.storeOrigin;
        parameters["status"] = status;
        StatisticsController.Instance.LogEventWithParamCount("store_reward_result", parameters);
    }

    public static void GameIn()
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        // Doku games add stage from the current ColorDoku level id. This reads Currlevel, so the
        // current level must be set before a doku game start is logged.
        if(LogModel.Instance.gametype == "doku")
        {
            parameters["stage"] = ColorDokuApplicationModel.Currlevel.levelId + string.Empty;
        }
        // The game start event goes through the Firebase-retention call instead of the plain count
        // call the other events use.
        StatisticsController.Instance.LogGameTypeEventWithFirebaseRetentionParam("game", parameters);
    }

    public static void UnlockAchievementLog(string userid, string achievementname)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        // userid is added only when it is not null. achievementName is always sent, even when
        // null.
        if(userid!=null)
        {
            parameters["userid"]=userid;
        }
        parameters["achievementName"]=achievementname;
        StatisticsController.Instance.LogEventWithParamCount("unlock_achievement", parameters);
    }

    public static void GameFreeStarClick()
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        StatisticsController.Instance.LogEventWithParamCount("game_free_star_click", parameters);
    }

    public static void NetworkSetPageIn(string netstate)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        // netstate is stored as the caller passes it, with no mapping.
        parameters["netstate"] = netstate;
        StatisticsController.Instance.LogEventWithParamCount("network_set", parameters);
    }
    public static void NetworkSetCloseClickLog()
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        StatisticsController.Instance.LogEventWithParamCount("network_set_close_click", parameters);
    }
    public static void NetworkSetOpenClickLog()
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        StatisticsController.Instance.LogEventWithParamCount("network_set_open_click", parameters);
    }


    public static void GameSpRemoveAdIn()
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        // The remove-ad screen events carry only gametype and gamemode. The purchase result
        // further down writes into the caller's dictionary instead.
        StatisticsController.Instance.LogEventWithParamCount("spRemovead", parameters);
    }

    public static void SPRemoveAdCloseClick()
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        StatisticsController.Instance.LogEventWithParamCount("spRemovead_close_click", parameters);
    }

    public static void SPRemoveAdPruchaseClick()
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        StatisticsController.Instance.LogEventWithParamCount("spRemovead_purchase_click", parameters);
    }

    /// <summary>
    /// Writes into and logs the caller's dictionary, the same as HomeNoAdPurchaseResult, so the
    /// same ownership and null rules apply.
    /// </summary>
    public static void SpRemoveAdPurchaseResult(string name,string price, string status, Dictionary<string,string> attributes)
    {
        attributes["name"] = name;
        attributes["price"] = price;
        attributes["status"] = status;
        StatisticsController.Instance.LogEventWithParamListCalculation("spRemovead_purchase_result", attributes);
    }

    #region GameStage
    public static void GameStagePopIn(int stage)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        // stage is the caller's number and is not read from any model.
        parameters["stage"] = stage + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("stagepop", parameters);
    }

    public static void GameStagePopNextClick(int stage)				//next stage level clicked
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["stage"] = stage + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("stagepop_next_click", parameters);
    }

    public static void GameStagePopInterAdReady(int stage, bool adReady)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["stage"] = stage + string.Empty;
        // Inter-ad readiness is logged per stage, so the same stage can report both true and false
        // over several visits.
        parameters["ad_ready"] = (adReady) ? "true" : "false";
        StatisticsController.Instance.LogEventWithParamCount("stagepop_inter_ad_ready", parameters);
    }

    public static void GameStageBoxPopIn(int stage)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["stage"] = stage + string.Empty;
        // The stage-box events share the stageBoxPop prefix with different suffixes, and most of
        // them carry the caller's stage.
        StatisticsController.Instance.LogEventWithParamCount("stageBoxPop", parameters);
    }

    public static void StageBoxPopRewardReady(bool ad_ready)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        // This readiness event has no stage key, unlike StageBoxPopInterAdReady.
        parameters["ad_ready"] = (ad_ready) ? "true" : "false";
        StatisticsController.Instance.LogEventWithParamCount("stageBoxPop_reward_ready", parameters);
    }

    public static void StageBoxPopReceiveResult(string status, int stage)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["status"] = status;
        parameters["stage"] = stage + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("stageBoxPop_receive_result", parameters);
    }

    public static void StageBoxPopReceiveClick(int stage)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["stage"] = stage + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("stageBoxPop_receive_click", parameters);
    }

    public static void DokuGameOverNextLevelGiftBtnClicked(int stage)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["stage"] = stage + string.Empty;
        // Although it sits among the stage-box events, it logs gameover_doku_gift1_click. Its
        // result partner is DokuGameOverNextLevelGiftResult.
        StatisticsController.Instance.LogEventWithParamCount("gameover_doku_gift1_click", parameters);
    } 

    public static void StageBoxPopCloseClick(int stage)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["stage"] = stage + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("stageBoxPop_close_click", parameters);
    }

    public static void StageBoxPopInterAdReady(int stage, bool adReady)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["stage"] = stage + string.Empty;
        parameters["ad_ready"] = (adReady) ? "true" : "false";
        StatisticsController.Instance.LogEventWithParamCount("stageBoxPop_inter_ad_ready", parameters);
    }

    public static void GameStageGiftClick(int time, int stage)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        // The first argument is logged under the key count, not time, even though the parameter is
        // called time.
        parameters["count"] = time + string.Empty;
        parameters["stage"] = stage + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("stage_gift_click", parameters);
    }

    public static void GameStageRiseTime(float time, int stage)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        // time is a float and is formatted with the current culture.
        parameters["time"] = time + string.Empty;
        parameters["stage"] = stage + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("stage_rise_time", parameters);
    }


    public static void GameFreeStarResult(string status)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        // status comes from the caller, and type and mode come from LogModel, as in the click
        // event.
        parameters["status"] = status;
        StatisticsController.Instance.LogEventWithParamCount("game_free_star_result", parameters);
    }

    public static void StageGiftResult(string status, int stage)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["status"] = status;
        parameters["stage"] = stage + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("stage_gift_result", parameters);
    }
    #endregion

    public static void GamePropClick(int starNum, string name, bool status)
    {
        // When status is false, storeOrigin is pointed at this prop: laps, endless and bomb give
        // laps_endless_prop_bomb, so a store visit that follows is credited to the prop. When
        // status is true, storeOrigin is left alone.
        if(!status)
            LogModel.Instance.storeOrigin = LogModel.Instance.gametype+"_"+LogModel.Instance.gamemode+"_prop_"+name;

        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["starNum"] = starNum + string.Empty;
        // The boolean goes out as the text true or false.
        parameters["status"] = (status) ? "true" : "false";
        parameters["name"] = name;
        StatisticsController.Instance.LogEventWithParamCount("game_prop_click", parameters);
    }

    public static void DokukuGamePropClick(int starNum, string name, bool status, int stage)
    {
        // Same storeOrigin rule as GamePropClick.
        if(!status)
            LogModel.Instance.storeOrigin = LogModel.Instance.gametype+"_"+LogModel.Instance.gamemode+"_prop_"+name;

        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["starNum"] = starNum + string.Empty;
        parameters["status"] = (status) ? "true" : "false";
        parameters["name"] = name;
		parameters["stage"] = stage+string.Empty;
        // Uses the same event name, game_prop_click, as GamePropClick and only adds stage, so both
        // variants feed one event.
        StatisticsController.Instance.LogEventWithParamCount("game_prop_click", parameters);
    }

    public static void GamePauseClick()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        StatisticsController.Instance.LogEventWithParamCount("game_pause_click", parameters);
    }

    public static void GameTutorial(int step)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
		// Doku tutorials also add name dokututor and the current level id, which requires
		// Currlevel to be set, as in GameIn.
		if(LogModel.Instance.gametype == "doku")
        {
            parameters["name"] = "dokututor";
            parameters["stage"] = ColorDokuApplicationModel.Currlevel.levelId + string.Empty;
        }
        // step is always sent, for every game type.
        parameters["step"] = step+string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("game_tutorial", parameters);
    }

    public static void GamePropTutorialBegin(string name)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["name"] = name;
        // The begin and end events carry the same keys, so a begin can be paired with its end by
        // name.
        StatisticsController.Instance.LogEventWithParamCount("game_prop_tutorial_begin", parameters);
    }

    public static void GamePropTutorialEnd(string name)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["name"] = name;
        StatisticsController.Instance.LogEventWithParamCount("game_prop_tutorial_end", parameters);
    }

    public static void GameStarClick()
    {
        //origin==level1_endless_game_star
        LogModel.Instance.storeOrigin = LogModel.Instance.gametype+"_"+LogModel.Instance.gamemode+"_" + "game_star";
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        StatisticsController.Instance.LogEventWithParamCount("game_star_click", parameters);
    }

    public static void StageIn(int currstage,  int nextStage)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        // currstage and nextStage both come from the caller.
        parameters["currstage"] = currstage + string.Empty;
        parameters["nextStage"] = nextStage + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("stage", parameters);
    }

    public static void StageClick(int currstage, int nextStage)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["currstage"] = currstage + string.Empty;
        parameters["nextStage"] = nextStage + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("stage_click", parameters);
    }
    
    public static void PauseIn()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        // The pause screen events carry only gametype and gamemode. The two time methods below
        // also send a numeric value.
        StatisticsController.Instance.LogEventWithParamCount("pause", parameters);
    }
    public static void PauseMusicClick()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        StatisticsController.Instance.LogEventWithParamCount("pause_music_click", parameters);
    }
    public static void PauseContinueClick()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        StatisticsController.Instance.LogEventWithParamCount("pause_continue_click", parameters);
    }

    public static void PauseReturnHomeClick()
    {
        // Sets originHome so that the next HomePageStarLog reports, for example,
        // laps_endless_pause.
        LogModel.Instance.originHome = LogModel.Instance.gametype+"_"+LogModel.Instance.gamemode+"_"+"pause";
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        StatisticsController.Instance.LogEventWithParamCount("pause_return_home_click", parameters);
    }
    public static void PauseReturnHomeTime(float time)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["time"] = time + string.Empty;
        // The time is logged twice: once as the time parameter of pause_return_home_time, and once
        // as a value under the key laps_endless_pauseReturnHomeTime when the type is laps and the
        // mode endless.
        StatisticsController.Instance.LogEventWithParamListCalculation("pause_return_home_time", parameters);
        StatisticsController.Instance.LogEventIdCalculate(LogModel.Instance.gametype + "_" + LogModel.Instance.gamemode + "_pauseReturnHomeTime", time);
    }
    public static void PauseReplayTime(float time)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["time"] = time + string.Empty;
        StatisticsController.Instance.LogEventWithParamListCalculation("pause_replay_time", parameters);
        // Here the suffix is appended with no underscore, so laps and endless give the key
        // lapsendlesspauseReplayTime. Any query has to use that exact form.
        StatisticsController.Instance.LogEventIdCalculate(LogModel.Instance.gametype + "_" + LogModel.Instance.gamemode + "pauseReplayTime", time);
    }

    public static void PauseReplayClick()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        StatisticsController.Instance.LogEventWithParamCount("pause_replay_click", parameters);
    }

    #region Revive Log
    public static void ReviveRewardReady(bool ad_ready, int stage)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // All revive events carry gametype, gamemode and the caller's stage. This one also adds
        // the ad flag.
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["ad_ready"] = (ad_ready) ? "true" : "false";
        parameters["stage"] = stage + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("revive_reward_ready", parameters);
    }

    public static void ReviveIn(int stage)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["stage"] = stage + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("revive", parameters);
    }

    public static void ReviveClose(int stage)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["stage"] = stage + string.Empty;
        // revive_close and revive_button_close are separate events, so each close path has to call
        // its own method.
        StatisticsController.Instance.LogEventWithParamCount("revive_close", parameters);
    }

    public static void ReviveButtonClose(int stage)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["stage"] = stage + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("revive_button_close", parameters);
    }

    public static void ReviveRewardClick(int stage)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["stage"] = stage + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("revive_reward_click", parameters);
    }

    public static void ReviveRewardResult(string status, int stage)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        // status is passed through unchanged, next to the stage.
        parameters["status"] = status;
        parameters["stage"] = stage + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("revive_reward_result", parameters);
    }
    #endregion

    #region Bonus

    public static void BonusDoubleRewardReady(bool ad_ready)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // The bonus-double events carry no stage; they have gametype and gamemode plus the ad flag
        // or status where one is given.
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["ad_ready"] = (ad_ready) ? "true" : "false";
        StatisticsController.Instance.LogEventWithParamCount("bonus_double_reward_ready", parameters);
    }

    public static void BonusDoubleBottonClose()
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        StatisticsController.Instance.LogEventWithParamCount("bonus_double_button_close", parameters);
    }

    public static void BonusDoubleClose()
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        StatisticsController.Instance.LogEventWithParamCount("bonus_double_close", parameters);
    }

    public static void BonusDoubleRewardClick()
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        StatisticsController.Instance.LogEventWithParamCount("bonus_double_reward_click", parameters); 
    }

    public static void BonusDoubleRewardResult(string status)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["status"] = status;
        // status is stored as given, with no mapping.
        StatisticsController.Instance.LogEventWithParamCount("bonus_double_reward_result", parameters);
    }
    #endregion

    #region GameOver
    public static void GameOverIn(bool native_ready)
    {
        // SetGiftLevel is called before anything is read, in particular before levelClickable is
        // read further down, so any change it makes to LogModel shows up in this event.
        LogModel.Instance.SetGiftLevel();
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // The cast to int drops the fraction, so 83.9 seconds since the level loaded becomes 83.
        // For doku this value is replaced below.
        int playTime = (int)Time.timeSinceLevelLoad;
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        if (LogModel.Instance.gametype == "laps")
        {
            // Only laps adds laps_high_ball.
            parameters["laps_high_ball"] = ApplicationLapsModel.LapBallMaxNum + string.Empty;
        }
        // stage is first set from ApplicationModel for every game, then overwritten for doku with
        // the level id a few lines down, so the order of these steps decides which value is sent.
        parameters["stage"] = ApplicationModel.Stage + string.Empty;
        
        if(LogModel.Instance.gametype != "doku")
        {
            // Score is sent for every game except doku, both as a parameter and as a value under a
            // key such as laps_endless_score.
            int score=ApplicationModel.Score;
            parameters["score"] = score + string.Empty;
            StatisticsController.Instance.LogEventIdCalculate(LogModel.Instance.gametype+"_"+LogModel.Instance.gamemode+"_score", score);
        }
        
        if(LogModel.Instance.gametype == "doku")
        {
            // Doku uses its own per-level play time instead of the time since the scene loaded,
            // again truncated to an int.
            playTime = (int)ColorDokuApplicationModel.currLevelPlayTime;
            parameters["stage"] = ColorDokuApplicationModel.Currlevel.levelId + string.Empty;
        }
        
        parameters["time"] = playTime + string.Empty;

        // native_ready comes from the caller, while level_clickable comes from LogModel after
        // SetGiftLevel has run.
        parameters["native_ready"] = (native_ready) ? "true" : "false";
        parameters["level_clickable"] = (LogModel.Instance.levelClickable)?"true":"false";
        StatisticsController.Instance.LogEventWithParamListCalculation("game_over", parameters);
        // The same whole-second play time goes out again under a key such as laps_endless_time.
        StatisticsController.Instance.LogEventIdCalculate(LogModel.Instance.gametype+"_"+LogModel.Instance.gamemode+"_time", playTime);
    }

    public static void GameOverRePlayClick()
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        StatisticsController.Instance.LogEventWithParamCount("game_over_replay_click", parameters); 
    }

    public static void GameOverHomeClick()
    {
        // Sets originHome so that the next home event reports, for example,
        // laps_endless_game_over.
        LogModel.Instance.originHome = LogModel.Instance.gametype+"_"+LogModel.Instance.gamemode+"_"+"game_over";
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        StatisticsController.Instance.LogEventWithParamCount("game_over_home_click", parameters); 
    }

    public static void GameOverShareClick()
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
		// Both share events add the doku level id when gametype is doku, which again requires
		// Currlevel to be set.
		if(LogModel.Instance.gametype == "doku")
        {
            parameters["stage"] = ColorDokuApplicationModel.Currlevel.levelId + string.Empty;
        }
        StatisticsController.Instance.LogEventWithParamCount("game_over_share_click", parameters);
    }

    public static void GameOverNoNativeShareClick()
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
		if(LogModel.Instance.gametype == "doku")
        {
            parameters["stage"] = ColorDokuApplicationModel.Currlevel.levelId + string.Empty;
        }
        StatisticsController.Instance.LogEventWithParamCount("game_over_no_native_ad_share_click", parameters);
    }

    public static void GameOverLevelClick()
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        StatisticsController.Instance.LogEventWithParamCount("game_over_level_click", parameters); 
    }

    public static void GameOverLevelResult(string status)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        // status is passed through unchanged.
        parameters["status"] = status;
        StatisticsController.Instance.LogEventWithParamCount("game_over_level_result", parameters);
    }

    public static void GameOverGiftClick()
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        // The gift click and gift result both add the doku level id, so they can be matched per
        // level.
        if(LogModel.Instance.gametype == "doku")
        {
            parameters["stage"] = ColorDokuApplicationModel.Currlevel.levelId + string.Empty;
        }
        StatisticsController.Instance.LogEventWithParamCount("game_over_gift_click", parameters); 
    }

    public static void GameOverGiftResult(string status)
    {
        //game
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["status"] = status;
        if(LogModel.Instance.gametype == "doku")
        {
            parameters["stage"] = ColorDokuApplicationModel.Currlevel.levelId + string.Empty;
        }
        StatisticsController.Instance.LogEventWithParamCount("game_over_gift_result", parameters); 
    }

    /// <summary>
    /// Logs game_over_gift1_result, paired with DokuGameOverNextLevelGiftBtnClicked. It adds no
    /// stage, although the click event does.
    /// </summary>
    public static void DokuGameOverNextLevelGiftResult(string status)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["status"] = status;
        StatisticsController.Instance.LogEventWithParamCount("game_over_gift1_result", parameters); 
    }

    /// <summary>
    /// Sets storeOrigin to gametype_gamemode_game_over before logging. GameOverStarBtnClick writes
    /// the same origin, so a later store event cannot tell which of the two led there.
    /// </summary>
    public static void GameOverSpCartClick()
    {
        //game
        LogModel.Instance.storeOrigin = LogModel.Instance.gametype+"_"+LogModel.Instance.gamemode+"_"+"game_over";
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        StatisticsController.Instance.LogEventWithParamCount("game_over_sp_cart_click", parameters);
    }

    public static void GameOverStarBtnClick()
    {
        //game
        LogModel.Instance.storeOrigin = LogModel.Instance.gametype+"_"+LogModel.Instance.gamemode+"_"+"game_over";
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        // Only doku adds stage here. The origin written above never includes the stage.
        if(LogModel.Instance.gametype == "doku")
        {
            parameters["stage"] = ColorDokuApplicationModel.Currlevel.levelId + string.Empty;
        }
        StatisticsController.Instance.LogEventWithParamCount("game_over_star_click", parameters);
    }
    #endregion


    public static void SignIn(int days)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // Sign-in events take days from the caller and still tag gametype and gamemode from
        // LogModel, whatever screen they run on.
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["days"] = days + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("sign", parameters);
    }

    public static void SignSingleClick(int days)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["days"] = days + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("sign_single_click", parameters);
    }

    public static void SignDoubleClick(int days)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["days"] = days + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("sign_double_reward_click", parameters);
    }
    public static void SignDoubleRewardResult(int days, string status)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["days"] = days + string.Empty;
        // status is stored as given for both the single and the double result.
        parameters["status"] = status;
        StatisticsController.Instance.LogEventWithParamCount("sign_double_reward_result", parameters);
    }

    public static void SignResult(int days, string status)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["days"] = days + string.Empty;
        parameters["status"] = status;
        StatisticsController.Instance.LogEventWithParamCount("sign_result", parameters);
    }

    public static void SignCloseClick(int days)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["days"] = days + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("sign_close_click", parameters);
    }
   
    public static void ApplicationPause()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        // Pause and resume share the event name app_pause. Only the pause key, which holds the
        // resumed pause length, tells a resume apart from a pause.
        StatisticsController.Instance.LogEventWithParamCount("app_pause", parameters);
    }

    public static void ApplicationResume(float pausetime)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        // pausetime is formatted with the current culture, like the other float values.
        parameters["pause"] = pausetime + string.Empty;
        StatisticsController.Instance.LogEventWithParamCount("app_pause", parameters);
    }
    #region Laps
    /// <summary>
    /// 傳送eventid,及其参数
    /// </summary>
    public static void SendEventByEventID(string eventID, int stage)
    {
        // A general sender for callers that choose the event name themselves. It always adds
        // gametype, gamemode and stage, and passes eventID to LogEventWithParamCount unchanged.
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        parameters["stage"] = stage + string.Empty;

        StatisticsController.Instance.LogEventWithParamCount(eventID, parameters);
    }

    #endregion

    //========================LevelStar=========================
    public static void LevelStarClick()
    {
        // The level-star click carries only type and mode and does not change storeOrigin, unlike
        // GameStarClick.
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters["gametype"] = LogModel.Instance.gametype;
        parameters["gamemode"] = LogModel.Instance.gamemode;
        StatisticsController.Instance.LogEventWithParamCount("level_star_click", parameters);
    }


}
