/*
 * Shows the level-pass panel and counts the bonus up in steps. Show writes the next level number
 * and splits the bonus into a queue of equal chunks plus a remainder. It then finishes any running
 * tween on the target transform, activates the panel and plays a DOTween sequence. That sequence
 * moves the target, plays two sounds and starts a coroutine that drains the queue into the bonus
 * text. OnOKClicked slides the panel up and deactivates it when the slide ends. OnDisable restores
 * the text, its parent and the position captured in Awake, so every Show starts from the same
 * state.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class DualMatchLevelPassController : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI nextLevelText;
    [SerializeField]
    private TextMeshProUGUI levelPassBonusScoreText;
    [SerializeField]
    private Transform targetTra;


    private Vector2 originPos;
    private Queue<int> addScoreQueue=new Queue<int>();
    private int bonusScore;


    private void Awake()
    {
        // Captured once; OnDisable moves the target back here so a later Show starts from the same
        // place.
        originPos = targetTra.position;
    }

    void Start()
    {
        
    }

  

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="nextLevelID">下一关卡的id</param>
    /// <param name="bonusScore">过关获得的奖励分</param>
    public void Show(int nextLevelID,int bonusScore) {
        nextLevelText.text=nextLevelID+"";
        this.bonusScore = bonusScore;

        // Cleared first so chunks left over from an interrupted count cannot add to the new bonus.
        addScoreQueue.Clear();
        prepareData();

        // Finishing with callbacks ends a pending OK slide, including its deactivation, before the
        // panel is activated again.
        targetTra.DOComplete(true);
        gameObject.SetActive(true);

    
        doLevelPassAnimation();
    }
    /// <summary>
    /// 准备要数据
    /// </summary>
    private void prepareData() {
        // The base is doubled before the first division, so the smallest chunk is 8; for a bonus
        // of 100: 8 gives 12, which is over 10, so 16 gives 6; six 16s are queued plus the
        // remainder 4, summing to 100.
        int baseNum = 2 * 2;
        int quotient = 0;
        do {
            baseNum *= 2;
            quotient = (bonusScore / baseNum);
        } while (quotient > 10);
        for (int i = 0; i < quotient; i++)
        {
            addScoreQueue.Enqueue(baseNum);
        }
        if (bonusScore % baseNum != 0) {
            addScoreQueue.Enqueue(bonusScore% baseNum);
        }
    }
    /// <summary>
    /// 关卡通过的动画
    /// </summary>
    private void doLevelPassAnimation() {
        // Hides the whole bonus row for a zero or negative bonus; OnDisable turns it back on.
        if (bonusScore <= 0)
        {
            levelPassBonusScoreText.transform.parent.gameObject.SetActive(false);
        }
        Sequence doLevelAnimSeq = DOTween.Sequence();
       doLevelAnimSeq.Join(targetTra.DOMove(Vector2.up, 0.3f));
        doLevelAnimSeq.InsertCallback(0.3f, () =>
        {
            MusicController.PlaySoundByName("3match_merge_nextlevel1");
        });
        doLevelAnimSeq.InsertCallback(0.3f, () =>
        {
            targetTra.DOMove(Vector2.zero * 0.3f, 0.15f).OnComplete(()=> {
                MusicController.PlaySoundByName("3match_merge_nextlevel2");
            });
        });
        doLevelAnimSeq.InsertCallback(0.32f, showBonusScoreSpteByStep);
        doLevelAnimSeq.AppendInterval(1.2f);
        doLevelAnimSeq.OnComplete(() =>
        {
          
        });
    }
    /// <summary>
    /// 点击OK按钮
    /// </summary>
    public void OnOKClicked()
    {
        targetTra.DOMove(Vector2.up * 6, 0.33f).OnComplete(()=> {
            gameObject.SetActive(false);
        });
        // The lock is released at once, not when the slide finishes.
        DualMatchGameManager.Instance.levelUpLock = false;
    }



    /// <summary>
    /// 阶梯式增加
    /// </summary>
    private void showBonusScoreSpteByStep() {
        StartCoroutine( changeStepByStep());
    }
    /// <summary>
    /// 阶梯式增加
    /// </summary>
    /// <returns></returns>
    private IEnumerator changeStepByStep() {
        // About 0.2 seconds in total is spread over the queued chunks; with seven chunks each step
        // waits about 0.029 seconds.
        WaitForSeconds wait = new WaitForSeconds(0.2f/addScoreQueue.Count);
        int curr_score = 0;
        while (addScoreQueue.Count>0)
        {
            int increment = addScoreQueue.Dequeue();
            curr_score += increment;
            levelPassBonusScoreText.text = curr_score + "";
            yield return wait;
        }
    }
    private void OnDisable()
    {
        levelPassBonusScoreText.text =string.Empty;
        levelPassBonusScoreText.transform.parent.gameObject.SetActive(true);
        targetTra.position = originPos;
    }
}
