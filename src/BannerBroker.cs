/*
 * Abstract base for banner brokers. It fixes the ad type to "banner", keeps a readiness flag for
 * subclasses, and stores an optional root object.
 */
using UnityEngine;


public abstract class BannerBroker : ADBroker
{
    /// <summary>
    /// AdmobBannerBroker casts these values to AdPosition by number, so their numeric values
    /// matter.
    /// </summary>
    public enum BannerPosition
    {
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6
    }

    protected bool mIsReady;
    protected GameObject mRoot;

    public BannerBroker(AdUnit unitID, GameObject root) : base(unitID, "banner")
    {
        mIsReady = false;
        mRoot = root;
    }

    /// <summary>
    /// The panel is ignored, and this only records a show through ADBroker.Show.
    /// </summary>
    public override void Show(GameObject panel)
    {
        base.Show();
       
    }
}
