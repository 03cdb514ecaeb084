// Stand-in for Audience Network's AdChoices badge (AudienceNetwork.AdChoices) on a native ad
// template: the native ad it is set to is only taken; a tap would open the ad's choices page, which
// the stand-in only prints.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace AudienceNetwork
{
    public class AdChoices : MonoBehaviour
    {
        public Image image;
        public Text text;
        public CanvasGroup canvasGroup;

        public void SetAd(NativeAd nativeAd)
        {
        }

        public void AdChoicesTapped()
        {
            Console.WriteLine("[ad] adchoices facebook");
        }
    }
}
