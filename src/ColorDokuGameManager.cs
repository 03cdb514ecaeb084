using UnityEngine;
using UnityEngine.UI.Extensions;

/// <summary>
/// ColorDoku scene manager: switches between the level-select panel and the game panel, and keeps
/// the level's play time. The Doku board itself is not in this commit. It is the scene's play
/// controller, which the pause panel and the gift box's fly-star panel hand the game back to.
/// </summary>
public class ColorDokuGameManager : PlayController
{
    public static ColorDokuGameManager Instance;

    [SerializeField]
    private GameObject levelSelectPanel;//关卡选择页面
    [SerializeField]
    private GameObject gamePanel;//游戏页面
    [SerializeField]
    private HorizontalScrollSnap horizontalScrollSnap;//关卡选择的水平滚动条
    /// <summary>
    /// True until the player first changes the level page, so SelectLevelPanel's own first
    /// PageChanged(0) does not overwrite the remembered page ("playerCurrPage").
    /// </summary>
    [HideInInspector]
    public bool isFirstEnter = true;
    private int currentPage = 0;

    void Awake()
    {
        Instance = this;
        // Added before SelectLevelPanel adds its PageChanged in Start, so isFirstEnter is already
        // false when the panel handles the player's first page change.
        horizontalScrollSnap.OnSelectionPageChangedEvent.AddListener(OnPageChanged);
    }

    void Update()
    {
        if (gamePanel.activeSelf)
        {
            ColorDokuApplicationModel.currLevelPlayTime += Time.deltaTime;
        }
    }

    private void OnPageChanged(int page)
    {
        isFirstEnter = false;
        currentPage = page;
    }

    /// <summary>
    /// Starts the level stored in ColorDokuApplicationModel.CurrGroup and Currlevel
    /// (DokuBtnController.OnClick). The group is the Doku mode, as SelectLevelPanel's mode text shows.
    /// </summary>
    public void Enter()
    {
        Debug.Log("enter doku level " + ColorDokuApplicationModel.Currlevel.levelId);
        ColorDokuApplicationModel.currLevelPlayTime = 0;
        LogModel.Instance.gametype = GameFinalData.LogGameDokuType;
        LogModel.Instance.gamemode = ColorDokuApplicationModel.CurrGroup.category;
        levelSelectPanel.SetActive(false);
        gamePanel.SetActive(true);
        LogController.GameIn();
    }

    /// <summary>
    /// Back to level select from the pause panel; the shown page is recoloured from the saved
    /// progress, which the level may have changed.
    /// </summary>
    public void OnClickReturnLevelPanel()
    {
        Debug.Log("return doku level panel");
        PauseGame.SetActive(false);
        gamePanel.SetActive(false);
        levelSelectPanel.SetActive(true);
        SelectLevelPanel.Instance.refreshPage(currentPage);
    }
}
