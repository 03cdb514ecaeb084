// The offers of a game scene, shared by the game scenes: the remove-ads offer (SPRemoveAd), a prefab that
// PlayController.ShowSpRemoveAdPage instantiates under the canvas after an interstitial, and the free-stars-for-a-video
// button (PlayFreeVideoStarCon). The discount that closing the offer starts shows in the store (StorePanel).
using UnityEngine;
using UnityEngine.UI;

public static class OfferPanels
{
    // rewardStarPanel is the one StorePanel.Build gives the scene.
    public static void Build(GameObject canvas, PlayController playController, GameObject rewardStarPanel)
    {
        playController.Canvas = canvas;
        playController.SpRemoveAdPopPre = SpRemoveAdPrefab();

        var freeStar = SceneKit.Add<PlayFreeVideoStarCon>("PlayFreeVideoStar", canvas);
        SceneKit.Button("PlayFreeVideoStarCon.OnVideoStarBtnClick", freeStar.gameObject, freeStar.OnVideoStarBtnClick);
        SceneKit.Wire(freeStar, "rewardStarPanel", rewardStarPanel);
        SceneKit.Wire(freeStar, "warningBg", StorePanel.AdWarning(freeStar.gameObject));
    }

    // The offer's prefab: dimmed panel, the sliding Bg with Buy and Close, and its own "ads removed" pop-up.
    private static GameObject SpRemoveAdPrefab()
    {
        var offer = SceneKit.Add<SPRemoveAd>("SpRemoveAdPop", null, false);
        GameObject go = offer.gameObject;
        GameObject bg = SceneKit.Object("Bg", go);
        SceneKit.Wire(offer, "imgPanel", go.AddComponent<Image>());
        SceneKit.Wire(offer, "bg", bg);
        SceneKit.Wire(offer, "adPop", StorePanel.RestorePop(go));
        SceneKit.Button("SPRemoveAd.OnPurchaseBtnClick", bg, offer.OnPurchaseBtnClick);
        SceneKit.Button("SPRemoveAd.OnCloseBtnClick", bg, offer.OnCloseBtnClick);
        Engine.Prefab(go);
        return go;
    }
}
