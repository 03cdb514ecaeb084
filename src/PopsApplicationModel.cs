/// <summary>
/// Pops run-time state: the current level of the level table and the play time not yet reported
/// to the home screen. ReInit starts a round at level 1 and keeps the play time.
/// </summary>
public class PopsApplicationModel {
    /// <summary>
    /// The last level's levelUp can never be reached, so nextLevel is not called again there.
    /// </summary>
    private static readonly PopsLevel[] levels = new PopsLevel[] {
        new PopsLevel(new int[] { 1, 2, 3 }, 300),
        new PopsLevel(new int[] { 1, 2, 3, 4 }, 1000),
        new PopsLevel(new int[] { 2, 3, 4 }, 3000),
        new PopsLevel(new int[] { 2, 3, 4, 5 }, 8000),
        new PopsLevel(new int[] { 3, 4, 5 }, 20000),
        new PopsLevel(new int[] { 3, 4, 5, 6 }, int.MaxValue),
    };
    private static int levelIndex = 0;
    public static PopsLevel currLevel = levels[0];

    //记录游戏未返回主页的时长
    public static float playPopsTimeNotBackHome = 0;

    public static void ReInit() {
        levelIndex = 0;
        currLevel = levels[levelIndex];
    }

    public static void nextLevel() {
        if (levelIndex < levels.Length - 1) {
            levelIndex++;
            currLevel = levels[levelIndex];
        }
    }

    public static void addPlayPopsTimeNotBackHome(float time) {
        playPopsTimeNotBackHome += time;
    }
}
