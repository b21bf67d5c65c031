/*
 * Record scene controller. On enable it activates only the layer that matches defaultObjType, and
 * on disable it resets the top bar. Its buttons switch to the episode layer, start the normal
 * ending as a story scene, or open the prologue. The normal ending plays only once the story data
 * marks the ending complete; otherwise a localized alert popup is shown.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class RecordSceneManager : RSceneController
{
	public enum eRecordSceneObj
	{
		episode = 0,
		date = 1,
		MAXCOUNT = 2,
		Undefine = 3,
	}
	private const string STORY_FILE_PATH = "Datas/{0}/ConnectingStoryData/EndingData/NormalEnding";
	
	public RLayerController[] layerObjArr;
	
	public RecordEpisodeManager episodeMng;
	
	public RecordDateManager recordMng;

	public RecordDateManager dateMng;
	
	public eRecordSceneObj defaultObjType;

	public override void SceneEnable()
	{
		base.SceneEnable();
		
		SetDefaultObj();
	}
	
	public override void SceneDisable ()
	{
		base.SceneDisable ();
		
		GameBase.Instance.topBarManager.SetTopBarGroup(false, true);
	}
	
#region PUBLIC FUNC
	private void SetDefaultObj()
	{
		for(int i = 0; i < layerObjArr.Length; i++)
		{
			// layerObjArr is indexed by eRecordSceneObj, so with defaultObjType set to date (1)
			// only element 1 stays active.
			layerObjArr[i].gameObject.SetActive(i.Equals((int)defaultObjType));
		}
	}
	
	public void OnEpisode()
	{
		episodeMng.gameObject.SetActive(true);
		recordMng.gameObject.SetActive(false);
	}
#endregion	

#region BUTTON FUNC
	public void OnShowNormalEnding()
	{
		if(GameBase.Instance.dataManager.storyData.isCompleteEnding)
		{
			List<StoryInfo> _infoList = XmlParser.Read<StoryInfo>( string.Format( "Datas/{0}/StoryData/SelectEndingStoryInfo", Global_Base.GetLanguageFileString_B() ), false, false, false );
			GameBase.Instance.dataManager.storyData.isShowEndingStoryForce = true;
			
			// The normal ending reads the fixed entry at index 6 of the ending list, so that list
			// needs at least seven rows.
			StoryInfo _info = _infoList[6];
			CommonDefine.eScriptType _type = (CommonDefine.eScriptType)Enum.Parse(typeof(CommonDefine.eScriptType), _info.StoryType);
			
			string _url = string.Format(STORY_FILE_PATH, Global_Base.GetLanguageFileString_B());
			
			GameBase.Instance.dataManager.storyData.SetStoryResourceData(_type, _url, CommonDefine.eStoryInfoType.SpecialEpisodeStoryInfo, _info);
			// Unlike the happy ending, no boy is set (Undefine), and the return scene is the
			// current scene type.
			GameBase.Instance.dataManager.storyData.SetStoryBoy(CommonDefine.eCharacterType.Undefine);
			GameBase.Instance.dataManager.storyData.backScene = curSceneType;
			
			GameBase.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_Story, true);
		}
		else 
		{
			GameBase.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty, string.Empty, Localization.Get("COMMON_ALERT"), Localization.Get("NORMAL_ENDING_ALERT"), Localization.Get("COMMON_OK"), string.Empty, false, false);
		}
	}
	
	public void ShowPrologue()
	{
		GameBase.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_Prologue);
	}
#endregion

}
