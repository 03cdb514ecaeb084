// The home screen: the star counter, the level label and bar, the ENDLESS and CHALLENGE mode pages (a paged scroll view
// with each game's button, best score and challenge lock), the mode-select pop-ups, the challenge-unlock pop-up, the
// No-Ads button, the special offer, the daily sign-in and the store.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using static ApplicationModel;

public static class HomeScene
{
    public static void Build()
    {
        SceneKit.MainCamera();
        var loader = SceneKit.Add<SceneLoadController>("SceneLoadController");
        GameObject canvas = SceneKit.Object("Canvas");
        GameObject starNum = SceneKit.Text("StarNum", canvas, ApplicationModel.StarNum + string.Empty).gameObject;
        GameObject grade = Grade(canvas);
        GameObject scrollView = ModePages(canvas);
        SceneKit.Wire(loader, "ActiveObejectList", new List<GameObject> { grade, scrollView });

        ModeSelect(canvas, "LapsModeSelect", ModeSelectController.SelectGameType.LAPS);
        ModeSelect(canvas, "CubesModeSelect", ModeSelectController.SelectGameType.CUBES);
        ModeSelect(canvas, "RingsModeSelect", ModeSelectController.SelectGameType.RINGS);
        UnlockMode(canvas, scrollView);

        StoreController store = StorePanel.Build(canvas, starNum, null, out GameObject rewardStarPanel);
        SceneKit.Opener(canvas, store.gameObject);
        var noAd = SceneKit.Add<HomeNoAdController>("HomeNoAd", canvas);
        GameObject cutDownImg = SceneKit.Object("CutDownImg", noAd.gameObject, false);
        SceneKit.Wire(noAd, "adPop", StorePanel.RestorePop(canvas));
        SceneKit.Wire(noAd, "cutDownImg", cutDownImg);
        SceneKit.Wire(noAd, "cutDownText", SceneKit.Text("CutDownText", cutDownImg).gameObject);
        SceneKit.Button("HomeNoAdController.HomeNoADBtnClick", noAd.gameObject, noAd.HomeNoADBtnClick);
        SPOffer(canvas, rewardStarPanel);
        // The sign-in opens as GameOverController.SignPanelChange allows: a day or more after the last check-in.
        GameObject sign = DailyCheckPanel.Build(canvas, rewardStarPanel, null).gameObject;
        SceneKit.Button(sign.name + ".SetActive", canvas,
            () => sign.SetActive(sign.activeSelf || DaySinceLastDailyCheck() > 0));
    }

    // "Level N" (GradeChangeController) and the level bar (GradePanel, GradeController HOME).
    private static GameObject Grade(GameObject canvas)
    {
        GameObject panel = SceneKit.Object("Grade", canvas, false);
        SceneKit.Text("LevelLabel", panel).gameObject.AddComponent<GradeChangeController>();
        GradePanel.Build(panel, GradeController.GradePosition.HOME);
        return panel;
    }

    // The scroll view's two pages (HomeModeController ENDLESS and CHALLENGE), and HomeModeBtnController with an
    // entry for each game button of both pages. The CHALLENGE page's buttons are named "....CHALLENGE".
    private static GameObject ModePages(GameObject canvas)
    {
        GameObject scrollView = SceneKit.Object("ScrollView", canvas, false);
        GameObject content = SceneKit.Object("Content", scrollView);
        scrollView.AddComponent<ScrollRect>().content = (RectTransform)content.transform;
        scrollView.AddComponent<HorizontalScrollSnap>();
        scrollView.AddComponent<ScrollViewAutoScroll>();

        var endless = SceneKit.Add<HomeModeController>("Endless", content);
        endless.gamemodeInt = Gamemode.ENDLESS;
        SceneKit.Wire(endless, "DescBg", SceneKit.Object("DescBg", endless.gameObject));
        var challenge = SceneKit.Add<HomeModeController>("Challenge", content);
        challenge.gamemodeInt = Gamemode.CHALLENGE;
        var buttons = new List<HomeModeBtn>
        {
            GameButton(endless, "OnLapsBtnClick", endless.OnLapsBtnClick, "Laps", GameType.LAPS, GameFinalData.LapsName),
            GameButton(endless, "OnCubesBtnClick", endless.OnCubesBtnClick, "Cubes", GameType.CUBES, GameFinalData.CubesName),
            GameButton(endless, "OnRingsBtnClick", endless.OnRingsBtnClick, "Rings", GameType.RINGS, GameFinalData.RingsName),
            GameButton(endless, "OnColorPosBtnClick", endless.OnColorPosBtnClick, "Pops", GameType.POPS, GameFinalData.PopsName),
            GameButton(endless, "OnColorDoKuClick", endless.OnColorDoKuClick, "Doku", GameType.DOKU, null),
            GameButton(endless, "On3MatchClicked", endless.On3MatchClicked, "3Match", GameType.DUALMATCH, GameFinalData.DualMatchName),
            GameButton(challenge, "OnLapsBtnClick", challenge.OnLapsBtnClick, "Laps", GameType.LAPS, GameFinalData.LapsName),
            GameButton(challenge, "OnCubesBtnClick", challenge.OnCubesBtnClick, "Cubes", GameType.CUBES, GameFinalData.CubesName),
            GameButton(challenge, "OnRingsBtnClick", challenge.OnRingsBtnClick, "Rings", GameType.RINGS, GameFinalData.RingsName),
        };
        SceneKit.Wire(scrollView.AddComponent<HomeModeBtnController>(), "homeModeBtnList", buttons);
        return scrollView;
    }

