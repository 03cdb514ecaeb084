using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Static ColorDoku state: the level groups, read once from Resources/Json/ColorDoku/groups on
/// first use, the group and level being played and the level's play time.
/// </summary>
public static class ColorDokuApplicationModel
{
    public static List<Group> groups;
    /** 当前分组 **/
    public static Group CurrGroup;
    /** 当前关卡 **/
    public static Level Currlevel;
    /** 当前关卡游玩时长 **/
    public static float currLevelPlayTime = 0;

    /// <summary>
    /// A missing or bad groups file throws here, and the class then fails with a
    /// TypeInitializationException on every later use.
    /// </summary>
    static ColorDokuApplicationModel()
    {
        TextAsset groupsFile = Resources.Load<TextAsset>("Json/ColorDoku/groups");
        groups = JsonConvert.DeserializeObject<List<Group>>(groupsFile.text);
    }

    public static int getTotalLevels()
    {
        int total = 0;
        foreach (Group group in groups)
        {
            total += group.levels.Count;
        }
        return total;
    }
}
