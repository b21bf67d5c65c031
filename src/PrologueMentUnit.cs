/*
 * Plays the prologue ending rows in order. On each enable it reloads the rows for the current
 * language, hides every object and text slot, and waits startDelayTime before applying the first
 * row. Applying a row may activate one scene object and then either shows text in a tweened slot,
 * skips ahead for a reset row, or shows nothing new. OnFinishCurData moves to the next row; after
 * the last row it sends endCallMessage to endCallObj and deactivates this object, so the next
 * enable starts over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One row of the ending script; isResetMent holds "true" or "false" text.
/// </summary>
public class PrologueStoryData
{
    public int MentPosIndex = 0;
    public string Ment = string.Empty;
    public string ObjectType = string.Empty;
    public string EffectPlay = "true";
    public string isResetMent = "false";
    public string bgType = "basicBG";
    public int FontSize = 40;
    public float delayTime = 0.0f;
}

public class PrologueMentUnit : MonoBehaviour {
    /// <summary>
    /// Member names must match the ObjectType text, and their values are indexes into Objs.
    /// </summary>
    private enum eObjType
    {
        obj_0 = 0,

        MAXCOUNT,
        Undefine,
    }

    private const string STORY_XML_PATH = "Datas/{0}/PrologueData/PrologueEndStory";

    public GameObject[] Objs;
    public UILabel[] mentLabel;
    /// <summary>
    /// Text slots are parallel arrays: MentPosIndex picks the same index in mentLabel and
    /// mentTweener.
    /// </summary>
    public UITweener[] mentTweener;

    //call when all story will finish
    public GameObject endCallObj = null;
    /// <summary>
    /// Message name sent to endCallObj after the last row; nothing is sent if either value is
    /// empty.
    /// </summary>
    public string endCallMessage;
    private int m_CurStoryIndex = 0;
    private List<PrologueStoryData> m_StoryDataList = new List<PrologueStoryData>();
    public float startDelayTime = 2.0f;
    /// <summary>
    /// Stays null until a text slot has played, so OnNextForce does nothing during the start delay.
    /// </summary>
    private UITweener m_CurTweener = null;
    /// <summary>
    /// Inspector durations of each text tween, kept so that per-row delays are added to the
    /// original value instead of piling up.
    /// </summary>
    private float[] m_MentBaseDuration;

    /// <summary>
    /// Each enable reloads the data and restarts the sequence from the first row.
    /// </summary>
    void OnEnable()
    {
        //loadxmlData
        m_CurStoryIndex = 0;
        LoadXMLData();
        // Captured only on the first enable, because later rows overwrite the tween durations and
        // a second capture would include those delays.
        if (m_MentBaseDuration == null)
        {
            m_MentBaseDuration = new float[mentTweener.Length];
            for (int i = 0; i < mentTweener.Length; i++) m_MentBaseDuration[i] = mentTweener[i].duration;
        }
        InitObj();
        // The first row is applied only after the delay coroutine finishes.
        StartCoroutine(SetDelayStory(startDelayTime));
    }
    //===============================================================
    /// <summary>
    /// Init SceneObj Set All none and Ment Hide
    /// </summary>
    private void InitObj()
    {
        SetMentVisible(false);
        for (int i = 0; i < Objs.Length; i++)
        {
            Objs[i].SetActive(false);
        }
    }
    //===============================================================
    /// <summary>
    /// Load XML Data for Story Data
    /// </summary>
    private void LoadXMLData()
    {
        m_StoryDataList = XmlParser.Read<PrologueStoryData>(string.Format(STORY_XML_PATH, Global_Base.GetLanguageFileString_B()), false, false, false);
    }
    //===============================================================
    /// <summary>
    /// SetDelayStory(if you want to more delayTime, power set delayTime)
    /// </summary>
    /// <param name="_delayTime"></param>
    /// <returns></returns>
    private IEnumerator SetDelayStory(float _delayTime)
    {
        // Waits startDelayTime seconds, then applies the current row, which is row 0 after an
        // enable.
        yield return StartCoroutine(DoStartDelay(startDelayTime));
        SetDatas();
    }
    private IEnumerator DoStartDelay(float _delayTime)
    {
        yield return new WaitForSeconds(startDelayTime);
    }
    //===============================================================
    /// <summary>
    /// SetDatas Function (call this function where 'story object, ment object' set a nextstoryobj)
    /// </summary>
    private void SetDatas()
    {
        // The object is set before the text, because a reset row in SetCurMent can move straight
        // on to later rows.
        SetObj();
        SetCurMent();
    }
    /// <summary>
    /// Set Object where enumration index
    /// </summary>
    private void SetObj()
    {
        // Past the end there is no object to show.
        if (m_CurStoryIndex >= m_StoryDataList.Count)
        {
            return;
        }

        if (string.IsNullOrEmpty(m_StoryDataList[m_CurStoryIndex].ObjectType))
        {
            return;
        }

        // e.g. "obj_0" parses to 0 and activates Objs[0]; an unknown name throws.
        eObjType _type = (eObjType)System.Enum.Parse(typeof(eObjType), m_StoryDataList[m_CurStoryIndex].ObjectType);
        Objs[(int)(_type)].SetActive(true);
    }

    //===============================================================
    public void OnFinishCurData()
    {
        // Advances one row. On the last row this sends the completion message and deactivates the
        // object; otherwise the next row is applied.
        m_CurStoryIndex++;
        Debug.Log("========OnFinishCurData CALL!!");
        if (m_CurStoryIndex >= m_StoryDataList.Count)
        {
            //==============Call Complete Message==============
            if (endCallObj != null && !string.IsNullOrEmpty(endCallMessage))
            {
                endCallObj.SendMessage(endCallMessage);
            }
            gameObject.SetActive(false);
            return;
        }

        //Do next data
        SetDatas();
    }
    #region MENT_FUNC
    //==============================================================
    private void SetCurMent()
    {
        // Reached if an index is already past the end; the text is hidden and the finish path
        // runs, which still sees an index past the end.
        if (m_CurStoryIndex >= m_StoryDataList.Count)
        {
            SetMentVisible(false);
            OnFinishCurData();
            return;
        }

        // A reset row hides all text and moves on at once, so it never waits for a tap;
        // consecutive reset rows recurse through OnFinishCurData.
        if(StringToBool(m_StoryDataList[m_CurStoryIndex].isResetMent))
        {
            SetMentVisible(false);
            OnFinishCurData();
            return;
        }

        // A row with no text keeps the current display and waits for the next OnFinishCurData.
        if (string.IsNullOrEmpty(m_StoryDataList[m_CurStoryIndex].Ment))
        {
            return;
        }

        int _posIndex = m_StoryDataList[m_CurStoryIndex].MentPosIndex;
        
        mentLabel[_posIndex].text = m_StoryDataList[m_CurStoryIndex].Ment;

        mentTweener[_posIndex].gameObject.SetActive(true);
        // The duration is the slot's original duration plus this row's delay.
        mentTweener[_posIndex].duration = m_MentBaseDuration[_posIndex] + m_StoryDataList[m_CurStoryIndex].delayTime;
        // The tween is rewound before playing, so a slot reused by consecutive rows replays from
        // the start.
        mentTweener[_posIndex].ResetToBeginning();
        mentTweener[_posIndex].PlayForward();
        m_CurTweener = mentTweener[_posIndex];
    }
    /// <summary>
    /// OnNextForce, it can call use screen tab in inputmanager
    /// </summary>
    public void OnNextForce()
    {
        // Taps count only once some text has been shown; each accepted tap advances exactly one
        // row.
        if (m_CurTweener != null)
        {
            OnFinishCurData();
        }
    }
    private void SetMentVisible(bool _isVisible)
    {
        // The visibility of every text slot changes together.
        for (int i = 0; i < mentTweener.Length; i++)
        {
            mentTweener[i].gameObject.SetActive(_isVisible);
        }
    }
    #endregion

    #region UTILITY
    private bool StringToBool(string _toBoolean)
    {
        // Convert.ToBoolean accepts "true" or "false" in any letter case, returns false for null,
        // and throws on other text.
        return System.Convert.ToBoolean(_toBoolean);
    }
    #endregion
}
