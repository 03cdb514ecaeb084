/*
 * Collects game-wide tuning numbers and string identifiers as public static fields. These cover
 * star rewards and costs, ad type and result labels, preference key names, game and scene names,
 * and analytics labels. The class has no logic of its own. The fields are not readonly, so any
 * code can reassign them at runtime and every later reader sees the new value.
 */
using UnityEngine;

public class GameFinalData : MonoBehaviour
{
    public static int GameOverGiftStar = 15;//游戏GameOver时间奖励多少星
    public static int PlayGameFreeVideoStar = 15;//看视频得免费星
    public static int ChallengUnlockGrade = 5;
    /// <summary>
    /// Holds seven reward amounts, one per slot at indices 0 to 6; an index outside that range
    /// throws.
    /// </summary>
    public static int[] SignStarNum = new int[] { 10, 15, 15, 20, 20, 25, 50 };
    public static float resurrentShowTime = 8f;
    //激活总星数
    public static string totalStarNumName = "totalStarNum";

    public static string NoAdsName = "noAds";
    public static string BannerAdName = "banner";
    public static string InterAdName = "inter";
    public static string RewardAdName = "reward";

    /// <summary>
    /// failAdResonNotReady and showAdExpectionNotReady hold the same text, so a string comparison
    /// cannot tell the two apart.
    /// </summary>
    public static string failAdResonNotReady = "not_ready";

    public static string showAdExpectionReady = "ready";
    public static string showAdExpectionNotReady = "not_ready";
    public static string showAdExpectionNoRatio = "no_ratio";
    public static string showAdExpectionAdRemoved = "ad_removed";
    public static string showAdExpectionNoClick = "no_click";

    public static int GameOverSeeVideoStarMutiple = 2;//游戏结果页看视频得双倍星数
    public static int LimitedTimeOfferSeeVideoMutiple = 2; //限时专享页双倍对方金星

    public static int PropUseOneCostStarMultiple = 2;//道具使用一次价格是初始开始价格的多少倍

    public static float addScoreTextDuration = 0.3f;
    //游戏复活基础星星
    public static int ResurrectionBaseCostStar = 15;
    /// <summary>
    /// The *Key fields hold names, not values; editing one of these strings changes the name
    /// callers look up, not any stored value.
    /// </summary>
    public static string LapsPlayModelNumKey = "lapsPlayModelNum";
    public static string CubesPlayModelNumKey = "cubesPlayModelNum";
    public static string LoloPlayModelNumKey = "loloPlayModelNum";
    public static string RingsPlayModelNumKey = "ringsPlayModelNum";
    public static int LapsPlayModelTotalNum = 2;
    public static int RingsPlayModelTotalNum = 2;
    public static int CubesPlayModelTotalNum = 2;
    public static string LapsPlayModelNamesKey = "lapsPlayModelNames";
    public static string CubesPlayModelNamesKey = "cubesPlayModelNames";
    public static string RingsPlayModelNamesKey = "ringsPlayModelNames";
    public static string LoloPlayModelNamesKey = "loloPlayModelNames";
    //0 表示开启  1关闭
    public static string musicOpenKey = "musicOpen";

    //0 表示开启  1关闭
    public static string musicBgOpenKey = "musicBgOpen";
    //初次登录奖励数量
    public static int FirstLoginStarNum = 30;
    //初次登录奖励数量key
    public static string FirstLoginStarNumKey = "firstLoginStarNum";
    //laps游戏累计数量
    public static string LapsPlayTimeKey = "lapsPlayTime";
    //rings游戏累计数量
    public static string RingsPlayTimeKey = "ringsPlayTime";
    public static string PopsPlayTimeKey = "popsPlayTime";
    public static string DualMatchPlayTime = "dualmatchPlayTime";
    //cubes游戏累计数量
    public static string CubesPlayTimeKey = "cubesPlayTime";
    //游戏总累计数量
    public static string GamePlayTimeKey = "gamePlayTime";
    //展示插屏广告对应的局数
    public static int showInterAdGameTime = 1;
    //返回主界面弹出插屏菜单得概率
    public static float BackHomeShowInterPercent = 1f;

    public static string LastPlayGameKey = "lastPlayGame";

    /// <summary>
    /// Game names and scene names are separate fields with different text; for example, RingsName
    /// is rings while RingsSceneName is Loops, so neither can be derived from the other.
    /// </summary>
    public static string LapsName = "laps";
    public static string RingsName = "rings";
    public static string CubesName = "cubes";

    public static string PopsName = "pops";
    public static string DualMatchName = "dualmatch";

    public static string CubesLearnStepKey = "cubesLearnStep";

    public static string LapsLearnStepKey = "lapsLearnStep";

    public static string lastGiftReceiveTimeKey = "lastGiftCoolTime";
    public static string UserSignKey = "UserSign";

    public static string HomeSceneName = "Home";

    public static string LapsSceneName = "Laps";
    public static string RingsSceneName = "Loops";
    public static string DokuSceneName = "ColorDoku";
    public static string ColorPopsSceneName = "ColorPops";
    public static string Color3MatchSceneName = "DualMatch";
    public static string CubesSceneName = "Cubes";

    /// <summary>
    /// Log labels match the game names for rings, laps, cubes and pops, but for dual match the
    /// label is 3match rather than dualmatch.
    /// </summary>
    public static string LogEndLessMode = "endless";
    public static string LogChallengeMode = "challenge";
    public static string LogGameRingType = "rings";
    public static string LogGameLapsType = "laps";
    public static string LogGameCubesType = "cubes";
    public static string LogGamePopsType = "pops";
    public static string LogGameDokuType = "doku";
    public static string LogGame3MatchType = "3match";

    public static string SignConditionPlayTimeKey = "signConditionPlayTime";

    void Start(){

	}

	// Update is called once per frame
	void Update () {
	}
}
