using UnityEngine;
using DG.Tweening;
using TMPro;

/// <summary>
/// One numbered bubble, handed out by PopsObjectPool. The number is shown by the child "Num". Only
/// ballType Normal counts as a grid bubble; the other states are set by the shooter (Fly), by a
/// drop (Free) and by an explosion (Boom). Destroy gives the bubble back to the pool by
/// deactivating it.
/// </summary>
public class PopsController : MonoBehaviour {
    private static readonly float FALL_TIME = 1f;
    private static readonly float BANG_TIME = 0.25f;

    [HideInInspector] public BallType ballType = BallType.Normal;
    // Scratch flags of PopsGameManager's attachment search.
    [HideInInspector] public bool connectDectectWalked;
    [HideInInspector] public bool connected;

    private int number;
    private TMP_Text numText;
    private Tween warningTween;
    private Tween fallTween;
    private Tween bangTween;

    public int getNumber() {
        return number;
    }

    /// <summary>
    /// Called on inactive pooled copies too, so the text is looked up here and not in Awake.
    /// </summary>
    public void setNum(int num) {
        number = num;
        if (numText == null) {
            numText = transform.Find("Num").GetComponent<TMP_Text>();
        }
        numText.text = num + string.Empty;
    }

    /// <summary>
    /// Pulses the bubble until StopWarning. Repeated calls keep the one pulse.
    /// </summary>
    public void Warning() {
        if (warningTween != null) {
            return;
        }
        warningTween = transform.DOScale(1.12f, 0.3f).SetLoops(-1, LoopType.Yoyo);
    }

    public void StopWarning() {
        if (warningTween == null) {
            return;
        }
        warningTween.Kill();
        warningTween = null;
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// The flight is over: the bubble is a grid bubble from now on.
    /// </summary>
    public void setBallInserted() {
        ballType = BallType.Normal;
    }

    /// <summary>
    /// A Free bubble falls below the bottom of the screen and then goes back to the pool.
    /// </summary>
    public void SetBallType(BallType type) {
        ballType = type;
        if (type == BallType.Free) {
            StopWarning();
            float bottom = Camera.main.ScreenToWorldPoint(Vector3.zero).y - PopsGameManager.BALL_DIAMETER;
            fallTween = transform.DOMoveY(bottom, FALL_TIME).OnComplete(() => {
                fallTween = null;
                Destroy();
            });
        }
    }

    /// <summary>
    /// The bubble leaves the grid and bursts: a big bang swells, a normal bang shrinks. It goes
    /// back to the pool when the burst ends, even if Destroy was called meanwhile.
    /// </summary>
    public void BoomBang(BoomBangType type) {
        ballType = BallType.Boom;
        StopWarning();
        float endScale = type == BoomBangType.BIG_BANG ? 1.6f : 0.3f;
        bangTween = transform.DOScale(endScale, BANG_TIME).OnComplete(() => {
            bangTween = null;
            Destroy();
        });
    }

    //归还到对象池
    public void Destroy() {
        if (bangTween != null) {
            return;
        }
        StopWarning();
        if (fallTween != null) {
            fallTween.Kill();
            fallTween = null;
        }
        transform.localScale = Vector3.one;
        gameObject.SetActive(false);
    }
}
