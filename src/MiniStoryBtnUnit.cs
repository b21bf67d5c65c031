/*
 * One button in the mini story list. SetBtnContents stores the story number and character key,
 * then shows the icon, back frame and unread marker according to whether the story is open.
 * Tapping an open button passes the story number to the mini story scene manager and saves a
 * per-character flag. StoryUnitController reads that flag back as the button's read state the next
 * time it builds or refreshes the list.
 */
using UnityEngine;
using System;

public class MiniStoryBtnUnit : MonoBehaviour {
    /// <summary>
    /// The numeric values are the slots of spriteArr, so the inspector order of that array must
    /// follow this enum.
    /// </summary>
    public enum eSpriteType
    {
        CharacterIcon = 0,
        BackFrame,
        OpenIcon,
        Undefine,
    }


    //===========Setting Variable===========
    private const string ATTEND_DATA_FILE_PATH = "Datas/{0}/SpecialAttendanceData";
    private const string ACTIVE_BACK_FRAME_NAME = "btn_p23_1";
    private const string DEACTIVE_BACK_FRAME_NAME = "btn_p11_1_lock";
    private const string CHARACTER_NAME_HEAD = "btn_p23_1_{0}";
    private const string STORY_FILE_PATH_HEAD = "Datas/{1}/MiniStory/MiniStory_{0}";
    //===========ObjectSetting Variable=====
    public UISprite[] spriteArr;    //Array [0] : characterIcon ,[1] : background ,[2] : popup state Object
    public UILabel storyTitleLabel;
    //==============Private Memnber==========
    private string m_SDCharacterType = string.Empty;
    private bool m_IsOpen = false;
    /// <summary>
    /// Public so the list can read which story the button holds; it is set from the first argument
    /// of SetBtnContents.
    /// </summary>
    public int storyNum = 0;
    //==============PublicMethod=============
    public void SetBtnContents(int _storyNum, string _characterType, bool _isOpen, bool _isReadStory, string _sdCharacterType)
    {
        m_IsOpen = _isOpen;
        // Test mode overrides the caller and opens every button, locked or not.
        if (Singleton<GameBase>.Instance.isTestMode)
        {
            m_IsOpen = true;
        }

        storyNum = _storyNum;
        m_SDCharacterType = _sdCharacterType;
        // The localized title template receives the story number, e.g. 3 for the third button.
        storyTitleLabel.text = string.Format(Localization.Get("MINISTORY_EPISODE_TITLE"), _storyNum);

        //Character Icon SetActive
        spriteArr[(int)eSpriteType.CharacterIcon].gameObject.SetActive(m_IsOpen);

        //Thumbnail SetSprite
        if (m_IsOpen)
        {
            // The character sprite is swapped only when open; a locked button keeps whatever name
            // it had, but the icon is hidden anyway.
            spriteArr[(int)eSpriteType.CharacterIcon].spriteName = string.Format(CHARACTER_NAME_HEAD, _characterType);
        }
        // The unread marker below appears only when the story is open and its read flag is false.
        spriteArr[(int)eSpriteType.BackFrame].spriteName = (!m_IsOpen) ? DEACTIVE_BACK_FRAME_NAME : ACTIVE_BACK_FRAME_NAME;

        //시나리오 읽음 이미지
        spriteArr[(int)eSpriteType.OpenIcon].gameObject.SetActive(m_IsOpen && !_isReadStory);
    }
    //==============PrivateMethod============
    private int GetAttendCount()
    {
        return Singleton<GameBase>.Instance.dataManager.conditionData.attendCount;
    }
    private bool IsCompleteAttendance()
    {
        // Complete when the attend count reaches the row count minus one; e.g. with 7 rows, an
        // attend count of 6 or more counts as complete.
        return GetAttendCount() >= XmlParser.Read<AttendanceUnit>(string.Format(ATTEND_DATA_FILE_PATH, Global_Base.GetLanguageFileString_B()), false, false, false).Count - 1;
    }
    //==============ButtonFunc===============
    public void OnSelectStoryBtn(int _storyNum)
    {
        // Locked buttons ignore taps, so no scene change happens and no read flag is written. The
        // story number used is the caller's argument, not the storyNum field. The saved key has
        // the form "IsOpenMiniStory_<character>", the same key StoryUnitController reads.
        if (!m_IsOpen)
        {
            return;
        }

        //Scene 넘겨주기
        MiniStorySceneManager.Instance.OnStoryBtn(_storyNum);

        //해당 미니 스토리 본 기록
        Singleton<GameBase>.Instance.dataManager.SaveCurData(string.Format("IsOpenMiniStory_{0}", m_SDCharacterType), "true");
    }
}
