using System;

/// <summary>
/// One row of Resources/Json/grade, indexed by grade: games to play to fill the level bar
/// (time) and stars given when it fills (star).
/// </summary>
[Serializable]
public class Grade
{
    public int time;
    public int star;
}
