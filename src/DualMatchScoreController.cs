/*
 * Tracks a remaining target score that counts down to zero, shown by a fill image and a text.
 * SetScore seeds the total by passing the negated score through OnScoreChanged. ChangeScore
 * subtracts a change either at once or after a 0.5 second coroutine. OnScoreChanged lowers the
 * real score, moves the fill, fires a star fly and praise text, then splits the change into a
 * queue of chunks. Update drains that queue one chunk per interval into a separate displayed
 * value. DOStepsLessWarning loops a colour flash until StopDoWarning clears the flag.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DualMatchScoreController : MonoBehaviour
{
    [SerializeField]
    private Image image;
    [SerializeField]
    private TextMeshProUGUI scoreText;
    [SerializeField]
    private StageBoxController stageCtrl;
    [SerializeField]
    private TextMeshProUGUI despText;
    [SerializeField]
    private Image getLog;


    private ParticleSystem[] addScoreEffPS;
    /// <summary>
    /// curr_score is the real remaining score, fake_Score the value shown while chunks drain, and
    /// curr_total_score the denominator for praise ratios.
    /// </summary>
    int curr_score = -1;
    int fake_Score = -1;
    int curr_total_score = 1;
    private float _time = 0;
    Queue<int> cutScoreQeue = new Queue<int>();
    private float timeInterval = 0.3f;
    bool hasEmpty = false;
    static readonly string[] more30Str = new string[] {  "NICE!", "COOL!","GOOD JOB!" };
    static readonly string[] more60Str = new string[] { "AWSOME!", "BRILLIANT!", "SUPREB!" };
    static readonly string[] more90Str = new string[] { "AMAZING!", "EXCELLENT!", "UNBELIEVABLE!" };
    static readonly string perfectStr = "PERFECT!";
    private float minBaseNum = 0.5f;
    private bool isWarning = false;
    private string warningColor="#ff5959";
    private Color imageStartColor;
    private Color textStartColor;
    private Color textEndColor;
    private bool haveGot = false;
  
    private Action changedCallBack;
    /// <summary>
    /// SetScore sets this false so that only the first change after setup can show the PERFECT
    /// text.
    /// </summary>
    private bool hasChanged=true;

  
    private void OnScoreChanged(int score,float silderValue)
    {
         // In the SetScore call the score is negative, so this turns the zeroed value into the
         // positive total.
         curr_score-=  score;
        SetSlider(silderValue);
        // hasEmpty limits the star fly to once per SetScore, and it needs stageCtrl to be
        // assigned.
        if (curr_score<=0&&stageCtrl&&!hasEmpty) {
            hasEmpty = true;
            GameObject stageStarFly = StageFlyStarPool.Instance.GetPooledObject();
            stageStarFly.SetActive(true);
            stageCtrl.EffectFlyStar(stageStarFly, transform.position);
        }
        Debug.Log("the rate is: " + (float)score / curr_total_score);
        // During the SetScore call itself the score is negative, so the ratio is below every
        // threshold and no praise is shown.
        if (!hasChanged)
        {
            if (curr_score<= 0)
            {
                DMPraiseController.Show(perfectStr, image.color,Ease.OutElastic);
                
            }
            else
            {
                showPraiseByScore(score);
              
            }
            hasChanged = true;
        }
        else {
            showPraiseByScore(score);
        }

        //the smaller the score,the less steps, otherwise the more steps
        if (score == 1)
        {
            cutScoreQeue.Enqueue(score);
            _time = timeInterval;
        }
        else {
            minBaseNum = 0.5f;
            timeInterval = 0.3f;
            // An overshoot is clipped to what was left; with 3 remaining and a change of 5,
            // curr_score becomes -2, the change becomes 3 and curr_score is set to 0.
            if (curr_score <= 0)
            {
                score += curr_score;
                curr_score = 0;
                if (getLog!=null&&!haveGot) {
                    haveGot = true;
                    Sequence seq = DOTween.Sequence();
                    seq.AppendInterval(0.8f).OnComplete(()=> {
                        scoreText.gameObject.SetActive(false);
                        getLog.fillAmount = 0f;
                        getLog.gameObject.SetActive(true);
                        getLog.DOFillAmount(1f, 0.4f);
                    });
                }
            }
            int quotient = 0;
            // minBaseNum is doubled to 1 before the first division; for 37: 1 gives 37, 2 gives
            // 18, 4 gives 9, so nine 4s and a remainder of 1 are queued. Abs keeps the negative
            // SetScore value working: -50 gives six 8s plus 2.
            do
            {
                minBaseNum *= 2;
                quotient =Mathf.Abs(score / (int)minBaseNum);
            } while (quotient > 10);
            for (int i = 0; i < quotient; i++)
            {
                cutScoreQeue.Enqueue((int)minBaseNum);
            }
            // The remainder is queued even when it is zero, which adds one empty step.
            cutScoreQeue.Enqueue(Mathf.Abs(score % (int)minBaseNum));
            
            // 0.3 seconds is spread over every queued step, so ten entries give 0.03 seconds each;
            // setting _time to the interval makes the first step fire on the next Update.
            timeInterval /= cutScoreQeue.Count;
            _time = timeInterval;
            if (changedCallBack != null)
            {
                changedCallBack();
            }
        }
        
    }

    private void showPraiseByScore(int score)
    {
        // Ratios are taken against the total set by SetScore: at least 0.9, 0.6 or 0.3 picks a
        // random word from that tier, and below 0.3 nothing is shown.
        if ((float)score / curr_total_score >= 0.9f)
        {
            DMPraiseController.Show(more90Str[UnityEngine.Random.Range(0, more90Str.Length)], image.color, Ease.OutElastic);
           
            
        }
        else if ((float)score / curr_total_score >= 0.6f)
        {
            DMPraiseController.Show(more60Str[UnityEngine.Random.Range(0, more60Str.Length)], image.color, Ease.OutElastic);
           
        }
        else if ((float)score / curr_total_score >= 0.3f)
        {
            DMPraiseController.Show(more30Str[UnityEngine.Random.Range(0, more30Str.Length)], image.color, Ease.OutElastic);
            
        }
    }
    void Awake()
    {
        hasEmpty = false;
        imageStartColor = image.color;
    }

    void Start()
    {

    }
    /// <summary>
    /// 设置分数
    /// </summary>
    /// <param name="score"></param>
    public void SetScore(int score,float interV=0)
    {
        curr_total_score =Mathf.Abs( score);
        curr_score = 0;
        cutScoreQeue.Clear();
        // A slider value of -1+interV makes SetSlider aim the fill at the current amount plus
        // 1-interV.
        OnScoreChanged(-score,-1f+interV);
        // Reset after the call so Update counts the display from 0 toward the total; it subtracts
        // the chunks and shows the absolute value.
        fake_Score = 0;
        hasEmpty = false;
        if (getLog!=null) {
            getLog.gameObject.SetActive(false);
            scoreText.gameObject.SetActive(true);
        }
        hasChanged = false;
        haveGot = false;
    }

    /// <summary>
    /// 设置分数 每一步的分数与设置分数的百分比
    /// </summary>
    /// <param name="score"></param>
    private void SetSlider(float value)
    {
        // Completing the running fill tween first makes fillAmount its end value, so successive
        // calls accumulate instead of reading a mid-tween amount.
        image.DOComplete();
        float addValue = image.fillAmount;
        addValue -= value;
        if (addValue <= 0)
        {
            image.DOFillAmount(0,0.5f);
        }
        else
        {
            image.DOFillAmount(addValue ,0.5f);
        }
    }
    public void ChangeScore(int change, float sliderValue, bool haveEff, Action changedCallBack = null) {
        this.changedCallBack = changedCallBack;
        if (haveEff)
        {
            StartCoroutine(changeScoreStepByStep(change,sliderValue));
        }
        else {
            OnScoreChanged(change, sliderValue);
        }
    }
    private IEnumerator changeScoreStepByStep(int score, float sliderValue) {
        yield return new WaitForSeconds(0.5f);
        OnScoreChanged(score, sliderValue);
    
    }
    /// <summary>
    /// 判断是否已通关
    /// </summary>
    /// <returns></returns>
    public bool isPassed() {
        return curr_score <= 0;
    }
    public void DOStepsLessWarning() {

        if (isWarning) {
            return;
        }
        isWarning = true;
        // The same parsed colour is the loop's start, and a fully transparent copy of it is the
        // fade target.
        ColorUtility.TryParseHtmlString(warningColor, out textStartColor);
        scoreText.color = textStartColor;
        despText.color = textStartColor;
        image.color = textStartColor;
        textEndColor = textStartColor;
        textEndColor.a = 0;
      
        doWarningAnimation(scoreText, null,Color.white);
        doWarningAnimation(despText, null, Color.white);
        doWarningAnimation(image, null,imageStartColor);
    }
    /// <summary>
    /// Each loop fades to transparent and back over 2 seconds and then calls itself from
    /// OnComplete. After StopDoWarning clears isWarning, the next call sets the given colour and
    /// ends the loop.
    /// </summary>
    private void doWarningAnimation(Graphic graphic, Sequence warningSeq,Color col)
    {
        if (!isWarning)
        {
            warningSeq?.Complete();
            warningSeq = null;
            graphic.color = col;
            return;
        }
        if (warningSeq != null)
        {
            warningSeq.Restart();
        }
        else
        {
            warningSeq = DOTween.Sequence();
            warningSeq.Append(graphic.DOColor(textEndColor, 1f)).Append(graphic.DOColor(textStartColor, 1f)).OnComplete(() =>
            {
                warningSeq = null;
                doWarningAnimation(graphic, warningSeq,col);
            });
        }
       
    }
   

    public void StopDoWarning() {
        isWarning = false;
        // Only the image is reset here; the two texts get white back when their current loop ends.
        image.color = imageStartColor;
    }
    void Update()
    {
       
        if (cutScoreQeue.Count > 0)
        {
                if (_time >= timeInterval)
                {
                    _time = 0;
                    int removeNum = cutScoreQeue.Dequeue();
                    fake_Score -= removeNum;
                    scoreText.text = Mathf.Abs(fake_Score) + "";
                  
                }
                else {
                    _time += Time.deltaTime;
                }

        }
        else {
            // Once the queue is empty, the display snaps to the real remaining score.
            fake_Score = curr_score;
            scoreText.text = fake_Score+"";
        }

    }

   
}
