using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Slides the play screen's header and bottom UI in from off-screen when a game starts or goes on
/// after a revive, and out again before the revive panel comes in. SetOriInfo must run first: the
/// tweens go between the rest positions it records and one screen height above (header) or below
/// (bottom).
/// </summary>
public class GameInAniController : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> headerObjects = new List<GameObject>();//顶部UI
    [SerializeField]
    private List<GameObject> bottomObjects = new List<GameObject>();//底部UI
    private List<Vector3> headerOriPos = new List<Vector3>();
    private List<Vector3> bottomOriPos = new List<Vector3>();
    private float aniTime = 0.8f;

    //记录初始位置
    public void SetOriInfo()
    {
        headerOriPos.Clear();
        foreach (GameObject go in headerObjects)
        {
            headerOriPos.Add(go.transform.localPosition);
        }
        bottomOriPos.Clear();
        foreach (GameObject go in bottomObjects)
        {
            bottomOriPos.Add(go.transform.localPosition);
        }
    }

    //移到屏幕外
    public void SetPosGameObject()
    {
        for (int i = 0; i < headerObjects.Count; i++)
        {
            headerObjects[i].transform.localPosition = OutPos(headerOriPos[i], 1);
        }
        for (int i = 0; i < bottomObjects.Count; i++)
        {
            bottomObjects[i].transform.localPosition = OutPos(bottomOriPos[i], -1);
        }
    }

    public void GameInAni(Sequence seq)
    {
        for (int i = 0; i < headerObjects.Count; i++)
        {
            seq.Join(headerObjects[i].transform.DOLocalMove(headerOriPos[i], aniTime).SetEase(Ease.OutBounce));
        }
        for (int i = 0; i < bottomObjects.Count; i++)
        {
            seq.Join(bottomObjects[i].transform.DOLocalMove(bottomOriPos[i], aniTime).SetEase(Ease.OutBounce));
        }
    }

    public void GameOutAni(Sequence seq)
    {
        for (int i = 0; i < headerObjects.Count; i++)
        {
            seq.Join(headerObjects[i].transform.DOLocalMove(OutPos(headerOriPos[i], 1), aniTime));
        }
        for (int i = 0; i < bottomObjects.Count; i++)
        {
            seq.Join(bottomObjects[i].transform.DOLocalMove(OutPos(bottomOriPos[i], -1), aniTime));
        }
    }

    private Vector3 OutPos(Vector3 oriPos, int direction)
    {
        return new Vector3(oriPos.x, oriPos.y + direction * ApplicationModel.screenH, oriPos.z);
    }
}
