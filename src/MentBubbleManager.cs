/*
 * Plays short scripted conversations between the girl and the invited boy in speech bubbles. On
 * enable, and again whenever the invited boy changes, it hides both bubbles. It then picks a
 * random conversation from the language's WaitRoom_MentData JSON, keyed by the saved invite type,
 * or by girl when none is set. Each line is a string of the form speaker/text/emotion. For each
 * line it sets that character's emotion on InviteBoyManager, shows the matching bubble and waits
 * until the bubble finishes, then pauses before the next line.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ConversationSet
{
    public string mentCharacter = string.Empty;
    public string ment = string.Empty;
    public string emotionNum = string.Empty;
}

public class MentBubbleManager : MonoBehaviour
{
    private enum eConversationData
    {
        mentCharacter,
        ment,
        emotionNum,
        Undefine
    }

    [SerializeField]
    InviteBoyManager inviteBoyMng;

    [SerializeField]
    MentBubbleContents m_GirlBubbleContents;
    [SerializeField]
    MentBubbleContents m_BoyBubbleContents;

    private const string MENT_BOY = "Boy";
    private const string MENT_GIRL = "Girl";

    /// <summary>
    /// Pause, in seconds, between one line ending and the next line starting.
    /// </summary>
    private const float CONVERSATION_TERM_TIME = 0.3f;

    void OnEnable()
    {
        EventManager.EVENT_CHANGE_INVITEBOY += EventInviteBoy;
        InitBubble();
        SetBubbleMentType();
    }

    void OnDisable()
    {
        EventManager.EVENT_CHANGE_INVITEBOY -= EventInviteBoy;
    }

    public void OnGirlBubbleClose()
    {
        m_GirlBubbleContents.ReverseTweener();
        inviteBoyMng.SetGirlEmotion(0);
    }

    public void OnBoyBubbleClose()
    {
        m_BoyBubbleContents.ReverseTweener();
        inviteBoyMng.SetBoyEmotion(0);
    }

    void EventInviteBoy(bool _isChange)
    {
        // The bubble coroutines are also started on this component, so this stops the whole
        // running conversation, nested waits included, before the new one starts.
        StopAllCoroutines();
        InitBubble();
        SetBubbleMentType();
    }

    void InitBubble()
    {
        m_GirlBubbleContents.SetBubbleActive(false);
        m_BoyBubbleContents.SetBubbleActive(false);
    }

    void SetBubbleMentType()
    {
        CommonDefine.eCharacterType GirlOrBoy = Singleton<GameBase>.Instance.dataManager.characterData.GetCurInviteBoyType();
        // Undefine uses the girl key, but any other saved type, including girl after a reset, is
        // used as the key directly.
        if (GirlOrBoy.Equals(CommonDefine.eCharacterType.Undefine))
        {
            SetMent(false);
        }
        else
        {
            SetMent(true);
        }
    }

    MelviRia.JSONObject GetJsonData()
    {
        MelviRia.JSONObject mentKey = Singleton<GameBase>.Instance.dataManager.GetJsonData(string.Format("JsonDatas/{0}/WaitRoom_MentData", Global_Base.GetLanguageFileString_B()));
        return mentKey;
    }

    MelviRia.JSONObject GetRandomMent(string _key)
    {
        MelviRia.JSONObject jsonObj = GetJsonData();
        MelviRia.JSONObject keyJson = jsonObj[_key];
        // The upper bound of the integer Random.Range is exclusive, so the index runs from 0 to
        // Count-1.
        int _index = Random.Range(0, keyJson.Count);
        
        return keyJson[_index];
    }

    void SetMent(bool _isInviteBoy)
    {
        CommonDefine.eCharacterType characterType;

        if (_isInviteBoy)
        {
            characterType = Singleton<GameBase>.Instance.dataManager.characterData.GetCurInviteBoyType();            
        }
        else
        {
            characterType = CommonDefine.eCharacterType.girl;
        }
        StartCoroutine(DoShowMent(GetRandomMent(characterType.ToString())));
    }

    ConversationSet GetConversationSet(string _mentData)
    {
        ConversationSet mentData = new ConversationSet();
        // Worked case: entry text "Girl/Hello/2" with its surrounding quotes splits into "Girl,
        // Hello and 2"; trimming quotes from each part gives Girl, Hello, 2. A slash inside the
        // text would split it again and cut off the rest.
        string[] spData = _mentData.Split('/');

        mentData.mentCharacter = spData[(int)eConversationData.mentCharacter].Trim(new char[1] { '"' });
        mentData.ment = spData[(int)eConversationData.ment].Trim(new char[1] { '"' });
        mentData.emotionNum = spData[(int)eConversationData.emotionNum].Trim(new char[1] { '"' });
        return mentData;
    }

    IEnumerator DoShowMent(MelviRia.JSONObject _mentJson)
    {
        for (int i = 0; i < _mentJson.Count; i++)
        {
            // 대사하나가 끝날때까지 딜레이
            yield return StartCoroutine(SetConversation(GetConversationSet(_mentJson[i].ToString())));
            // 대사 순서 텀
            yield return new WaitForSeconds(CONVERSATION_TERM_TIME);
        }
    }

    IEnumerator SetConversation(ConversationSet _convSet)
    {
        if (_convSet.mentCharacter.Equals(MENT_GIRL))
        {
            // The emotion part must be an integer string, or Convert.ToInt32 throws a
            // FormatException.
            inviteBoyMng.SetGirlEmotion(System.Convert.ToInt32(_convSet.emotionNum.ToString()));
            yield return StartCoroutine(m_GirlBubbleContents.SetMent(_convSet.ment));
        }
        else
        {
            inviteBoyMng.SetBoyEmotion(System.Convert.ToInt32(_convSet.emotionNum.ToString()));
            yield return StartCoroutine(m_BoyBubbleContents.SetMent(_convSet.ment));
        }
    }
}
