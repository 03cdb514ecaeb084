using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Praise word of the DualMatch screen ("NICE!", "PERFECT!", ...). Show pops the word up in the
/// given colour with the given ease, holds it a moment and hides it; a new word replaces the one
/// on screen.
/// </summary>
public class DMPraiseController : MonoBehaviour
{
    private static DMPraiseController instance;

    [SerializeField]
    private TextMeshProUGUI praiseText;
    private Sequence praiseSequence;

    void Awake()
    {
        instance = this;
        praiseText.gameObject.SetActive(false);
    }

    public static void Show(string text, Color color, Ease ease)
    {
        instance.ShowPraise(text, color, ease);
    }

    private void ShowPraise(string text, Color color, Ease ease)
    {
        if (praiseSequence != null)
        {
            praiseSequence.Kill();
        }
        praiseText.text = text;
        praiseText.color = color;
        praiseText.transform.localScale = Vector3.zero;
        praiseText.gameObject.SetActive(true);
        praiseSequence = DOTween.Sequence();
        praiseSequence.Append(praiseText.transform.DOScale(Vector3.one, 0.6f).SetEase(ease))
            .AppendInterval(0.5f)
            .OnComplete(() =>
            {
                praiseText.gameObject.SetActive(false);
                praiseSequence = null;
            });
    }
}
