/*
 * Holds the script pages of the current story, loaded from the XML path in story data, and a page
 * index kept as a string. InitStorySceneInfo must run first: it reads the story info, picks the
 * saved index or page 0, loads the pages and clamps the index to the last page. The other methods
 * read pages by index, clamp the next index, decide from a page's object types whether to save it,
 * and store the page index and the last selection.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class StoryDataManager : MonoBehaviour
{

	[SerializeField]
	private CommonDefine.eStoryObjectType[] m_DontSaveType;

	private List<ScriptData> m_ScriptDataList = new List<ScriptData>();

	private ScriptData m_CurScriptData;

	//인덱스 숫자 초과하면 마지막 페이지로 넘기기.
	private string m_PageIndex = "0";

	/// <summary>
	/// Reads the page at the current m_PageIndex each time, not the m_CurScriptData cached by
	/// InitStorySceneInfo.
	/// </summary>
	public ScriptData CurScriptData
	{
		get
		{
			return m_ScriptDataList[Convert.ToInt32(m_PageIndex)];
		}
	}

	private string m_CurStoryKey = string.Empty;
	private StoryInfo m_CurStoryInfo;
	private List<string> m_DontSaveTypeList = new List<string>();

	/// <summary>
	/// Exposes the string index as an int; setting it does not persist it, unlike
	/// SaveCurStoryPageIndex.
	/// </summary>
	public int curPageIndex { get { return Convert.ToInt32(m_PageIndex); } set { m_PageIndex = value.ToString(); } }

	//현재 스토리 정보.
	public StoryInfo CurStoryInfo { get { return m_CurStoryInfo; } }

    //STORY_SCENE 호출 시.
    //선택지 가져와서 Xml파일 불러오기.
	public void InitStorySceneInfo(bool _isStartFirstPage)
	{
		//스크립트 타입 체크해서 세이브 안을거는 .저장 안하도록 수정.
		DontSaveTypeArrToList();

		List<StoryInfo> storyInfoListTemp = new List<StoryInfo>();

		//선택지 데이터로 불러오기.
        m_CurStoryInfo = Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData.storyInfo;

		//처음 페이지부터 다시 읽기.
		if (!_isStartFirstPage)
		{
			//저장된 페이지 번호 불러오기.
			m_PageIndex = GetCurStoryPageIndex();
		}
		else
		{
			m_PageIndex = "0";
		}
		
		// The load path must already be set in story data's storyResourceData.
		m_ScriptDataList = LoadScriptXMLFile();

		//선택지 정보에 따른 XML파일을 불러온다.
		m_CurScriptData = LoadStoryByIndex(m_ScriptDataList);
	}

	public ScriptData GetNextScriptData()
	{
		//배열에 마지막 인덱스 체크.
		int curIndex = CheckCurPageIndexOver(Convert.ToInt32(m_PageIndex) + 1);
		// For example, with 10 pages and index 8, the next index is 9; at index 9 it stays 9, so
		// the last page is returned again.
		return m_ScriptDataList[curIndex];
	}

	public ScriptData GetScriptDataByIndex(int _index)
	{
		return m_ScriptDataList[_index];
	}

	public bool IsEndStory(int _curIndex)
	{
		// With 10 pages, index 9 or more counts as the end; with an empty list, every index of -1
		// or more does.
		if (_curIndex >= (m_ScriptDataList.Count - 1))
		{
			return true;
		}
		return false;
	}

	public List<ScriptData> GetScriptDataList()
	{
		return m_ScriptDataList;
	}

	private StoryInfo GetStoryInfo(List<StoryInfo> _storyInfoList)
	{
		int storyIndex = int.Parse(GetCurStoryPageIndex());
		StoryInfo StoryInfoTemp = _storyInfoList[storyIndex];

		return StoryInfoTemp;

	}

	private List<ScriptData> LoadScriptXMLFile()
	{
		string filePath = Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData.loadFilePath;
		Debug.Log("Path: " + filePath);

		List<ScriptData> resultList = XmlParser.Read<ScriptData>(filePath, false, false, false);
		return resultList;
	}

	private void DontSaveTypeArrToList()
	{
		for (int i = 0; i < m_DontSaveType.Length; i++)
		{
			// Appends on every call, so repeated InitStorySceneInfo calls add duplicates; the
			// Contains check still behaves the same.
			m_DontSaveTypeList.Add(m_DontSaveType[i].ToString());
		}
	}

	//Script Data가 마지막 배열을 넘어가면 마지막 배열을 다시 불러온다.
	private ScriptData LoadStoryByIndex(List<ScriptData> _scriptList)
	{
		//인덱스 숫자가 컨텐츠보다 많을 때 에러 캐치.
		if (_scriptList.Count <= Convert.ToInt32(m_PageIndex))
		{
			// A saved index past the content is pulled back to the last page; for example, 5 pages
			// and a saved "7" become "4".
			m_PageIndex = (_scriptList.Count - 1).ToString();
		}

		ScriptData scriptData = _scriptList[Convert.ToInt32(m_PageIndex)];
		return scriptData;
	}

	private int CheckCurPageIndexOver(int _checkIndex)
	{
		// The check uses strict less-than, but an index equal to the last page still returns that
		// same value.
		if (_checkIndex < (m_ScriptDataList.Count - 1))
		{
			return _checkIndex;
		}
		return (m_ScriptDataList.Count - 1);
	}

	//현재 페이지 인덱스를 세이브 안할 리스트에 있는지 체크 후 저장 유무 결정.
	public bool CheckAndSaveCurIndexData()
	{
		// CurStoryObjType is a comma list; one match in the no-save list makes the whole page
		// unsaved.
		string[] tempTypeArr = CurScriptData.CurStoryObjType.Split(',');
		for (int i = 0; i < tempTypeArr.Length; i++)
		{
			if (m_DontSaveTypeList.Contains(tempTypeArr[i]))
			{
				return false;
			}
		}
		return true;
	}

	public void SaveCurStoryPageIndex(int _index)
	{
		// The index is written to story data first and then mirrored in memory, so CurScriptData
		// follows it.
		Singleton<GameBase>.Instance.dataManager.storyData.SetStoryIndex(_index, CurStoryInfo.StoryType, CurStoryInfo.StoryNum, CurStoryInfo.StoryKey);
		m_PageIndex = _index.ToString();
	}

	public int GetCurPageIndex()
	{
		return Int32.Parse(m_PageIndex);
	}

	//현재 페이지 인덱스 불러오기. XML에서 선택한 스토리 타입넘버 읽어서 해당 파일 가져오기.
	public string GetCurStoryPageIndex()
	{
        return Singleton<GameBase>.Instance.dataManager.storyData.GetStoryIndex(CurStoryInfo.StoryType,CurStoryInfo.StoryNum, CurStoryInfo.StoryKey);
    }

	public void SaveLastSelectionIndex(int _selectionIndex)
	{
		string curStoryKeyIndex = string.Empty;
		// Keyed stories use "Type_Key" and others use curStoryType; for example, type A and key k1
		// give "LastEpisodeSelectionIndex_A_k1".
		if (!string.IsNullOrEmpty(m_CurStoryInfo.StoryKey))
		{
			curStoryKeyIndex = string.Format("{0}_{1}", CurStoryInfo.StoryType, CurStoryInfo.StoryKey);
		}
		else
		{
            curStoryKeyIndex = Singleton<GameBase>.Instance.dataManager.storyData.curStoryType.ToString();
		}
		curStoryKeyIndex = string.Format("LastEpisodeSelectionIndex_{0}", curStoryKeyIndex);

		Singleton<GameBase>.Instance.dataManager.SaveCurData(curStoryKeyIndex, _selectionIndex.ToString());
		m_LastSelectionIndex = _selectionIndex.ToString();
	}

	private string m_LastSelectionIndex = string.Empty;
	public string GetLastSelectionIndex()
	{
		// Read under the key that SaveLastSelectionIndex writes: "type_key" for keyed stories.
		string lastSelectionPlayerPrefsKey = string.Format("LastEpisodeSelectionIndex_{0}", string.IsNullOrEmpty(m_CurStoryInfo.StoryKey) ? Singleton<GameBase>.Instance.dataManager.storyData.curStoryType.ToString() : string.Format("{0}_{1}", CurStoryInfo.StoryType, CurStoryInfo.StoryKey));
		// A value saved in this session wins; otherwise the stored value is read, defaulting to
		// "0".
		if (!string.IsNullOrEmpty(m_LastSelectionIndex))
		{

			return m_LastSelectionIndex;
		}
		else
		{

			return Singleton<GameBase>.Instance.dataManager.GetData(lastSelectionPlayerPrefsKey, "0");
		}
	}

}
