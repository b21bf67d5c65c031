/*
 * Plays a prologue bubble sequence: SetBubbleScript loads rows for the given file and language,
 * hides all bubbles and objects, shows the current row and disables the page's next-page collider.
 * Each advance shows the next row; past the last row the story moves to the next episode page
 * once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class StoryBubbleScript : StoryObjectUnit 
{
	private const string SCRIPT_PATH = "Datas/{1}/PrologueData/BubbleStory/{0}";

	public GameObject[]			ObjArr;
	public BubbleScriptUnit[]	bubbleUnitArr;

	public GameObject			bubbleRoot;
	public UITweener			bubbleClearTweener;

	/// <summary>
	/// Enum names appear in bubble sprite names; MAXCOUNT and Undefine follow the real values.
	/// </summary>
	public enum eBubbleType
	{
		Orange,
		Green,
		White,
		
		MAXCOUNT,
		Undefine
	}

	/// <summary>
	/// Values index bubbleUnitArr, so the array needs a unit for each position used.
	/// </summary>
	public enum eBubblePosType
	{
		Pos_0,
		Pos_1,
		Pos_2,
		Pos_3,
		Pos_4,
		Pos_5,
		Pos_6,
		Pos_7,
		
		MAXCOUNT,
		Undefine
	}

	public enum eObjectType
	{
		Obj_1,
		Obj_2,
		Obj_3,
		Obj_4,
		
		MAXCOUNT,
		Undefine
	}

	private int m_CurIndex;
	private bool isEnd;
	private List<StoryBubbleInfo> m_BubbleInfoList = new List<StoryBubbleInfo>();

	public void SetBubbleScript(string _filePath)
	{
		m_BubbleInfoList = XmlParser.Read<StoryBubbleInfo>(string.Format(SCRIPT_PATH, _filePath, Global_Base.GetLanguageFileString_B()), false, false, false);
		InitObj();
		InitObjArr();
		SetData();

		StorySceneManager.Instance.SetNextPageColliderEnable(false);
	}

	private void InitObj()
	{
		SetUnitVisible(eBubblePosType.Undefine, true);
		bubbleClearTweener.ResetToBeginning();
	}

	private void InitObjArr()
	{
		for (int i = 0; i < ObjArr.Length; i++) 
		{
			ObjArr[i].SetActive(false);
		}
	}

	/// <summary>
	/// A clearing row only plays the clear tween. Other rows play their sound, optionally shake the
	/// camera, show a bubble when a type is given and an object when one is given; scale and font
	/// size text has double quotes trimmed before parsing.
	/// </summary>
	private void SetData()
	{
		bool isClearBubble = Convert.ToBoolean(m_BubbleInfoList[m_CurIndex].isClearBubbles);
		if (isClearBubble)
		{
			bubbleClearTweener.enabled = true;
			bubbleClearTweener.PlayForward();
		}
		else
		{
			AudioController.Play(m_BubbleInfoList[m_CurIndex].SFX);

			bool getUseCameraEffect = Convert.ToBoolean(m_BubbleInfoList[m_CurIndex].isUseCamEffect);
			if (getUseCameraEffect)
			{
				StorySceneManager.Instance.objectMng.DoCameraShake();
			}

			if (!string.IsNullOrEmpty(m_BubbleInfoList[m_CurIndex].BubbleType))
			{
				eBubbleType bubbleType = (eBubbleType)Enum.Parse(typeof(eBubbleType), m_BubbleInfoList[m_CurIndex].BubbleType);
				eBubblePosType posType  = (eBubblePosType)Enum.Parse(typeof(eBubblePosType),  m_BubbleInfoList[m_CurIndex].BubblePosType);

				float bubbleScale = float.Parse(m_BubbleInfoList[m_CurIndex].BubbleScale.Trim(new char[]{'"'}));
				int fontSize = int.Parse(m_BubbleInfoList[m_CurIndex].FontSize.Trim(new char[]{'"'}));

				bubbleUnitArr[(int)posType].SetBubble(m_BubbleInfoList[m_CurIndex].Script, bubbleType, bubbleScale, fontSize);

				SetUnitVisible(posType);
			}

			if (!string.IsNullOrEmpty(m_BubbleInfoList[m_CurIndex].ObjectType))
			{
				eObjectType objectType = (eObjectType)Enum.Parse(typeof(eObjectType), m_BubbleInfoList[m_CurIndex].ObjectType.ToString().Trim(new char[]{'"'}));
				ObjArr[(int)objectType].SetActive(true);
			}
		}
	}

	/// <summary>
	/// With the flag, hides every unit; otherwise activates only the unit at the matching index and
	/// leaves the others as they are, so bubbles build up until cleared.
	/// </summary>
	public void SetUnitVisible(eBubblePosType _posType, bool _totalVisibleFalse = false)
	{
		for (int i = 0; i < bubbleUnitArr.Length; i++) 
		{
			if (_totalVisibleFalse)
			{
				bubbleUnitArr[i].gameObject.SetActive(false);
			}
			else if (_posType.Equals((eBubblePosType)i))
			{			
				bubbleUnitArr[i].gameObject.SetActive(true);
				break;
			}
		}
	}

	/// <summary>
	/// Hides all bubbles, resets the clear tween and advances to the next row.
	/// </summary>
	public void OnEndVisibleTweener()
	{
		InitObj();
		OnNextBtn();
	}

	/// <summary>
	/// Once the end is reached, further calls return at once.
	/// </summary>
	public void OnNextBtn()
	{
		if (isEnd) return;

		m_CurIndex++;
		if (m_CurIndex >= m_BubbleInfoList.Count)
		{
			isEnd = true;

			StorySceneManager.Instance.OnNextEpisodePageBtn();
			return;
		}

		SetData();
	}

	public void OnTest()
	{
		Debug.Log("OnTest!!");
	}
}
