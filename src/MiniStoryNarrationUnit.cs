/*
 * Narration panel for a mini story. InitObject loads the title list for the current language and
 * shows the title at the given index. SetScript shows narration text with the user's name tokens
 * filled in.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniStoryScriptInfo
{
    /// <summary>
    /// One row of the title list; the row's position is the story index.
    /// </summary>
    public string StoryTitle = string.Empty;
}

public class MiniStoryNarrationUnit : MonoBehaviour {
    private const string SCRIPT_FILE_PATH = "";

    //-----------Member Variable--------------
    public UILabel titleLabel;
    public UILabel scriptLabel;
    //==============Private Variable==========
    private List<MiniStoryScriptInfo> scriptInfoList = new List<MiniStoryScriptInfo>();
    //==============Public Method=============
    public void InitObject(int _scriptIndex)
    {
        LoadScriptTitleData();
        // The index is zero-based. MiniStoryPageController passes the story number minus one, so
        // story 1 shows row 0.
        titleLabel.text = scriptInfoList[_scriptIndex].StoryTitle;
    }
    public void SetScript(string _script)
    {
        // "UserName" becomes the short user name and "FullName" becomes the full one. Passing an
        // empty string, as the page controller does to clear narration, blanks the label.
        scriptLabel.text = _script.Replace("UserName",Singleton<GameBase>.Instance.dataManager.characterData.GetUserName(false)).Replace("FullName",Singleton<GameBase>.Instance.dataManager.characterData.GetUserName(true));
    }
    //==============Private Method============
    private void LoadScriptTitleData()
    {
        // The list is read again on every InitObject and replaces the previous one.
        scriptInfoList = XmlParser.Read<MiniStoryScriptInfo>(string.Format("Datas/{0}/MiniStory/MiniStoryScriptInfo", Global_Base.GetLanguageFileString_B()), false, false, false);
    }
}
