/*
 * Holds the cube game's shared static state: saved tutorial flags and step, per-round counters,
 * prop-use and resurrection counts that raise events when set, and two tables read from JSON
 * resources. The static constructor calls LoadOrInit, so the saved prefs and both tables are
 * loaded the first time any static member is touched. GetBaseStar then maps the current
 * ApplicationModel.Score onto the score-to-star table. CubesSame is the row type of the first
 * table, and LapsBornInfo turns its comma-separated Types text into a list of integers.
 */
using DG.Tweening;
using I2.Loc;
using Ad;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class CubesSame
{
    public int step;
    public int samePerCent;

    /// <summary>
    /// Json.NET uses this public parameterless constructor when deserializing, then fills the
    /// public fields by name.
    /// </summary>
    public CubesSame()
    {
    }

    public CubesSame(int step, int samePerCent)
    {
        this.step = step;
        this.samePerCent = samePerCent;
    }
}

public class ApplicationCubesModel : MonoBehaviour
{
    /// <summary>
    /// Replaced by a new list from the cubesData resource on every LoadOrInit call, not appended
    /// to.
    /// </summary>
    public static List<CubesSame> CubesSameList;

    public static int addStar = 0;
    public static int bombCubeNum = 0;
    public static string CurrentModel;
    public static int LightningPropCostStarNum;
    /// <summary>
    /// Backing value for LightningPropUseTime; writing this field directly skips
    /// OnLightningPropUseTimeChange, so go through the property.
    /// </summary>
    private static int lightningPropUseTime = 0;

    public delegate void LightningPropUseTimeChange(int useTime);

    public static event LightningPropUseTimeChange OnLightningPropUseTimeChange;

    public static int MagnetPropCostStarNum;
    private static int magnetPropUseTime = 0;

    public delegate void MagnetPropUseTimeChange(int useTime);

    public static event MagnetPropUseTimeChange OnMagnetPropUseTimeChange;

    public static int resurrectionVideoTime = 0;
    public static int ResurrectionCostStar;
    private static int resurrectionTime;

    public delegate void ResurrectionTimeChange(int time);

    public static event ResurrectionTimeChange OnResurrectionTimeChange;

    public static List<ScoreMappStar> ScoreMappStarList;

    //---本局使用的数据------
    public static float playCubesTimeNotBackHome = 0;

    //key row ,, map -1,上升行数  
    public static Dictionary<int, int> emptyCubeMapUpRow = new Dictionary<int, int>();
    private static int cubesLearnStep = 0;

    private static bool learnLightningProp = false;

    private static bool learnMagnetProp = false;

    /// <summary>
    /// Runs once, before the first access to any static member; if LoadOrInit throws here, the type
    /// stays unusable for the rest of the run.
    /// </summary>
    static ApplicationCubesModel()
    {
        LoadOrInit();
    }

    public static bool LearnLightningProp
    {
        get { return learnLightningProp; }
        // Each assignment is saved at once as 1 or 0 under LearnLightningPropKey, so the flag
        // survives restarts.
        set
        {
            learnLightningProp = value;
            if (learnLightningProp)
            {
                GameUtils.SavePrefInt(CubeFinalData.LearnLightningPropKey, 1);
            }
            else
            {
                GameUtils.SavePrefInt(CubeFinalData.LearnLightningPropKey, 0);
            }
        }
    }

    public static bool LearnMagnetProp
    {
        get { return learnMagnetProp; }
        set
        {
            learnMagnetProp = value;
            if (learnMagnetProp)
            {
                GameUtils.SavePrefInt(CubeFinalData.LearnMagnetPropKey, 1);
            }
            else
            {
                GameUtils.SavePrefInt(CubeFinalData.LearnMagnetPropKey, 0);
            }
        }
    }

    //记录游戏未返回主页的时长
    public static void addPlayCubesTimeNotBackHome(float time)
    {
        playCubesTimeNotBackHome += time;
    }

    public static int CubesLearnStep
    {
        get { return cubesLearnStep; }
        set
        {
            cubesLearnStep = value;
            GameUtils.SavePrefInt(GameFinalData.CubesLearnStepKey, cubesLearnStep);
        }
    }


