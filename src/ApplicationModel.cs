/*
 * Holds the game's shared state as static members and persists most of it to PlayerPrefs. The
 * static constructor loads or seeds sign-in data, then everything else through LoadOrInit, then
 * picks a language code. Property setters write the new value to PlayerPrefs and, for star, score,
 * grade, gift and resurrection values, raise a static event so listeners can refresh. Daily
 * counters for the home gift, the ad-removal offer, the stage box popup and the network tips popup
 * reset by comparing stored date seconds with the current local date. The timed special offer
 * rotates every six hours, counted from the first launch.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using EasyMobile;

public class ApplicationModel : MonoBehaviour
{
	public static double preAdShowTime = -1;
	public static float preStageSinceTime = 0;
	/// <summary>
	/// Static field initializers run in textual order before the static constructor, so screenW and
	/// screenH are already set when HvsW divides them.
	/// </summary>
	public static float screenW = Screen.width;
	public static float screenH = Screen.height;
	public static float HvsW = screenH / screenW;
	public static string Language;
    /// <summary>
    /// Backing store for StarNum; LoadOrInit reads it straight from prefs without going through the
    /// setter, so no event fires at startup.
    /// </summary>
    private static int starNum = 0;
    public static bool playLapsGame=false;
	public static bool playLoopsGame=false;
	public static bool playCubesGame=false;
	public static bool resurrentStore=false;
  	public static bool openMusic=true;
	public static bool openBgMusic = true;
	public static bool noAds;
	public static bool deviceIsIphoneX;
	public enum Gamemode{
		ENDLESS=1,
		CHALLENGE=2
	}
	public enum GameType
	{
		LAPS= 1,
		CUBES= 2,
		RINGS= 3,
		DOKU= 4,
		POPS = 5,
		DUALMATCH=6

	}

	public delegate void StarNumChange (int star);

	public delegate void HaveGiftPackageChange ();

	public delegate void SPOfferPurchased ();
    public delegate void GiftStateChange(bool ready);

	public delegate void ScoreChange (int to);

	public delegate void HighScoreChange (int to);

	public delegate void ResurrectionTimeChange (int time);

	public delegate void CurrentGradeChange (int grade);
    public static SPOffer currSPOffer;
	public static List<IAPItem> IapItemList;
	public static List<SPOffer> spOfferList;
	public static int loginTime = 0;
	private static int lastPurchaseSPTime;

	private static bool haveGiftPackage = false;

	/// <summary>
	/// Each event starts with an empty handler, so setters can raise it with no subscribers without
	/// a null check, even during the static constructor.
	/// </summary>
	public static event HaveGiftPackageChange OnHaveGiftPackageChange = delegate {};

    public static event StarNumChange OnStarNumChange = delegate {};

	public static event SPOfferPurchased OnSPOfferPurchased = delegate {};

	public static event GiftStateChange OnGiftStateChange = delegate { };

	public static event ScoreChange OnScoreChange = delegate {};
	public static event HighScoreChange OnHighScoreChange = delegate {};

	public static event ResurrectionTimeChange OnResurrectionTimeChange = delegate {};

	public static event CurrentGradeChange OnCurrentGradeChange = delegate {};

	private static List<string> userPlayGameTypeList;

	private static int lapsPlayTime;
	private static int ringsPlayTime;
	private static int cubesPlayTime;
	private static int popsPlayTime;
	private static int dualmatchPlayTime;
	private static int gamePlayTime;

	private static string lastPlayGame;

	public static bool gameOverAddStarDouble=false;

	private static int score = 0;
	private static int highScore = 0;
	public static int continuousDays;
	private static int signConditionPlayTime;

	public static int addStar = 0;

	public static int ResurrectionCostStar;

	/// <summary>
	/// Unlike most values here, the resurrection count is never saved to prefs; it only lives for
	/// the current run.
	/// </summary>
	private static int resurrectionTime=0;
	public static int resurrectionVideoTime = 0;

	public static List<Grade> gradeList = new List<Grade> ();

	public static int currentGrade = 0;
	public static int currentGradePlayTime = 0;

	public static bool UnlockGradePop = false;
	public static int Stage=0;
	private static int countForShowStageBoxPop;

	public static List<StageMappStep> LapsStageMappStepList;

	public static List<StageMappStep> RingsStageMappStepList;

	public static List<StageMappStep> CubesStageMappStepList;

	public static List<StageMappStep> PopsStageMappStepList;
	public static long LastPreResumeTime;

	/// <summary>
	/// InitSign runs before LoadOrInit, so the daily-check date and streak are in memory before the
	/// rest of the state loads.
	/// </summary>
	static ApplicationModel()
	{
		InitSign ();
		LoadOrInit ();
		// Each Chinese variant maps to a code, and every other system language, English included,
		// falls back to "en_us".
		switch (Application.systemLanguage)
		{
		case SystemLanguage.ChineseSimplified:
			Language = "zh_cn";
			break;
		case SystemLanguage.ChineseTraditional:
			Language = "zh_tw";
			break;
		case SystemLanguage.Chinese:
			Language = "zh_cn";
			break;
		case SystemLanguage.English:
			Language = "en_us";
			break;
		default:
			Language = "en_us";
			break;
		}
	}

	public static bool InAppIngoreFocus
	{
		get
		{
			return inAppIngoreFocus;
		}
		// Setting this to true also records the current local time in LastPreResumeTime; setting
		// false leaves that stamp unchanged.
		set
		{
			inAppIngoreFocus = value;
			if (value)
			{
				LastPreResumeTime = GameUtils.GetLocalSecondTime();
			}
		}
	}
	public static bool InAppPurchaseClick
	{
		get
		{
			return inAppPurchaseClick;
		}
		// Routes through InAppIngoreFocus, so starting a purchase click also stamps
		// LastPreResumeTime.
		set
		{
			inAppPurchaseClick = value;
			InAppIngoreFocus = value;
		}
	}
	public static bool inAppIngoreFocus = false;
	public static bool inAppPurchaseClick = false;

	public static int StageGiftClickTime
	{
		get
		{
			return stageGiftClickTime;
		}
		set
		{
			stageGiftClickTime = value;
			GameUtils.SavePrefInt ("stageGiftClickTime", stageGiftClickTime);
		}
	}
	public static int stageGiftClickTime;

	private static DaliyHomeGift daliyHomeGift;

	public static int CurrentGrade
	{
		get
		{
			return currentGrade;
		}
		// Saves to prefs and then raises OnCurrentGradeChange; LoadOrInit uses this setter, so the
		// grade is saved again on every launch.
		set
		{
			currentGrade = value;
			GameUtils.SavePrefInt ("currentGrade", currentGrade);
			OnCurrentGradeChange (currentGrade);
		}
	}

	public static int ResurrectionTime
	{
		get
		{
			return resurrectionTime;
		}
		set
		{
			resurrectionTime = value;
			OnResurrectionTimeChange (resurrectionTime);
		}
	}

	public static int SignConditionPlayTime
	{
		get
		{
			return signConditionPlayTime;
		}
		set
		{
			signConditionPlayTime = value;
			GameUtils.SavePrefInt (GameFinalData.SignConditionPlayTimeKey, signConditionPlayTime);
		}
	}

	public static int CurrentGradePlayTime
	{
		get
		{
			return currentGradePlayTime;
		}
		set
		{
			currentGradePlayTime = value;
			GameUtils.SavePrefInt ("currentGradePlayTime", currentGradePlayTime);
		}
	}

	public static int Score
	{
		get
		{
			return score;
		}
		// The event gets the difference, not the new total: going from 10 to 15 raises
		// OnScoreChange(5), a drop to 12 raises -3.
		set
		{
			int scoreChange = value - score;
			score = value;
			// HighScore is raised before OnScoreChange fires, so score listeners already see the
			// updated high score.
			if (score > highScore) {
				HighScore = score;

			}
			OnScoreChange (scoreChange);

		}
	}

	public static int HighScore
	{
		get
		{
			return highScore;
		}
		// Not persisted here; the value only changes memory and notifies listeners.
		set
		{
			highScore = value;
			OnHighScoreChange (highScore);
		}
	}

	public static string LastPlayGame
	{
		get
		{
			return lastPlayGame;
		}
		set
		{
			lastPlayGame = value;
			GameUtils.SavePreString (GameFinalData.LastPlayGameKey, value);
		}
	}

	public static int LapsPlayTime
	{
		get
		{
			return lapsPlayTime;
		}
		set
		{
			lapsPlayTime = value;
			GameUtils.SavePrefInt (GameFinalData.LapsPlayTimeKey, lapsPlayTime);
		}
	}

	public static int GamePlayTime
	{
		get
		{
			return gamePlayTime;
		}
		set
		{
			gamePlayTime = value;
			GameUtils.SavePrefInt (GameFinalData.GamePlayTimeKey, gamePlayTime);
		}
	}
	public static int CountForShowStageBoxPop
	{
		get
		{
			return countForShowStageBoxPop;
		}
		set
		{
			countForShowStageBoxPop = value;
			GameUtils.SavePrefInt ("countForShowStageBoxPop", countForShowStageBoxPop);
		}
	}

	public static int CubesPlayTime
	{
		get
		{
			return cubesPlayTime;
		}
		set
		{
			cubesPlayTime = value;
			GameUtils.SavePrefInt (GameFinalData.CubesPlayTimeKey, cubesPlayTime);
		}
	}


	public static int RingsPlayTime
	{
		get
		{
			return ringsPlayTime;
		}
		set
		{
			ringsPlayTime = value;
			GameUtils.SavePrefInt (GameFinalData.RingsPlayTimeKey, ringsPlayTime);
		}
	}

	public static int PopsPlayTime
	{
		get
		{
			return popsPlayTime;
		}
		set
		{
			popsPlayTime = value;
			GameUtils.SavePrefInt (GameFinalData.PopsPlayTimeKey, popsPlayTime);
		}
	}

	public static int DualMatchPlayTime
	{
		get
		{
			return dualmatchPlayTime;
		}
		set
		{
			dualmatchPlayTime = value;
			GameUtils.SavePrefInt (GameFinalData.DualMatchPlayTime, dualmatchPlayTime);
		}
	}


	/// <summary>
	/// Looks up the purchasable item whose position in IapItemList matches the current offer's
	/// index, so offers must point at a valid slot in that list.
	/// </summary>
	public static string getCurrentSpOfferName()
	{
		return IapItemList [currSPOffer.index].name;
	}

	



	public static int StarNum
	{
		get	
		{
            return starNum;
		}
		// Negative values clamp to 0; anything above 200000 is replaced with 3000. The result is
		// saved before the event fires, e.g. setting -5 stores and reports 0.
		set
		{
			if (value < 0)
			{
				starNum = 0;
			}
			else
			{
				starNum = value;
			}
			if(starNum> 200000)
			{
				starNum = 3000;
			}
			GameUtils.SavePrefInt (GameFinalData.totalStarNumName, starNum);
			OnStarNumChange (starNum);
		}
	}

    public static bool HaveGiftPackage
    {
        get
        {
            return haveGiftPackage;
        }
        set
        {
            haveGiftPackage = value;
            OnHaveGiftPackageChange();
        }
    }

	/// <summary>
	/// Flags the current offer as bought, saves it, and records the purchase time that
	/// TryToResetCurrentSpOffer checks before rotating to a new offer.
	/// </summary>
	public static void MarkPurchaseSPOffer()
	{
		currSPOffer.purchased = true;
		string serializedString = JsonConvert.SerializeObject (currSPOffer);
		PlayerPrefs.SetString ("currentSPOffer", serializedString);
		lastPurchaseSPTime = (int)GameUtils.GetUTCCurrentTimeStamp (false);
		OnSPOfferPurchased ();
	}


	public static List<string> UserPlayGameTypeList
	{
		get
		{
			return userPlayGameTypeList;
		}

		// The list is saved wrapped in a one-key dictionary; LoadOrInit deserializes the same
		// shape and reads that key back.
		set
		{
			userPlayGameTypeList = value;
			Dictionary<string, List<string>> userPlayGameTypeListdic = new Dictionary<string, List<string>>{{ "userPlayGameTypeList", userPlayGameTypeList } };
			PlayerPrefs.SetString ("userPlayGameTypeList", JsonConvert.SerializeObject (userPlayGameTypeListdic));
		}
	}

	/// <summary>
	/// Seconds left until the current offer ends, formatted by GameUtils; the value goes negative
	/// once the end time has passed.
	/// </summary>
	public static string GetSPOfferCntStr()
	{
		int dis = currSPOffer.ending - (int)GameUtils.GetUTCCurrentTimeStamp (false);
		return GameUtils.TimeFormateStr (dis, "second");
	}

	public static DaliyHomeGift DaliyHomeGift
	{
		get
		{
			return daliyHomeGift;
		}
		set
		{
			daliyHomeGift = value;
			PlayerPrefs.SetString ("daliyHomeGift", JsonUtility.ToJson (daliyHomeGift));
		}
	}

	/// <summary>
	/// Claims one home gift: the cooldown restarts now, and the next wait is taken from
	/// intervalsecond at the new count. For example, claiming the first gift at time T makes the
	/// second due at T+30.
	/// </summary>
	public static void ResetGiftCnt()
	{
		daliyHomeGift.lastGiftCoolTime = GameUtils.GetUTCCurrentTimeStamp (false);
		daliyHomeGift.currentNum = daliyHomeGift.currentNum + 1;
		daliyHomeGift.lastDailyCheckDate = GameUtils.GetLocalCurrentDateSeconds ();
		PlayerPrefs.SetString ("daliyHomeGift", JsonUtility.ToJson (daliyHomeGift));
		OnGiftStateChange (false);


	}

	/// <summary>
	/// A saved gift record is kept only if it was checked today; a record from an earlier date, or
	/// none at all, is replaced by fresh defaults.
	/// </summary>
	public static void InitDaliyHomeGift()
	{
		if (PlayerPrefs.HasKey ("daliyHomeGift")) {
			// The record is written with JsonUtility and read back with JsonConvert, so its field
			// names must match both serializers.
			daliyHomeGift = JsonConvert.DeserializeObject<DaliyHomeGift>(PlayerPrefs.GetString("daliyHomeGift"));
			if (daliyHomeGift.lastDailyCheckDate < GameUtils.GetLocalCurrentDateSeconds ()) {
				InitDaliyHomeGiftInfo ();
			}
		} else {
			InitDaliyHomeGiftInfo ();
		}
	}
	/// <summary>
	/// Seeds three gifts per day with waits of 0, 30 and 900 seconds, indexed by currentNum;
	/// lastGiftCoolTime 0 makes the first gift available at once.
	/// </summary>
	public static void InitDaliyHomeGiftInfo()
	{
		DaliyHomeGift homeGift;
            homeGift = new DaliyHomeGift ().DailyGiftNum(3).CurrentNum(0).LastDailyCheckDate(GameUtils.GetLocalCurrentDateSeconds()).
                    LastGiftCoolTime(0);
            List<int> intervals=new List<int>();
            intervals.Add(0);
            intervals.Add(30);
            intervals.Add(900);
            
            daliyHomeGift = homeGift.Intervalsecond(intervals);
			PlayerPrefs.SetString ("daliyHomeGift", JsonUtility.ToJson (daliyHomeGift));

	}


	/// <summary>
	/// Returns the seconds until the next home gift, or 0 if it is due now or all of today's gifts
	/// are used. When the gifts ran out on an earlier date, the record is reseeded and the count
	/// starts over.
	/// </summary>
	public static long GetHomeGiftWFCnt()
	{
		// With dailyGiftNum 3, this branch is taken once currentNum reaches 3.
		if (daliyHomeGift.currentNum > daliyHomeGift.dailyGiftNum - 1) {
			if (daliyHomeGift.lastDailyCheckDate == GameUtils.GetLocalCurrentDateSeconds ())
				return 0;
			else {
				InitDaliyHomeGiftInfo();	
			}
		}
		// Example: a gift claimed at T with currentNum 1 gives nextGiftTime T+30; at T+10 the
		// result is 20, and at T+40 it is 0.
		long nextGiftTime = daliyHomeGift.lastGiftCoolTime + daliyHomeGift.intervalsecond[daliyHomeGift.currentNum];
		long dis = nextGiftTime - GameUtils.GetUTCCurrentTimeStamp (false);
		if (dis > 0) {
			return dis;
		} 
		return 0;

	}

	/// <summary>
	/// Fraction of the current wait still remaining, for example dis 450 with a 900-second wait
	/// gives 0.5; returns 0 once all daily gifts are used.
	/// </summary>
	public static float GetHomeGiftWFCntPer(int dis)
	{
		if (daliyHomeGift.currentNum < daliyHomeGift.dailyGiftNum)
		{
            return dis / (daliyHomeGift.intervalsecond[daliyHomeGift.currentNum] * 1.0f); 
		}
		return 0;
	}



		
	/// <summary>
	/// Returns an empty string when all daily gifts are used, null when the next gift is already
	/// due, and otherwise the remaining time formatted as "MS".
	/// </summary>
	public static string GetWFCntStr(){
		if (daliyHomeGift.currentNum > daliyHomeGift.dailyGiftNum - 1) {
			return string.Empty;
		}
		long nextGiftTime = daliyHomeGift.lastGiftCoolTime + daliyHomeGift.intervalsecond[daliyHomeGift.currentNum];
		long dis =  nextGiftTime - GameUtils.GetUTCCurrentTimeStamp (false);
		if (dis > 0) {
			return GameUtils.TimeFormateStr((int)dis, "MS");
		} 
		return null;
	}



	/// <summary>
	/// Does not show the ad itself: it reports whether an interstitial should be shown and logs the
	/// outcome. An ad is only considered when ads are not removed and firstNum exceeds secondNum; a
	/// ready ad logs success plus a show event, and a missing one logs a failure.
	/// </summary>
	public static bool ShowInterAndLog(float firstNum, float secondNum, string gametype, string gamemodel, string position, string scense="main_inter")
	{
		bool showad = false;

		if (!WWGMADManager.Instance.AdRemoved && firstNum > secondNum)
		{
			if (WWGMADManager.Instance.IsInterReady(scense))
			{
				showad = true;
				StatisticsController.Instance.LogInterAdException (gametype, gamemodel, position,true,scense);
				StatisticsController.Instance.LogInterAdShow (gametype, gamemodel, position);
			}
			else {
				StatisticsController.Instance.LogInterAdException (gametype, gamemodel, position,false,scense);
			}
		}
		DebugUtils.DebugLog ("ShowInterAndLog gametype=" + gametype + ", gamemode=" + gamemodel + ",position=" + position+",scense="+scense + ",showad===" + showad);
		return showad;
	}

	public static void ShowInterAndBanner()
	{
		// noAds blocks both ads here; ShowBanner itself does nothing once AdRemoved.
		if (!noAds)
		{
			if (!WWGMADManager.Instance.AdRemoved && WWGMADManager.Instance.IsInterReady())
			{
				WWGMADManager.Instance.ShowInter();
			}
			WWGMADManager.Instance.ShowBanner();
		}
	}

	/// <summary>
	/// Builds four fixed stage tables, each keyed by a running stage number as the first argument:
	/// Laps, Rings and Cubes have 11 entries and Pops has 29. A new list is created for each table,
	/// so they never share one list.
	/// </summary>
	static void SetStageMappStep()
	{
		List<StageMappStep> StageMappStepListSp = new List<StageMappStep> ();
		StageMappStepListSp.Add (new StageMappStep (1, 6, 0));
		StageMappStepListSp.Add (new StageMappStep (2, 6, 100));
		StageMappStepListSp.Add (new StageMappStep (3, 7, 50));
		StageMappStepListSp.Add (new StageMappStep (4, 7, 0));
		StageMappStepListSp.Add (new StageMappStep (5, 6, 50));
		StageMappStepListSp.Add (new StageMappStep (6, 6, 0));
		StageMappStepListSp.Add (new StageMappStep (7, 7, 0));
		StageMappStepListSp.Add (new StageMappStep (8, 7, 0));
		StageMappStepListSp.Add (new StageMappStep (9, 6, 0));
		StageMappStepListSp.Add (new StageMappStep (10, 6, 0));
		StageMappStepListSp.Add (new StageMappStep (11, 6, 0));
		LapsStageMappStepList = StageMappStepListSp;
		StageMappStepListSp = new List<StageMappStep> ();
		StageMappStepListSp.Add (new StageMappStep (1, 6, 0));
		StageMappStepListSp.Add (new StageMappStep (2, 6, 100));
		StageMappStepListSp.Add (new StageMappStep (3, 7, 50));
		StageMappStepListSp.Add (new StageMappStep (4, 7, 0));
		StageMappStepListSp.Add (new StageMappStep (5, 7, 50));
		StageMappStepListSp.Add (new StageMappStep (6, 8, 0));
		StageMappStepListSp.Add (new StageMappStep (7, 8, 0));
		StageMappStepListSp.Add (new StageMappStep (8, 8, 0));
		StageMappStepListSp.Add (new StageMappStep (9, 8, 0));
		StageMappStepListSp.Add (new StageMappStep (10, 8, 0));
		StageMappStepListSp.Add (new StageMappStep (11, 8, 0));
		RingsStageMappStepList = StageMappStepListSp;
		StageMappStepListSp = new List<StageMappStep> ();
		StageMappStepListSp.Add (new StageMappStep (1, 80, 0));
		StageMappStepListSp.Add (new StageMappStep (2, 150, 100));
		StageMappStepListSp.Add (new StageMappStep (3, 170, 50));
		StageMappStepListSp.Add (new StageMappStep (4, 350, 0));
		StageMappStepListSp.Add (new StageMappStep (5, 750, 50));
		StageMappStepListSp.Add (new StageMappStep (6, 1000, 0));
		StageMappStepListSp.Add (new StageMappStep (7, 1000, 0));
		StageMappStepListSp.Add (new StageMappStep (8, 1000, 0));
		StageMappStepListSp.Add (new StageMappStep (9, 1000, 0));
		StageMappStepListSp.Add (new StageMappStep (10, 1000, 0));
		StageMappStepListSp.Add (new StageMappStep (11, 1000, 0));
		CubesStageMappStepList = StageMappStepListSp;
		StageMappStepListSp = new List<StageMappStep> ();
		StageMappStepListSp.Add (new StageMappStep (1, 800, 0));
		StageMappStepListSp.Add (new StageMappStep (2, 800, 0));
		StageMappStepListSp.Add (new StageMappStep (3, 1400, 0));
		StageMappStepListSp.Add (new StageMappStep (4, 2000, 0));
		StageMappStepListSp.Add (new StageMappStep (5, 3000, 0));
		StageMappStepListSp.Add (new StageMappStep (6, 3000, 0));
		StageMappStepListSp.Add (new StageMappStep (7, 6000, 0));
		StageMappStepListSp.Add (new StageMappStep (8, 7000, 0));
		StageMappStepListSp.Add (new StageMappStep (9, 9000, 0));
		StageMappStepListSp.Add (new StageMappStep (10, 9000, 0));
		StageMappStepListSp.Add (new StageMappStep (11, 10000, 0));
		StageMappStepListSp.Add (new StageMappStep (12, 11000, 0));
		StageMappStepListSp.Add (new StageMappStep (13, 13000, 0));
		StageMappStepListSp.Add (new StageMappStep (14, 16000, 0));
		StageMappStepListSp.Add (new StageMappStep (15, 16000, 0));
		StageMappStepListSp.Add (new StageMappStep (16, 16000, 0));
		StageMappStepListSp.Add (new StageMappStep (17, 16000, 0));
		StageMappStepListSp.Add (new StageMappStep (18, 16000, 0));
		StageMappStepListSp.Add (new StageMappStep (19, 18000, 0));
		StageMappStepListSp.Add (new StageMappStep (20, 18000, 0));
		StageMappStepListSp.Add (new StageMappStep (21, 18000, 0));
		StageMappStepListSp.Add (new StageMappStep (22, 25000, 0));
		StageMappStepListSp.Add (new StageMappStep (23, 25000, 0));
		StageMappStepListSp.Add (new StageMappStep (24, 52000, 0));
		StageMappStepListSp.Add (new StageMappStep (25, 32000, 0));
		StageMappStepListSp.Add (new StageMappStep (26, 46000, 0));
		StageMappStepListSp.Add (new StageMappStep (27, 29000, 0));
		StageMappStepListSp.Add (new StageMappStep (28, 26000, 0));
		StageMappStepListSp.Add (new StageMappStep (29, 26000, 0));
		PopsStageMappStepList = StageMappStepListSp;
	}
	/// <summary>
	/// Grants the first-login stars once: the pref key is written before the stars are added, so a
	/// later call sees a non-zero value and skips.
	/// </summary>
	public static void FirstLogPluseStar()
	{

		if (GameUtils.GetPreInt (GameFinalData.FirstLoginStarNumKey) == 0) {
			GameUtils.SavePrefInt (GameFinalData.FirstLoginStarNumKey, GameFinalData.FirstLoginStarNum);	
			StarNum = StarNum + GameFinalData.FirstLoginStarNum;
			LogController.FirstLoginObtainStarLog (GameFinalData.FirstLoginStarNum);
		}
	}
    /// <summary>
    /// Called once from the static constructor. The order matters: IapItemList, spOfferList and
    /// loginTime must exist before the offer logic runs, because TryToResetCurrentSpOffer reads the
    /// offer list and the login time.
    /// </summary>
    private static void LoadOrInit()
    {
		InitDaliyHomeGift ();
		DaliyRemoveAdInit ();
		starNum = GameUtils.GetPreInt (GameFinalData.totalStarNumName);
		int openMusicInt = GameUtils.GetPreInt (GameFinalData.musicOpenKey);
		// A stored 0 means music is on; any other value turns it off. The background music flag
		// below uses the same rule.
		if (openMusicInt == 0)
		{
			openMusic = true;
		}
		else
		{
			openMusic = false;
		}
		if (PlayerPrefs.HasKey ("userPlayGameTypeList")) {
			DebugUtils.DebugLog ("userPlayGameTypeList prefab====================================" + PlayerPrefs.GetString ("userPlayGameTypeList"));
			Dictionary<string, List<string>> dic = JsonConvert.DeserializeObject<Dictionary<string, List<string>>> (PlayerPrefs.GetString ("userPlayGameTypeList"));
			DebugUtils.DebugLog ("dic====================================" + dic.ToString ());
			userPlayGameTypeList = dic ["userPlayGameTypeList"];
		} else {
			userPlayGameTypeList = new List<string> ();
		}
		int openBgMusicInt = GameUtils.GetPreInt (GameFinalData.musicBgOpenKey);
		if (openBgMusicInt == 0)
		{
			openBgMusic = true;
		}
		else
		{
			openBgMusic = false;
		}

		// Either path goes through the setter, so the click count is written back to prefs at
		// every launch.
		if (PlayerPrefs.HasKey ("stageGiftClickTime")) {
			StageGiftClickTime = PlayerPrefs.GetInt ("stageGiftClickTime");
		} else {
			StageGiftClickTime = 0;
		}
		// The first launch's time is saved once, so the offer slots below are counted from it.
		if (PlayerPrefs.HasKey ("loginTime")) {
			loginTime = PlayerPrefs.GetInt ("loginTime");
		} else {
			loginTime = (int)GameUtils.GetUTCCurrentTimeStamp (false);
			PlayerPrefs.SetInt ("loginTime", loginTime);
		}


		lastPlayGame = GameUtils.GetPreString (GameFinalData.LastPlayGameKey);
		lapsPlayTime = GameUtils.GetPreInt (GameFinalData.LapsPlayTimeKey);
		ringsPlayTime = GameUtils.GetPreInt (GameFinalData.RingsPlayTimeKey);
		cubesPlayTime = GameUtils.GetPreInt (GameFinalData.CubesPlayTimeKey);
		gamePlayTime = GameUtils.GetPreInt (GameFinalData.GamePlayTimeKey);
		// An existing count is read into the field directly; only a missing key goes through the
		// setter, which saves the starting value 1.
		if (PlayerPrefs.HasKey ("countForShowStageBoxPop")) {
			countForShowStageBoxPop = PlayerPrefs.GetInt ("countForShowStageBoxPop");
		} else {
			CountForShowStageBoxPop = 1;
		}

		popsPlayTime = GameUtils.GetPreInt (GameFinalData.PopsPlayTimeKey);
		dualmatchPlayTime = GameUtils.GetPreInt (GameFinalData.DualMatchPlayTime);
        IapItemList = new List<IAPItem>()
        {
			new IAPItem("120star", 1, 0.99f, 6, 120, 0, false),
			new IAPItem("660star", 5, 4.99f, 30, 660, 0, false),                                                                
			new IAPItem("3120star", 20, 19.99f, 128, 3120, 0, false),
        };
		spOfferList = new List<SPOffer>();
		// The last constructor argument names the IAP item the offer relates to, matching the ids
		// in IapItemList above.
		SPOffer spOffer1 = new SPOffer(4.99f, 3, 600, 240, 0, false, 1, 40, true, "660star");
		SPOffer spOffer2 = new SPOffer(19.99f, 2, 2560, 1040, 0, false, 2, 40, true, "3120star");
		spOfferList.Add (spOffer1);
		spOfferList.Add (spOffer2);
		if (PlayerPrefs.HasKey ("currentSPOffer")) {
			string SPOfferString = PlayerPrefs.GetString ("currentSPOffer");
			SPOffer nSPOffer = JsonConvert.DeserializeObject<SPOffer>(SPOfferString);
			currSPOffer = nSPOffer;
			// A saved offer whose end time has passed is rotated; one still running is kept as
			// loaded, including its purchased flag.
			if (currSPOffer.ending < GameUtils.GetUTCCurrentTimeStamp (false)) {
				TryToResetCurrentSpOffer ();	
			}


		}
        else
        {
			TryToResetCurrentSpOffer ();	
        }
		if (PlayerPrefs.HasKey ("currentGrade")) {
			CurrentGrade = PlayerPrefs.GetInt ("currentGrade");
		} else {
			CurrentGrade = 1;
		}
		if (PlayerPrefs.HasKey ("currentGradePlayTime")) {
			currentGradePlayTime = PlayerPrefs.GetInt ("currentGradePlayTime");
		} else {
			currentGradePlayTime = 0;
		}

		// Only the key's presence matters here; its stored value is never read.
		if (PlayerPrefs.HasKey ("unlockGradePop")) {
			UnlockGradePop = true;
		} else {
			UnlockGradePop = false;
		}

		InitResetDailyDailyNetworkTipsPop ();
		// Loads the grade table from a Resources text asset; gradeList stays empty until this
		// runs.
		TextAsset gradeConfig = Resources.Load<TextAsset> ("Json/grade");
		gradeList = JsonConvert.DeserializeObject<List<Grade>> (gradeConfig.text);
		SetStageMappStep ();

	}

	/// <summary>
	/// Picks the offer for the current six-hour slot since first launch and saves it with a fresh
	/// end time. lastPurchaseSPTime starts at 0 each run, so within a run a purchase in the last
	/// six hours blocks the rotation.
	/// </summary>
	public static void TryToResetCurrentSpOffer(){
		int curTime = (int)GameUtils.GetUTCCurrentTimeStamp (false);
		if (curTime- lastPurchaseSPTime < 60 * 60 * 6) {
			return;
		}
		int dis = curTime - loginTime;
		// Example: 50000 seconds after first launch, num is 50000 / 21600 = 2, the index is 2 % 2
		// = 0, and the offer ends at loginTime + 3 * 21600 = loginTime + 64800.
		int num = dis / (60 * 60 * 6);
		int spOfferIndex = num%spOfferList.Count;
		currSPOffer = spOfferList[spOfferIndex];
		currSPOffer.ending = loginTime + (num+1)*(60 * 60 * 6);
		currSPOffer.purchased = false;
		string serializedString = JsonConvert.SerializeObject (currSPOffer);
		PlayerPrefs.SetString ("currentSPOffer", serializedString);

	}

	/// <summary>
	/// With no saved check date, a fixed past date is used, so the first DaySinceLastDailyCheck
	/// call reports many days.
	/// </summary>
	public static void InitSign()
	{
		if (PlayerPrefs.HasKey ("lastdailycheck")) {
			string 	lastDailyCheckDateStr = PlayerPrefs.GetString ("lastdailycheck");
			lastDailyCheckDate = JsonConvert.DeserializeObject<DateTime> (lastDailyCheckDateStr);
		} else {
			lastDailyCheckDate = new DateTime (2018, 11, 5, 2, 0, 0,DateTimeKind.Local);
		}

		continuousDays=GameUtils.GetPreInt("continuousdays");

		signConditionPlayTime=GameUtils.GetPreInt(GameFinalData.SignConditionPlayTimeKey);
	}
	/// <summary>
	/// Compares calendar dates only, so a check at 23:59 followed by a call at 00:01 already counts
	/// as one day.
	/// </summary>
	public static int DaySinceLastDailyCheck()
	{
		return (DateTime.Now.Date - lastDailyCheckDate.Date).Days;
	}
	/// <summary>
	/// True once at least 60 seconds have passed since preAdShowTime; its starting value of -1 lets
	/// the first check pass.
	/// </summary>
	public static bool AdShowCheckTime()
	{
		return GameUtils.GetUTCCurrentSecondsTimeStamp() - preAdShowTime >= 60? true:false;
	}
	public static DateTime lastStageBoxPopDate;
	public static int stageBoxPopTime;

	public static DaliySPRemoveAd daliySPRemoveAd;
	public static DateTime lastDailyCheckDate;
	public static void AdDaliySPRemoveAdDailySpPopTime()
	{
		daliySPRemoveAd.dailySpPopTime++;
		PlayerPrefs.SetString ("daliySPRemoveAd", JsonUtility.ToJson (daliySPRemoveAd));

	}

	public static void SetDaliySPRemoveAdEndCutDown()
	{
		daliySPRemoveAd.isCountDown = false;
		PlayerPrefs.SetString ("daliySPRemoveAd", JsonUtility.ToJson (daliySPRemoveAd));	
	}

	/// <summary>
	/// True if either ad-removal product is owned.
	/// </summary>
	public static bool CheckPurchasedRemovedAd()
	{
		bool isOwnedSpRemovead = InAppPurchasing.IsProductOwned ("spremovead");
		bool isOwnedRemoveAd = InAppPurchasing.IsProductOwned ("removead");

		DebugUtils.DebugLog ("sp remove ad isOwnedSpRemovead==" + isOwnedSpRemovead);
		DebugUtils.DebugLog ("sp remove ad isOwnedRemoveAd==" + isOwnedRemoveAd);
		if (isOwnedRemoveAd || isOwnedSpRemovead)
		{
			return true;
		}else {
			return false;
		}
	}

	public static void ChangeDaliySPRemoveAdAdTime()
	{
		// The counters reset once a full day (86400 s) or more has passed since the last reset's
		// local date, and then dailyAdShowTime counts this call as 1.
		if (GameUtils.GetLocalCurrentDateSeconds () - daliySPRemoveAd.lastDailyCheckDate >= 24 * 60 * 60) {
			daliySPRemoveAd.SetLastDailyCheckDate (GameUtils.GetLocalCurrentDateSeconds ())
				.SetCountDownSecond(3600)
				.SetDailyAdShowTime(0)
				.SetDailySpPopTime(0)
				.IsCountDown(false);
		}
		daliySPRemoveAd.dailyAdShowTime++;
		PlayerPrefs.SetString ("daliySPRemoveAd", JsonUtility.ToJson (daliySPRemoveAd));
	}

	/// <summary>
	/// Seconds left in the ad-removal countdown. Starting a 3600-second countdown at T and calling
	/// at T+1000 gives 2600; the result goes negative after it ends.
	/// </summary>
	public static long GetSpRemoveAdWFCnt()
	{
		long time = (daliySPRemoveAd.lastRemoveAdTime)+daliySPRemoveAd.countDownSecond -  GameUtils.GetLocalSecondTime ();
		return time;
	}

	/// <summary>
	/// Starts the countdown from the current local time and saves the record so the countdown
	/// survives a restart.
	/// </summary>
	public static void StartDaliySpRemoveAdCutDown()
	{
		daliySPRemoveAd.IsCountDown (true).SetLastRemoveAdTime (GameUtils.GetLocalSecondTime());
		PlayerPrefs.SetString ("daliySPRemoveAd", JsonUtility.ToJson (daliySPRemoveAd));
	}

	/// <summary>
	/// Only loads or seeds the record; the daily reset of its counters happens in
	/// ChangeDaliySPRemoveAdAdTime.
	/// </summary>
	public static void DaliyRemoveAdInit()
	{
		if (PlayerPrefs.HasKey ("daliySPRemoveAd")) {
			string daliySPRemoveAdJsonStr = PlayerPrefs.GetString ("daliySPRemoveAd");
			daliySPRemoveAd = JsonConvert.DeserializeObject<DaliySPRemoveAd> (daliySPRemoveAdJsonStr);
		} else {
			daliySPRemoveAd = new DaliySPRemoveAd ().SetCountDownSecond(3600).SetDailyAdShowTime(0).SetDailySpPopTime(0)
				.SetLastDailyCheckDate(GameUtils.GetLocalCurrentDateSeconds()).SetLastRemoveAdTime(0).IsCountDown(false);
			PlayerPrefs.SetString ("daliySPRemoveAd", JsonUtility.ToJson(daliySPRemoveAd));
		}
	}

	/// <summary>
	/// Loads or seeds the stage box popup count, then clears it once a full 24 hours have passed
	/// since the stored time, not at a calendar date change.
	/// </summary>
	public static void StageBoxPopDataInit()
	{
		if (PlayerPrefs.HasKey ("lastStageBoxPopDate")) {
			string lastStageBoxPopDateStr = PlayerPrefs.GetString ("lastStageBoxPopDate");
			lastStageBoxPopDate = JsonConvert.DeserializeObject<DateTime> (lastStageBoxPopDateStr);
			if (PlayerPrefs.HasKey ("stageBoxPopTime")) {
				stageBoxPopTime = PlayerPrefs.GetInt ("stageBoxPopTime");
			} else {
				stageBoxPopTime = 0;
				PlayerPrefs.SetInt ("stageBoxPopTime", stageBoxPopTime);
			}

		} else {
			lastStageBoxPopDate = DateTime.Now;
			stageBoxPopTime = 0;
			string lastStageBoxPopDateStr = JsonConvert.SerializeObject (lastStageBoxPopDate);
			PlayerPrefs.SetString("lastStageBoxPopDate", lastStageBoxPopDateStr);
			PlayerPrefs.SetInt ("stageBoxPopTime", stageBoxPopTime);
		}

		// TimeSpan.Days counts whole days, so 23 hours since the stored time gives 0 and keeps
		// today's count.
		if ((DateTime.Now - lastStageBoxPopDate).Days > 0) {
			lastStageBoxPopDate = DateTime.Now;
			stageBoxPopTime = 0;
			string lastStageBoxPopDateStr = JsonConvert.SerializeObject (lastStageBoxPopDate);
			PlayerPrefs.SetString("lastStageBoxPopDate", lastStageBoxPopDateStr);
			PlayerPrefs.SetInt ("stageBoxPopTime", stageBoxPopTime);
		}

	}

	/// <summary>
	/// The popup is allowed while fewer than three have been shown in the current period.
	/// </summary>
	public static bool CheckStagePoxPop()
	{
		if (stageBoxPopTime < 3) {
			return true;
		}
		return false;
	}

	public static void SaveLastDailyCheckDate()
	{
		string dailyCheckDateString = JsonConvert.SerializeObject (lastDailyCheckDate);
		PlayerPrefs.SetString ("lastdailycheck", dailyCheckDateString);
	}

    

	/// <summary>
	/// Advances the streak and clears the play count needed for the next sign-in. The new date only
	/// changes memory; SaveLastDailyCheckDate must be called to save it.
	/// </summary>
	public static void doDailyCheck()
	{
        lastDailyCheckDate = DateTime.Now;
		SignConditionPlayTime = 0;

		continuousDays++;
		PlayerPrefs.SetInt("continuousdays",continuousDays);
	}

	/// <summary>
	/// Breaks the streak back to 0; as in doDailyCheck, the date is saved only by
	/// SaveLastDailyCheckDate.
	/// </summary>
	public static void resetDaiyCheck()
	{
        lastDailyCheckDate = DateTime.Now;

        continuousDays = 0;
		PlayerPrefs.SetInt("continuousdays",continuousDays);
	}

    /// <summary>
    /// Loads the record lazily if it is missing, and replaces it with a zeroed one once more than a
    /// day has passed since firstRequestTimeStamp.
    /// </summary>
    public static ApplicationModel.DailyNetworkTipsPop DailyNetworkTipsPops
    {
        get
        {
            if (dailyNetworkTipsPop == null)
            {
                InitResetDailyDailyNetworkTipsPop();
            }
            else if (GameUtils.GetLocalCurrentDateSeconds() - dailyNetworkTipsPop.firstRequestTimeStamp > 24 * 60 * 60)
            {
                dailyNetworkTipsPop = new DailyNetworkTipsPop().SetTime(0)
                                                                .SetLastDailyCheckDate(GameUtils.GetLocalCurrentDateSeconds())
                                                                .SetLastRequestTimeStamp(0)
                                                                .SetFirstRequestTimeStamp(0);
                PlayerPrefs.SetString("dailyNetworkTipsPop", JsonUtility.ToJson(dailyNetworkTipsPop));
            }
            return dailyNetworkTipsPop;
        }
    }
    public static DailyNetworkTipsPop dailyNetworkTipsPop;

    /// <summary>
    /// Per-day record of network tips popups: how many were shown, when the first and last ones
    /// were requested, and the date the record belongs to. The setters return the same instance so
    /// they can be chained.
    /// </summary>
    public class DailyNetworkTipsPop
    {
        public int time = 0;
        public long firstRequestTimeStamp = 0;  //time stamp
        public long lastDailyCheckDate = 0;      //date stamp
        public long lastRequestTimeStamp = 0;   //time stamp

        public DailyNetworkTipsPop()
        {
        }

        public DailyNetworkTipsPop(int time, long lastDailyCheckDate, long lastRequestTimeStamp, int firstRequestTimeStamp)
        {
            this.time = time;

            this.lastDailyCheckDate = lastDailyCheckDate;
            this.lastRequestTimeStamp = lastRequestTimeStamp;
            this.firstRequestTimeStamp = firstRequestTimeStamp;

        }

        public DailyNetworkTipsPop SetTime(int time)
        {
            this.time = time;
            return this;
        }

        public DailyNetworkTipsPop SetLastDailyCheckDate(long lastDailyCheckDate)
        {
            this.lastDailyCheckDate = lastDailyCheckDate;
            return this;
        }

        public DailyNetworkTipsPop SetLastRequestTimeStamp(long lastRequestTimeStamp)
        {
            this.lastRequestTimeStamp = lastRequestTimeStamp;
            return this;
        }

        public DailyNetworkTipsPop SetFirstRequestTimeStamp(long firstRequestTimeStamp)
        {
            this.firstRequestTimeStamp = firstRequestTimeStamp;
            return this;
        }
    }

    /// <summary>
    /// Records one more tips popup; only the first in a cycle sets firstRequestTimeStamp, which the
    /// property getter uses to decide when to reset.
    /// </summary>
    public static void ResetDailyNetworkTipsPop()
    {

        dailyNetworkTipsPop.time = dailyNetworkTipsPop.time + 1;
        if (dailyNetworkTipsPop.time == 1)
        {
            dailyNetworkTipsPop.firstRequestTimeStamp = GameUtils.GetLocalSecondTime();
        }
        dailyNetworkTipsPop.lastDailyCheckDate = GameUtils.GetLocalCurrentDateSeconds();
        dailyNetworkTipsPop.lastRequestTimeStamp = GameUtils.GetLocalSecondTime();
        PlayerPrefs.SetString("dailyNetworkTipsPop", JsonUtility.ToJson(dailyNetworkTipsPop));
    }

    /// <summary>
    /// Keeps a saved record only if it belongs to today; an earlier record, or none, is replaced
    /// with a zeroed one and saved.
    /// </summary>
    public static void InitResetDailyDailyNetworkTipsPop()
    {

        if (PlayerPrefs.HasKey("dailyNetworkTipsPop"))
        {
            string json = PlayerPrefs.GetString("dailyNetworkTipsPop");
            dailyNetworkTipsPop = JsonConvert.DeserializeObject<ApplicationModel.DailyNetworkTipsPop>(json);
            if (dailyNetworkTipsPop.lastDailyCheckDate < GameUtils.GetLocalCurrentDateSeconds())
            {
                dailyNetworkTipsPop = new DailyNetworkTipsPop().SetTime(0)
                                                                .SetLastDailyCheckDate(GameUtils.GetLocalCurrentDateSeconds())
                                                                .SetLastRequestTimeStamp(0)
                                                                .SetFirstRequestTimeStamp(0);

                PlayerPrefs.SetString("dailyNetworkTipsPop", JsonUtility.ToJson(dailyNetworkTipsPop));
            }
        }
        else
        {
            dailyNetworkTipsPop = new DailyNetworkTipsPop().SetTime(0)
                                                            .SetLastDailyCheckDate(GameUtils.GetLocalCurrentDateSeconds())
                                                            .SetLastRequestTimeStamp(0)
                                                            .SetFirstRequestTimeStamp(0);

            PlayerPrefs.SetString("dailyNetworkTipsPop", JsonUtility.ToJson(dailyNetworkTipsPop));
        }
    }
}
