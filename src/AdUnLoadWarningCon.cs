/*
 * Shows a short warning banner whose text depends on network reachability: an offline message when
 * there is no connection, otherwise an ad-not-loaded message. OnEnable records the banner's
 * resting local position. ChangeWarningBg resets the banner to that position, slides it 50 local
 * units in the serialized direction, holds it, then hides it and puts it back. The running
 * sequence is kept in warningBgTween, so a repeat call replays it instead of building a second
 * one.
 */
using UnityEngine;
using DG.Tweening;

public class AdUnLoadWarningCon : MonoBehaviour
{
    [SerializeField] private GameObject warningBg;
    [SerializeField] private GameObject adUnloadText;
    [SerializeField] private GameObject netText;
    /// <summary>
    /// Chooses the slide direction; any value other than UP, DOWN or LEFT, including an unset 0,
    /// slides right.
    /// </summary>
    [SerializeField] private MoveType moveType;
    private Vector3 warningBgOriPos;
    private Sequence warningBgTween;

    public enum MoveType
    {
        UP = 1,
        DOWN = 2,
        LEFT = 3,
        RIGHT = 4
    }

    private void Start()
    {
    }

    public void OnEnable()
    {
        // Recorded on every enable, so ChangeWarningBg relies on the component having been enabled
        // before it is called.
        warningBgOriPos = warningBg.transform.localPosition;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    protected string NetState()
    {
        string transmission_type = "unknow";
        switch (Application.internetReachability)
        {
            // 没网络  
            case NetworkReachability.NotReachable:
                transmission_type = "notReachable";
                break;
            // 移动网络  
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                transmission_type = "cellular";
                break;
            // 无限局域网（WiFi）  
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                transmission_type = "wifi";
                break;
        }
        return transmission_type;
    }

    /// <summary>
    /// Changes the warning bg.
    /// </summary>
	public void ChangeWarningBg()
    {
        netText.SetActive(false);
        adUnloadText.SetActive(false);
        string netType = NetState();
        if (netType == "notReachable")
        {
            netText.SetActive(true);
        }
        else 
        {
            adUnloadText.SetActive(true);
        }
        warningBg.transform.localPosition = warningBgOriPos;
        warningBg.SetActive(true);
        // Non-null only while an earlier sequence has not completed, because OnComplete clears it;
        // replaying from the start avoids a second overlapping move.
        if (warningBgTween != null)
        {
            warningBgTween.Restart();
            return;
        }
        warningBgTween = DOTween.Sequence();
        Vector3 move = Vector3.up;
         
        if (moveType == MoveType.UP)
        {
            move = Vector3.up;
        }
        else if (moveType == MoveType.DOWN)
        {
            move = Vector3.down;
            
        }
        else if (moveType == MoveType.LEFT)
        {
            move = Vector3.left;
        }
        else
        {
            move = Vector3.right;
        }
       
        // Example: with DOWN and rest position (0, 200, 0), the banner moves to (0, 150, 0) in
        // 0.5s, waits 1s, then hides and returns to (0, 200, 0).
        warningBgTween.Append(warningBg.transform.DOLocalMove(warningBgOriPos + move* 50, 0.5f)).AppendInterval(1f).OnComplete(() =>
        {
            warningBgTween = null;
            warningBg.SetActive(false);
            warningBg.transform.localPosition = warningBgOriPos;
        });

    }
}
