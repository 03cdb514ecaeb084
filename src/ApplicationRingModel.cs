/*
 * Holds static ring-mode state shared across scenes: spawn tables and the score-to-star table
 * loaded from JSON under Resources, the ring color list, prop and revive costs and counters, and
 * saved tutorial flags. The static constructor restores the three learn flags from saved ints and
 * then loads the tables, so everything is ready on the first access to any static member. The
 * use-time and resurrection counters are properties that raise a matching event with the new value
 * on each set, which lets listeners refresh. The learn properties instead write 1 or 0 back to
 * preferences.
 */
using Newtonsoft.Json;
using RingGameInfoObjects;
using System.Collections.Generic;
using UnityEngine;

public class ApplicationRingModel : MonoBehaviour
{
    /** 伴星 设置 **/
    /** 永恒模式供生成戒指调用的信息集 **/
    public static List<BornRingInfo> RingEndLessBornRingInfoList;
    /** 计时模式供生成信息调动的信息集 **/
    public static List<BornRingInfo> RingTimeBornRingInfoList;
    /** 戒指颜色列表 **/
    public static List<Color> ringColorList;
    /** 当前游玩模式 **/
    public static string CurrentModel;
    /** 伴星大小 **/
    public static int addStar;

    /** 开局固定拿走伴星 **/
    public static int SameColorPropCostStar;
    private static int sameColorPropUseTime;
    public delegate void SameColorPropUseTimeChange(int useTime);
    public static event SameColorPropUseTimeChange OnSameColorPropUseTimeChange;
    public static int TimeFreezePropCostStar;
    private static int timeFreezePropUseTime;
    public delegate void TimeFreezePropUseTimeChange(int useTime);
    public static event TimeFreezePropUseTimeChange OnTimeFreezePropUseTimeChange;
    public static int RollBackPropCostStar;
    private static int rollBackPropUseTime;
    public delegate void RollBackPropUseTimeChange(int useTime);
    public static event RollBackPropUseTimeChange OnRollBackPropUseTimeChange;

    public static int ResurrectionCostStar;
    private static int resurrectionTime;
    public delegate void ResurrectionTimeChange(int time);
    public static event ResurrectionTimeChange OnResurrectionTimeChange;
    public static int resurrectionVideoTime;
    /** 星数对应得分 **/
    public static List<ScoreMappStar> ScoreMappStarList;
    public static bool RingsTimeModelPauseWaring = false;
    /// <summary>
    /// 游玩时间，退出界面戒指界面到主界面才计算戒指游戏时间
    /// </summary>
    public static float playRingsTimeNotBackHome = 0;

    private static bool learnSameColorProp;
    private static bool learnRollBackProp;
    private static bool learnTimeFreezeProp;

    /// <summary>
    /// Every set saves the flag as 1 or 0 under its RingsFinalData key, and the static constructor
    /// reads it back, so the value survives restarts.
    /// </summary>
    public static bool LearnSameColorProp
    {
        get
        {
            return learnSameColorProp;
        }

        set
        {
            learnSameColorProp = value;
            if (value)
            {
                GameUtils.SavePrefInt(RingsFinalData.learnSameColorPropKey, 1);
            }
            else
            {
                GameUtils.SavePrefInt(RingsFinalData.learnSameColorPropKey, 0);
            }
        }
    }

    public static bool LearnRollBackProp
    {
        get
        {
            return learnRollBackProp;
        }

        set
        {
            learnRollBackProp = value;
            if (value)
            {
                GameUtils.SavePrefInt(RingsFinalData.learnRollBackPropKey, 1);
            }
            else
            {
                GameUtils.SavePrefInt(RingsFinalData.learnRollBackPropKey, 0);
            }
        }
    }

    /// <summary>
    /// Maps ApplicationModel.Score to stars by reading ScoreMappStarList in list order. A score of
    /// 0 yields 0 with no lookup; otherwise the first entry whose MaxScore is at least the score
    /// wins. Example: entries (100→1, 300→2, last→3) give 250→2 and 5000→3. An empty list yields 0.
    /// </summary>
    public static int GetBaseStar()
    {
        int score = ApplicationModel.Score;
        if (score == 0)
        {
            return 0;
        }
        List<ScoreMappStar> ScoreMappStarList = ApplicationRingModel.ScoreMappStarList;
        for (int i = 0; i < ScoreMappStarList.Count; i++)
        {
            ScoreMappStar scoreMappStar = ScoreMappStarList[i];
            // The last entry is returned before its MaxScore is checked, so scores above every
            // bound still get its StarNum.
            if (i == ScoreMappStarList.Count - 1)
            {
                return scoreMappStar.StarNum;
            }
            if (score <= scoreMappStar.MaxScore)
            {
                return scoreMappStar.StarNum;
            }
        }
        return 0;
    }