    // A game's button on a mode page, with its last-played badge (GameButtonController, when the game has a name) and
    // its HomeModeBtn entry: score ("<Game>Score" or "<Game>ChallengeScore") inside scoreUI, lock image and layer.
    private static HomeModeBtn GameButton(HomeModeController page, string handler, UnityAction onClick, string game,
        GameType gameType, string lastPlayName)
    {
        bool isChallenge = page.gamemodeInt == Gamemode.CHALLENGE;
        GameObject button = SceneKit.Button("HomeModeController." + handler + (isChallenge ? ".CHALLENGE" : ""),
            page.gameObject, onClick).gameObject;
        if (lastPlayName != null)
        {
            var badge = button.AddComponent<GameButtonController>();
            SceneKit.Wire(badge, "lapstPlayLabel", SceneKit.Object("LastPlayLabel", button, false));
            SceneKit.Wire(badge, "gameName", lastPlayName);
        }
        GameObject scoreUI = SceneKit.Object("ScoreUI", button);
        object entry = new HomeModeBtn();
        SceneKit.Wire(entry, "scoreUI", scoreUI);
        SceneKit.Wire(entry, "scoreText", SceneKit.Text(game + (isChallenge ? "ChallengeScore" : "Score"), scoreUI).gameObject);
        SceneKit.Wire(entry, "lockImage", SceneKit.Object("LockImage", button, false));
        SceneKit.Wire(entry, "layerImg", SceneKit.Object("LayerImg", button, false));
        SceneKit.Wire(entry, "gameType", gameType);
        SceneKit.Wire(entry, "gamemode", page.gamemodeInt);
        return (HomeModeBtn)entry;
    }

    // The mode picker of one game (ModeSelectController).
    private static void ModeSelect(GameObject canvas, string name, ModeSelectController.SelectGameType gametype)
    {
        var select = SceneKit.Add<ModeSelectController>(name, canvas, false);
        SceneKit.Wire(select, "gametype", gametype);
        ModeSelectPanel.Build(canvas, select, select.EndLessModelButtonClick, select.ChangleModelButtonClick,
            select.CloseButtonClick);
    }

    // The challenge-unlock pop-up (UnlockModeController): Know or Close scroll the mode pages to CHALLENGE.
    private static void UnlockMode(GameObject canvas, GameObject scrollView)
    {
        var unlock = SceneKit.Add<UnlockModeController>("UnlockMode", canvas, false);
        GameObject bg = SceneKit.Object("Bg", unlock.gameObject);
        SceneKit.Wire(unlock, "bg", bg);
        SceneKit.Wire(unlock, "scrollView", scrollView);
        SceneKit.Button("UnlockModeController.OnKnowBtnClick", bg, unlock.OnKnowBtnClick);
        SceneKit.Button("UnlockModeController.OnCloseBtnClick", bg, unlock.OnCloseBtnClick);
        SceneKit.Opener(canvas, unlock.gameObject);
    }

    // The special offer (SPOfferController): amounts, price, discount and countdown; a purchase flies its stars.
    private static void SPOffer(GameObject canvas, GameObject rewardStarPanel)
    {
        var offer = SceneKit.Add<SPOfferController>("SPOffer", canvas, false);
        GameObject go = offer.gameObject;
        SceneKit.Wire(offer, "timeCntDown", SceneKit.Text("TimeCntDown", go));
        SceneKit.Wire(offer, "baseAmount", SceneKit.Text("BaseAmount", go));
        SceneKit.Wire(offer, "plusAmount", SceneKit.Text("PlusAmount", go));
        SceneKit.Wire(offer, "price", SceneKit.Text("Price", go));
        SceneKit.Wire(offer, "plusPercent", SceneKit.Text("PlusPercent", go));
        SceneKit.Wire(offer, "sineShine", SceneKit.Object("SineShine", go));
        SceneKit.Wire(offer, "rewardStarPanel", rewardStarPanel);
        SceneKit.Button("SPOfferController.OnPurchaseBtnClick", go, offer.OnPurchaseBtnClick);
        SceneKit.Button("SPOfferController.OnCloseBtnClick", go, offer.OnCloseBtnClick);
        SceneKit.Opener(canvas, go);
    }
}