    public static int ResurrectionTime
    {
        get { return resurrectionTime; }
        // The event fires on every assignment, even when the value is unchanged; the null check
        // avoids invoking an event with no subscribers.
        set
        {
            resurrectionTime = value;
            if (OnResurrectionTimeChange != null)
            {
                OnResurrectionTimeChange(resurrectionTime);
            }
        }
    }

    public static int LightningPropUseTime
    {
        get { return lightningPropUseTime; }
        set
        {
            lightningPropUseTime = value;
            if (OnLightningPropUseTimeChange != null)
            {
                OnLightningPropUseTimeChange(lightningPropUseTime);
            }
        }
    }

    public static int MagnetPropUseTime
    {
        get { return magnetPropUseTime; }
        set
        {
            magnetPropUseTime = value;
            if (OnMagnetPropUseTimeChange != null)
            {
                OnMagnetPropUseTimeChange(magnetPropUseTime);
            }
        }
    }

    /// <summary>
    /// Returns the StarNum of the first entry whose MaxScore is at least the score, so entries are
    /// expected in ascending MaxScore order. With MaxScore 100, 300 and 500 giving 1, 2 and 3
    /// stars, a score of 250 gives 2 and 900 gives 3, because the last entry is taken without
    /// checking its MaxScore.
    /// </summary>
    public static int GetBaseStar()
    {
        int score = ApplicationModel.Score;
        if (score == 0) return 0;
        var scoreMappStarList = ScoreMappStarList;
        for (int i = 0; i < scoreMappStarList.Count; i++)
        {
            var model = scoreMappStarList[i];
            if (i == scoreMappStarList.Count - 1)
            {
                return model.StarNum;
            }
            else
            {
                if (score <= model.MaxScore)
                {
                    return model.StarNum;
                }
            }
        }
        // Reached only when the table has no entries.
        return 0;
    }

    public static void LoadOrInit()
    {
        playCubesTimeNotBackHome = 0;
        LearnLightningProp = GameUtils.GetPreInt(CubeFinalData.LearnLightningPropKey) != 0;
        learnMagnetProp = GameUtils.GetPreInt(CubeFinalData.LearnMagnetPropKey) != 0;
        CubesLearnStep = GameUtils.GetPreInt(GameFinalData.CubesLearnStepKey);

        // Indexer assignment overwrites existing keys, so calling LoadOrInit again does not throw
        // on duplicates; rows 0 to 6 each map to themselves.
        emptyCubeMapUpRow[0] = 0;
        emptyCubeMapUpRow[1] = 1;
        emptyCubeMapUpRow[2] = 2;
        emptyCubeMapUpRow[3] = 3;
        emptyCubeMapUpRow[4] = 4;
        emptyCubeMapUpRow[5] = 5;
        emptyCubeMapUpRow[6] = 6;

        // Resources.Load returns null when the asset is missing, and reading text then throws.
        TextAsset res = Resources.Load<TextAsset>("Json/Cubes/cubesData");
        CubesSameList = JsonConvert.DeserializeObject<List<CubesSame>>(res.text);


        TextAsset cubesScoreMappStarFile = Resources.Load<TextAsset>("Json/Cubes/CubesScoreMappStar");
        ScoreMappStarList = JsonConvert.DeserializeObject<List<ScoreMappStar>>(cubesScoreMappStarFile.text);
    }

    /// <summary>
    /// Clears only the bomb count; playCubesTimeNotBackHome is reset by LoadOrInit instead.
    /// </summary>
    public static void startGameInit()
    {
        bombCubeNum = 0;
    }
}


public class LapsBornInfo
{
    public int MaxNum;
    public int MaxType;
    public string Types;

    /// <summary>
    /// Splits Types on commas and parses each piece with int.Parse, so "1,3,5" gives [1, 3, 5]. An
    /// empty piece, as from a trailing comma, throws FormatException, and a null Types throws on
    /// Split.
    /// </summary>
    public List<int> GetTypeList()
    {
        List<int> types = new List<int>();
        string[] values = this.Types.Split(',');
        foreach (string value in values)
        {
            types.Add(int.Parse(value));
        }

        return types;
    }


    public override string ToString()
    {
        return "MaxNum" + MaxNum + ", MaxType " + MaxType + " Types " + Types;
    }
}
