/*
 * Plays the prologue as a sequence of rows read from a per-language XML file. Each row picks a
 * background, may fade the text group in, places one line of text in a label slot, may start the
 * illustration tween and may stop the blossom effect. OnEnable reloads the rows, restarts at row
 * zero and begins after startDelayTime seconds. A row advances through OnFinishCurData, which is
 * reached from OnEndPanelVisibleTween or from a forced tap through OnNextForce. After the last
 * row, the group controller is told the unit has ended.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class PrologueStart : PrologueUnit
{
	private const string STORY_XML_PATH = "Datas/{0}/PrologueData/PrologueStartStory";

	public enum eBGType
	{
		basicBG = 0,
		blackBG = 1,
		MAXCOUNT = 2,
		Undefine = 3,
	}
	
	public enum ePrologueObjType
	{
		Illust = 0,
		Ment = 1,
		MAXCOUNT = 2,
		Undefine = 3,
	}
	
	public CherryBlossomEffectManager effectMng;
	
	public UILabel[] mentLabel;
	public UITweener[] mentTweener;
	public UITweener illustTweener;
	
	public UISprite blackBG;
	
	private int m_CurStoryIndex;
	private List<PrologueStoryData> m_StoryDataList = new List<PrologueStoryData>();

	private UITweener m_CurTweener;
	/// <summary>
	/// Holds each text tweener's duration as it was first seen, captured only once, so a row's
	/// delay is added to that base instead of stacking onto an already lengthened duration.
	/// </summary>
	private float[] m_MentBaseDuration;
	
	public PrologueGroupController groupController;
	public UITweener groupAlphaTweener;
	public UIPanel groupAlphaPanel;
	
	public float startDelayTime = 2f;
	
	private void OnEnable () 
	{
		LoadXMLData();
		m_CurStoryIndex = 0;
		if (m_MentBaseDuration == null)
		{
			m_MentBaseDuration = new float[mentTweener.Length];
			for (int i = 0; i < mentTweener.Length; i++) m_MentBaseDuration[i] = mentTweener[i].duration;
		}
		
		InitObj();
		
		StartCoroutine(SetDelayStory(startDelayTime));
	}
	
	private void InitObj()
	{
		SetMentVisible(false);
		illustTweener.gameObject.SetActive(false);
		blackBG.gameObject.SetActive(false);
	}
	
	private void LoadXMLData()
	{
		m_StoryDataList = XmlParser.Read<PrologueStoryData>( string.Format( STORY_XML_PATH, Global_Base.GetLanguageFileString_B() ), false, false, false ); //XML 데이터		
	}
	
	private IEnumerator SetDelayStory(float _delayTime)
	{
		yield return StartCoroutine(DoStartDelay(startDelayTime));
		
		SetDatas();
	}
	
	private IEnumerator DoStartDelay (float _delayTime)
	{
		yield return new WaitForSeconds(startDelayTime);
	}
	
	private void SetDatas()
	{
		SetBG();
		
		SetCurMent();
		
		SetObjType();
		
		SetEffect();
	}
	
	public void OnEndPanelVisibleTween()
	{
		groupAlphaTweener.enabled = false;
		SetMentVisible(false);
		
		OnFinishCurData();
	}
	
	public void OnFinishCurData()
	{
		m_CurStoryIndex++;
		// With 5 rows, finishing index 4 raises the index to 5, which ends the unit instead of
		// reading past the list.
		if(m_CurStoryIndex >= m_StoryDataList.Count)
		{
			groupController.SetEndPrologueUnit();
			return;
		}
		
		SetDatas();
	}
	
	private void SetBG()
	{
		// bgType must exactly match an eBGType name or Enum.Parse throws; only blackBG turns the
		// black sprite on, and any other value hides it.
		eBGType _bgType = (eBGType)Enum.Parse(typeof(eBGType), m_StoryDataList[m_CurStoryIndex].bgType);
		
		blackBG.gameObject.SetActive(_bgType.Equals(eBGType.blackBG));
	}
	
	private void SetObjType()
	{
		if (string.IsNullOrEmpty(m_StoryDataList[m_CurStoryIndex].ObjectType)) 
		{
			return;
		}
		
		ePrologueObjType _objType = (ePrologueObjType)Enum.Parse(typeof(ePrologueObjType), m_StoryDataList[m_CurStoryIndex].ObjectType);
		if(_objType.Equals(ePrologueObjType.Illust))
		{
			illustTweener.gameObject.SetActive(true);
			illustTweener.ResetToBeginning();
			illustTweener.PlayForward();
			m_CurTweener = illustTweener;
			
			AudioController.Play("pr_star");
		}
	}
	
	private void SetEffect()
	{
		// A false EffectPlay stops the leaf tween; a true value leaves whatever is running
		// untouched, and nothing here restarts it.
		if(!StringToBool(m_StoryDataList[m_CurStoryIndex].EffectPlay))
		{
			effectMng.DoLeavesTweenStop();
		}
	}
	
	private void SetCurMent()
	{
		if (StringToBool(m_StoryDataList[m_CurStoryIndex].isResetMent)) 
		{
			groupAlphaTweener.ResetToBeginning ();
			groupAlphaTweener.PlayForward ();
		}
		else {
			groupAlphaPanel.alpha = 1;
		}
		
		if (string.IsNullOrEmpty(m_StoryDataList[m_CurStoryIndex].Ment)) 
		{
			return;
		}
		
		// MentPosIndex selects which label and tweener pair shows the text, so it must be a valid
		// index into mentLabel, mentTweener and m_MentBaseDuration.
		int _curIndex = m_StoryDataList[m_CurStoryIndex].MentPosIndex;
		
		mentLabel[_curIndex].text = m_StoryDataList[m_CurStoryIndex].Ment;
		mentTweener[_curIndex].gameObject.SetActive(true);
		
		// The duration is the slot's original duration plus this row's delay.
		mentTweener[_curIndex].duration = m_MentBaseDuration[_curIndex] + m_StoryDataList[m_CurStoryIndex].delayTime;
		mentTweener[_curIndex].ResetToBeginning();
		mentTweener[_curIndex].PlayForward();
		m_CurTweener = mentTweener[_curIndex];
	}

	public void OnNextForce()
	{
		// Taps are ignored while the group fade tween is still enabled; OnEndPanelVisibleTween
		// disables it again. m_CurTweener stays null until the first row sets text or an
		// illustration, so taps before then do nothing.
		if(groupAlphaTweener.isActiveAndEnabled) return;
		
		if(m_CurTweener != null)
		{
			OnFinishCurData();
		}
	}
	
	private void SetMentVisible(bool _isVisible)
	{
		for(int i=0; i< mentTweener.Length; i++)
		{
			mentTweener[i].gameObject.SetActive(_isVisible);
		}
	}
	
	// 스트링 -> bool 변환
	private bool StringToBool(string _toBoolean)
	{
		// Convert.ToBoolean accepts "True" or "False" in any case and returns false for null; any
		// other text throws FormatException.
		return Convert.ToBoolean(_toBoolean);
	}

	#region 모바일 테스트 코딩
	public void OnTest()
	{
	    OnNextForce();
	}
	
	#endregion
}
