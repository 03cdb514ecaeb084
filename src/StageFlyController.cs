using UnityEngine;

/// <summary>
/// The star that flies from a finished stage target into the stage box. It comes from
/// StageFlyStarPool; StageBoxController.EffectFlyStar places it, spins it in and flies it, and the
/// box returns it to the pool when it lands. Its children are the trail shown while it flies.
/// </summary>
public class StageFlyController : MonoBehaviour
{
    public void Option(Vector3 startPos)
    {
        transform.position = startPos;
        transform.localScale = Vector3.one;
        transform.rotation = Quaternion.Euler(0, 0, 0);
        SetChildrenActive(false);
    }

    //旋转结束后显示拖尾
    public void SetActiveChild()
    {
        SetChildrenActive(true);
    }

    //归还到对象池
    public void Destory()
    {
        SetChildrenActive(false);
        transform.SetParent(StageFlyStarPool.Instance.transform);
        gameObject.SetActive(false);
    }

    private void SetChildrenActive(bool active)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(active);
        }
    }
}
