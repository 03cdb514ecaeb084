// The game-over set shared by the game scenes, hidden until the game ends: the revive panel (GameResurrent with its
// GameResurrentModel), which becomes the play controller's Resurrection and hands back to it (ResurrectionBackGame on
// a revive, GameOverAnimation on giving up); the double-stars offer (GameOverRewardStar), which opens the game-over
// panel when it closes; and the game-over panel (GameOverController) with its level bar (GradeController GAME_OVER),
// gift (GameOverGiftController), share page, network tips and sign-in panel.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class GameOverPanels
{
    // Runs after StorePanel.Build, whose store and reward-star panel the game-over panel opens. Returns the game-over
    // panel.
    public static GameObject Build(GameObject canvas, PlayController playController)
    {
        playController.Resurrection = Resurrection(canvas, playController);
        GameObject gameOver = GameOver(canvas, playController);
        RewardStarOffer(canvas, gameOver);
        return gameOver;
    }

    // The revive offer: score and best score, a video button with its countdown ring (layerImg), the hint finger and
    // the close button, which shows after 1.5 s.
    private static GameObject Resurrection(GameObject canvas, PlayController playController)
    {
        var revive = SceneKit.Add<GameResurrent>("Resurrection", canvas, false);
        var model = revive.gameObject.AddComponent<GameResurrentModel>();
        GameObject bg = SceneKit.Object("Bg", revive.gameObject, false);
        model.bg = bg;
        model.Score = SceneKit.Text("Score", bg).gameObject;
        model.highScore = SceneKit.Text("HighScore", bg).gameObject;
        model.finger = SceneKit.Object("Finger", bg, false);
        GameObject videoBtn = SceneKit.Button("GameResurrent.OnVideoBtnClick", bg, revive.OnVideoBtnClick).gameObject;
        model.videoBtn = videoBtn;
        model.layerImg = SceneKit.Add<Image>("LayerImg", videoBtn).gameObject;
        // The button shown instead when the ready video is Facebook's.
        GameObject videoBtnUI = SceneKit.Button("GameResurrent.OnVideoBtnClick", bg, revive.OnVideoBtnClick).gameObject;
        videoBtnUI.SetActive(false);
        GameObject closeBtn = SceneKit.Button("GameResurrent.OnCloseBtnClick", bg, revive.OnCloseBtnClick).gameObject;
        SceneKit.Text("CloseText", closeBtn);
        closeBtn.SetActive(false);
        model.closeBtn = closeBtn;
        revive.resModel = model;
        revive.playController = playController;
        revive.videoButton = videoBtn;
        revive.videoButtonUI = videoBtnUI;
        return revive.gameObject;
    }

    // The game-over panel: stage, score, best score and star count, the native ad's place, its buttons, the level bar,
    // the gift; beside it the share page, the network tips and the sign-in panel it opens.
    private static GameObject GameOver(GameObject canvas, PlayController playController)
    {
        var over = SceneKit.Add<GameOverController>("GameOver", canvas, false);
        GameObject panel = over.gameObject;
        GameObject starNum = SceneKit.Text("StarNum", panel).gameObject;
        SceneKit.Wire(over, "stageText", SceneKit.Text("StageText", panel).gameObject);
        SceneKit.Wire(over, "CurrentScore", SceneKit.Text("CurrentScore", panel).gameObject);
        SceneKit.Wire(over, "HighScore", SceneKit.Text("HighScore", panel).gameObject);
        SceneKit.Wire(over, "starNum", starNum);
        SceneKit.Wire(over, "NativePanel", SceneKit.Object("NativePanel", panel, false));
        SceneKit.Wire(over, "noNativeAd", SceneKit.Object("NoNativeAd", panel));
        SceneKit.Wire(over, "store", playController.storeStarInfo);
        SceneKit.Wire(over, "rewardStarPanel", playController.rewardStarPanel);
        // The stars given at game over (its own, the gift's, the sign-in's, the store's) fly to this panel's count.
        var flyStarModel = playController.rewardStarPanel.GetComponent<FlyStarModel>();
        flyStarModel.topStarImg = flyStarModel.topStarNum = starNum;
        SceneKit.Wire(over, "sharePage", SceneKit.Object("SharePage", canvas, false));
        SceneKit.Wire(over, "gradeController", Grade(panel, starNum));
        SceneKit.Wire(over, "networkTips", NetworkTips(canvas));
        SceneKit.Wire(over, "signPanel",
            DailyCheckPanel.Build(canvas, playController.rewardStarPanel, over).gameObject);
        SceneKit.Button("GameOverController.ReStartGameButtonClick", panel, over.ReStartGameButtonClick);
        SceneKit.Button("GameOverController.HomeButtonClick", panel, over.HomeButtonClick);
        SceneKit.Button("GameOverController.OnShareBtnClick", panel, over.OnShareBtnClick);
        SceneKit.Button("GameOverController.ShoppingButtonClick", panel, over.ShoppingButtonClick);
        SceneKit.Button("GameOverController.OnStarBtnClick", panel, over.OnStarBtnClick);
        Gift(panel, over, playController.rewardStarPanel);
        return panel;
    }

    // The level bar (GradePanel) with what a full bar pays at game over: the gift, and the grade's stars, which fly to
    // the panel's star count.
    private static GradeController Grade(GameObject panel, GameObject starNum)
    {
        GradeController grade = GradePanel.Build(panel, GradeController.GradePosition.GAME_OVER);
        GameObject gift = SceneKit.Object("GradeGift", grade.gameObject, false);
        gift.AddComponent<Animator>();
        GameObject star = SceneKit.Object("GradeStar");
        Engine.Prefab(star);
        SceneKit.Wire(grade, "gradegift", gift);
        SceneKit.Wire(grade, "starGene", SceneKit.Object("StarGene", grade.gameObject));
        SceneKit.Wire(grade, "rewardStarPre", star);
        SceneKit.Wire(grade, "aimStar", starNum);
        SceneKit.Wire(grade, "aimStarNumText", starNum.GetComponent<TMPro.TextMeshProUGUI>());
        return grade;
    }

    // The game-over gift: a video for 15 stars, with its glow and the spinning video star.
    private static void Gift(GameObject panel, GameOverController over, GameObject rewardStarPanel)
    {
        var gift = SceneKit.Add<GameOverGiftController>("Gift", panel);
        GameObject go = gift.gameObject;
        GameObject button = SceneKit.Button("GameOverGiftController.OnOverGiftBtnClick", go, gift.OnOverGiftBtnClick)
            .gameObject;
        SceneKit.Wire(gift, "overGift", SceneKit.Object("OverGift", go));
        SceneKit.Wire(gift, "rewardStarPanel", rewardStarPanel);
        SceneKit.Wire(gift, "over_foguang2", SceneKit.Object("Foguang", go));
        SceneKit.Wire(gift, "warningBg", StorePanel.AdWarning(go));
        SceneKit.Wire(gift, "desc", SceneKit.Text("GiftDesc", go).gameObject);
        SceneKit.Wire(gift, "overgiftbtn", button);
        SceneKit.Wire(gift, "videoIcon", SceneKit.Add<GameOvervideoStar>("VideoStar", button).gameObject);
        SceneKit.Wire(gift, "gameOverController", over);
    }

    // The network tips (NetworkTipsController) that the game-over panel opens when offline.
    private static GameObject NetworkTips(GameObject canvas)
    {
        var tips = SceneKit.Add<NetworkTipsController>("NetworkTips", canvas, false);
        GameObject bg = SceneKit.Object("Bg", tips.gameObject);
        SceneKit.Wire(tips, "imgPanel", tips.gameObject.AddComponent<Image>());
        SceneKit.Wire(tips, "bg", bg);
        SceneKit.Button("NetworkTipsController.OnCloseBtnClick", bg, tips.OnCloseBtnClick);
        SceneKit.Button("NetworkTipsController.OnOpenNetWorkClick", bg, tips.OnOpenNetWorkClick);
        return tips.gameObject;
    }

    // The double-stars offer (GameOverRewardStar): the extra stars a video gives, its 8 s bar, Agree and Close; it
    // opens the game-over panel when it closes.
    private static void RewardStarOffer(GameObject canvas, GameObject gameOver)
    {
        var offer = SceneKit.Add<GameOverRewardStar>("RewardStarOffer", canvas, false);
        GameObject item = RewardStarOffer(offer, gameOver, offer.OnCloseButtonClick, offer.OnAgreeButtonClick);
        SceneKit.Wire(offer, "descText", SceneKit.Text("Desc", item).gameObject);
    }

    // What the double-stars offers (GameOverRewardStar, and RingsRewardStar in Loops) share: the panel "Item" that
    // slides, with the extra stars, the 8 s bar, Close and Agree (buttons named after the offer's class). Returns Item.
    public static GameObject RewardStarOffer(MonoBehaviour offer, GameObject gameOver, UnityAction onClose,
        UnityAction onAgree)
    {
        string type = offer.GetType().Name;
        GameObject item = SceneKit.Object("Item", offer.gameObject);
        SceneKit.Wire(offer, "item", item);
        SceneKit.Wire(offer, "TimeBar", SceneKit.Add<Image>("TimeBar", item).gameObject);
        SceneKit.Wire(offer, "StarNumText", SceneKit.Text("ExtraStar", item).gameObject);
        SceneKit.Wire(offer, "GameOver", gameOver);
        SceneKit.Button(type + ".OnCloseButtonClick", item, onClose);
        SceneKit.Button(type + ".OnAgreeButtonClick", item, onAgree);
        return item;
    }
}
