/*
 * Builds the level-select screen as a horizontally snapping row of pages, one or more per level
 * group, and fills each page's level buttons lazily from a shared button pool. init creates every
 * page up front, recording its group and first level index, then a coroutine waits for the pool to
 * be ready before showing page 0. PageChanged, called by the scroll snap's page event and by
 * refreshPage, either fills an empty page from the pool or recolours the buttons already on it,
 * and may fill the following page in advance. Each button's colour and lock state come from the
 * group's progress count, stored in PlayerPrefs under the group's category.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class SelectLevelPanel : MonoBehaviour {

    /// <summary>
    /// Holds the panel that awoke most recently; read through Instance.
    /// </summary>
    private static SelectLevelPanel instance;

    public static SelectLevelPanel Instance {
        get { return instance; }
    }

    [SerializeField] private GameObject levelBtnPref;//按钮预设
    [SerializeField] private GameObject pagePref;//页码预设
    [SerializeField] private TextMeshProUGUI curModelText;//当前模式
    [SerializeField] private GameObject horizontalScroll;//横向滚动条
    [SerializeField] private GameObject content;//滚动条内容
    [SerializeField] private int levelBtnsPerPage;//每个页面的按钮关卡数
    /// <summary>
    /// Page indicator toggles; setToggles turns on only the one whose index matches the current
    /// page.
    /// </summary>
    [SerializeField] private Toggle[] toggles;
    [SerializeField] private HorizontalScrollSnap horizontalScrollSnap; //当前水平滚动条
    [SerializeField] private TextMeshProUGUI currStars; //当前星星数量
    [SerializeField] GameObject levelpanelReward;
    [SerializeField] GameObject starNumText;//星星数量
    [SerializeField] GameObject store;

    /// <summary>
    /// Pages in creation order; each is instantiated under content as it is added, so a list index
    /// equals the page index the scroll snap reports.
    /// </summary>
    private List<GameObject> pages = new List<GameObject>();
    private List<GameObject> levelBtns = new List<GameObject>();
    /// <summary>
    /// Keyed by group category, as is the next dictionary; every category that reaches a button
    /// must be a key in both, or the indexer throws KeyNotFoundException.
    /// </summary>
    private Dictionary<string, string> modelsColors_done = new Dictionary<string, string> { { "simple 1", "#fb5ca7" }, { "simple 2", "#f15050" }, { "simple 3", "#9b335b" }, { "simple 4", "#f15050" }, { "simple 5", "#f15050" }, { "simple 6", "#f15050" }, { "medium 1", "#f2c600" }, { "medium 2", "#ff843d" }, { "medium 3", "#8d3e3e" }, { "medium 4", "#00dbaa" }, { "medium 5", "#00dbaa" }, { "medium 6", "#00dbaa" }, { "hard 1", "#9ed717" }, { "hard 2", "#00b721" }, { "hard 3", "#8ed717" }, { "hard 4", "#8ed717" }, { "master 1", "#00dbaa" }, { "master 2", "#015da8" }, { "master 3", "#6912c3" }, { "master 4", "#6912c3" } };//完成了的关卡按钮字体颜色
    private Dictionary<string, string> modelsColors_doing = new Dictionary<string, string> { { "simple 1", "#ff97c8" }, { "simple 2", "#ff8d8d" }, { "simple 3", "#d53a75" }, { "simple 4", "#ff8d8d" }, { "simple 5", "#ff8d8d" }, { "simple 6", "#ff8d8d" }, { "medium 1", "#ffe15c" }, { "medium 2", "#ffa470" }, { "medium 3", "#c55353" }, { "medium 4", "#80d0ff" }, { "medium 5", "#80d0ff" }, { "medium 6", "#80d0ff" }, { "hard 1", "#c9ff48" }, { "hard 2", "#34ff59" }, { "hard 3", "#c9ff48" }, { "hard 4", "#c9ff48" }, { "master 1", "#50d0ff" }, { "master 2", "#0884e8" }, { "master 3", "#a146ff" }, { "master 4", "#a146ff" } };//正在进行的关卡按钮字体颜色
    /// <summary>
    /// Text colour for levels not reached yet, which are also locked.
    /// </summary>
    private string modelsColors_willdo = "#444655";
    private List<GameObject> allLevelBtns = new List<GameObject>();
    private int totalPage;
    private void Awake() {
        // An earlier panel component is destroyed so that instance always points at this newest
        // one.
        if (instance) {
            Destroy(instance);
        }

        instance = this;
        foreach (var toggle in toggles) {
            toggle.isOn = false;
        }
        // Page 0 is shown first, so its toggle starts on; this needs at least one toggle assigned.
        toggles[0].isOn = true;
    }

    private void Start() {
        init();
    }
    public void OnEnable()
    {
        // Re-reads the star count each time the panel is enabled, so it reflects stars earned
        // since it was last shown.
        starNumText.GetComponent<TextMeshProUGUI>().text = ApplicationModel.StarNum + "";
    }
    /// <summary>
    /// Takes up to 50 buttons from the pool for the page, colours and locks each one by progress,
    /// and parents it to the page.
    /// </summary>
    private void instantiatBtns(GameObject page, int currentPageIndex) {
        var group = page.GetComponent<DokuPageController>().currentGroup;
        var startPageIndex = page.GetComponent<DokuPageController>().currentPageLevelStartIndex;
        // Number of levels reached in this group; PlayerPrefs returns 0 when the key was never
        // stored.
        var currGroupLevelNum = PlayerPrefs.GetInt(group.category);
        DokuBtnController btnController;

        // Each page holds a block of up to 50 levels starting at its start index; the last page of
        // a group whose level count is not a multiple of 50 holds the rest.
        for (int i = startPageIndex; i < startPageIndex + 50 && i < group.levels.Count; i++) {
            var level = group.levels[i];
            var levelBtn = DokuBtnPool.Instance.GetPooledObject();
            btnController = levelBtn.GetComponent<DokuBtnController>();
            Color color = Color.black;
            bool unLocked = true;
            // With no progress, "simple 1" still opens its first level: index 0 gets the
            // in-progress colour and every later index is locked. The done case cannot fire here,
            // since 0 > i never holds.
            if (currGroupLevelNum == 0 && group.category == "simple 1") {
                if (currGroupLevelNum > i) {
                    ColorUtility.TryParseHtmlString(modelsColors_done[group.category], out color);
                } else if (i == currGroupLevelNum) {
                    ColorUtility.TryParseHtmlString(modelsColors_doing[group.category], out color);
                } else if (currGroupLevelNum < i) {
                    ColorUtility.TryParseHtmlString(modelsColors_willdo, out color);
                    unLocked = false;
                }
                // The label is one-based, so level index 0 is shown as "1".
                btnController.initBtn(group, group.levels[i], (i + 1).ToString(), color, unLocked);
            } else if (currGroupLevelNum == 0 && group.category != "simple 1") {
                ColorUtility.TryParseHtmlString(modelsColors_willdo, out color);
                unLocked = false;
                btnController.initBtn(group, group.levels[i], (i + 1).ToString(), color, unLocked);
            } else if (currGroupLevelNum != 0) {
                if (currGroupLevelNum > i) {
                    ColorUtility.TryParseHtmlString(modelsColors_done[group.category], out color);
                } else if (i == currGroupLevelNum) {
                    ColorUtility.TryParseHtmlString(modelsColors_doing[group.category], out color);
                } else if (currGroupLevelNum < i) {
                    ColorUtility.TryParseHtmlString(modelsColors_willdo, out color);
                    unLocked = false;
                }
                btnController.initBtn(group, group.levels[i], (i + 1).ToString(), color, unLocked);
            }
            // Buttons are parented in level order. The recolouring in PageChanged relies on this,
            // mapping child i to level startIndex + i.
            levelBtn.transform.SetParent(page.transform);
            levelBtn.SetActive(true);
        }
    }

    public void PageChanged(int to) {
        // Ignores indices past the last page.
        if (to > pages.Count-1) {
            return;
        }
        // The page is saved as the player's current page except during the first entry.
        if(!ColorDokuGameManager.Instance.isFirstEnter) PlayerPrefs.SetInt("playerCurrPage", to);
        setToggles(to);
        GameObject page = pages[to];
        var group = pages[to].GetComponent<DokuPageController>().currentGroup;
        // The label's localisation key is the category with a "{0}" placeholder, which is filled
        // with an empty string.
        curModelText.text =  Mgl.I18n.Instance.__(group.category+"{0}","");

        if (to <= pages.Count-1) {
            // A page that already has its buttons was filled earlier, so its pooled buttons are
            // only recoloured in place instead of new ones being taken from the pool.
            if (pages[to].transform.childCount > 0) {
                var pageGroup = pages[to].GetComponent<DokuPageController>().currentGroup;
                var startPageIndex = pages[to].GetComponent<DokuPageController>().currentPageLevelStartIndex;
                var currGroupLevelNum = PlayerPrefs.GetInt(pageGroup.category, 0);
                DokuBtnController btnController;
                Color color = Color.black;
                // Child i is level startPageIndex + i, because instantiatBtns parented the buttons
                // in that order.
                for (int i = 0; i < pages[to].transform.childCount; i++) {
                    btnController = pages[to].transform.GetChild(i).GetComponent<DokuBtnController>();
                    int levelIndex = startPageIndex + i;
                    bool unLocked = true;
                    if (currGroupLevelNum == 0 && group.category == "simple 1") {
                        if (currGroupLevelNum > levelIndex) {
                            ColorUtility.TryParseHtmlString(modelsColors_done[group.category], out color);
                        } else if (levelIndex == currGroupLevelNum) {
                            ColorUtility.TryParseHtmlString(modelsColors_doing[group.category], out color);
                        } else if (currGroupLevelNum < levelIndex) {
                            ColorUtility.TryParseHtmlString(modelsColors_willdo, out color);
                            unLocked = false;
                        }
                        btnController.initBtn(group, pageGroup.levels[levelIndex], (levelIndex + 1).ToString(), color, unLocked);
                    } else if (currGroupLevelNum == 0 && group.category != "simple 1") {
                        ColorUtility.TryParseHtmlString(modelsColors_willdo, out color);
                        unLocked = false;
                        btnController.initBtn(group, pageGroup.levels[levelIndex], (levelIndex + 1).ToString(), color, unLocked);
                    } else if (currGroupLevelNum != 0) {
                        if (currGroupLevelNum > levelIndex) {
                            ColorUtility.TryParseHtmlString(modelsColors_done[group.category], out color);
                        } else if (levelIndex == currGroupLevelNum) {
                            ColorUtility.TryParseHtmlString(modelsColors_doing[group.category], out color);
                        } else if (currGroupLevelNum < levelIndex) {
                            ColorUtility.TryParseHtmlString(modelsColors_willdo, out color);
                            unLocked = false;
                        }
                        btnController.initBtn(group, pageGroup.levels[levelIndex], (levelIndex + 1).ToString(), color, unLocked);
                    }
                }
                // A recoloured page returns here, so the next page is prefilled only when the
                // current page itself had to be filled.
                return;
            } else {
                instantiatBtns(pages[to], to);
            }
        }
        // Page 0 does not prefill page 1 at this point.
        if (to == 0) {
            return;
        }
        else {
            // The next page is filled only if it exists and has no buttons yet, so swiping forward
            // finds its buttons already in place.
            if (to + 1 < pages.Count && pages[to + 1].transform.childCount > 0) {
                return;
            } else {
                if(to + 1 < pages.Count)
                    instantiatBtns(pages[to + 1], to + 1);
            }
        }

    }

    private void setToggles(int index) {
        // An index beyond the toggle array leaves all toggles unchanged, so pages past that count
        // show no indicator change.
        if (toggles.Length - 1 < index) {
            return;
        }
        for (int i = 0; i < toggles.Length; i++) {
            if (i != index) {
                toggles[i].isOn = false;
            } else {
                toggles[i].isOn = true;
            }
        }
    }

    //页面创建完成后，创建item,item填充准备完成后调用pageChanged
    private void init() {
        // Every snap to a page now calls PageChanged with that page's index.
        horizontalScrollSnap.OnSelectionPageChangedEvent.AddListener(PageChanged);
        currStars.text = ApplicationModel.StarNum + "";
        for (int i = 0; i < ColorDokuApplicationModel.groups.Count; i++)
            totalPage = (ColorDokuApplicationModel.groups[i].levels.Count - 1) / 50 + 1;
        for (int i = 0; i < ColorDokuApplicationModel.groups.Count; i++) {
            // Pages per group is the level count divided by 50, rounded up: 120 levels give
            // (119)/50+1 = 3 pages, starting at levels 0, 50 and 100. A group with no levels still
            // gets one empty page, since -1/50 truncates to 0.
            for (int j = 0;j < (ColorDokuApplicationModel.groups[i].levels.Count - 1) / 50 + 1; j++)
            {
                var group = ColorDokuApplicationModel.groups[i];
                // Groups are walked in order and their pages appended, so one group's pages are
                // contiguous and page indices run across all groups.
                GameObject go = Instantiate(pagePref, content.transform);
                go.GetComponent<DokuPageController>().currentGroup = group;
                go.GetComponent<DokuPageController>().currentPageLevelStartIndex = j*50;
                pages.Add(go);
            }

        }
        StartCoroutine(renderPage());
    }

    protected IEnumerator renderPage()
    {
        // Buttons come only from DokuBtnPool, so filling page 0 waits, one frame at a time, until
        // the pool reports it has finished creating its objects.
        while (!DokuBtnPool.Instance.FinishedInstantiateObject)
        {
            yield return null;
        }
        PageChanged(0);
    }

    public void OnClickReturnBtn() {
        Debug.Log("return colordom's main menu panel");
        MusicController.PlaySoundByName("doku_menuBack");
        // Time on this scene is logged in whole seconds; the cast drops the fraction.
        LogController.LogGameTypeDropOutTime((int)Time.timeSinceLevelLoad, GameFinalData.DokuSceneName);
        LoadSceneUtils.GetInstance().LoadAync("Home");
    }

    public void refreshPage(int pageIndex) {
        // Reusing PageChanged means a page that already has buttons is recoloured from the current
        // PlayerPrefs progress, while an empty page is filled.
        PageChanged(pageIndex);
    }
}
