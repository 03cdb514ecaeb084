/// <summary>
/// DualMatch (3Match) play-screen manager and the scene's play controller (the stage box's and the
/// reward-star panel's). Its gameplay is not in this commit; the level-pass panel clears
/// levelUpLock when the player goes on to the next level.
/// </summary>
public class DualMatchGameManager : PlayController
{
    public static DualMatchGameManager Instance;

    //升级锁，过关面板关闭时解除
    public bool levelUpLock;

    void Awake()
    {
        Instance = this;
    }
}
