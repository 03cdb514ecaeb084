/// <summary>
/// Rings (scene "Loops") constants: PlayerPrefs keys, mode names and ring colours. The two
/// mode names are also joined with commas in a saved list searched with Contains, so neither
/// may contain the other.
/// </summary>
public class RingsFinalData
{
    public static string EndLessHighScoreKey = "ringsEndLessHighScore";
    public static string TimeHighScoreKey = "ringsTimeHighScore";
    public static string ModelEndlessName = "ringsEndless";
    public static string ModelTimeName = "ringsTime";
    // 1 once the prop tutorial has been shown, else 0.
    public static string learnSameColorPropKey = "ringsLearnSameColorProp";
    public static string learnRollBackPropKey = "ringsLearnRollBackProp";
    public static string learnTimeFreezePropKey = "ringsLearnTimeFreezeProp";
    /// <summary>
    /// Ring colours in order, as html hex for GameUtils.HtmlHexStringToColor.
    /// </summary>
    public static string[] colors = new string[] { "#FF5959", "#FFB340", "#FFE14D", "#59D96C", "#4DB8FF", "#A66BFF" };
}
