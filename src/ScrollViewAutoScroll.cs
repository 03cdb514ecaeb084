using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the home scroll view and moves its ScrollRect to a horizontal normalised position
/// (0 is the leftmost page, 1 the rightmost).
/// </summary>
public class ScrollViewAutoScroll : MonoBehaviour
{
    public void ChangeHorizontalScrollPos(float pos)
    {
        GetComponent<ScrollRect>().horizontalNormalizedPosition = pos;
    }
}
