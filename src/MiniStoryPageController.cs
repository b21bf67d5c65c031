/*
 * Plays one mini story page by page. InitStoryObject fades in, loads the numbered script file for
 * the current language and applies the first row. Each later OnNextBtn moves to the next row, and
 * after the last row it leaves the layer. Each row sets the background, plays an effect sound,
 * places characters, and routes its line either to a character's speech bubble or to the narration
 * panel. Characters and speech reach the MiniStoryScriptUnit objects only through EventManager
 * events, never through direct calls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One page of a story script. Every field is text and is parsed only when the page is shown.
/// </summary>
public class MiniStoryInfo
{
    public string BG = string.Empty;
    public string EffectSound = string.Empty;
    public string ScriptType = string.Empty;
    public string CharacterTransform = string.Empty;
    public string ShowCharacterType = string.Empty;
    public string TellCharacterType = string.Empty;
    public string Script = string.Empty;
    public string CurStoryObjType = string.Empty;
}

public class MiniStoryPageController : RLayerController {
    /// <summary>
    /// Member names must match the CurStoryObjType text exactly, because Enum.Parse converts that
    /// text.
    /// </summary>
    private enum eMiniStoryObjType
    {
        Shake = 0,
    }

    //==============Setting Variable===========
    private const string SCRIPT_PATH_HEADER = "Datas/{1}/MiniStory/MiniStoryScript_{0}";
    //==============Public Variable============
    public MiniStorySceneManager.ePageType pageType = MiniStorySceneManager.ePageType.Undefine;
    public UI2DSprite storyBGSprite;
    public MiniStoryScriptUnit[] characterUnit;
    public MiniStoryNarrationUnit narrationUnit;
    //==============Private Variable===========

    private List<MiniStoryInfo> m_StoryInfoList = new List<MiniStoryInfo>();
    /// <summary>
    /// Zero-based row of m_StoryInfoList currently on screen.
    /// </summary>
    private int m_CurPageIndex = 0;
    public StoryCameraController camCtrl;
    //==============Public Method==============
    public void InitStoryObject(int _selectStoryNum)
    {
        // The next-button event goes out first so every script unit clears characters left over
        // from a previous story. ResetStoryPage then rewinds the index to 0 before the new rows
        // are loaded and the first one is applied.
        EventManager.EVENT_MINISTORY_NEXT_BTN();
        ResetStoryPage();

        LoadScriptXML(_selectStoryNum);

        SetCurPageObject();

        narrationUnit.InitObject(_selectStoryNum - 1);
    }
    //==============Private Method=============
    private void LoadScriptXML(int _storyNum)
    {
        // {0} is the story number and {1} the language folder; e.g. story 3 loads
        // "Datas/<language>/MiniStory/MiniStoryScript_3".
        string strStoryPath = string.Format(SCRIPT_PATH_HEADER,_storyNum,Global_Base.GetLanguageFileString_B());

        m_StoryInfoList = XmlParser.Read<MiniStoryInfo>(strStoryPath, false, false, false);
    }
    private void SetBG(string _spriteName)
    {
        // The background is loaded from the ministory_illust asset bundle by sprite name.
        Singleton<GameBase>.Instance.bundleManager.SetSpriteAsset(storyBGSprite, _spriteName, BundleManager.BundleName.ministory_illust, true);
    }
    private void SetEffectSound(string _fileName)
    {
        Debug.Log("=========effectSound FileName  : " + _fileName);
        // Called for every page with the row's EffectSound text as given.
        AudioController.Play(_fileName);
    }
    private void SetCharacterShow(string _transform, string _showCharacter)
    {
        //if empty doing all character reset
        if (string.IsNullOrEmpty(_transform) && string.IsNullOrEmpty(_transform))
        {
            // The reset event hides every script unit and clears its character.
            EventManager.EVENT_MINISTORY_RESET_CHARACTER();
            return;
        }

        // The two lists are paired by position. For example, transforms "0,2" with characters
        // "A,B" show A in slot 0 and B in slot 2. The character list needs at least as many
        // entries as the transform list.
        string[] transformSplit = ParseCommaString(_transform);
        string[] characterSplt = ParseCommaString(_showCharacter);
        int _transVal = 0;
        CommonDefine.eCharacterType _charType = CommonDefine.eCharacterType.Undefine;

        for (int i = 0; i < transformSplit.Length; i++)
        {
            // Convert.ToInt32 throws on non-numeric text and Enum.Parse throws on an unknown name,
            // so one bad cell stops the page from being applied.
            _transVal = Convert.ToInt32(transformSplit[i]);
            _charType = (CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), characterSplt[i]);
            // Every script unit receives this; only the unit whose curTransIndex equals the slot
            // takes the character.
            EventManager.EVENT_MINISTORY_SHOW_CHARACTER(_transVal, _charType);
        }
    }
    private void SetScript(string _scriptType, string _tellCharacterType, string _script)
    {
        // ScriptType must be "Talk" or "Narration". Any other member name parses but matches no
        // case, so nothing is shown.
        MiniStorySceneManager.eScriptType _stScriptType = (MiniStorySceneManager.eScriptType)Enum.Parse(typeof(MiniStorySceneManager.eScriptType), _scriptType);
        CommonDefine.eCharacterType _charType;

        switch (_stScriptType)
        {
            case MiniStorySceneManager.eScriptType.Talk:
                _charType = (CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), _tellCharacterType);
                // Speech goes to whichever unit currently holds that character, so the character
                // must already have been placed by SetCharacterShow; the narration panel is then
                // blanked.
                EventManager.EVENT_MINISTORY_SPEECH_CHARACTER(_charType, _script);

                ResetNarration();
                break;
            case MiniStorySceneManager.eScriptType.Narration:
                // Narration replaces the text on the panel, and every speech bubble is then
                // addressed with an empty line.
                narrationUnit.SetScript(_script);

                ResetCharacterScript();
                break;
        }
    }
    private void ResetCharacterScript()
    {
        // Addresses Undefine, the type a script unit holds after a reset, with an empty line.
        EventManager.EVENT_MINISTORY_SPEECH_CHARACTER(CommonDefine.eCharacterType.Undefine, string.Empty);
    }
    private void ResetNarration()
    {
        narrationUnit.SetScript(string.Empty);
    }
    //==============Button Function============
    public void OnNextBtn()
    {
        // Each tap first resets all script units, so a page shows only the characters its own row
        // places.
        EventManager.EVENT_MINISTORY_NEXT_BTN();
		
        // With 5 rows, taps advance while the index is below 4; the tap made on index 4 leaves the
        // layer instead.
        if (m_StoryInfoList.Count - 1 > m_CurPageIndex)
        {
            m_CurPageIndex++;

            SetCurPageObject();
        }
        else
        {
            GoBackPrevLayer();
        }
    }
    //=============Utility Method===============
    private void SetCurPageObject()
    {
        // The order matters: characters are placed before the script line, because speech is
        // delivered only to a unit already showing the speaking character.
        SetBG(m_StoryInfoList[m_CurPageIndex].BG);
        SetEffectSound(m_StoryInfoList[m_CurPageIndex].EffectSound);
        SetCharacterShow(m_StoryInfoList[m_CurPageIndex].CharacterTransform, m_StoryInfoList[m_CurPageIndex].ShowCharacterType);
        SetScript(m_StoryInfoList[m_CurPageIndex].ScriptType, m_StoryInfoList[m_CurPageIndex].TellCharacterType, m_StoryInfoList[m_CurPageIndex].Script);
        SetCurStoryObjType(m_StoryInfoList[m_CurPageIndex].CurStoryObjType);
    }
    private void SetCurStoryObjType(string _objType)
    {
        if(string.IsNullOrEmpty(_objType))
        {
            return;
        }

        // Only "Shake" is a known name; empty text was already skipped above.
        eMiniStoryObjType _type = (eMiniStoryObjType)Enum.Parse(typeof(eMiniStoryObjType), _objType);

        switch(_type)
        {
            case eMiniStoryObjType.Shake :
                SetCameraShake();
                break;
        }
    }
    private void SetCameraShake()
    {
        camCtrl.DoCameraShake();
    }
    private string[] ParseCommaString(string _commaString)
    {
        // No trimming is done, so "0, 2" gives " 2" for the second entry.
        string[] _result = _commaString.Split(',');
        Debug.Log("commaStringCount:" + _result.Length);
        return _result;
    }
    private void ResetStoryPage()
    {
        // The fade-in starts and the page index returns to the first row.
        Singleton<GameBase>.Instance.pageEffectManager.StartEffect(RPageEffectManager.eEffectType.FadeIn);
        m_CurPageIndex = 0;
    }
}
