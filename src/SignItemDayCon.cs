/*
 * Shows one day slot of the sign-in panel in one of three states by turning on exactly one of its
 * three images. It also writes the slot's star count into the text of the current and pending
 * images.
 */
using DG;
using DG.Tweening;
using UnityEngine;

public class SignItemDayCon : MonoBehaviour {
    [SerializeField] private GameObject curr_sign_img;
    [SerializeField] private GameObject have_sign_img;
    [SerializeField] private GameObject not_sign_img;
    // Use this for initialization

    void Start() {
    }

    public void ChangeSingUIActive(UISignType uISignType) {
        switch (uISignType) {
            case UISignType.HAVE_SIGN:
                curr_sign_img.SetActive(false);
                have_sign_img.SetActive(true);
                not_sign_img.SetActive(false);
                break;
            case UISignType.CURR_SIGN:
                curr_sign_img.SetActive(true);
                have_sign_img.SetActive(false);
                not_sign_img.SetActive(false);
                // The current image's first child spins a full turn about y each second and
                // repeats without end, each loop continuing from the last angle.
                curr_sign_img.transform
                    .GetChild(0)
                    .DORotate(new Vector3(0, -360, 0), 1, RotateMode.FastBeyond360)
                    .SetLoops(-1, LoopType.Incremental);
                break;
            case UISignType.NOT_SIGN:
                curr_sign_img.SetActive(false);
                have_sign_img.SetActive(false);
                not_sign_img.SetActive(true);
                break;
        }
    }

    public void ChangeSignStar(int star) {
        // The signed image gets no star text. Inactive children are included, so the text is set
        // even while an image is hidden.
        curr_sign_img.GetComponentInChildren<TMPro.TextMeshProUGUI>(true).text = $"{star}";
        not_sign_img.GetComponentInChildren<TMPro.TextMeshProUGUI>(true).text = $"{star}";
    }

    // Update is called once per frame
    void Update() {
    }

    public enum UISignType {
        HAVE_SIGN,
        CURR_SIGN,
        NOT_SIGN
    }
}
