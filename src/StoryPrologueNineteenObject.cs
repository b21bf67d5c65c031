/*
 * Plays a prologue as a sequence of text lines loaded from language-specific XML, each shown on
 * one of several label slots with its own tween. StartStory loads the data, hides all slots and,
 * after startDelayTime, shows the current entry. OnFinishCurData, called from outside or through
 * OnNextForce, advances the index, and after the last entry it requests the next episode page.
 * Reset entries hide everything and advance immediately.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoryPrologueNineteenObject : StoryObjectUnit
{
    private const string STORY_XML_PATH = "Datas/{0}/PrologueData/PrologueNineteenStory";

    public enum eBGType
    {
        basicBG,
        blackBG,
        MAXCOUNT,
        Undefine,
    }

    public float startDelayTime = 2.0f;
    public UILabel[] mentLabel;
    public UITweener[] mentTweener;

    private List<PrologueStoryData> m_StoryDataList = new List<PrologueStoryData>();
    private int m_CurStoryIndex = 0;
    private UITweener m_CurTweener;
    /// <summary>
    /// Tween durations captured on the first InitObj, so adding per-line delays never compounds
    /// across lines or repeated starts.
    /// </summary>
    private float[] m_BaseDurations;

    public void StartStory()
    {
        LoadXMLData();
        InitObj();
        StartCoroutine(SetDelayStory(this.startDelayTime));
    }

    private void InitObj()
    {
        if(this.m_BaseDurations == null)
        {
            this.m_BaseDurations = new float[this.mentTweener.Length];
            for(int i = 0; i < this.mentTweener.Length; i++)
            {
                this.m_BaseDurations[i] = this.mentTweener[i].duration;
            }
        }
        SetMentVisible(false);
    }

    private void LoadXMLData()
    {
		this.m_StoryDataList = XmlParser.Read<PrologueStoryData>(string.Format(STORY_XML_PATH, Global_Base.GetLanguageFileString_B()), false, false, false);

    }

    private IEnumerator SetDelayStory(float _delayTime)
    {
        yield return StartCoroutine(DoStartDelay(this.startDelayTime));
    }

    private IEnumerator DoStartDelay(float _delayTime)
    {
        yield return new WaitForSeconds(this.startDelayTime);

        SetDatas();
    }

    private void SetDatas()
    {
        SetCurMent();
    }

    public void OnFinishCurData()
    {
        this.m_CurStoryIndex ++;

        // After the last entry, asks the story scene for the next episode page instead of showing
        // more text.
        if(this.m_CurStoryIndex >= this.m_StoryDataList.Count)
        {
            StorySceneManager.Instance.OnNextEpisodePageBtn(false);
            return;

        }

        SetDatas();
    }

    private void SetCurMent()
    {
        if(this.StringToBool(this.m_StoryDataList[this.m_CurStoryIndex].isResetMent) == true)
        {
            // A reset entry hides every slot and moves on at once, which recurses into SetCurMent
            // for the next entry.
            SetMentVisible(false);
            OnFinishCurData();
            return;
        }

        if(string.IsNullOrEmpty(this.m_StoryDataList[this.m_CurStoryIndex].Ment) == true)
        {
            // An empty line shows nothing and does not advance; the story waits for
            // OnFinishCurData or OnNextForce.
            return;
        }

        // MentPosIndex selects both the label and the tweener slot, so both arrays must be longer
        // than that index.
        int curMentIndex = this.m_StoryDataList[this.m_CurStoryIndex].MentPosIndex;

        this.mentLabel[curMentIndex]. text = this.m_StoryDataList[this.m_CurStoryIndex].Ment;
        this.mentLabel[curMentIndex].fontSize = this.m_StoryDataList[this.m_CurStoryIndex].FontSize;
        this.mentTweener[curMentIndex].gameObject.SetActive(true);
        // The delay is added to the tweener's original duration, so each line uses its own delay.
        this.mentTweener[curMentIndex].duration = this.m_BaseDurations[curMentIndex] + this.m_StoryDataList[this.m_CurStoryIndex].delayTime;
        this.mentTweener[curMentIndex].ResetToBeginning();
        this.mentTweener[curMentIndex].PlayForward();

        this.m_CurTweener = this.mentTweener[curMentIndex];
    }

    public void OnNextForce()
    {
        // Skipping does nothing until the first line has started its tween.
        if(this.m_CurTweener!= null)
        {
            OnFinishCurData();
        }
    }

    private void SetMentVisible(bool _isVisible)
    {
        for(int i = 0; i < this.mentTweener.Length; i++)
        {
            this.mentTweener[i].gameObject.SetActive(_isVisible);
        }
    }

    private bool StringToBool(string _toBoolean)
    {
        return System.Convert.ToBoolean(_toBoolean);
    }

}
