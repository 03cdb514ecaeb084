/*
 * Draws grade progress by sliding the bar along x between -width (empty) and 0 (full), where width
 * is taken from gradeBarCompare, and shows the grade number. The bar's world position is captured
 * in Awake and restored on enable and on disable. While the object is enabled, a grade change
 * resets the play-time counter.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class GradeLogoController : MonoBehaviour
{
    [SerializeField] private GameObject gradeText;
    [SerializeField] private GameObject gradeBar;
    [SerializeField] private GameObject gradeBarBg;
    [SerializeField] private GameObject gradeBarCompare;
    protected bool giftTween = true;
    //记录gradeBar一开始就位的位置信息
    private Vector3 gradeBarPos = Vector3.zero;
    void OnDisable()
    {
        giftTween = false;
        gradeBar.transform.position = gradeBarPos;
        ApplicationModel.OnCurrentGradeChange -= CurrentGradeChange;
    }

    //进度条升级，改变文字
    public void ChangeGradeText()
    {
        gradeText.GetComponent<TextMeshProUGUI>().text = ApplicationModel.CurrentGrade + string.Empty;
    }

    //条位移动画
    public Tween GradeBarTween(int currentGradePlayTime, int allTime)
    {
        Tween movement = null;
        var tweenTime = 1.5f;
        // 计算每次需要移动的距离
        var width = gradeBarCompare.GetComponent<RectTransform>().rect.width;
        if (allTime == currentGradePlayTime)
        {
            movement = gradeBar.transform.DOLocalMoveX(0, tweenTime, false);
        }
        else
        {
            this.giftTween = false;
            // With a width of 300 and 2 of 5 rounds played, the bar moves to 120 - 300 = -180 in
            // 1.5 * 0.4 = 0.6 seconds, so the duration shrinks with the fraction.
            var gradeMoveWidth = width * (currentGradePlayTime / (allTime * 1.0f));
            tweenTime *= (currentGradePlayTime / (allTime * 1.0f));
            movement = gradeBar.transform.DOLocalMoveX(gradeMoveWidth - width, tweenTime, false);
        }
        return movement;
    }

    public void SetGradeBarToLeft()
    {
        var barPos = gradeBar.transform.localPosition;
        var width = gradeBarCompare.GetComponent<RectTransform>().rect.width;
        // Puts the bar at the empty end so that the next grade's progress starts from zero.
        gradeBar.transform.localPosition = new Vector3(-width, barPos.y, barPos.z);
    }

    // Use this for initialization
    public void Awake()
    {
        gradeBarPos = gradeBar.transform.position;
    }
    public void OnEnable()
    {
        gradeText.GetComponent<TextMeshProUGUI>().text = ApplicationModel.CurrentGrade + string.Empty;
        //对gradeBar条进行位置改变，公布升级的时候可以对其回归原位，以获得动画效果，所以在OnEnable时进行位置还原
        gradeBar.transform.position = gradeBarPos;
        ApplicationModel.OnCurrentGradeChange += CurrentGradeChange;
    }

    public void CurrentGradeChange(int grade)
    {
        // A new grade starts its play count from zero.
        ApplicationModel.CurrentGradePlayTime = 0;
    }
}
