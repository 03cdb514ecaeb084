using System;

/// <summary>
/// Hub between the Pops play screen and score or level views: PopsGameManager reports the total
/// score and each level-up here, and views subscribe to the events. Release drops the subscribers
/// of the previous round.
/// </summary>
public class PopsScoreManager {
    public static event Action<string> ScoreChanged;
    public static event Action LevelUp;

    public static void Release() {
        ScoreChanged = null;
        LevelUp = null;
    }

    public static void OnScoreChanged(string totalText) {
        if (ScoreChanged != null) {
            ScoreChanged(totalText);
        }
    }

    public static void onLevelUp() {
        if (LevelUp != null) {
            LevelUp();
        }
    }
}
