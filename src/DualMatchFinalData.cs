/// <summary>
/// DualMatch constants: PlayerPrefs keys.
/// </summary>
public class DualMatchFinalData
{
    public static string DualHighScore = "dualMatchHighScore";
}
