/// <summary>
/// BIG_BANG is the 2K explosion, NORMAL_BANG a bubble absorbed by a merge or a missed tutorial shot.
/// </summary>
public enum BoomBangType {
    BIG_BANG,
    NORMAL_BANG
}
