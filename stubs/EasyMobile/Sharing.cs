// Stand-in for EasyMobile's sharing (EasyMobile.Sharing): no renderer or share sheet, so a screenshot
// is a blank screen-sized texture and a share prints "[share] filename: message".
using System;
using UnityEngine;

namespace EasyMobile
{
    public static class Sharing
    {
        public static Texture2D CaptureScreenshot()
        {
            return new Texture2D(Screen.width, Screen.height);
        }

        public static void ShareTexture2D(Texture2D texture, string filename, string message, string subject)
        {
            Console.WriteLine("[share] " + filename + ": " + message);
        }
    }
}
