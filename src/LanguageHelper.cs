using UnityEngine;

/// <summary>
/// Locale code of the device language, the same codes as ApplicationModel.Language; used as a
/// Resources folder name.
/// </summary>
public static class LanguageHelper
{
    /// <summary>
    /// "zh_cn", "zh_tw", or "en_us" for every other language.
    /// </summary>
    public static string GetLocaleCodeSystemLanguage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
                return "zh_cn";
            case SystemLanguage.ChineseTraditional:
                return "zh_tw";
            case SystemLanguage.Chinese:
                return "zh_cn";
            default:
                return "en_us";
        }
    }
}