    public static bool LearnTimeFreezeProp
    {
        get
        {
            return learnTimeFreezeProp;
        }

        set
        {
            learnTimeFreezeProp = value;
            if (value)
            {
                GameUtils.SavePrefInt(RingsFinalData.learnTimeFreezePropKey, 1);
            }
            else
            {
                GameUtils.SavePrefInt(RingsFinalData.learnTimeFreezePropKey, 0);
            }
        }
    }

    public static void addPlayRingsTimeNotBackHome(float time)
    {
        // Accumulates ring play time; it is reset to 0 only by LoadOrInit during static
        // initialization.
        playRingsTimeNotBackHome = playRingsTimeNotBackHome + time;
    }


    /// <summary>
    /// Each set notifies OnResurrectionTimeChange with the stored value; the null check skips the
    /// call when nothing has subscribed.
    /// </summary>
    public static int ResurrectionTime
    {
        get
        {
            return resurrectionTime;
        }

        set
        {
            resurrectionTime = value;
            // Change Ui
            if (OnResurrectionTimeChange != null) {
                OnResurrectionTimeChange (resurrectionTime);
            }
        }
    }

    /// <summary>
    /// Follows the same pattern as ResurrectionTime: store the value, then raise
    /// OnSameColorPropUseTimeChange. The other two use-time properties do the same with their own
    /// events.
    /// </summary>
    public static int SameColorPropUseTime {
        get {
            return sameColorPropUseTime;
        }

        set {
            sameColorPropUseTime = value;
            if (OnSameColorPropUseTimeChange != null) {
                OnSameColorPropUseTimeChange (sameColorPropUseTime);
            }
        }
    }

    public static int TimeFreezePropUseTime {
        get {
            return timeFreezePropUseTime;
        }

        set {
            timeFreezePropUseTime = value;
            if (OnTimeFreezePropUseTimeChange != null) {
                OnTimeFreezePropUseTimeChange (timeFreezePropUseTime);
            }
        }
    }

    public static int RollBackPropUseTime {
        get {
            return rollBackPropUseTime;
        }

        set {
            rollBackPropUseTime = value;
            if (OnRollBackPropUseTimeChange != null) {
                OnRollBackPropUseTimeChange (rollBackPropUseTime);
            }
        }
    }

    /// <summary>
    /// Assigning through the properties saves each loaded flag again; any saved value other than 1
    /// becomes false.
    /// </summary>
    static ApplicationRingModel()
    {
        LearnSameColorProp = GameUtils.GetPreInt(RingsFinalData.learnSameColorPropKey) == 1;
        LearnRollBackProp = GameUtils.GetPreInt(RingsFinalData.learnRollBackPropKey) == 1;
        LearnTimeFreezeProp = GameUtils.GetPreInt(RingsFinalData.learnTimeFreezePropKey) == 1;

        LoadOrInit();
    }

    static void InitRingColorList()
    {
        ringColorList = new List<Color>();
        // Each entry of RingsFinalData.colors is a hex string converted in order, so color indices
        // line up with that array.
        foreach (string color in RingsFinalData.colors)
        {
            ringColorList.Add(GameUtils.HtmlHexStringToColor(color));
        }
    }

    static void LoadOrInit()
    {
        InitRingColorList();
        // Each JSON file is expected at its Resources path and is deserialized whole into a new
        // list, replacing any earlier list.
        playRingsTimeNotBackHome = 0;

        TextAsset textRingEndLess = Resources.Load<TextAsset>("Json/Rings/bornRing");
        RingEndLessBornRingInfoList = JsonConvert.DeserializeObject<List<BornRingInfo>>(textRingEndLess.text);
        TextAsset textRingTime = Resources.Load<TextAsset>("Json/Rings/bornRingTime");
        RingTimeBornRingInfoList = JsonConvert.DeserializeObject<List<BornRingInfo>>(textRingTime.text);
        TextAsset textScoreMappStar = Resources.Load<TextAsset>("Json/Rings/RingsScoreMappStar");
        ScoreMappStarList = JsonConvert.DeserializeObject<List<ScoreMappStar>>(textScoreMappStar.text);
    }
}
