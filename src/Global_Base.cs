/*
 * Static helpers for localization: two maps from the game's current language to file-name codes,
 * and a name formatter that orders family and given names by language.
 */
using UnityEngine;
using System.Text;

public class Global_Base : Singleton<Global_Base>
{
    //
    // 자주 사용하는 Global함수 모음
    //

    public static string GLOBAL_PATH = "Texture/Global";

    //
    // 로컬변경
    //

    public static string GetLanguageFileString()
    {
        // Korean has no case here, so it falls back to en like any other unlisted language.
        switch (GameBase.Instance.m_Lang)
        {
            case SystemLanguage.English: // 영문
                return "en";
            case SystemLanguage.Japanese: // 일본어
                return "jp";
            case SystemLanguage.ChineseTraditional: // 대만어
                return "tw";
            default:
                return "en";
        }
    }

    //
    // 로컬변경_B
    //

    public static string GetLanguageFileString_B()
    {
        // Uppercase codes used in data paths; unlike the lowercase variant, Korean maps to KR.
        switch (GameBase.Instance.m_Lang)
        {
            case SystemLanguage.English:
                return "EN";
            case SystemLanguage.Japanese:
                return "JP";
            case SystemLanguage.Korean:
                return "KR";
            case SystemLanguage.ChineseTraditional:
                return "TW";
            default:
                return "EN";
        }
    }

    // 이름 공용
    public static StringBuilder Name_Localize(string _famName, string _name)
    {
        // English puts the given name first with a space, while other languages join family name
        // and given name directly; e.g. family A and given B give "B A" or "AB".
        StringBuilder localName = new StringBuilder();

        if (GameBase.Instance.m_Lang == SystemLanguage.English)
        {
            localName.Append(_name);
            localName.Append(" ");
            localName.Append(_famName);
        }
        else
        {
            localName.Append(_famName);
            localName.Append(_name);
        }

        return localName;
    }
}
