/*
 * Tracks story progress for the running episode: the last selection index, story number and
 * episode index are cached as strings and persisted through the data manager under keys the caller
 * gives. For each script row it decides whether to save, skipping rows whose object types are
 * listed as not saved, and otherwise passes the music and background names to properties that
 * store them per script type and story number.
 */
using UnityEngine;
using System.Collections.Generic;

public class EpisodeSaveInfoManager : MonoBehaviour
{
	/// <summary>
	/// Object types whose rows are not saved; turned into strings in Awake for comparison.
	/// </summary>
	[SerializeField] private CommonDefine.eStoryObjectType[] m_DontSaveType;

    public ScriptData   m_CurXMLData = new ScriptData();
    private ScriptData  m_SaveCurDataInfo = new ScriptData();

    private string      m_EpisodeIndex  = "0";
    private string      m_CurStoryNum   = "0";
    private  CommonDefine.eScriptType m_CurStoryType = CommonDefine.eScriptType.Undefine;
    /// <summary>
    /// Stays "-1" until a selection is saved.
    /// </summary>
    private string m_LastSelectionIndex = "-1";

    private List<string> m_DontSaveTypeList = new List<string>();

    private void Awake()
    {
        // Converted to enum names because a row's object types arrive as text.
        for (int i = 0; i < m_DontSaveType.Length; i++)
            m_DontSaveTypeList.Add(m_DontSaveType[i].ToString());
    }

    /// <summary>
    /// The row is kept as the current XML data even when saving is skipped. Its object type text is
    /// split on commas without trimming, so "Normal,Obj" is skipped if either "Normal" or "Obj" is
    /// listed, while " Obj" with a leading space matches nothing.
    /// </summary>
    public void CheckAndSaveCurIndexData(ScriptData _curData)
    {
    	string[] curObjTypeArr = _curData.CurStoryObjType.Split(new char[]{','});
    	m_CurXMLData = _curData;

    	for (int i = 0; i < curObjTypeArr.Length; i++)
    	{
    		if (m_DontSaveTypeList.Contains(curObjTypeArr[i]))
    		{
                //skip saving
    			return;
    		}
    	}

    	SaveCurIndexData(_curData);
    }

    public string LastSelectionIndex
    {
        get { return m_LastSelectionIndex; }
    }

    public void SaveLastSelectionIndex(string _selectionKey, string _selectionNum)
    {
        m_LastSelectionIndex = _selectionNum;
        Singleton<GameBase>.Instance.dataManager.SaveCurData(_selectionKey, m_LastSelectionIndex);
    }

    public string curStoryNum
    {
        get { return m_CurStoryNum; }
    }

    public void SaveStoryNum(string _curKey, string _storyNum)
    {
        m_CurStoryNum = _storyNum;
        Singleton<GameBase>.Instance.dataManager.SaveCurData(_curKey, m_CurStoryNum);
    }

    public string episodeIndex
    {
        get { return m_EpisodeIndex; }
    }

    public void SaveEpisodeIndex(string _key, string _index)
    {
        m_EpisodeIndex = _index;
        Singleton<GameBase>.Instance.dataManager.SaveCurData(_key, m_EpisodeIndex);
    }

    /// <summary>
    /// Convert.ToInt32 throws FormatException for non-numeric text.
    /// </summary>
    public int GetCurIndex()
    {
        // Int으로 변경
        int curIndex = System.Convert.ToInt32(episodeIndex);

        return curIndex;
    }

    public void SaveCurIndexData(ScriptData _curData)
    {
        BGMFile = _curData.BGMFileName;
        BGFile = _curData.BGFileName;
    }

    public string BGMFile
    {
        get { return m_SaveCurDataInfo.BGMFileName; }
        set {
            if (!string.IsNullOrEmpty(m_SaveCurDataInfo.BGMFileName))
            {
                m_SaveCurDataInfo.BGMFileName = value; 
                Singleton<GameBase>.Instance.dataManager.storyData.SaveStoryBGMData(GetCurScriptType(), GetStoryNum(), value);
            }
        }
    }

    /// <summary>
    /// Returns the cached name or, when none is cached, the name stored for the current script type
    /// and story number; setting an empty value changes nothing.
    /// </summary>
    public string BGFile
    {
        get { 
            if (string.IsNullOrEmpty(m_SaveCurDataInfo.BGFileName))
                return Singleton<GameBase>.Instance.dataManager.storyData.GetStoryBGData(GetCurScriptType(), GetStoryNum());
            else
                return m_SaveCurDataInfo.BGFileName;
        }
        set 
        {
            if (!string.IsNullOrEmpty(value))
            { 
                m_SaveCurDataInfo.BGFileName = value;
                Singleton<GameBase>.Instance.dataManager.storyData.SaveStoryBGData(GetCurScriptType(), GetStoryNum(), value);
            }
        }
    }
	
		/// <summary>
		/// Read from the story resource data, so that data must be set before backgrounds are saved
		/// or read.
		/// </summary>
		private CommonDefine.eScriptType GetCurScriptType()
		{
			return Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData.scriptType;
		}
		
		/// <summary>
		/// Depends on StorySceneManager having a current story.
		/// </summary>
		private string GetStoryNum()
		{
			return StorySceneManager.Instance.GetCurStoryInfo().StoryNum;
		}

}

/// <summary>
/// One row of a story script as read from data; text fields default to empty, and CurStoryObjType
/// may hold several comma-separated object types.
/// </summary>
public class ScriptData
{
    public int  ShowEffectType;

    public string  BGMFileName = string.Empty;
    public string  BGFileName = string.Empty;
    public string  FxSoundType = string.Empty;
    public string  CurStoryObjType = string.Empty;
    public string  FilePath = string.Empty;
    public string  CharacterType = string.Empty;
    public string  Script_1 = string.Empty;
    public string  Script_2 = string.Empty;
    public string  Script_3 = string.Empty;
    public string  Name = string.Empty;
    public string  EmotionType = string.Empty;
    public string  LikePoint = string.Empty;
    public string  SelectionGold = string.Empty;
    public string  PoseType = string.Empty;
    public string  LookType = string.Empty;
    public string  DefaultAcc = string.Empty;
}
