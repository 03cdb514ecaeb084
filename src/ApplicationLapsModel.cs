/*
 * Holds static state for the Laps mode. On first use, the static constructor reads the tutorial
 * flags from prefs and loads the A and B block sequences and the score-to-star table from JSON
 * resources. The counter properties store each value and then raise their event, so listeners hear
 * every assignment, even an unchanged one. GetBaseStar turns the current ApplicationModel score
 * into stars through the loaded table.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class ApplicationLapsModel:MonoBehaviour
{
    public static bool RunningLapPause = false;

    public delegate void CircleComplete(int num);

    public delegate void ContinueMergeNumChange(int num);

    public delegate void BombPropUseTimeChange(int useTime);

    public delegate void ResurrectionTimeChange(int time);

    public static List<LapsBornInfo> LapsBornInfoList;

    //Lap模式下A产生的方块数列
    public static List<LapsBornInfo> LapsBornInfoListA;
    //Lap模式下B产生的方块数列
    public static List<LapsBornInfo> LapsBornInfoListB;

    public static string CurrentModel;
    private static int circleNum;
    private static int continueMergeNum;
    public static int addStar = 0;
    public static event CircleComplete OnCircleComplete;
    public static event ContinueMergeNumChange OnContinueMergeNumChange;
    public static event BombPropUseTimeChange OnBombPropUseTimeChange;
    private static int bombPropUseTime;
    private static int resurrectionTime;
    public static int BombPropCostStarNum = 0;
    public static event ResurrectionTimeChange OnResurrectionTimeChange;

    public static List<ScoreMappStar> ScoreMappStarList;
    public static int resurrectionVideoTime = 0;
    public static int ResurrectionCostStar; //复活消耗
    public static int LapBallMaxNum;//最多保留几个方块球

    public static float playLapsTimeNotBackHome = 0;//从进lapsGame开始累计计时

    public static int lapsLearnStep = 0;//新手引导
    /// <summary>
    /// Every assignment also writes the step to prefs, so each change is saved at once.
    /// </summary>
    public static int LapsLearnStep
    {
        get => lapsLearnStep;
        set
        {
            lapsLearnStep = value;
            GameUtils.SavePrefInt(GameFinalData.LapsLearnStepKey, lapsLearnStep);
        }
    }

    public static bool bombPropLearn = false;//是否弹过炸弹道具新手教程

    /// <summary>
    /// Stored in prefs as 1 for true and 0 for false, and the static constructor reads it back with
    /// the same mapping.
    /// </summary>
    public static bool BombPropLearn
    {
        get => bombPropLearn;
        set
        {
            bombPropLearn = value;
            if (bombPropLearn)
            {
                GameUtils.SavePrefInt(LapsFinalData.learnbombPropKey, 1);
            }
            else
            {
                GameUtils.SavePrefInt(LapsFinalData.learnbombPropKey, 0);
            }
        }
    }

    /// <summary>
    /// Adds elapsed time to a running total that LoadOrInit resets to 0.
    /// </summary>
    public static void addPlayLapsTimeNotBackHome(float time)
    {
        playLapsTimeNotBackHome += time;
    }

    /// <summary>
    /// Like the two properties below, the setter raises its event after every assignment, with no
    /// check for a change.
    /// </summary>
    public static int ResurrectionTime
    {
        get => resurrectionTime;
        set
        {
            resurrectionTime = value;
            OnResurrectionTimeChange?.Invoke(resurrectionTime);
        }
    }
    public static int BombPropUseTime
    {
        get => bombPropUseTime;
        set
        {
            bombPropUseTime = value;
            OnBombPropUseTimeChange?.Invoke(bombPropUseTime);
        }
    }

    public static int ContinueMergeNum
    {
        get => continueMergeNum;
        set
        {
            continueMergeNum = value;
            OnContinueMergeNumChange?.Invoke(continueMergeNum);
        }
    }

    //通过分数映射获得星数
    public static int GetBaseStar()
    {
        int score = ApplicationModel.Score;
        // A zero score gives no stars without reading the table.
        if (score==0)
        {
            return 0;
        }
        List<ScoreMappStar> scoreMappStarList = ScoreMappStarList;
        // Entries are checked in list order, and the first whose MaxScore is at or above the score
        // wins, so the table needs ascending MaxScore. The last entry is returned whatever the
        // score. With entries (100,1), (300,2), (500,3), a score of 250 gives 2 and a score of 900
        // gives 3.
        for (int i = 0; i < scoreMappStarList.Count; i++)
        {
            ScoreMappStar scoreMappStar = scoreMappStarList[i];
            if (i==scoreMappStarList.Count-1)
            {
                return scoreMappStar.StarNum;
            }
            if (score<=scoreMappStar.MaxScore)
            {
                return scoreMappStar.StarNum;
            }
        }

        // Reached only when the table is empty.
        return 0;
    }

    public static int CirCleNum
    {
        get => circleNum;
        set
        {
            // Negative values are ignored, but the event still fires with the current count, so
            // assigning -1 just announces the old value again.
            if (value >= 0)
            {
                circleNum = value;
            }

            OnCircleComplete?.Invoke(circleNum);
            
        } 
        
    }
    



    /// <summary>
    /// Assigning through the properties rather than the fields also writes the values just read
    /// back to prefs.
    /// </summary>
    static ApplicationLapsModel()
    {
       
        LapsLearnStep = GameUtils.GetPreInt(GameFinalData.LapsLearnStepKey);
        BombPropLearn = GameUtils.GetPreInt(LapsFinalData.learnbombPropKey) == 1 ? true : false;
        LoadOrInit();
    }

    

    private static void LoadOrInit()
    {
        playLapsTimeNotBackHome = 0;
        
        // Each resource is loaded by path from Unity's Resources folders, and its text is
        // deserialized into a list with Json.NET.
        TextAsset lapsValue = Resources.Load<TextAsset>("Json/Laps/lapsValueA");
        LapsBornInfoListA = JsonConvert.DeserializeObject<List<LapsBornInfo>>(lapsValue.text);
       
        TextAsset lapsValueB = Resources.Load<TextAsset>("Json/Laps/lapsValueB");
        LapsBornInfoListB = JsonConvert.DeserializeObject<List<LapsBornInfo>>(lapsValueB.text);
        
        TextAsset scoreMappStarValue = Resources.Load<TextAsset>("Json/Laps/LapsScoreMappStar");
        ScoreMappStarList = JsonConvert.DeserializeObject<List<ScoreMappStar>>(scoreMappStarValue.text);
    }
}
