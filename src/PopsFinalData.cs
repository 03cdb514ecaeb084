/// <summary>
/// PlayerPrefs keys of Pops. The two tutorial flags hold "true"/"false" strings, the high score an int.
/// </summary>
public class PopsFinalData {
    public static string PopsFirstEnter = "popsFirstEnter";
    public static string PopsPropTutorFinished = "popsPropTutorFinished";
    public static string PopsHighScoreKey = "popsHighScore";
}
