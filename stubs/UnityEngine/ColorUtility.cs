// Stand-in for Unity's UnityEngine.ColorUtility: reads HTML colours "#rrggbb" and "#rrggbbaa".
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Only "#rrggbb" and "#rrggbbaa" parse here, while Unity also reads "#rgb", "#rgba" and colour
    /// names such as red.
    /// </summary>
    public static class ColorUtility
    {
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = new Color(0f, 0f, 0f, 0f);
            if (string.IsNullOrEmpty(htmlString) || htmlString[0] != '#')
            {
                return false;
            }
            string hex = htmlString.Substring(1);
            if ((hex.Length != 6 && hex.Length != 8) ||
                !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint value))
            {
                return false;
            }
            if (hex.Length == 6)
            {
                value = (value << 8) | 0xff;
            }
            color = new Color((value >> 24) / 255f, ((value >> 16) & 0xff) / 255f, ((value >> 8) & 0xff) / 255f,
                (value & 0xff) / 255f);
            return true;
        }
    }
}
