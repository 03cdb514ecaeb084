using UnityEngine;

public class GameBGAutoScaleFix : MonoBehaviour
{
    private static readonly float Design_W = 1080;
    private static readonly float Design_H = 1920;
    /// <summary>
    /// Scale is 0.5625 * height/width, so 1080x2400 gives 1.25 and 540x960 still gives 1.
    /// </summary>
    void OnEnable()
    {
        float ratio_W = Screen.width;
        float ratio_H = Screen.height;

        // 화면이 인식하는 사이즈와 Design사이즈가 같다면 원상복귀
        if (ratio_W == Design_W && ratio_H == Design_H)
        {
            transform.localScale = Vector3.one;
            return;
        }

        // 플레이어 화면의 비율에 맞춘 배율
        transform.localScale = Vector3.one * Design_W / (Design_H / (ratio_H / ratio_W));
    }
}
