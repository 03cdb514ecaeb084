/// <summary>
/// Cubes constants: PlayerPrefs keys and mode names (the two mode names must differ).
/// </summary>
public class CubeFinalData
{
    public static string EndLessHighScoreKey = "cubesEndLessHighScore";
    public static string RotateHighScoreKey = "cubesRotateHighScore";
    public static string ModelEndlessName = "cubesEndless";
    public static string ModelRotateName = "cubesRotate";
    // 1 once the prop tutorial has been shown, else 0.
    public static string LearnLightningPropKey = "cubesLearnLightningProp";
    public static string LearnMagnetPropKey = "cubesLearnMagnetProp";
}
