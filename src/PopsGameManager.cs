/*
 * Runs a bubble-shooter board of six-column hexagonal rows in which touching bubbles with equal
 * powers of two merge into one doubled bubble. rowDespList holds the rows from top to bottom, and
 * each slot's position is computed from its row index, its column and the row's marginLeft shift,
 * so list order and alternating margins must stay in step with the objects on screen. A shot
 * enters through InsertBall or insertFirstLine and is snapped into the nearest free slot.
 * mergeSame then flood-fills equal neighbours, and doMergePops collapses the group, drops bubbles
 * no longer linked to the top row and calls mergeSame again, so a chain runs until no group forms.
 * A shot that merges nothing costs HP; running out of HP pushes every row down under a new random
 * top row, and eight occupied rows end the game. PopsShootManager.Instance.shootLock is raised
 * during these animations and cleared in their completion callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.SceneManagement;
using DG.Tweening.CustomPlugins;
using UnityEngine.UI;

/// <summary>
/// One grid row: six slots, null when empty, indexed by column. marginLeft shifts the whole row
/// left by half a bubble, and adjacent rows are built with opposite values so they interlock as a
/// hex grid; every neighbour lookup depends on that alternation.
/// </summary>
[System.Serializable]
public class RowDesp
{
    /// <summary>
    /// Six slots to match POPS_NUM; neighbour code treats columns 0 to 5 as the valid range.
    /// </summary>
    public GameObject[] rowObjects = new GameObject[6];
    public bool marginLeft;
}

/// <summary>
/// Address of one slot as a row reference plus a column. The default value has a null row, which
/// lookups return to mean that no slot was found.
/// </summary>
[System.Serializable]
public struct SlotDesp
{
    public RowDesp row;
    public int col;

    public SlotDesp(RowDesp row, int col) {
        this.row = row;
        this.col = col;
    }
}

public class PopsGameManager : PlayController {
    /// <summary>
    /// Columns per row; searches bound neighbour columns to 0..POPS_NUM-1.
    /// </summary>
    private static readonly int POPS_NUM = 6;
    /// <summary>
    /// Count of occupied rows at which checkDeath reports the board as lost.
    /// </summary>
    private static readonly int MAX_ROW = 8;
    public static readonly float BALL_DIAMETER = 1.42f;
    /// <summary>
    /// Approximation of sin 60°; rows sit BALL_DIAMETER * sin60, about 1.23 units, apart so the
    /// offset rows pack tightly.
    /// </summary>
    private static readonly float sin60 = 0.866f;

    /// <summary>
    /// Shared completion callback that re-enables shooting, used after the screen shake and after a
    /// new row's scale-in.
    /// </summary>
    static readonly DG.Tweening.TweenCallback unlockShoot = () => { PopsShootManager.Instance.shootLock = false; };
    /// <summary>
    /// Assigned in Awake only when no instance is registered yet.
    /// </summary>
    public static PopsGameManager Instance;

    [SerializeField] private Transform anchor;
    [SerializeField] private GameObject gameoverPanel;
    [SerializeField] private GameObject hpSliders;
    [SerializeField] private GameObject playPanel;
    [SerializeField] private TextMeshPro pops2X;
    [SerializeField] private TextMeshProUGUI playPanelStarText;
    [SerializeField] private TextMeshProUGUI bombPriceText;
    [SerializeField] private GameObject bombBtn;

    private int bombUseTimes;
    /// <summary>
    /// Direction in which the floating score text rises; addScore moves it 0.7 of this vector.
    /// </summary>
    private Vector3 getScoreTextOffset = Vector3.up;
    private Toggle[] toggles;
    private int MAX_HP = 3;
    private int curr_Level;
    private int curr_HP;
    private int curr_Score;
    private  bool firstLineMargin;
    private bool success;
    /// <summary>
    /// Merges in the current shot's chain; reset to 0 when a shot is placed and raised by one for
    /// each merge step.
    /// </summary>
    private int continuousNum;
    /// <summary>
    /// True once the current shot has merged at least once; it keeps mergeSame from applying the
    /// miss penalty later in the chain.
    /// </summary>
    private bool isContinue;
    /// <summary>
    /// List index, not the bubbles' current transforms, decides where getPosByRowAndColAndMargin
    /// places a row.
    /// </summary>
    private List<RowDesp> rowDespList = new List<RowDesp>();//记录由上而下行实例化的GameObject数组
    List<List<PopsController>> despMap = new List<List<PopsController>>();
    private bool _isFirstEnter = true;
    /// <summary>
    /// Tutorial flag loaded in Awake. Setting it to false ends the tutorial for good: the shoot
    /// manager is told, the flag is saved as the string "false" and the step is logged; setting it
    /// to true only changes the field.
    /// </summary>
    public bool isFirstEnter {
        get {
            return _isFirstEnter;
        }
        set {
            _isFirstEnter = value;
            if (!value) {
                PopsShootManager.Instance.OnFinishedTutor();
                PlayerPrefs.SetString(PopsFinalData.PopsFirstEnter, "false");
                LogController.GameTutorial(1);
            }
        }
    }
    /// <summary>
    /// Star cost of the next paid bomb; it doubles after each purchase and is not saved, so it is
    /// back to 15 whenever this component is created.
    /// </summary>
    private int currStarPrice = 15;
    public bool isPropTutorFinished;

    /// <summary>
    /// Resting Y positions of the header and bottom canvas objects, captured at the end of
    /// initGame; dropOutElement and enterElement tween relative to them.
    /// </summary>
    private float headY;
    private float bottomY;
    [SerializeField]
    private BoxCollider2D bottomCollider;
    [SerializeField]
    private BoxCollider2D leftCollider;
    [SerializeField]
    private BoxCollider2D rightCollider;
    [SerializeField]
    private GameObject canvasHeaderGO;
    [SerializeField]
    private GameObject canvasBottomGO;


    /// <summary>
    /// Becomes true when a shot starts a merge and false when a tutorial shot fails.
    /// </summary>
    public bool firstSccess = false;
    /// <summary>
    /// Tutorial shots that produced at least one merge; the second one ends the tutorial in
    /// mergeSame.
    /// </summary>
    private int firstSccessCount = 0;

    /// <summary>
    /// After an interstitial closes, the intro animation starts here unless the remove-ads page is
    /// showing; in that case CloseSpRemoveAdPage starts it once that page closes.
    /// </summary>
    public override void InterAdClose(object sender, System.EventArgs args)
    {
        base.InterAdClose(sender,args);
        if(!isSpRemoveAdShow)
            StartCoroutine(WaitInitGame());
    }
    public override void CloseSpRemoveAdPage()
    {
        base.CloseSpRemoveAdPage();
        StartCoroutine(WaitInitGame());
    }
    private void Awake() {
        if (Instance == null) {
            Instance = this;
        }

        // Both preferences are stored as the strings "true" or "false" and read back with
        // bool.Parse; the defaults make a first run start with the tutorial and with the bomb
        // tutorial still pending.
        _isFirstEnter = bool.Parse(PlayerPrefs.GetString(PopsFinalData.PopsFirstEnter, "true"));
        isPropTutorFinished = bool.Parse(PlayerPrefs.GetString(PopsFinalData.PopsPropTutorFinished, "false"));
        playPanelStarText.text = ApplicationModel.StarNum + string.Empty;
        // Score manager and level model are reset on every load, so a reloaded scene starts with
        // fresh score and level state.
        PopsScoreManager.Release();
        PopsApplicationModel.ReInit();

        if (LogModel.Instance != null) { LogModel.Instance.gametype = "pops"; LogModel.Instance.gamemode = "all"; }

        // Before the bomb tutorial is done the first bomb is free; its button stays disabled while
        // the main tutorial runs and is re-enabled in mergeSame when that tutorial ends.
        if (isPropTutorFinished) {
            bombPriceText.text = 15 + string.Empty;
        } else {
            bombPriceText.text = "free";
            if (isFirstEnter) {
                bombBtn.GetComponent<Button>().interactable = false;
            } else {
                bombBtn.GetComponent<Button>().interactable = true;
            }
        }
    }
    public override void OnEnable() {
        base.OnEnable();

        LogController.InstantiateLogAndAdObject();
        OnEnableFunc();
        // ShowInter returning false means no interstitial is shown, so the intro starts here;
        // otherwise an ad-close handler starts it afterwards.
        if(!ShowInter(ApplicationModel.PopsPlayTime))
           StartCoroutine(WaitInitGame());
        ApplicationModel.Score = 0;
        if (PlayerPrefs.HasKey(PopsFinalData.PopsHighScoreKey)) {
            ApplicationModel.HighScore = PlayerPrefs.GetInt(PopsFinalData.PopsHighScoreKey);
        } else {
            ApplicationModel.HighScore = 0;
        }
        // Undone in OnDisable, so each enable adds one listener and each disable removes it.
        ApplicationModel.OnHighScoreChange += HighScoreChange;
    }
    /// <summary>
    /// Waits 0.1 s, then calls SetOriInfo and SetPosGameObject on the intro controller, in that
    /// order, before playing GameInAni on a new sequence.
    /// </summary>
    protected IEnumerator WaitInitGame()
    {
        yield return new WaitForSeconds(0.1f);
        var seq = DOTween.Sequence();
        gameInAniController.SetOriInfo();
        gameInAniController.SetPosGameObject();
        gameInAniController.GameInAni(seq);
    }
    void OnDisable() {
        ApplicationModel.OnHighScoreChange -= HighScoreChange;
    }
    /// <summary>
    /// Saves the new high score only when it beats the stored value, so a lower value never
    /// overwrites it.
    /// </summary>
    void HighScoreChange(int to) {
        if (to > GameUtils.GetPreInt(PopsFinalData.PopsHighScoreKey)) {
            GameUtils.SavePrefInt(PopsFinalData.PopsHighScoreKey, to);
        }
    }

    /// <summary>
    /// Marks the game over and turns every bubble still in the grid into a falling one. The grid
    /// entries are not cleared, so rowDespList keeps referring to these bubbles. The side colliders
    /// are disabled so falling bubbles no longer collide with them, and the game-over panel opens
    /// after 2 s.
    /// </summary>
    public override void GameOverAnimation() {
        gameover = true;
        base.GameOverAnimation();
        for (int i = 0; i < rowDespList.Count; i++) {
            RowDesp rowDead = rowDespList[i];
            foreach (GameObject popGo in rowDead.rowObjects) {
                if (popGo) {
                    doFreeFall(popGo);
                }
            }
        }

        rightCollider.enabled = false;
        leftCollider.enabled = false;
        // Invoke looks the method up by its string name, so renaming openGameOverPanel would
        // silently stop the panel from opening.
        Invoke("openGameOverPanel", 2f);
    }
    void openGameOverPanel() {
        gameoverPanel.SetActive(true);
        PopsShootManager.Instance.TutorFingerGo.SetActive(false);
    }

    /// <summary>
    /// Slides the header up 4 units and the bottom canvas down 2 units together over 0.8 s, then
    /// runs OnDropOut; enterElement brings both back to headY and bottomY with a bounce. Both read
    /// values that initGame must already have stored.
    /// </summary>
    private void dropOutElement(DG.Tweening.TweenCallback OnDropOut) {
        Sequence outanimat = DOTween.Sequence();
        outanimat.Join(canvasHeaderGO.transform.DOMoveY(headY + 4, 0.8f));
        outanimat.Join(canvasBottomGO.transform.DOMoveY(bottomY - 2, 0.8f));
        outanimat.onComplete = OnDropOut;
    }
    private void enterElement(DG.Tweening.TweenCallback OnEnter) {
        Sequence enteranimat = DOTween.Sequence();
        enteranimat.Join(canvasHeaderGO.transform.DOMoveY(headY, 0.8f).SetEase(Ease.OutBounce));
        enteranimat.Join(canvasBottomGO.transform.DOMoveY(bottomY, 0.8f).SetEase(Ease.OutBounce));
        enteranimat.onComplete = OnEnter;
    }
    /// <summary>
    /// Continues a lost game: the intro replays, gameover is cleared and the resurrection panel
    /// hides before OnResurrection makes room on the board.
    /// </summary>
    public override void ResurrectionBackGame() {
        base.ResurrectionBackGame();
        gameInAniController.GameInAni(DOTween.Sequence());
        gameover = false;
        Resurrection.SetActive(false);
        OnResurrection();
    }

    /// <summary>
    /// Makes room after a revive by dropping two rows near the bottom. startpos counts rows holding
    /// at least one bubble, and that count is then used as a row index: with 8 non-empty rows, rows
    /// 7 and 6 are cleared. With fewer than 3 non-empty rows nothing is removed. Bubbles left
    /// hanging are found and dropped afterwards.
    /// </summary>
    void OnResurrection() {
        PopsShootManager.Instance.shootLock = false;
        int startpos = 0;
        for (int i = 0; i < rowDespList.Count; i++) {
            for (int j = 0; j < rowDespList[i].rowObjects.Length; j++) {
                if (rowDespList[i].rowObjects[j] != null) {
                    startpos++;
                    break;
                }
            }
        }
        if (startpos < 3) {
            return;
        }
        // Runs for exactly two rows, startpos-1 and startpos-2; each bubble is made to fall and
        // its slot nulled so the connectivity pass ignores it.
        for (int i = (startpos - 1); i > (startpos - 3); i--) {
            for (int j = 0; j < rowDespList[i].rowObjects.Length; j++) {
                if (rowDespList[i].rowObjects[j]) {
                    doFreeFall(rowDespList[i].rowObjects[j]);
                    rowDespList[i].rowObjects[j] = null;
                }
            }
        }
        markUnConnectedBalls();
        doRemoveBallNotConnected();
    }

    /// <summary>
    /// Integer power by repeated multiplication; p of 0 or less gives 1, and PowInt(2, 5) is 32.
    /// </summary>
    int PowInt(int f, int p) {
        int ret = 1;
        for (int i = 0; i < p; i++) {
            ret *= f;
        }
        return ret;
    }

    /// <summary>
    /// Draws a random exponent from the current level's DownRange and returns 2 raised to it; an
    /// entry of 3 produces a bubble numbered 8.
    /// </summary>
    int _getRandPop() {
        int _randomIndex = Random.Range(0, PopsApplicationModel.currLevel.DownRange.Length);
        int _rand = PopsApplicationModel.currLevel.DownRange[_randomIndex];
        return PowInt(2,_rand) ;
    }

    /// <summary>
    /// POPS_NUM zeros, the same integer-row format as the scene data read by firstEnterInit, where
    /// 0 means an empty slot.
    /// </summary>
    List<int> getEmptyLine() {
        List<int> ret = new List<int>();
        for (int i = 0; i < POPS_NUM; i++) {
            ret.Add(0);
        }
        return ret;
    }

    /// <summary>
    /// Linear search over every row for the slot that holds go. When go is not in the grid, a
    /// warning is logged and the default SlotDesp with a null row is returned; markUnConnectedBalls
    /// checks for that null row.
    /// </summary>
    public SlotDesp getSlotDespByGo(GameObject go) {
        SlotDesp ret = new SlotDesp();
        foreach (RowDesp rd in rowDespList) {
            for (int i = 0; i < rd.rowObjects.Length; i++) {
                if (rd.rowObjects[i] != null && rd.rowObjects[i] == go) {
                    ret.row = rd;
                    ret.col = i;
                    return ret;
                }
            }
        }
        DebugUtils.DebugWarning("the gameobject to get in rowDespList dose not exist, please make sure if it is a dead pop");
        return new SlotDesp();
    }

    /// <summary>
    /// Counts rows holding at least one bubble, whether or not they are contiguous, and returns
    /// true once that count reaches checkRowNum. Empty rows appended by tweakRowDespListByHitRow do
    /// not count.
    /// </summary>
    bool checkDeath(int checkRowNum) {
        int currRow = 0;
        for (int i = 0; i < rowDespList.Count; i++) {
            for (int j = 0; j < rowDespList[i].rowObjects.Length; j++) {
                if (rowDespList[i].rowObjects[j] != null) {
                    currRow++;
                    break;
                }
            }
        }
        if (currRow >= checkRowNum) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Recomputes warnings from scratch: every bubble in rows at index 6 or later gets Warning and
    /// every bubble above gets StopWarning. If any bubble warns before the bomb tutorial is done,
    /// that tutorial begins and points at the bomb button.
    /// </summary>
    void deadWarning() {
        bool _warning = false;
        for (int i = 0; i < rowDespList.Count; i++) {
            if (i >= 6) {
                for (int j = 0; j < rowDespList[i].rowObjects.Length; j++) {
                    if (rowDespList[i].rowObjects[j]) {
                        _warning = true;
                        rowDespList[i].rowObjects[j].GetComponent<PopsController>().Warning();
                    }
                }
            } else {
                for (int j = 0; j < rowDespList[i].rowObjects.Length; j++) {
                    if (rowDespList[i].rowObjects[j]) {
                        rowDespList[i].rowObjects[j].GetComponent<PopsController>().StopWarning();
                    }
                }
            }
        }
        if (_warning && !isPropTutorFinished) {
            LogController.GamePropTutorialBegin("2k_bomb");
            PopsShootManager.Instance.setPropTutor(bombBtn.transform);
        }
    }

    /// <summary>
    /// Resets the score manager and level model, matching the reset in Awake, before reloading the
    /// scene.
    /// </summary>
    public void onCliclGoon() {
        PopsScoreManager.Release();
        PopsApplicationModel.ReInit();
        SceneManager.LoadScene("ColorPops");
    }

    /// <summary>
    /// When the bubble that was hit sits in the last listed row, an empty row with the opposite
    /// margin is appended so the shot has slots below it to land in. A hit in any other row changes
    /// nothing.
    /// </summary>
    public void tweakRowDespListByHitRow(RowDesp rowDesp) {
        int _index = rowDespList.IndexOf(rowDesp);
        bool _newLeft = !rowDesp.marginLeft;

        if (_index == rowDespList.Count - 1) {

            RowDesp newRow = new RowDesp();
            newRow.marginLeft = _newLeft;
            rowDespList.Add(newRow);
        }
    }

    /// <summary>
    /// Builds the up-to-six hex neighbours of a slot. Diagonals in the rows above and below sit at
    /// col-1 and col when this row has marginLeft, and at col and col+1 otherwise, which assumes
    /// adjacent rows have opposite margins. Columns outside 0..5 and rows beyond either end of the
    /// list are skipped. Example: col 0 of a marginLeft middle row yields previous-row col 0,
    /// next-row col 0 and same-row col 1. Occupied slots are included; getAllowedSlotList filters
    /// them.
    /// </summary>
    public List<SlotDesp> getNearSlotDesp(SlotDesp sDesp) {
        List<SlotDesp> ret = new List<SlotDesp>();
        int _index = rowDespList.IndexOf(sDesp.row);
        RowDesp _nextRow = getNextRow(sDesp.row);
        RowDesp _previousRow = getPreviousRow(sDesp.row);
        RowDesp thisRow = sDesp.row;
        int col = sDesp.col;
        if (sDesp.row.marginLeft) {
            if ((col - 1) >= 0 && _nextRow != null) {
                SlotDesp sd = new SlotDesp();
                sd.row = _nextRow; sd.col = col - 1;
                ret.Add(sd);
            }
            if (_index > 0 && _previousRow != null) {
                if ((col - 1) >= 0) {
                    SlotDesp sd = new SlotDesp();
                    sd.row = _previousRow; sd.col = col - 1;
                    ret.Add(sd);
                }

                {
                    SlotDesp sd = new SlotDesp();
                    sd.row = _previousRow; sd.col = col;
                    ret.Add(sd);
                }
            }
            if (_nextRow != null) {
                SlotDesp sd = new SlotDesp();
                sd.row = _nextRow; sd.col = col;
                ret.Add(sd);
            }

        } else {
            if (col < POPS_NUM - 1 && _nextRow != null) {
                SlotDesp sd = new SlotDesp();
                sd.row = _nextRow; sd.col = col + 1;
                ret.Add(sd);
            }
            if (_index > 0 && _previousRow != null) {
                if (col < POPS_NUM - 1) {
                    SlotDesp sd = new SlotDesp();
                    sd.row = _previousRow; sd.col = col + 1;
                    ret.Add(sd);
                }

                {
                    SlotDesp sd = new SlotDesp();
                    sd.row = _previousRow; sd.col = col;
                    ret.Add(sd);
                }
            }
            if (_nextRow != null) {
                SlotDesp sd = new SlotDesp();
                sd.row = _nextRow; sd.col = col;
                ret.Add(sd);
            }
        }

        // Same-row neighbours do not depend on the margin.
        if (col > 0) {
            SlotDesp sd = new SlotDesp();
            sd.row = thisRow; sd.col = col - 1;
            ret.Add(sd);
        }
        if (col < POPS_NUM - 1) {
            SlotDesp sd = new SlotDesp();
            sd.row = thisRow; sd.col = col + 1;
            ret.Add(sd);
        }
        return ret;
    }
    /// <summary>
    /// Converts a slot to a world position through the anchor, using the row's index in
    /// rowDespList. A null row returns (99999, 99999, 99999), a point far away that loses every
    /// distance comparison.
    /// </summary>
    public Vector3 getWorldPosBySlotdesp(SlotDesp desp) {
        if (desp.row == null) {
            return Vector3.one * 99999f;
        }
        int _index = rowDespList.IndexOf(desp.row);
        Vector3 _localPos = getPosByRowAndColAndMargin(_index, desp.col, desp.row.marginLeft);
        return anchor.transform.TransformPoint(_localPos);
    }
    /// <summary>
    /// Keeps only the empty slots a shot may occupy; each entry needs a non-null row.
    /// </summary>
    public List<SlotDesp> getAllowedSlotList(List<SlotDesp> neighbor) {
        List<SlotDesp> ret = new List<SlotDesp>();
        foreach (SlotDesp sd in neighbor) {
            if (sd.row.rowObjects[sd.col] == null) {
                ret.Add(sd);
            }
        }
        return ret;
    }
    /// <summary>
    /// Returns the slot whose centre is closest to flyballPos; ties keep the earlier entry because
    /// the comparison is strict. An empty list yields the default SlotDesp with a null row, so
    /// callers check the count first.
    /// </summary>
    public SlotDesp getNearestSlot(List<SlotDesp> allowedNeighbor, Vector3 flyballPos) {
        if (allowedNeighbor.Count <= 0) {
            return new SlotDesp();
        }

        SlotDesp nearst = allowedNeighbor[0];
        float d = Vector3.Distance(flyballPos, getWorldPosBySlotdesp(nearst));
        for (int i = 0; i < allowedNeighbor.Count; i++) {
            float tmpd = Vector3.Distance(flyballPos, getWorldPosBySlotdesp(allowedNeighbor[i]));
            if (tmpd < d) {
                nearst = allowedNeighbor[i];
                d = tmpd;
            }
        }
        return nearst;
    }

    /// <summary>
    /// Column comes first, then row. Indices past the end of the grid return null; both must not be
    /// negative.
    /// </summary>
    GameObject getRowGOByVect(int col, int row) {
        if (row < rowDespList.Count && col < rowDespList[row].rowObjects.Length) {
            return rowDespList[row].rowObjects[col];
        }
        return null;
    }

    /// <summary>
    /// Value after merging count equal bubbles: originNum doubled count-1 times, so three 4s give
    /// 16. A count of 1 or less logs an error and returns originNum unchanged.
    /// </summary>
    int mergeNum(int originNum, int count) {
        if (count > 1) {
            for (int i = 0; i < count - 1; i++) {
                originNum *= 2;
            }
            return originNum;
        } else {
            DebugUtils.DebugErr("something wrong happened, the numbers will merge count is: " + count);
        }
        return originNum;
    }

    /// <summary>
    /// Builds a sequence of short pushes on each occupied neighbour, each aimed away from flyball:
    /// 0.15 units over 0.25 s with 10 vibrations and no elasticity. The caller decides what runs
    /// after it.
    /// </summary>
    Sequence punchPopAnimation(List<SlotDesp> neighbors, GameObject flyball) {
        Sequence ret = DOTween.Sequence();
        foreach (SlotDesp neibhorSlot in neighbors) {
            GameObject neighborGO = getGameObjectBySlot(neibhorSlot);
            if (neighborGO) {
                Vector3 _punchVector = (neighborGO.transform.position - flyball.transform.position).normalized;
                ret.Join(neighborGO.transform.DOPunchPosition(_punchVector * 0.15f, 0.25f, 10, 0f));
            }
        }
        return ret;
    }

    /// <summary>
    /// Snaps a shot bubble next to hitBall. A bubble of 2048 or more takes the nearest free slot
    /// and explodes immediately. A bubble of either kind with no free neighbour is destroyed and
    /// shooting unlocks.
    /// </summary>
    public void InsertBall(GameObject flyball, GameObject hitBall) {
        // Parenting to the anchor first places the bubble in the grid's space, so local slot
        // positions and anchor shakes apply to it.
        flyball.transform.SetParent(anchor.transform);
        PopsController _fpController = flyball.GetComponent<PopsController>();
        _fpController.setBallInserted();
        SlotDesp hitSlot = getSlotDespByGo(hitBall);
        // Must run before neighbours are gathered: when the hit bubble is in the last row, this
        // adds the empty row below that the shot may drop into.
        tweakRowDespListByHitRow(hitSlot.row);
        List<SlotDesp> neighbors = getNearSlotDesp(hitSlot);
        List<SlotDesp> allowedNeighBors = getAllowedSlotList(neighbors);
        // A 2048-or-higher bubble skips the settle animation and the merge search; it is stored in
        // its slot so hit2KPop can find it, then explodes with its neighbours.
        if (checkIs2KPop(flyball) && allowedNeighBors.Count > 0) {
            SlotDesp sd = getNearestSlot(allowedNeighBors, flyball.transform.position);
            sd.row.rowObjects[sd.col] = flyball;
            hit2KPop(flyball);
        } else {
            if (allowedNeighBors.Count <= 0) {
                flyball.GetComponent<PopsController>().Destroy();
                PopsShootManager.Instance.shootLock = false;
                return;
            }
            setFlyBallToNearestSlot(allowedNeighBors, flyball);
        }
    }
    /// <summary>
    /// Explodes a 2048-or-higher bubble together with every bubble in its neighbouring slots. Each
    /// is taken out of the grid before it is destroyed so later searches never see it, and each
    /// adds score, where addScore counts values of 2048 or more as 4096. Afterwards connectivity is
    /// recomputed and bubbles no longer linked to the top row fall. pop_2K must already be in the
    /// grid.
    /// </summary>
    void hit2KPop(GameObject pop_2K) {
        SlotDesp sd = getSlotDespByGo(pop_2K);
        List<SlotDesp> neighbors = getNearSlotDesp(sd);
        foreach (SlotDesp s in neighbors) {
            GameObject ballGo = getGameObjectBySlot(s);
            if (ballGo) {
                deleteOnePopsFromRowDespList(ballGo);
                PopsController pop = ballGo.GetComponent<PopsController>();
                addScore(pop.getNumber());
                pop.BoomBang(BoomBangType.BIG_BANG);
                pop.Destroy();
            }
        }
        deleteOnePopsFromRowDespList(pop_2K);
        screenShake();
        PopsController _2kController = pop_2K.GetComponent<PopsController>();
        addScore(_2kController.getNumber());
        _2kController.BoomBang(BoomBangType.BIG_BANG);
        _2kController.Destroy();
        markUnConnectedBalls();
        doRemoveBallNotConnected();
    }
    /// <summary>
    /// Any bubble numbered 2048 or more counts as a bomb bubble.
    /// </summary>
    bool checkIs2KPop(GameObject flyball) {
        if (flyball.GetComponent<PopsController>().getNumber() >= 2048) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Empty slots of the top row in column order; rowDespList must hold at least one row.
    /// </summary>
    public List<SlotDesp> getEmptySlotInFirstLine() {
        List<SlotDesp> ret = new List<SlotDesp>();
        RowDesp row = rowDespList[0];
        for (int i = 0; i < row.rowObjects.Length; i++) {
            if (row.rowObjects[i] == null) {
                SlotDesp sldesp = new SlotDesp();
                sldesp.row = row;
                sldesp.col = i;
                ret.Add(sldesp);
            }
        }
        return ret;
    }
    /// <summary>
    /// Puts a shot that reached the top straight into the top row's nearest empty slot, locking
    /// shooting first. With a full top row the shot is destroyed and shooting unlocks. The ball
    /// becomes Normal, which RootSearch requires before it treats the ball as connected.
    /// </summary>
    public void insertFirstLine(GameObject flyball) {
        PopsShootManager.Instance.shootLock = true;
        flyball.transform.SetParent(anchor.transform);
        PopsController _fpController = flyball.GetComponent<PopsController>();
        _fpController.SetBallType(BallType.Normal);
        List<SlotDesp> _emptyList = getEmptySlotInFirstLine();
        if (_emptyList.Count <= 0) {
            PopsShootManager.Instance.shootLock = false;
            flyball.GetComponent<PopsController>().Destroy();
            return;
        }
        setFlyBallToNearestSlot(_emptyList, flyball);
    }
    /// <summary>
    /// Commits a shot to the closest allowed slot and begins a new chain: continuousNum and
    /// isContinue are reset here, so each placement counts merges from zero. The settle pulse runs
    /// on its own, while the neighbour punch sequence goes to mergeSame, which holds any miss
    /// penalty until that punch finishes.
    /// </summary>
    void setFlyBallToNearestSlot(List<SlotDesp> allowedNeighBors, GameObject flyball) {
        SlotDesp nearestSlot = getNearestSlot(allowedNeighBors, flyball.transform.position);
        nearestSlot.row.rowObjects[nearestSlot.col] = flyball;
        // Read back from the grid, so it is the same slot as nearestSlot.
        SlotDesp thisPointSlotDesp = getSlotDespByGo(flyball);
        List<SlotDesp> neighBors = getNearSlotDesp(thisPointSlotDesp);

        flyball.transform.position = getWorldPosBySlotdesp(nearestSlot);
        continuousNum = 0;
        isContinue = false;

        // Scale pulse 1.07, then 0.92, then 1, with the settle sound played before the last step.
        flyball.transform.DOScale(1.07f, 0.06f).SetEase(Ease.OutExpo).OnComplete(delegate () {
            flyball.transform.DOScale(0.92f, 0.05f).OnComplete(
                () => {
                    MusicController.PlaySoundByName("pops_settled");
                    flyball.transform.DOScale(1f, 0.04f);
                });
        });

        Sequence PunchSeq = DOTween.Sequence();
        foreach (SlotDesp neighbor in neighBors) {
            GameObject neighBorGo = getGameObjectBySlot(neighbor);
            if (neighBorGo) {
                Vector3 punchDir = (neighBorGo.transform.position - flyball.transform.position).normalized;
                PunchSeq.Join(neighBorGo.transform.DOPunchPosition(punchDir * 0.15f, 0.15f, 5, 1f));
            }
        }
        mergeSame(nearestSlot, 0, PunchSeq);
    }

    /// <summary>
    /// Row above desp; null for the top row or for a row not in the list.
    /// </summary>
    RowDesp getPreviousRow(RowDesp desp) {
        int _index = rowDespList.IndexOf(desp);
        if (_index == -1) {
            return null;
        }
        if (_index == 0) {
            return null;
        }
        return rowDespList[_index - 1];
    }
    /// <summary>
    /// Row below desp; null for the last row or for a row not in the list.
    /// </summary>
    RowDesp getNextRow(RowDesp desp) {
        int _index = rowDespList.IndexOf(desp);
        if (_index == -1) {
            return null;
        }
        if (_index == rowDespList.Count - 1) {
            return null;
        }
        return rowDespList[_index + 1];
    }

    /// <summary>
    /// Bubble at a slot, or null; slot.row must not be null.
    /// </summary>
    GameObject getGameObjectBySlot(SlotDesp slot) {
        return slot.row.rowObjects[slot.col];
    }

    /// <summary>
    /// Depth-first walk from a bubble reachable from the top, marking every active Normal bubble it
    /// reaches as connected. connectDectectWalked stops revisits, so each bubble is expanded at
    /// most once per markUnConnectedBalls pass. The walk stops at empty slots, inactive objects and
    /// bubbles of any other type, so those never pass a connection on. Neighbour columns follow the
    /// same margin rule as getNearSlotDesp.
    /// </summary>
    void RootSearch(SlotDesp slot) {
        if (slot.row.rowObjects[slot.col] == null) {
            return;
        }
        GameObject go = getGameObjectBySlot(slot);
        if (!go.activeInHierarchy) {
            return;
        }
        PopsController pops = go.GetComponent<PopsController>();
        if (pops.connectDectectWalked) {
            return;
        }
        if (pops.ballType != BallType.Normal) {
            return;
        }
        pops.connectDectectWalked = true;
        pops.connected = true;

        RowDesp _previousRow = getPreviousRow(slot.row);
        RowDesp thisRow = slot.row;
        RowDesp _nextRow = getNextRow(slot.row);
        int col = slot.col;
        if (slot.row.marginLeft) {
            if (slot.col > 0) {
                if (_previousRow != null) {
                    RootSearch(new SlotDesp(_previousRow, col - 1));
                }
                if (_nextRow != null) {
                    RootSearch(new SlotDesp(_nextRow, col - 1));
                }
            }

            if (_previousRow != null) {
                RootSearch(new SlotDesp(_previousRow, col));
            }

            if (_nextRow != null) {
                RootSearch(new SlotDesp(_nextRow, col));
            }
        } else {
            if (slot.col < POPS_NUM - 1) {
                if (_previousRow != null) {
                    RootSearch(new SlotDesp(_previousRow, col + 1));
                }
                if (_nextRow != null) {
                    RootSearch(new SlotDesp(_nextRow, col + 1));
                }
            }

            if (_previousRow != null) {
                RootSearch(new SlotDesp(_previousRow, col));
            }
            if (_nextRow != null) {
                RootSearch(new SlotDesp(_nextRow, col));
            }
        }
        if (slot.col > 0) {
            RootSearch(new SlotDesp(thisRow, col - 1));
        }
        if (slot.col < POPS_NUM - 1) {
            RootSearch(new SlotDesp(thisRow, col + 1));
        }
    }
    /// <summary>
    /// Recomputes which bubbles hang from the ceiling. Every flag is cleared first so no result
    /// carries over from an earlier pass; then each top-row bubble is marked connected and used as
    /// a RootSearch start. A top-row bubble that is not Normal stays connected but spreads nothing.
    /// doRemoveBallNotConnected must follow to drop the rest.
    /// </summary>
    void markUnConnectedBalls() {
        for (int i = 0; i < rowDespList.Count; i++) {
            for (int j = 0; j < rowDespList[i].rowObjects.Length; j++) {
                if (rowDespList[i].rowObjects[j]) {
                    PopsController pops = rowDespList[i].rowObjects[j].GetComponent<PopsController>();
                    pops.connectDectectWalked = false;
                    pops.connected = false;
                }
            }
        }
        RowDesp firstRow = rowDespList[0];
        for (int i = 0; i < firstRow.rowObjects.Length; i++) {
            if (firstRow.rowObjects[i] == null)
                continue;
            firstRow.rowObjects[i].GetComponent<PopsController>().connected = true;
            SlotDesp sldesp = getSlotDespByGo(firstRow.rowObjects[i]);
            if (sldesp.row != null)
                RootSearch(sldesp);
        }
    }
    /// <summary>
    /// Switches a bubble to the Free type only; callers null its slot themselves when the grid must
    /// forget it.
    /// </summary>
    void doFreeFall(GameObject _go) {
        _go.GetComponent<PopsController>().SetBallType(BallType.Free);
    }
    /// <summary>
    /// Nulls the slot of every bubble left with connected false by the last markUnConnectedBalls
    /// pass and makes it fall. _colPoint counts columns alongside the foreach so the right slot is
    /// nulled.
    /// </summary>
    void doRemoveBallNotConnected() {
        foreach (RowDesp row in rowDespList) {
            int _originLen = row.rowObjects.Length;
            int _colPoint = 0;
            foreach (GameObject popsGo in row.rowObjects) {
                if (popsGo) {
                    PopsController pops = popsGo.GetComponent<PopsController>();
                    if (!pops.connected) {
                        row.rowObjects[_colPoint] = null;
                        doFreeFall(popsGo);
                    }
                }
                _colPoint += 1;
            }
        }
    }

    /// <summary>
    /// Nulls every slot that holds _go; a null argument does nothing.
    /// </summary>
    void deleteOnePopsFromRowDespList(GameObject _go) {
        if (_go == null) {
            return;
        }
        for (int i = 0; i < rowDespList.Count; i++) {
            for (int j = 0; j < rowDespList[i].rowObjects.Length; j++) {
                if (rowDespList[i].rowObjects[j] == _go) {
                    rowDespList[i].rowObjects[j] = null;
                }
            }
        }
    }

    /// <summary>
    /// Picks the bubble that the others of a merge group fly into. topRow ends up as the
    /// smallest row index, which is the topmost row in the group. If start is already in that
    /// topmost row or higher, start is kept. Otherwise the rightmost bubble of the topmost row is
    /// used. This keeps the merged bubble near the ceiling, so it stays attached.
    /// </summary>
    SlotDesp getStickPoint(SlotDesp startPoint, List<SlotDesp> samePops) {
        Dictionary<int, SlotDesp> rowMaxCol = new Dictionary<int, SlotDesp>();
        int topRow = -1;
        foreach (SlotDesp sd in samePops) {
            int rowNum = rowDespList.IndexOf(sd.row);
            if (topRow < 0) {
                topRow = rowNum;
            } else {
                topRow = topRow >= rowNum ? rowNum : topRow;
            }

            if (!rowMaxCol.ContainsKey(rowNum)) {
                rowMaxCol[rowNum] = sd;
            } else {
                if (rowMaxCol[rowNum].col < sd.col) {
                    rowMaxCol[rowNum] = sd;
                }
            }
        }
        // Example: with start in row 3 and the group spanning rows 2 and 3, topRow is 2, so the
        // row-2 member with the highest column is chosen.
        return topRow >= rowDespList.IndexOf(startPoint.row) ? startPoint : rowMaxCol[topRow];
    }

    /// <summary>
    /// Collapses one group of equal bubbles into the stick bubble and continues the chain.
    /// currentMergenum comes from the number at start and the group size: three 4s give 16, and
    /// lastmergeScore grows by half of that, 8, so a chain's score is summed and paid once when
    /// mergeSame finds no further group. Other members leave the grid at once, burst and fly 0.2 s
    /// to the stick position before being destroyed.
    /// </summary>
    private void doMergePops(List<SlotDesp> samePops, SlotDesp start, int lastmergeScore) {
        Sequence mergeSequence = DOTween.Sequence();
        SlotDesp stickPoint = getStickPoint(start, samePops);
        GameObject stickPop = getGameObjectBySlot(stickPoint);
        Vector2 stickPoint_pos = stickPop.transform.position;
        PopsController pops = getGameObjectBySlot(start).GetComponent<PopsController>();
        int currentMergenum = mergeNum(pops.getNumber(), samePops.Count);
        lastmergeScore += (currentMergenum / 2);
        for (int i = 0; i < samePops.Count; i++) {
            GameObject sameGO = getGameObjectBySlot(samePops[i]);
            if (sameGO && sameGO != stickPop) {
                deleteOnePopsFromRowDespList(sameGO);
                PopsController _pops = sameGO.GetComponent<PopsController>();
                _pops.BoomBang(BoomBangType.NORMAL_BANG);
                mergeSequence.Join(sameGO.transform.DOMove(stickPoint_pos, 0.2f).OnComplete(() => { _pops.Destroy(); }));
            }
        }
        // After every flight ends, the new number is set before connectivity is checked, shooting
        // unlocks, the second and later merges of a chain restore one HP, and the chain goes on as
        // a 2048 explosion or as another mergeSame from the stick slot with the running score. If
        // the stick bubble was itself dropped as unconnected, its slot is empty and mergeSame
        // returns at once.
        mergeSequence.OnComplete(() => {
            MusicController.PlaySoundByName("pops_normalbang");
            stickPop.GetComponent<PopsController>().setNum(currentMergenum);
            markUnConnectedBalls();
            doRemoveBallNotConnected();

            PopsShootManager.Instance.shootLock = false;
            if (continuousNum > 1) {
                doHPIncrease();
            }
            if (currentMergenum >= 2048) {
                hit2KPop(stickPop);
            } else {
                mergeSame(stickPoint, lastmergeScore);
            }
        });
    }

    /// <summary>
    /// DOComplete first finishes any tween still running on the anchor so the new shake starts from
    /// its settled position; shooting is locked for the 0.3 s shake and unlocked through
    /// unlockShoot.
    /// </summary>
    void screenShake() {

        anchor.DOComplete();
        PopsShootManager.Instance.shootLock = true;
        anchor.DOShakePosition(0.3f, 0.3f, 30).OnComplete(unlockShoot);
    }


    /// <summary>
    /// Values below 2048 count at face value and anything from 2048 up counts as 4096; zero or
    /// negative adds nothing. With a targetPos, a pooled text shows the amount, rises 0.7 units
    /// over 0.5 s while growing to 1.3, fades over 0.4 s and is deactivated for reuse. Without one,
    /// only the score changes.
    /// </summary>
    public void addScore(int score, Transform targetPos = null) {
        if (score <= 0) {
            return;
        }
        int _addScore = 0;
        if (score < 2048) {
            _addScore = score;
        } else {
            _addScore = 4096;
        }
        this.score += _addScore;
        if (targetPos) {
            GameObject scoretxt = PopsAddScoreTextPoop.Instance.GetPooledObject();
            scoretxt.transform.localScale = Vector3.one;
            scoretxt.SetActive(true);
            TextMeshProUGUI getScoreText = scoretxt.GetComponent<TextMeshProUGUI>();
            getScoreText.GetComponent<MeshRenderer>().sortingOrder = 1000;
            getScoreText.color = Color.white;
            getScoreText.text = _addScore + string.Empty;
            getScoreText.transform.position = targetPos.position;
            getScoreText.transform.DOMove(targetPos.position + getScoreTextOffset * 0.7f, 0.5f).SetEase(Ease.OutExpo).OnComplete(delegate () {
                Color color = getScoreText.color;
                color.a = 0;
                getScoreText.DOColor(color, 0.4f).OnComplete(() => {
                    scoretxt.SetActive(false);
                });
            });
            getScoreText.transform.DOScale(1.3f, 0.5f);
        }

    }
    /// <summary>
    /// Alpha falls by a growing step every 0.08 s, 1, 0.9, 0.7, 0.4, then 0 on the fifth step,
    /// after which the text object is deactivated once the loop ends.
    /// </summary>
    IEnumerator doTextFadeAnimation(TextMeshPro _textGo) {
        if (_textGo == null) {
            yield break;
        }
        Color color = _textGo.color;
        color.a = 1;
        for (float offset = 0; offset <= 1; offset += 0.1f) {
            color.a = color.a - offset;
            _textGo.color = color;
            yield return new WaitForSeconds(0.08f);
        }
        _textGo.gameObject.SetActive(false);
    }

    /// <summary>
    /// The setter carries every score side effect: the stage controller gets the difference from
    /// the old value, the shared model and score display get the new total, and reaching the
    /// current level's levelUp threshold advances the level. One assignment advances at most one
    /// level, even past several thresholds.
    /// </summary>
    public int score {
        get {
            return curr_Score;
        }
        set {
            stageController.ChangeCurrentStep(value - curr_Score);
            curr_Score = value;
            ApplicationModel.Score = curr_Score;
            PopsScoreManager.OnScoreChanged(curr_Score + string.Empty);
            if (curr_Score >= PopsApplicationModel.currLevel.levelUp) {
                PopsApplicationModel.nextLevel();
                doLevelUpEffect();
                PopsScoreManager.onLevelUp();
            }
        }
    }

    void doLevelUpEffect() {

    }

    /// <summary>
    /// Penalty for a shot that merged nothing. At 1 HP, instead of reaching 0, a new top row is
    /// pushed in and HP refills to MAX_HP, and shooting stays locked until that row's scale-in
    /// ends. Otherwise HP drops by one and shooting unlocks. Starting from 3, the third penalised
    /// shot inserts a row unless chains restored HP in between.
    /// </summary>
    void doHPCut() {
        if ((curr_HP - 1) <= 0) {
            insertNewFirstLine();
            curr_HP = MAX_HP;
        } else {
            PopsShootManager.Instance.shootLock = false;
            curr_HP--;
        }
        setHpSlider(curr_HP);
    }
    /// <summary>
    /// HP never rises above MAX_HP.
    /// </summary>
    void doHPIncrease() {
        if (curr_HP >= MAX_HP) {
            return;
        }
        curr_HP++;
        setHpSlider(curr_HP);
    }
    /// <summary>
    /// Shows HP as the first curr_HP toggles switched on: HP 2 turns toggles 0 and 1 on and the
    /// rest off. HP of 0 or less leaves the toggles as they were.
    /// </summary>
    void setHpSlider(int curr_HP) {
        if ((curr_HP - 1) >= 0) {
            setToggles(curr_HP - 1);
        }
    }
    /// <summary>
    /// Turns toggles 0 through index on and the rest off; an index past the last toggle is ignored.
    /// </summary>
    void setToggles(int index) {
        if (toggles.Length - 1 < index) {
            return;
        }

        for (int i = 0; i < toggles.Length; i++) {
            if (i > index) {
                toggles[i].isOn = false;
            } else {
                toggles[i].isOn = true;
            }
        }
    }
    /// <summary>
    /// Pops the chain multiplier text such as "4X": tweens still running on it are completed first,
    /// then it scales 0, 0.86, 0.73, 1.03 and back to 0.
    /// </summary>
    void setcontinousMultiple(int multiple) {
        pops2X.transform.DOComplete(true);
        pops2X.color = Color.white;
        pops2X.text = multiple + "X";
        pops2X.transform.localScale = Vector3.zero;
        pops2X.transform.DOScale(0.86f, 0.25f).OnComplete(() => {
            pops2X.transform.DOScale(0.73f, 0.31f).OnComplete(() => {
                pops2X.transform.DOScale(1.03f, 0.2f).OnComplete(() => {
                    pops2X.transform.DOScale(0, 0.24f);
                });
            });
        });
    }

    /// <summary>
    /// Evaluates the bubble at slotDesp after a placement or a merge. With no equal neighbour the
    /// chain is over: the summed mergeScore is paid at that bubble, warnings are refreshed, a
    /// multiplier above 2 is shown, and in the tutorial a shot with at least one merge counts
    /// toward ending it. With a group, continuousNum and isContinue record the chain and
    /// doMergePops takes over. Only a shot that produced no merge at all reaches the miss path.
    /// </summary>
    protected void mergeSame(SlotDesp slotDesp, int mergeScore, Sequence seq = null) {
        if (slotDesp.row.rowObjects[slotDesp.col] == null) {
            return;
        }
        GameObject startGo = getGameObjectBySlot(slotDesp);
        PopsController startPop = startGo.GetComponent<PopsController>();
        // Each search gets a fresh visited set. The group includes the start slot, so a count of 1
        // means no equal neighbour.
        List<SlotDesp> samePops = searchMergeable(slotDesp, startPop, new Dictionary<string, bool>());

        if (samePops.Count <= 1) {
            addScore(mergeScore, startPop.transform);
            deadWarning();
            if (continuousNum > 2) {
                setcontinousMultiple(continuousNum);
            }
            // The second tutorial shot that merged ends the tutorial through the isFirstEnter
            // setter and re-enables the bomb button; the first only advances the tutorial step.
            if (isFirstEnter && continuousNum >= 1) {
                firstSccessCount++;
                if (firstSccessCount >= 2) {
                    isFirstEnter = false;
                    bombBtn.GetComponent<Button>().interactable = true;
                    return;
                } else {
                    PopsShootManager.Instance.setStepOrder();
                }
            }
        }

        if (samePops.Count > 1) {
            firstSccess = true;
            continuousNum++;
            isContinue = true;
            PopsShootManager.Instance.shootLock = true;
            doMergePops(samePops, slotDesp, mergeScore);
        } else {
            if (!isContinue) {
                // Death is checked before the penalty runs; doHPCut may later insert a row and
                // check again.
                if (checkDeath(MAX_ROW)) {
                    MusicController.PlaySoundByName("pops_fail");
                    gameover = true;
                    Invoke("OnGameOver", 0.5f);
                }
                // seq is the neighbour punch from setFlyBallToNearestSlot, and the penalty waits
                // for it. Chained calls from doMergePops pass no seq, but they never get here
                // because isContinue is already true.
                if (seq != null) {
                    seq.OnComplete(() => {
                        if(isFirstEnter) {
                            firstShootFailed(slotDesp);
                        } else {
                            doHPCut();
                        }
                    });
                } else {
                    if (isFirstEnter) {
                        firstShootFailed(slotDesp);
                    } else {
                        doHPCut();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tutorial miss: the bubble's number is handed back to the shoot manager's waiting list,
    /// shooting unlocks, and the bubble bursts and leaves the grid, so no HP is lost and the
    /// tutorial board keeps its layout.
    /// </summary>
    private void firstShootFailed(SlotDesp slotDesp) {
        firstSccess = false;
        PopsController pop  = slotDesp.row.rowObjects[slotDesp.col].GetComponent<PopsController>();
        PopsShootManager.Instance.failedShootresetWaitList(pop.getNumber());
        PopsShootManager.Instance.shootLock = false;
        pop.BoomBang(BoomBangType.NORMAL_BANG);
        pop.Destroy();
        slotDesp.row.rowObjects[slotDesp.col] = null;
    }

    /// <summary>
    /// Called by name through Invoke after a short delay; it offers resurrection rather than
    /// opening the game-over panel.
    /// </summary>
    void OnGameOver() {

        Resurrection.SetActive(true);
        PopsShootManager.Instance.TutorFingerGo.SetActive(false);
    }


    /// <summary>
    /// Flood-fills the group of touching bubbles sharing startPop's number, starting at slotDesp,
    /// and returns their slots with slotDesp first. searched is keyed by "col_rowIndex", is shared
    /// across every recursive call and marks a slot as soon as it is examined, match or not, so
    /// each slot is checked at most once per search. Neighbour columns follow the margin rule of
    /// getNearSlotDesp. Example: a 4 touching two other 4s with no further equal neighbours returns
    /// three slots.
    /// </summary>
    protected List<SlotDesp> searchMergeable(SlotDesp slotDesp, PopsController startPop, Dictionary<string, bool> searched) {

        RowDesp previousRow = getPreviousRow(slotDesp.row);
        RowDesp thisRow = slotDesp.row;
        RowDesp _nextRow = getNextRow(slotDesp.row);
        int col = slotDesp.col;
        string unique = col + "_" + rowDespList.IndexOf(thisRow);
        List<SlotDesp> ret = new List<SlotDesp>();
        if (searched.ContainsKey(unique) || slotDesp.row.rowObjects[col] == null) {
            return ret;
        }
        searched[unique] = true;

        PopsController stop = slotDesp.row.rowObjects[col].GetComponent<PopsController>();
        if (startPop.getNumber() == stop.getNumber()) {
            ret.Add(slotDesp);
        } else {
            return ret;
        }

        if (slotDesp.row.marginLeft) {
            if (col > 0) {
                if (previousRow != null) {
                    ret.AddRange(searchMergeable(new SlotDesp(previousRow, col - 1), stop, searched));
                }
                if (_nextRow != null) {
                    ret.AddRange(searchMergeable(new SlotDesp(_nextRow, col - 1), stop, searched));
                }
            }

            if (previousRow != null) {
                ret.AddRange(searchMergeable(new SlotDesp(previousRow, col), stop, searched));
            }
            if (_nextRow != null) {
                ret.AddRange(searchMergeable(new SlotDesp(_nextRow, col), stop, searched));
            }
        } else {
            if (col < POPS_NUM - 1) {
                if (previousRow != null) {
                    ret.AddRange(searchMergeable(new SlotDesp(previousRow, col + 1), stop, searched));
                }
                if (_nextRow != null) {
                    ret.AddRange(searchMergeable(new SlotDesp(_nextRow, col + 1), stop, searched));
                }
            }

            if (previousRow != null) {
                ret.AddRange(searchMergeable(new SlotDesp(previousRow, col), stop, searched));
            }
            if (_nextRow != null) {
                ret.AddRange(searchMergeable(new SlotDesp(_nextRow, col), stop, searched));
            }
        }
        if (col > 0) {
            ret.AddRange(searchMergeable(new SlotDesp(thisRow, col - 1), stop, searched));
        }
        if (col < POPS_NUM - 1) {
            ret.AddRange(searchMergeable(new SlotDesp(thisRow, col + 1), stop, searched));
        }
        return ret;
    }

    /// <summary>
    /// Takes POPS_NUM pooled bubbles, resets each to Normal with a random number for the current
    /// level and activates it; positions are set later by setPosOfRow.
    /// </summary>
    GameObject[] getRandomRow() {
        GameObject[] _rows = new GameObject[POPS_NUM];
        for (int i = 0; i < POPS_NUM; i++) {
            GameObject _goBall = PopsObjectPool.Instance.GetPooledObject();
            PopsController _goBallController = _goBall.GetComponent<PopsController>();
            _goBallController.SetBallType(BallType.Normal);
            _goBallController.setNum(_getRandPop());
            _rows[i] = _goBall;
            _goBall.SetActive(true);
        }
        return _rows;
    }
    /// <summary>
    /// Pushes the board down one row: every bubble moves down BALL_DIAMETER * sin60, about 1.23
    /// units, over 0.2 s. Only after that move is the new random row built, given the opposite
    /// margin to the old top row to keep the hex alternation, placed at row 0 and inserted at index
    /// 0, so each row's list index again matches its position. Warnings and the death check then
    /// see the new row count.
    /// </summary>
    void insertNewFirstLine() {
        PopsShootManager.Instance.shootLock = true;
        Sequence moveSeq = DOTween.Sequence();
        for (int i = 0; i < rowDespList.Count; i++) {
            RowDesp _row = rowDespList[i];
            foreach (GameObject _go in _row.rowObjects) {
                if (_go != null) {
                    moveSeq.Join(_go.transform.DOBlendableLocalMoveBy(Vector3.down * BALL_DIAMETER * sin60, 0.2f));
                }
            }
        }
        moveSeq.OnComplete(() => {
            RowDesp _row = new RowDesp();
            _row.rowObjects = getRandomRow();
            _row.marginLeft = !rowDespList[0].marginLeft;
            setPosOfRow(_row, 0);
            doScaleFrom0ToOne(_row);
            rowDespList.Insert(0, _row);
            deadWarning();
            if (checkDeath(MAX_ROW)) {
                MusicController.PlaySoundByName("pops_fail");
                Invoke("OnGameOver", 1f);
                gameover = true;
            }
        });
    }

    /// <summary>
    /// Grows a new row into view: each bubble starts at a random scale between 0 and about 1, grows
    /// to 1.1 over 0.25 s and then settles at 1, and shooting stays locked until the sequence
    /// completes.
    /// </summary>
    void doScaleFrom0ToOne(RowDesp rowDesp) {
        Sequence Seq = DOTween.Sequence();
        PopsShootManager.Instance.shootLock = true;
        foreach (GameObject go in rowDesp.rowObjects) {
            if (go) {
                go.transform.localScale = Vector3.one * Random.Range(0f, 1.001f);
                Seq.Join(go.transform.DOScale(1.1f, 0.25f).OnComplete(() => {
                    Seq.Join(go.transform.DOScale(1f, 0.25f));
                }
                ));
            }
        }
        Seq.OnComplete(unlockShoot);
    }

    /// <summary>
    /// Local slot centre relative to the anchor: x is (col-2)*D - D/4, minus another D/2 for
    /// marginLeft rows, and y falls by D*sin60 per row. With D = 1.42, col 0 of row 0 sits at x =
    /// -3.195, or -3.905 with marginLeft, and row 2 sits at y ≈ -2.459.
    /// </summary>
    Vector3 getPosByRowAndColAndMargin(int row, int col, bool marginLeft) {
        float x = (col - 2) * BALL_DIAMETER - BALL_DIAMETER / 4;
        if (marginLeft) {
            x -= BALL_DIAMETER / 2f;
        }
        float y = (-1) * row * sin60 * BALL_DIAMETER;
        return new Vector3(x, y, 0);
    }

    /// <summary>
    /// Snaps each bubble of a row to its slot centre for row index rowDistance; empty slots are
    /// skipped.
    /// </summary>
    void setPosOfRow(RowDesp rowDesp, int rowDistance) {
        GameObject[] rowGO = rowDesp.rowObjects;
        for (int i = 0; i < rowGO.Length; i++) {
            if (rowGO[i] == null) {
                continue;
            }
            rowGO[i].transform.localPosition = getPosByRowAndColAndMargin(rowDistance, i, rowDesp.marginLeft);
        }
    }

    /// <summary>
    /// Builds the starting board: the tutorial layout from scene data on a first run, otherwise
    /// three full random rows with margins false, true, false. Header and bottom Y are read
    /// afterwards for the drop and enter tweens.
    /// </summary>
    void initGame() {
        if (isFirstEnter) {
            firstEnterInit();
            LogController.GameTutorial(0);
        } 
        else 
        {
            for (int i = 0; i < 3; i++) {
                RowDesp _row = new RowDesp();
                _row.rowObjects = getRandomRow();
                _row.marginLeft = (i % 2) == 1;
                setPosOfRow(_row, i);
                rowDespList.Add(_row);
            }
        }
        headY = canvasHeaderGO.transform.position.y;
        bottomY = canvasBottomGO.transform.position.y;
    }

    /// <summary>
    /// Builds one row per entry of the loaded scene data; each entry needs at least POPS_NUM
    /// numbers. A value above 0 becomes a bubble with that number, while 0 or less leaves the slot
    /// empty. Margins alternate starting with false, as in initGame.
    /// </summary>
    protected void firstEnterInit() {

        SceneModel model = LoadFirst.Instance.Scene;
        for (int i = 0; i < model.data.Count; i++) {
            RowDesp _row = new RowDesp();
            _row.marginLeft = (i % 2) == 1;
            GameObject[] _newgo = new GameObject[POPS_NUM];
            List<int> _rowArray = model.data[i];
            for (int j = 0; j < POPS_NUM; j++) {
                if ( _rowArray[j] > 0) {
                    GameObject _goBall = PopsObjectPool.Instance.GetPooledObject();
                    PopsController _goBallController = _goBall.GetComponent<PopsController>();
                    _goBallController.SetBallType(BallType.Normal);
                    _goBallController.setNum(_rowArray[j] );
                    _newgo[j] = _goBall;
                    _goBall.SetActive(true);
                }
            }
            _row.rowObjects = _newgo;
            setPosOfRow(_row, i);
            rowDespList.Add(_row);
        }

    }

    // Use this for initialization
    void Start() {
        // The board is built here, after Awake has loaded the tutorial flags that initGame reads.
        initGame();
        curr_HP = MAX_HP;
        // Toggles must be collected before setHpSlider, which indexes them.
        toggles = hpSliders.GetComponentsInChildren<Toggle>();
        setHpSlider(MAX_HP);
        // Sorting order 1200 draws the multiplier text in front of renderers with lower order in
        // its sorting layer, including the score texts at 1000.
        pops2X.GetComponent<MeshRenderer>().sortingOrder = 1200;
    }

    public void OnclickStarBtn() {
        storeStarInfo.SetActive(true);
    }

    /// <summary>
    /// The first bomb, given during the bomb tutorial, is free and marks that tutorial done, saved
    /// as the string "true". Later presses do nothing while is2KBall reports true; otherwise they
    /// cost currStarPrice stars, which then doubles (15, 30, 60 and so on), or they open the store
    /// when the balance is short.
    /// </summary>
    public void OnClickBombBtn() {
        if (!isPropTutorFinished) {
            exchange2KLogic();
            PopsShootManager.Instance.onPropTutorFinished();
            isPropTutorFinished = true;
            bombPriceText.text = 15 + string.Empty;
            LogController.GamePropTutorialEnd("2k_bomb");
            PlayerPrefs.SetString(PopsFinalData.PopsPropTutorFinished, "true");
        } else {
            if (PopsShootManager.Instance.is2KBall()) {
                return;
            }
            if (ApplicationModel.StarNum - currStarPrice >= 0) {
                ApplicationModel.StarNum -= currStarPrice;
                LogController.GamePropClick(currStarPrice, "bomb", true);
                LogController.PropConsumeStarEvent("bomb", currStarPrice, GameFinalData.ColorPopsSceneName);
                exchange2KLogic();
                playPanelStarText.text = ApplicationModel.StarNum + string.Empty;
                currStarPrice *= 2;
                bombPriceText.text = currStarPrice.ToString();
            } else {
                LogController.GamePropClick(currStarPrice, "bomb", false);
                OpenStore();
            }
        }


    }

    /// <summary>
    /// Opens the star store and hides the banner ad while it is shown.
    /// </summary>
    private void OpenStore() {
        storeStarInfo.SetActive(true);
        WWGMADManager.Instance.HideBanner();
    }

    void exchange2KLogic()
    {
        PopsShootManager.Instance.exchange2K();
    }
    public void OnClickBroomBtn() {

    }

    public void OnPauseClick() {
        LogController.GamePauseClick();
        MusicController.PlaySoundByName("button");
        PauseGame.SetActive(true);
    }
    public override void BackGameOption()
    {
    }

    /// <summary>
    /// Forwards left mouse presses and releases to GetMousePointLayerButton, passing true on press
    /// and false on release.
    /// </summary>
    public void Update() {
        if (Input.GetMouseButtonDown(0)) {
            GetMousePointLayerButton(true);
        }
        if (Input.GetMouseButtonUp(0) )
        {
            GetMousePointLayerButton(false);
        }
    }
}
