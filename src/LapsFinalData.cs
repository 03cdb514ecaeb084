/// <summary>
/// Laps constants: PlayerPrefs keys and mode names. The two mode names are also joined with
/// commas in a saved list searched with Contains, so neither may contain the other.
/// </summary>
public class LapsFinalData
{
    public static string EndLessHighScoreKey = "lapsEndLessHighScore";
    public static string NumBerOfTrunsHighScoreKey = "lapsNumberOfTurnsHighScore";
    public static string ModelEndlessName = "lapsEndless";
    public static string ModelNumberOfTrunsName = "lapsNumberOfTurns";
    // 1 once the bomb prop tutorial has been shown, else 0.
    public static string learnbombPropKey = "lapsLearnBombProp";
}
