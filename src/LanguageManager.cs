using UnityEngine;
using Util;

/// <summary>
/// The language of the game's texts. The game is written in simplified Chinese and offers no
/// switch, so ValueTextLanguage always uses its Chinese template.
/// </summary>
public class LanguageManager : Singleton<LanguageManager>
{
    public static bool m_canChange = false;

    public SystemLanguage getLanguage()
    {
        return SystemLanguage.ChineseSimplified;
    }
}
