/// <summary>
/// One row of the Pops level table. New bubbles are 2^e with e picked from DownRange; levelUp is the
/// total score that moves the game to the next level.
/// </summary>
public class PopsLevel {
    public int[] DownRange;
    public int levelUp;

    public PopsLevel(int[] downRange, int levelUp) {
        this.DownRange = downRange;
        this.levelUp = levelUp;
    }
}
