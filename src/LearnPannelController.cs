/*
 * Drives the tutorial finger hints with two pulsing fingers: the little one, used for the new-user
 * guide and for prop hints, and the big one. Each pulse is a one-second scale sequence that
 * rebuilds itself on completion, so it loops. The little finger stops looping once
 * fingerlittleunable is true, which KillLearnFingerTween sets, as does the 5-second countdown of a
 * prop hint; that countdown also cancels the prop effect through PlayController.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LearnPannelController : MonoBehaviour
{
    [SerializeField] public GameObject learnFingerLittle;
    [SerializeField] private GameObject learnFingerBig;
    [SerializeField] private GameObject learnNewUserPanel;
    [SerializeField] private PlayController playController;
    private Sequence learnFingerLittleSequence;
    protected Sequence LittleFingerCountdownSequence;
    public bool fingerlittleunable = false;
    private Sequence learnFingerBigSequence;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //小手指新手道具动画
    public void LearnFingerLittleTween()
    {
        // Checked on every loop, so setting the flag ends the pulse at the next cycle boundary.
        if (this.fingerlittleunable == true)
        {
            return;
        }
        if (learnFingerLittleSequence != null)
        {
            // The field is non-null only while a cycle is running, because completion clears it;
            // restarting then plays the cycle from its start.
            learnFingerLittleSequence.Restart();
        }
        else
        {
            learnFingerLittleSequence = DOTween.Sequence();
            learnFingerLittleSequence.Append(learnFingerLittle.transform.DOScale(1.1f, 0.5f).SetEase(Ease.OutCubic)).Append(learnFingerLittle.transform.DOScale(0.8f, 0.5f).SetEase(Ease.OutCubic)).OnComplete(() =>
            {
                learnFingerLittleSequence = null;
                LearnFingerLittleTween();
            });
        }
    }

    //如果在引导结束后过5s则让必要的引导gameObject消失
    public void SetfingerlittleunableTrue()
    {
        // Re-arms the little finger, then after 5 seconds hides it, stops its pulse and cancels
        // the prop hint effect. A countdown still running from an earlier hint is dropped.
        this.fingerlittleunable = false;
        if (LittleFingerCountdownSequence != null)
        {
            LittleFingerCountdownSequence.Kill(false);
        }
        LittleFingerCountdownSequence = DOTween.Sequence().AppendInterval(5).OnComplete(() =>
       {
           this.fingerlittleunable = true;
           if (learnFingerLittleSequence != null)
           {
               learnFingerLittleSequence.Kill(false);
               learnFingerLittleSequence = null;
           }
           learnFingerLittle.SetActive(false);
           LittleFingerCountdownSequence = null;
           playController.PropLearnEffectCancel();
       });
    }

    //大手指新手道具动画
    public void LearnFingerBigTween()
    {
        if (learnFingerBigSequence != null)
        {
            learnFingerBigSequence.Restart();
        }
        else
        {
            learnFingerBigSequence = DOTween.Sequence();
            // The same loop as the little finger, but with no flag to end it.
            learnFingerBigSequence.Append(learnFingerBig.transform.DOScale(1.1f, 0.5f).SetEase(Ease.OutCubic)).Append(learnFingerBig.transform.DOScale(0.8f, 0.5f).SetEase(Ease.OutCubic)).OnComplete(() =>
            {
                learnFingerBigSequence = null;
                LearnFingerBigTween();
            });
        }
    }

    public void LearnFingerLittlePropPos(Vector3 propPosSition)
    {
        // Places the finger at a fixed offset from the prop's world position, with z forced to 0.
        learnFingerLittle.transform.position = new Vector3(propPosSition.x + 0.13f, propPosSition.y - 0.364f, 0);
    }

    //道具新手引导使用
    public void PropFingerLearnTween(Vector3 postion)
    {
        learnFingerLittle.SetActive(true);
        // Runs before the pulse starts so the flag is cleared first; a flag left true by an
        // earlier countdown would otherwise stop LearnFingerLittleTween at once.
        SetfingerlittleunableTrue();
        this.LearnFingerLittlePropPos(postion);
        LearnFingerLittleTween();
    }

    public void KillLearnFingerTween()
    {
        if (this.learnFingerLittleSequence != null)
        {
            learnFingerLittleSequence.Kill(false);
            learnFingerLittleSequence = null;
        }
        // Setting the flag as well keeps any pending cycle from restarting the pulse.
        this.fingerlittleunable = true;
        learnFingerLittle.SetActive(false);
    }
    //结束新手引导
    public void NewUserLearnEnd()
    {
        learnFingerLittle.SetActive(false);
        learnNewUserPanel.SetActive(false);
    }
    //新手引导指针动画
    public void LearnNewUserLearnFingerStartOption(Vector3 position)
    {
        learnNewUserPanel.SetActive(true);
        // Clears the flag so the pulse can run. Unlike the prop hint, no countdown is armed, so
        // the pulse runs until KillLearnFingerTween or a prop-hint countdown stops it.
        this.fingerlittleunable = false;
        learnFingerLittle.transform.localPosition = position;
        learnFingerLittle.SetActive(true);
        LearnFingerLittleTween();
    }
}
