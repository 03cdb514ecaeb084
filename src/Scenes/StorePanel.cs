// The star store, shared by Home and the game scenes: StoreController (hidden until opened) with its item buttons, the
// restore pop-up and the store video pop-up; beside it, under the canvas, the reward-star panel (GameOverFlyStarCon
// with its FlyStarModel). Each panel that offers a video has its own "ad not loaded / no network" toast (AdWarning).
using UnityEngine;
using UnityEngine.UI;

public static class StorePanel
{
    // starNum is the scene's star counter (a text) that flown stars land on. A game scene passes its PlayController,
    // which is handed the store and the reward-star panel; Home passes null.
    public static StoreController Build(GameObject canvas, GameObject starNum, PlayController playController,
        out GameObject rewardStarPanel)
    {
        var store = SceneKit.Add<StoreController>("Store", canvas, false);
        GameObject panel = store.gameObject;
        SceneKit.FullScreen(panel);
        GameObject items = SceneKit.Object("Items", panel);
        SceneKit.Button("StoreController.Buy120Star", items, store.Buy120Star);
        SceneKit.Button("StoreController.Buy660Star", items, store.Buy660Star);
        SceneKit.Button("StoreController.Buy1440Star", items, store.Buy1440Star);
        SceneKit.Button("StoreController.Buy3120Star", items, store.Buy3120Star);
        SceneKit.Button("StoreController.VideoStarClick", items, store.VideoStarClick);
        GameObject removeAd = SceneKit.Object("RemoveAd", items);
        SceneKit.Button("StoreController.BuyRemoveAd", removeAd, store.BuyRemoveAd);
        GameObject removeAdSp = SceneKit.Object("RemoveAdSp", items, false);
        SceneKit.Button("StoreController.BuyRemoveAd", removeAdSp, store.BuyRemoveAd);
        var cutDown = SceneKit.Text("RemoveAdCutDown", removeAdSp);
        SceneKit.Button("StoreController.RestoreBtnClick", panel, store.RestoreBtnClick);
        SceneKit.Button("StoreController.OnCloseBtnClick", panel, store.OnCloseBtnClick);

        var videoPop = SceneKit.Add<StoreVideoPopController>("StoreVideoPop", panel, false);
        SceneKit.Wire(videoPop, "Bg", SceneKit.Object("Bg", videoPop.gameObject));
        SceneKit.Wire(videoPop, "storeController", store);
        SceneKit.Button("StoreVideoPopController.OnReciveStarBtnClick", videoPop.gameObject, videoPop.OnReciveStarBtnClick);
        SceneKit.Button("StoreVideoPopController.OnCloseBtnClick", videoPop.gameObject, videoPop.OnCloseBtnClick);

        rewardStarPanel = RewardStarPanel(canvas, starNum, playController);
        SceneKit.Wire(store, "items", items);
        SceneKit.Wire(store, "playManager", playController == null ? null : playController.gameObject);
        SceneKit.Wire(store, "adPop", RestorePop(panel));
        SceneKit.Wire(store, "warningBg", AdWarning(panel));
        SceneKit.Wire(store, "StoreVideoPop", videoPop.gameObject);
        SceneKit.Wire(store, "cutDownTxt", cutDown.gameObject);
        SceneKit.Wire(store, "removeADSpRoot", removeAdSp);
        SceneKit.Wire(store, "removeADRoot", removeAd);
        SceneKit.Wire(store, "rewardStarPanel", rewardStarPanel);
        store.openStorePage = playController == null ? StoreController.OpenStorePage.HOME
            : StoreController.OpenStorePage.GAMEPLAY;
        if (playController != null)
        {
            playController.storeStarInfo = panel;
            playController.rewardStarPanel = rewardStarPanel;
        }
        return store;
    }

    // The "done / ads removed" pop-up (StoreRestorePopController), hidden until opened: the store's, the home No-Ads
    // button's and the in-game remove-ads offer's adPop.
    public static GameObject RestorePop(GameObject parent)
    {
        var pop = SceneKit.Add<StoreRestorePopController>("StoreRestorePop", parent, false);
        SceneKit.Wire(pop, "imgPanel", pop.gameObject.AddComponent<Image>());
        GameObject bg = SceneKit.Object("Bg", pop.gameObject);
        SceneKit.Wire(pop, "bg", bg);
        SceneKit.Button("StoreRestorePopController.OnKnowBtnClick", bg, pop.OnKnowBtnClick);
        return pop.gameObject;
    }

    // The reward-star panel: stars fly from its reward star to the star counter, which then shows the new total.
    private static GameObject RewardStarPanel(GameObject canvas, GameObject starNum, PlayController playController)
    {
        var panel = SceneKit.Add<GameOverFlyStarCon>("RewardStarPanel", canvas, false);
        var model = panel.gameObject.AddComponent<FlyStarModel>();
        GameObject rewardStar = SceneKit.Object("RewardStar", panel.gameObject, false);
        GameObject prefab = SceneKit.Object("RewardStarPrefab");
        Engine.Prefab(prefab);
        model.topStarImg = model.playStarImg = model.levelStarImg = starNum;
        model.topStarNum = model.playStarNum = model.levelStarNum = starNum;
        model.topRewardStar = rewardStar;
        model.rewardStarPrefab = prefab;
        model.playController = playController;
        SceneKit.Wire(panel, "flyStarModel", model);
        return panel.gameObject;
    }

    // A panel's warning toast (AdUnLoadWarningCon): its banner shows one of the two texts, slides and hides.
    public static GameObject AdWarning(GameObject panel)
    {
        var warning = SceneKit.Add<AdUnLoadWarningCon>("AdUnLoadWarning", panel);
        GameObject bg = SceneKit.Object("WarningBg", warning.gameObject, false);
        SceneKit.Wire(warning, "warningBg", bg);
        SceneKit.Wire(warning, "adUnloadText", SceneKit.Text("AdUnloadText", bg, "Ad not loaded").gameObject);
        SceneKit.Wire(warning, "netText", SceneKit.Text("NetText", bg, "No network").gameObject);
        return warning.gameObject;
    }
}
