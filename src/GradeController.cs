/*
 * Runs the level-up gift. GradeOption animates the grade progress bar for the current grade, and
 * at game over, once play time reaches the grade's target and the grade is below 50,
 * GradeGiftChangeEnable pays the grade's stars. The payout credits the whole total at once but
 * shows it through a few star sprites that fly to the counter; each arrival raises the displayed
 * count by one share through ChangeStarNum and pulses the counter. addStarIndex counts the
 * arrivals, and flyStarList holds the spawned sprites so that OnDisable and the next GradeOption
 * can destroy them. On the home screen OnEnable runs GradeOption directly; at game over it only
 * hides the gift and leaves GradeOption to the caller.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GradeController : GameParentScript
{
    public enum GradePosition { GAME_OVER = 1, HOME }
    [SerializeField] GradePosition gradePositionEnum;
    [SerializeField] private GameObject gradegift;
    [SerializeField] private GameObject gradeLogo;
    //生成的生成星星的位置
    [SerializeField] private GameObject starGene;
    [SerializeField] GameObject rewardStarPre;
    //增加金币的位置
    [SerializeField] GameObject aimStar;
    [SerializeField] TextMeshProUGUI aimStarNumText;
    public int addStarNum;
    private List<GameObject> flyStarList;
    Sequence gradeSequence;
    int addStarIndex = 0;
    Sequence starImageSequence;

    //生成等级礼包，由使用页面调用
    public void GradeGiftChangeEnable()
    {
        // The real balance is credited first; the counter text starts at the old balance and
        // catches up as the stars land.
        ApplicationModel.StarNum += addStarNum;
        aimStarNumText.text = (ApplicationModel.StarNum - addStarNum) + string.Empty;

        gradegift.SetActive(true);
        Animator animator = gradegift.GetComponent<Animator>();
        animator.Play("play");
        //广播升级
        ApplicationModel.CurrentGrade++;
        LogController.ObtainPluseStarLog("level_gift", "level", addStarNum);

        // Star count grows in steps with the reward; 0 gives no stars and no payout text updates.
        var maxStarCount = 1;
        if (addStarNum <= 2)
        {
            maxStarCount = addStarNum;
        }
        else if (addStarNum <= 5)
        {
            maxStarCount = 3;
        }
        else if (addStarNum <= 10)
        {
            maxStarCount = 4;
        }
        else if (addStarNum <= 20)
        {
            maxStarCount = 5;
        }
        else if (addStarNum > 20)
        {
            maxStarCount = 6;
        }
        var delayTime = 0.2f;
        if (maxStarCount == 15)
        {
            delayTime = 0.2f;
        }
        if (maxStarCount == 20)
        {
            delayTime = 0.1f;
        }

        // Each sprite carries an equal, rounded-up share, so 7 stars over 4 sprites gives
        // ceil(1.75) = 2 per sprite.
        var singleAddStar = (int)Mathf.Ceil(addStarNum / (maxStarCount * 1.0f));

        flyStarList = new List<GameObject>();
        var beginPoint = starGene.transform.localPosition;
        var endPoint = aimStar.transform.position;
        for (var i = 0; i < maxStarCount; i++)
        {
            // Sprites spawn scattered around starGene, up to 40 units to either side and up to 30
            // below, at scale 0 so that they grow in.
            var randomX = UnityEngine.Random.Range(-40, 40);
            var randomY = UnityEngine.Random.Range(-30, 0);
            var go = Instantiate(rewardStarPre, transform);
            flyStarList.Add(go);
            go.transform.localPosition = new Vector3(beginPoint.x + randomX, beginPoint.y + randomY, beginPoint.z);
            //初始大小设置为0
            go.transform.localScale = Vector3.zero;
        }

        gradeSequence = DOTween.Sequence();
        gradeSequence.stringId = "gradeSequence";
        var listCount = flyStarList.Count;
        //对所有生成的星星设置动画
        for (var i = 0; i < listCount; i++)
        {
            var sigleStarTween = DOTween.Sequence();
            sigleStarTween.stringId = "singlestartween";

            var tarStar = flyStarList[i];
            // Star i waits 0.6 + delayTime * i seconds, grows to half size over 1 second, then
            // curves to the counter through a midpoint nudged up or down by up to 0.3. Its arrival
            // calls ChangeStarNum, and it then scales to full size and spins once on the spot.
            sigleStarTween.AppendInterval(0.6f + delayTime * i)
            .Append(tarStar.transform.DOScale(0.5f, 1f))
            .Append(tarStar.transform.DOPath(new Vector3[] { (tarStar.transform.position + endPoint) / 2 + Vector3.down * UnityEngine.Random.Range(-0.3f, 0.3f), endPoint }, 0.6f, PathType.CatmullRom, PathMode.Sidescroller2D)
            .OnComplete(() =>
            {
                ChangeStarNum(listCount, singleAddStar);
            }))
            .Append(tarStar.transform.DOMove(endPoint, 0.6f, false))
            .Join(tarStar.transform.DOScale(1.0f, 0.6f))
            .Join(tarStar.transform.DORotate(Vector3.back * 360, 0.6f, RotateMode.FastBeyond360));
            // Joined rather than appended, so all star sequences run in parallel and gradeSequence
            // completes when the last star finishes.
            gradeSequence.Join(sigleStarTween);
        }
        gradeSequence.OnComplete(() =>
        {
            // After the last star, the bar is reset to empty and the text shows the new grade.
            gradeLogo.GetComponent<GradeLogoController>().SetGradeBarToLeft();
            gradeLogo.GetComponent<GradeLogoController>().ChangeGradeText();
            this.gradeSequence = null;
        });
    }

    /// <summary>
    /// Take a new balance of 107 paid as 4 shares of 2. The arrivals show 107 - 2*3 = 101, then 103
    /// and 105, and the last one sets the exact 107, so rounding up never leaves the final figure
    /// wrong.
    /// </summary>
    public void ChangeStarNum(int listCount, int singleAddStar)
    {
        this.addStarIndex += 1;
        if (this.addStarIndex < listCount)
        {
            aimStarNumText.text = ApplicationModel.StarNum - singleAddStar * (listCount - addStarIndex) + string.Empty;
        }
        else
        {
            aimStarNumText.text = string.Empty + ApplicationModel.StarNum;
        }
        MusicController.PlaySoundByName("flystar");
        DoTweenStarImage();
    }

    public void DoTweenStarImage()
    {
        // Restarting a pulse that is still running plays it from the start (scale 1.5, then back
        // to 1, 0.3 seconds each) instead of stacking a second scale tween on the counter.
        if (starImageSequence != null)
        {
            starImageSequence.Restart();
            starImageSequence.stringId = "starImageSequence";
        }
        else
        {
            starImageSequence = DOTween.Sequence().Append(aimStar.transform.DOScale(1.5f, 0.3f)).Append(aimStar.transform.DOScale(1f, 0.3f)).OnComplete(() =>
            {
                starImageSequence = null;
            });
            starImageSequence.stringId = "starImageSequence";
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnDisable()
    {
        // Kills by shared id, so every running star sequence stops together; addStarIndex is reset
        // so the next payout counts from zero, and the killed pulse is dropped so the next one is
        // built anew.
        DOTween.Kill("gradeSequence");
        DOTween.Kill("gradeBarTween");
        DOTween.Kill("singlestartween");
        DOTween.Kill("starImageSequence");
        starImageSequence = null;
        if (flyStarList != null)
        {
            foreach (var item in flyStarList)
            {
                if (item)
                {
                    Destroy(item);
                }
            }
        }
        addStarIndex = 0;
    }

    private void OnEnable()
    {
        if (gradePositionEnum == GradePosition.GAME_OVER)
        {
            gradegift.SetActive(false);
        }
        else
        {
            GradeOption();
        }
    }

    public void GradeOption()
    {

        // Sprites from an earlier payout are destroyed before a new bar run.
        if (flyStarList != null)
        {
            foreach (var item in flyStarList)
            {
                if (item)
                {
                    Destroy(item);
                }
            }
        }
        Grade currentGrade = ApplicationModel.gradeList[ApplicationModel.CurrentGrade];
        addStarNum = currentGrade.star;
        // At game over, each finished round adds one to the play time, capped at the grade's
        // target.
        if (gradePositionEnum == GradePosition.GAME_OVER && currentGrade.time > ApplicationModel.CurrentGradePlayTime)
        {
            ApplicationModel.CurrentGradePlayTime += 1;
        }
        gradeLogo.GetComponent<GradeLogoController>().ChangeGradeText();
        Tween gradeBarTween = gradeLogo.GetComponent<GradeLogoController>().GradeBarTween(ApplicationModel.CurrentGradePlayTime, currentGrade.time);
        gradeBarTween.stringId = "gradeBarTween";
        gradeBarTween.OnComplete(() =>
        {
            // The gift fires only when the bar has just shown a full grade. A grade of 50 or above
            // never pays, and the home screen only shows progress.
            if (gradePositionEnum == GradePosition.GAME_OVER
                && ApplicationModel.CurrentGrade < 50
                && currentGrade.time == ApplicationModel.CurrentGradePlayTime)
            {
                //加金币的逻辑换到Game Over 界面
                GradeGiftChangeEnable();
            }
        });
        // Resets the arrival counter so that ChangeStarNum counts from zero for the coming payout.
        addStarIndex = 0;
    }
}
