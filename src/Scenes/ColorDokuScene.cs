// The ColorDoku scene. Its board is not in this commit: the level select (SelectLevelPanel: a paged scroll view of the
// groups' levels, one toggle per page, the mode title, the star counter, the return button), the level-button pool,
// the game panel that a level opens (the gift box and the pause button), the pause panel, the store with its
// reward-star panel, and ColorDokuGameManager, which switches between level select and game.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public static class ColorDokuScene
{
    public static void Build()
    {
        SceneKit.MainCamera();
        GameObject canvas = SceneKit.Object("Canvas");
        GameObject starNum = SceneKit.Text("StarNum", canvas).gameObject;
        GameObject levelSelect = SceneKit.Object("LevelSelect", canvas, false);
        HorizontalScrollSnap scrollSnap = LevelSelect(levelSelect, starNum);
        GameObject gamePanel = SceneKit.Object("GamePanel", canvas, false);

        // Wired before it wakes: its Awake listens to the scroll view before SelectLevelPanel's Start does.
        var manager = SceneKit.Add<ColorDokuGameManager>("ColorDokuGameManager", null, false);
        SceneKit.Wire(manager, "levelSelectPanel", levelSelect);
        SceneKit.Wire(manager, "gamePanel", gamePanel);
        SceneKit.Wire(manager, "horizontalScrollSnap", scrollSnap);
        StorePanel.Build(canvas, starNum, manager, out GameObject rewardStarPanel);
        OfferPanels.Build(canvas, manager, rewardStarPanel);
        GiftBox(gamePanel, rewardStarPanel);
        // The pause menu, opened by the game panel's pause button, goes back to level select.
        var pause = PausePanel.Build<DokuGamePauseController>(canvas, "DokuGamePause", manager, out GameObject menu);
        SceneKit.Button("DokuGamePauseController.OnClickedSelectLevel", menu, pause.OnClickedSelectLevel);
        manager.PauseGame = pause.gameObject;
        SceneKit.Opener(gamePanel, manager.PauseGame);

        GameObject button = SceneKit.Object("DokuBtnController.OnClick", null, false);
        button.AddComponent<Image>();
        var buttonController = button.AddComponent<DokuBtnController>();
        button.AddComponent<Button>().onClick.AddListener(buttonController.OnClick);
        SceneKit.Text("LevelId", button);
        Engine.Prefab(button);
        var pool = SceneKit.Add<DokuBtnPool>("DokuBtnPool", null, false);
        SceneKit.Wire(pool, "pooledObject", button);

        manager.gameObject.SetActive(true);
        pool.gameObject.SetActive(true);
        levelSelect.SetActive(true);
    }

    // SelectLevelPanel: pages (DokuPageController copies) go under the scroll view's content; each page's toggle has a
    // button "HorizontalScrollSnap.GoToScreen.<page>" that scrolls to it.
    private static HorizontalScrollSnap LevelSelect(GameObject panel, GameObject starNum)
    {
        GameObject scrollView = SceneKit.Object("ScrollView", panel);
        GameObject content = SceneKit.Object("Content", scrollView);
        scrollView.AddComponent<ScrollRect>().content = (RectTransform)content.transform;
        var scrollSnap = scrollView.AddComponent<HorizontalScrollSnap>();
        var toggles = new List<Toggle>();
        int pages = 0;
        foreach (Group group in ColorDokuApplicationModel.groups)
        {
            pages += (group.levels.Count - 1) / 50 + 1;
        }
        for (int i = 0; i < pages; i++)
        {
            int index = i;
            var toggle = SceneKit.Add<Toggle>("Toggle" + i, panel);
            SceneKit.Button("HorizontalScrollSnap.GoToScreen." + i, toggle.gameObject, () => scrollSnap.GoToScreen(index));
            toggles.Add(toggle);
        }
        GameObject page = SceneKit.Object("Page");
        page.AddComponent<DokuPageController>();
        Engine.Prefab(page);

        var select = panel.AddComponent<SelectLevelPanel>();
        SceneKit.Wire(select, "pagePref", page);
        SceneKit.Wire(select, "curModelText", SceneKit.Text("ModelText", panel));
        SceneKit.Wire(select, "content", content);
        SceneKit.Wire(select, "toggles", toggles.ToArray());
        SceneKit.Wire(select, "horizontalScrollSnap", scrollSnap);
        SceneKit.Wire(select, "currStars", starNum.GetComponent<TMPro.TextMeshProUGUI>());
        SceneKit.Wire(select, "starNumText", starNum);
        SceneKit.Button("SelectLevelPanel.OnClickReturnBtn", panel, select.OnClickReturnBtn);
        return scrollSnap;
    }

    // The gift box (DokuGiftBoxManager): its fill, effects and full mark; the "ad not loaded" toast goes inside it.
    private static void GiftBox(GameObject gamePanel, GameObject rewardStarPanel)
    {
        var box = SceneKit.Add<DokuGiftBoxManager>("DokuGiftBox", gamePanel);
        GameObject go = box.gameObject;
        GameObject gift = SceneKit.Object("Gift", go);
        gift.AddComponent<Animator>();
        GameObject starEff = SceneKit.Object("StarEff", go);
        starEff.AddComponent<ParticleSystem>();
        GameObject boxBomb = SceneKit.Object("BoxBomb", go);
        boxBomb.AddComponent<ParticleSystem>();
        var starfull = SceneKit.Text("StarFull", go);
        starfull.gameObject.AddComponent<Animator>();
        SceneKit.Wire(box, "gift", gift);
        SceneKit.Wire(box, "starEff", starEff);
        SceneKit.Wire(box, "boxBomb", boxBomb);
        SceneKit.Wire(box, "starfull", starfull);
        SceneKit.Wire(box, "boxFillPercentImg", SceneKit.Add<Image>("BoxFill", go));
        box.rewardStarPanel = rewardStarPanel;
        StorePanel.AdWarning(go);
        SceneKit.Button("DokuGiftBoxManager.OnClicked", go, box.OnClicked);
    }
}
