using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

/// <summary>
/// The Pops shooter. The current ball waits at this object's position; a pointer release above it
/// fires the ball toward the release point. The flight is computed here, without physics: straight
/// steps, bouncing off the screen's sides, until the ball touches a grid bubble
/// (PopsGameManager.InsertBall) or reaches the ceiling, the anchor's row 0 (insertFirstLine).
/// Shooting stays locked from the shot until PopsGameManager sets shootLock back to false.
/// </summary>
public class PopsShootManager : MonoBehaviour {
    // Flight speed in grid units (BALL_DIAMETER is 1.42 of them) per second.
    private static readonly float SPEED = 30f;
    // A shot climbs at least this much per unit of flight, so it always reaches the grid.
    private static readonly float MIN_UP = 0.2f;
    private static readonly int BOMB_NUMBER = 2048;
    // Values of the first-entry tutorial shots, one per step; LoadFirst's layout is made for them.
    private static readonly int[] TUTOR_QUEUE = { 2, 4 };

    public static PopsShootManager Instance;
    [HideInInspector] public bool shootLock;
    public GameObject TutorFingerGo;
    // The grid anchor of PopsGameManager: its y is the ceiling, its scale the grid's.
    [SerializeField] private Transform anchor;
    [SerializeField] private TMP_Text nextNumText;

    private GameObject currBall;
    private GameObject flyBall;
    private Vector3 flyDir;
    // Values after the current ball; waitList[0] is the one shown as next.
    private List<int> waitList = new List<int>();
    private bool inTutor;
    private int tutorStep;
    private bool inPropTutor;

    void Awake() {
        if (Instance == null) {
            Instance = this;
        }
    }

    void Start() {
        inTutor = PopsGameManager.Instance.isFirstEnter;
        if (inTutor) {
            waitList.AddRange(TUTOR_QUEUE);
        }
        TutorFingerGo.SetActive(inTutor);
        loadNextBall();
    }

