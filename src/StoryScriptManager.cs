/*
 * Shows a story line and speaker name, swapping in user-name text and choosing an English or
 * other-language name layout.
 */
using UnityEngine;

public class StoryScriptManager : ObjectManager
{
    [SerializeField]
    private UILabel m_ScriptLabel;
    [SerializeField]
    private UILabel m_NameLabel;
    [SerializeField]
    private UILabel m_NameLabel_en;
    [SerializeField]
    private Dynamic_Line m_DynamicLine;
    [SerializeField]
    private GameObject m_Line;

    public void SetScript(string _script, string _name)
    {
        UILabel scriptNameLabel = null;

        // English uses the separate English name label with the dynamic line, other languages use
        // the plain name label and fixed line; each branch turns the other layout off.
        if(Singleton<GameBase>.Instance.m_Lang == SystemLanguage.English)
        {
            this.m_Line.SetActive(false);
            this.m_DynamicLine.gameObject.SetActive(true);
            scriptNameLabel = this.m_NameLabel_en;
            this.m_NameLabel.gameObject.SetActive(false);
            this.m_NameLabel_en.gameObject.SetActive(true);
        }
        else
        {
            this.m_Line.SetActive(true);
            this.m_DynamicLine.gameObject.SetActive(false);
            scriptNameLabel = this.m_NameLabel;
            this.m_NameLabel.gameObject.SetActive(true);
            this.m_NameLabel_en.gameObject.SetActive(false);
        }

        // The root object is turned on if hidden so the text set below is visible.
        if(!this.m_ObjRoot.activeSelf)
        {
            this.m_ObjRoot.SetActive(true);
        }

        string script = ScriptTagToUserName(_script);
        string name = ScriptTagToUserName(_name);

        this.m_ScriptLabel.text = script;
        scriptNameLabel.text = name;

        if(Singleton<GameBase>.Instance.m_Lang == SystemLanguage.English)
        {
            this.m_DynamicLine.Check_LineSize();
        }
    }

    private string ScriptTagToUserName(string _scriptTag)
    {
        // Tags are replaced literally wherever they appear: UserName with GetUserName(false) and
        // FullName with GetUserName(true).
        string convertedScript = _scriptTag.Replace("UserName", Singleton<GameBase>.Instance.dataManager.characterData.GetUserName(false))
            .Replace("FullName", Singleton<GameBase>.Instance.dataManager.characterData.GetUserName(true));

        return convertedScript;
    }
}
