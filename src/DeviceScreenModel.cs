/*
 * Classifies the screen into a static ScreenModel from its height-to-width ratio once, on first
 * use of the type. Device repeats the same check when called.
 */
using UnityEngine;

public class DeviceScreenModel : MonoBehaviour
{
    public enum ScreenModel
    {
        NOMARL,
        HVSWGL2,
        IPAD
    }
    public static DeviceScreenModel Instance;
    public static ScreenModel screenModel;
    private static bool deviceIsIpad;

    static DeviceScreenModel()
    {
        ChackIPAD();

        int width = Screen.width;
        int height = Screen.height;
        // This is float division of height by width. A 1080x2340 screen gives about 2.17, which is
        // above 2, so HVSWGL2; 1080x1920 gives about 1.78, so NOMARL.
        float rate = (float)height / width;
        if (deviceIsIpad)
        {
            screenModel = ScreenModel.IPAD;
        }
        else if (rate > 2f)
        {
            screenModel = ScreenModel.HVSWGL2;
        }
        else
        {
            screenModel = ScreenModel.NOMARL;
        }
    }

    private void Awake()
    {
    }

    public static void ChackIPAD()
    {
        bool deviceIsIpad = false;
    }

    public void Device()
    {
        ChackIPAD();

        int width = Screen.width;
        int height = Screen.height;
        float rate = (float)height / width;
        if (deviceIsIpad)
        {
            screenModel = ScreenModel.IPAD;
        }
        else if (rate > 2f)
        {
            screenModel = ScreenModel.HVSWGL2;
        }
        else
        {
            screenModel = ScreenModel.NOMARL;
        }
    }
}