    void Update() {
        if (flyBall != null) {
            fly(Time.deltaTime);
            return;
        }
        if (inTutor && !inPropTutor) {
            placeTutorFinger();
        }
        if (Input.GetMouseButtonUp(0) && !shootLock && !PopsGameManager.Instance.gameover) {
            if (EventSystem.current != null && PopsGameManager.Instance.ifPointOnSomeBtn()) {
                return;
            }
            shoot(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        }
    }

    /// <summary>
    /// A point at or below the shooter fires nothing. The next ball is loaded at once, so the 2K
    /// bomb and the next value apply to it while this one flies.
    /// </summary>
    void shoot(Vector3 target) {
        Vector3 dir = target - transform.position;
        dir.z = 0;
        if (currBall == null || dir.y <= 0) {
            return;
        }
        dir = dir.normalized;
        if (dir.y < MIN_UP) {
            dir = new Vector3(dir.x > 0 ? Mathf.Sqrt(1 - MIN_UP * MIN_UP) : -Mathf.Sqrt(1 - MIN_UP * MIN_UP), MIN_UP, 0);
        }
        shootLock = true;
        flyBall = currBall;
        flyDir = dir;
        currBall = null;
        loadNextBall();
    }

    /// <summary>
    /// Moves the ball in steps of a quarter diameter, so it cannot pass through a bubble in one frame.
    /// </summary>
    void fly(float deltaTime) {
        float unit = Vector3.Distance(anchor.TransformPoint(Vector3.zero), anchor.TransformPoint(Vector3.right));
        float diameter = PopsGameManager.BALL_DIAMETER * unit;
        float left = Camera.main.ScreenToWorldPoint(Vector3.zero).x + diameter / 2;
        float right = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x - diameter / 2;
        float ceiling = anchor.position.y;
        float distance = SPEED * unit * deltaTime;
        Vector3 pos = flyBall.transform.position;
        while (distance > 0) {
            float step = Mathf.Min(distance, diameter / 4);
            distance -= step;
            pos += flyDir * step;
            if (pos.x < left) {
                pos.x = 2 * left - pos.x;
                flyDir.x = -flyDir.x;
            } else if (pos.x > right) {
                pos.x = 2 * right - pos.x;
                flyDir.x = -flyDir.x;
            }
            flyBall.transform.position = pos;
            GameObject hit = getHitBall(pos, diameter);
            if (hit != null) {
                GameObject ball = flyBall;
                flyBall = null;
                PopsGameManager.Instance.InsertBall(ball, hit);
                return;
            }
            if (pos.y >= ceiling) {
                GameObject ball = flyBall;
                flyBall = null;
                ball.transform.position = new Vector3(pos.x, ceiling, pos.z);
                PopsGameManager.Instance.insertFirstLine(ball);
                return;
            }
        }
    }

    /// <summary>
    /// The nearest grid bubble closer than a diameter, or null. A Normal bubble that is not in the
    /// grid is skipped.
    /// </summary>
    GameObject getHitBall(Vector3 pos, float diameter) {
        List<GameObject> touched = new List<GameObject>();
        foreach (GameObject go in PopsObjectPool.Instance.pooledObjects) {
            if (go == flyBall || !go.activeInHierarchy) {
                continue;
            }
            if (go.GetComponent<PopsController>().ballType != BallType.Normal) {
                continue;
            }
            Vector3 d = go.transform.position - pos;
            d.z = 0;
            if (d.magnitude < diameter) {
                touched.Add(go);
            }
        }
        touched.Sort((a, b) => Vector3.Distance(a.transform.position, pos).CompareTo(Vector3.Distance(b.transform.position, pos)));
        foreach (GameObject go in touched) {
            if (PopsGameManager.Instance.getSlotDespByGo(go).row != null) {
                return go;
            }
        }
        return null;
    }

    void loadNextBall() {
        fillWaitList();
        int number = waitList[0];
        waitList.RemoveAt(0);
        fillWaitList();

        currBall = PopsObjectPool.Instance.GetPooledObject();
        PopsController pops = currBall.GetComponent<PopsController>();
        pops.SetBallType(BallType.Fly);
        pops.setNum(number);
        currBall.transform.position = transform.position;
        currBall.SetActive(true);
        showNext();
    }

    /// <summary>
    /// Same rule as the grid's new rows: 2^e with e from the current level's DownRange.
    /// </summary>
    void fillWaitList() {
        if (waitList.Count > 0) {
            return;
        }
        int[] range = PopsApplicationModel.currLevel.DownRange;
        int exponent = range[Random.Range(0, range.Length)];
        int number = 1;
        for (int i = 0; i < exponent; i++) {
            number *= 2;
        }
        waitList.Add(number);
    }

    void showNext() {
        nextNumText.text = waitList[0] + string.Empty;
    }

    /// <summary>
    /// The finger points at the lowest grid bubble holding this step's value (nearest to the
    /// shooter's x when tied), which the step's shot merges with.
    /// </summary>
    void placeTutorFinger() {
        int number = TUTOR_QUEUE[tutorStep];
        GameObject target = null;
        foreach (GameObject go in PopsObjectPool.Instance.pooledObjects) {
            if (!go.activeInHierarchy) {
                continue;
            }
            PopsController pops = go.GetComponent<PopsController>();
            if (pops.ballType != BallType.Normal || pops.getNumber() != number) {
                continue;
            }
            if (target == null || go.transform.position.y < target.transform.position.y - 0.01f
                || (go.transform.position.y < target.transform.position.y + 0.01f
                    && Mathf.Abs(go.transform.position.x - transform.position.x) < Mathf.Abs(target.transform.position.x - transform.position.x))) {
                target = go;
            }
        }
        if (target != null) {
            TutorFingerGo.transform.position = target.transform.position;
        }
    }

    /// <summary>
    /// The first-entry tutorial is over: the finger hides and shooting unlocks.
    /// </summary>
    public void OnFinishedTutor() {
        inTutor = false;
        TutorFingerGo.SetActive(false);
        shootLock = false;
    }

    /// <summary>
    /// The first tutorial shot merged: the finger moves on to the next step's target.
    /// </summary>
    public void setStepOrder() {
        if (tutorStep < TUTOR_QUEUE.Length - 1) {
            tutorStep++;
        }
    }

    /// <summary>
    /// A missed tutorial shot is shot again: its value becomes the current ball's once more, and
    /// the current value goes back to the front of the queue.
    /// </summary>
    public void failedShootresetWaitList(int number) {
        PopsController pops = currBall.GetComponent<PopsController>();
        waitList.Insert(0, pops.getNumber());
        pops.setNum(number);
        showNext();
    }

    /// <summary>
    /// The 2K bomb tutorial: the finger points at the bomb button until it is used.
    /// </summary>
    public void setPropTutor(Transform bombBtn) {
        inPropTutor = true;
        TutorFingerGo.SetActive(true);
        TutorFingerGo.transform.position = bombBtn.position;
    }

    public void onPropTutorFinished() {
        inPropTutor = false;
        TutorFingerGo.SetActive(false);
    }

    public bool is2KBall() {
        return currBall != null && currBall.GetComponent<PopsController>().getNumber() >= BOMB_NUMBER;
    }

    /// <summary>
    /// The current ball becomes a 2K bomb, which explodes with its neighbours where it lands.
    /// </summary>
    public void exchange2K() {
        if (currBall == null) {
            return;
        }
        currBall.GetComponent<PopsController>().setNum(BOMB_NUMBER);
    }
}
