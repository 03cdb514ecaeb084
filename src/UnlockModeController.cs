/*
 * Animates a mode-unlock popup. On enable it logs a page view, re-enables clicks and slides the bg
 * panel in from the left while rotating it upright. The close and "know" buttons both call
 * UnlockChangeScroll. That method marks the unlock as shown and slides the panel out. When the
 * slide finishes, it saves the flag, moves the horizontal scroll snap to screen 2, sets the
 * auto-scroll position, logs the unlock and hides the popup. MoveOutTween clears clickable, so
 * further clicks are ignored during the exit.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI.Extensions;
using UnityEngine.Serialization;

public class UnlockModeController : MonoBehaviour
{
    [SerializeField] private GameObject bg;
    [SerializeField] private GameObject scrollView;
    public bool clickable = true;

    // Start is called before the first frame update
    void Start()
    {
    }

    private void OnEnable()
    {
        LogController.UnLockModePageLog();
        clickable = true;
        MoveInTween();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The panel starts off screen at x = -(screenW/2) - width, tilted 30 degrees, then rotates
    /// upright and moves to x = 0 together over 0.6 s. For example, screenW 1080 and width 800 give
    /// a start x of -1340. The y and z values are kept.
    /// </summary>
    public Sequence MoveInTween()
    {
        Vector3 pos = bg.transform.localPosition;
        float width = bg.GetComponent<RectTransform>().rect.width;
        bg.transform.localPosition = new Vector3(-ApplicationModel.screenW / 2f - width, pos.y, pos.z);
        bg.transform.eulerAngles = new Vector3(0, 0, 30);
        Sequence s = DOTween.Sequence();
        s.Append(bg.transform.DORotate(new Vector3(0, 0, 0), 0.6f).SetEase(Ease.InOutBack));
        s.Join(bg.transform.DOLocalMove(new Vector3(0, pos.y, pos.z), 0.6f).SetEase(Ease.InOutBack));
        return s;
    }

    /// <summary>
    /// The panel moves right from its current x by screenW/2 + width while rotating to -30 degrees.
    /// The returned sequence lets callers attach their own completion action.
    /// </summary>
    public Sequence MoveOutTween()
    {
        clickable = false;
        Vector3 pos = bg.transform.localPosition;
        float width = bg.GetComponent<RectTransform>().rect.width;
        Sequence s = DOTween.Sequence();
        s.Append(bg.transform.DORotate(new Vector3(0, 0, -30), 0.6f).SetEase(Ease.InOutBack));
        s.Join(bg.transform.DOLocalMove(new Vector3(pos.x + ApplicationModel.screenW / 2f + width, pos.y, pos.z), 0.6f)
            .SetEase(Ease.InOutBack));
        return s;
    }

    public void OnCloseBtnClick()
    {
        if (!clickable)
        {
            return;
        }

        MoveOutTween().OnComplete(() => { gameObject.SetActive(false); });
        UnlockChangeScroll();
    }

    public void OnKnowBtnClick()
    {
        if (!clickable)
        {
            return;
        }

        UnlockChangeScroll();
    }

    /// <summary>
    /// 解锁后切换
    /// </summary>
    public void UnlockChangeScroll()
    {
        // The in-memory flag is set at once, while the saved preference is written only when the
        // exit tween completes.
        ApplicationModel.UnlockGradePop = true;
        MoveOutTween().OnComplete(() =>
        {
            GameUtils.SavePreString("unlockGradePop", "true");
            HorizontalScrollSnap ss = scrollView.GetComponent<HorizontalScrollSnap>();
            // The scroll snap is notified of screen 2, moved there and given a page step of 2
            // before the auto-scroll position is set.
            ss.OnCurrentScreenChange(2);
            ss.GoToScreen(2);
            ss.PageStep = 2;
            scrollView.GetComponent<ScrollViewAutoScroll>().ChangeHorizontalScrollPos(1f);
            LogController.UnLockModeSuccessLog();
            gameObject.SetActive(false);
        });
    }
}
