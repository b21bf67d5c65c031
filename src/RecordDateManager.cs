/*
 * Date record page for the selected boy. SetDateBoy refreshes the profile and the album and
 * remembers the boy, and OnShowHappyEndingBtn later uses that boy to launch his happy ending as a
 * story scene.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class RecordDateManager : RLayerController 
{
	private const string HAPPY_ENDING_FILE = "HappyEnding_{0}";
	private const string STORY_FILE_PATH = "Datas/{1}/ConnectingStoryData/EndingData/{0}";

	public RecordDateBoyProfile dateAlbumCtrl;
	
	public RecordDateBoyAlbumManager albumMng;

	private CommonDefine.eCharacterType m_CurBoyType;
	
#region PUBLIC FUNC
	public void SetDateBoy(CommonDefine.eCharacterType _boyType)
	{
		m_CurBoyType = _boyType;
		
		dateAlbumCtrl.SetAlbum(_boyType);
		albumMng.SetAlbum(_boyType);
	}
	
	//Happy엔딩 이야기 띄우기
	public void OnShowHappyEndingBtn()
	{
		string _happyEndingFileName = string.Empty;
		
		// A boy named Foo gives HappyEnding_Foo; STORY_FILE_PATH then places this name in {0} and
		// the language folder in {1}.
		_happyEndingFileName = string.Format(HAPPY_ENDING_FILE, m_CurBoyType.ToString());
		
		string _filePath = string.Format(STORY_FILE_PATH, _happyEndingFileName, Global_Base.GetLanguageFileString_B());
		
		List<StoryInfo> _infoList = XmlParser.Read<StoryInfo>( string.Format( "Datas/{0}/StoryData/SelectEndingStoryInfo", Global_Base.GetLanguageFileString_B() ), false, false, false );
		// The ending list is indexed by the boy's enum value, so its rows must follow the
		// character enum order; a value past the end of the list throws.
		StoryInfo _info = _infoList[(int)m_CurBoyType];
		
		CommonDefine.eScriptType _storyType = (CommonDefine.eScriptType)Enum.Parse(typeof(CommonDefine.eScriptType), _info.StoryType);
		
		GameBase.Instance.dataManager.storyData.SetStoryResourceData(_storyType, _filePath, CommonDefine.eStoryInfoType.SpecialEpisodeStoryInfo, _info);
		// All story settings are made before OnChangeScene, and backScene points back to the
		// record scene.
		GameBase.Instance.dataManager.storyData.backScene = CommonDefine.eScene.Scene_Record;
		
		GameBase.Instance.dataManager.storyData.SetStoryBoy(m_CurBoyType);
		
		GameBase.Instance.dataManager.storyData.isShowEndingStoryForce = true;
		
		GameBase.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_Story, true);
	}
	
#endregion	
}
