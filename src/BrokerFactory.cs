/*
 * Picks a concrete broker for an AdUnit, first by adPlatform and then by adType. Any combination
 * it does not handle yields null, so callers must check the result. Example: {adPlatform "admob",
 * adType "reward"} gives an AdmobRewardVideoBroker, while {adPlatform "unity", adType "banner"}
 * gives null.
 */
using UnityEngine;

public class BrokerFactory
{
    public static ADBroker CreatorBroker(AdUnit unit, GameObject root)
    {
        ADBroker broker=null;
        // A switch on a null string matches no case, so a unit without adPlatform returns null.
        switch (unit.adPlatform)
        {
            case "admob":
                broker = CreatorAdmob(unit,root);
                break;
            case "facebook":
                broker = CreatorFaceBook(unit,root);
                break;
            case "unity":
            broker = CreatorUnity(unit,root);
                break;
        }
    return broker;
    }
    /// <summary>
    /// Unity supports interstitial and reward only. The reward broker does not receive the root
    /// object.
    /// </summary>
    protected static ADBroker CreatorUnity(AdUnit unit, GameObject root)
    {
         ADBroker broker=null;
        switch (unit.adType)
        {
            case "inter":
                broker = new UnityInterstitialBroker(unit,root);
                break;
            case "reward":
                broker = new UnityRewardVideoBroker(unit);
                break;
            // Banner is listed but creates nothing, so this path returns null.
            case "banner":
                break;
        }
        return broker;
    }

    /// <summary>
    /// AdMob brokers ignore root. The banner is always placed at Bottom.
    /// </summary>
    protected static ADBroker CreatorAdmob(AdUnit unit, GameObject root)
    {
        ADBroker broker=null;
        switch (unit.adType)
        {
            case "inter":
                broker = new AdmobInterstitialBroker(unit);
                break;
            case "reward":
                broker = new AdmobRewardVideoBroker(unit);
                break;
            case "banner":
                broker = new AdmobBannerBroker(unit,BannerBroker.BannerPosition.Bottom);
                break;

        }
        return broker;
    }

    /// <summary>
    /// Facebook is the only platform here with a native broker, and every Facebook broker receives
    /// the root object.
    /// </summary>
    protected static ADBroker CreatorFaceBook(AdUnit unit, GameObject root)
    {
        ADBroker broker=null;
        switch (unit.adType)
        {
            case "inter":
                broker = new FacebookInterstitialBroker(unit, root);
                break;
            case "reward":
                broker = new FacebookRewardBroker(unit,root);
                break;
            case "banner":
                broker = new FacebookBannerBroker(unit, root, BannerBroker.BannerPosition.Bottom);
                break;
            case "native":
                broker = new FacebookNativeBroker(unit, root);
                break;
        }
        return broker;
    }

}
