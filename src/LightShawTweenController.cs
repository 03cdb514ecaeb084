/*
 * Runs a light sweep across a covered element. Awake scales and rotates the shadow image once and
 * saves its rest position. Each enable puts the image just left of the covered element and, after
 * startWaitTime, starts an endless loop that waits reStartWaitTime and slides the image across.
 * Disabling kills both sequences and restores the rest position.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LightShawTweenController : MonoBehaviour
{
    [SerializeField]
    public float duration;
    [SerializeField]
    public float startWaitTime;
    [SerializeField]
    public float reStartWaitTime;
    [SerializeField]
    public float scale;
    [SerializeField]
    public float rotationZ;
    [SerializeField]
    private GameObject coverdElement;
    [SerializeField]
    private GameObject storeBtnShadowImage;
    protected Vector3 lightShadowImageOriPos;
    private Sequence seqStart = null;

    private Sequence seq = null;
    // Awake keeps the image's rest position before the first OnEnable reads it.
    void Awake()
    {
        storeBtnShadowImage.transform.localScale = new Vector3(scale, scale, 1);
        storeBtnShadowImage.transform.Rotate(new Vector3(0,0, rotationZ));
        lightShadowImageOriPos = storeBtnShadowImage.transform.localPosition;
    }
    void OnDisable()
    {
        if (seq != null)
        {
            seq.Kill();
            seq = null;
        }

        if (seqStart != null)
        {
            seqStart.Kill();
            seqStart = null;
        }

        storeBtnShadowImage.transform.localPosition = lightShadowImageOriPos;
    }

    void OnEnable()
    {
        Vector3 oriPos = lightShadowImageOriPos;
        float coverdElementWidth = coverdElement.gameObject.GetComponent<RectTransform>().rect.width;
        float lightShawImageWidth = storeBtnShadowImage.GetComponent<RectTransform>().rect.width;
        float coverdElementX = storeBtnShadowImage.transform.parent.InverseTransformPoint(coverdElement.transform.position).x;
        // Starting x is the covered element's centre minus half its width minus the image's full
        // width. For a centre of 0, a width of 200 and an image 40 wide, the image starts at -140.
        storeBtnShadowImage.transform.localPosition = new Vector3(coverdElementX- coverdElementWidth/2 - lightShawImageWidth, oriPos.y, oriPos.z);

        int repeatLoop = -1;
        if (seqStart != null)
        {
           
            seqStart.Restart();
        }else
        {
            seqStart = DOTween.Sequence().AppendInterval(startWaitTime).OnComplete(() => {
                seqStart = null;
                if (seq != null)
                {
                    seq.Complete();
                    seq =  null;
                }

                // The start x is read when this loop is built, after the first wait. Each pass
                // moves the image coveredWidth + 2 * imageWidth; with 200 and 40 that is 280, from
                // -140 to 140. Loops of -1 repeat forever, and Restart jumps back to the start
                // each time.
                seq = DOTween.Sequence().AppendInterval(reStartWaitTime).Append(storeBtnShadowImage.transform.DOLocalMoveX(storeBtnShadowImage.transform.localPosition.x + coverdElementWidth + lightShawImageWidth * 2, duration)).SetLoops(repeatLoop, DG.Tweening.LoopType.Restart);
                });
        }
      

       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
