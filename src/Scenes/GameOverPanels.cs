// The game-over set shared by the game scenes, hidden until the game ends: the revive panel (GameResurrent with its
// GameResurrentModel), which becomes the play controller's Resurrection and hands back to it (ResurrectionBackGame on
// a revive, GameOverAnimation on giving up), and the game-over panel (GameOverController), which the play controller
// opens after its game-over animation.
using UnityEngine;
using UnityEngine.UI;

public static class GameOverPanels
{
    // Runs after StorePanel.Build, whose store and reward-star panel the game-over panel opens. Returns the game-over
    // panel.
    public static GameObject Build(GameObject canvas, PlayController playController)
    {
        playController.Resurrection = Resurrection(canvas, playController);
        return GameOver(canvas, playController);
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
        SceneKit.Text("CloseText", closeBtn, "No thanks");
        closeBtn.SetActive(false);
        model.closeBtn = closeBtn;
        revive.resModel = model;
        revive.playController = playController;
        revive.videoButton = videoBtn;
        revive.videoButtonUI = videoBtnUI;
        return revive.gameObject;
    }

    // The game-over panel: stage, score, best score and star count, the native ad's place, the store and the
    // reward-star panel of the play controller.
    private static GameObject GameOver(GameObject canvas, PlayController playController)
    {
        var over = SceneKit.Add<GameOverController>("GameOver", canvas, false);
        GameObject panel = over.gameObject;
        SceneKit.Wire(over, "stageText", SceneKit.Text("StageText", panel).gameObject);
        SceneKit.Wire(over, "CurrentScore", SceneKit.Text("CurrentScore", panel).gameObject);
        SceneKit.Wire(over, "HighScore", SceneKit.Text("HighScore", panel).gameObject);
        SceneKit.Wire(over, "starNum", SceneKit.Text("StarNum", panel).gameObject);
        SceneKit.Wire(over, "NativePanel", SceneKit.Object("NativePanel", panel, false));
        SceneKit.Wire(over, "noNativeAd", SceneKit.Object("NoNativeAd", panel));
        SceneKit.Wire(over, "store", playController.storeStarInfo);
        SceneKit.Wire(over, "rewardStarPanel", playController.rewardStarPanel);
        return panel;
    }
}
