/// <summary>
/// Static DualMatch (3Match) state used by the shared screens.
/// </summary>
public static class DualMatchApplicationModel
{
    //从进3Match开始累计计时，回到主页才上报
    public static float play3MatchTimeNotBackHome = 0;

    //记录游戏未返回主页的时长
    public static void addPlay3MatchTimeNotBackHome(float time)
    {
        play3MatchTimeNotBackHome += time;
    }
}
