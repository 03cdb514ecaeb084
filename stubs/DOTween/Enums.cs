// Stand-in for DOTween's enums, with the members the game names: Ease, LoopType, RotateMode, PathType, PathMode.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutSine,
        OutCubic,
        OutExpo,
        InOutBack,
        OutBounce,
        OutElastic
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    // Fast: the shortest way to the end rotation; FastBeyond360: the whole angle given (360 = a full turn).
    public enum RotateMode
    {
        Fast,
        FastBeyond360
    }

    public enum PathType
    {
        CatmullRom
    }

    public enum PathMode
    {
        Sidescroller2D
    }
}
