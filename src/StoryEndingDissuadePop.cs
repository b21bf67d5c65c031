/*
 * Handles the two buttons of this popup. One closes it and raises ACTION_OPEN_CLOTH. The other
 * starts the ending sequence: SetNextStory works out which characters qualify for a happy ending,
 * records them in story data and builds the list of ending story files. It then sets the first
 * file as the story resource, saves the whole list as a connecting story, and switches to the
 * story scene with the wait room as the back scene.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Story ending dissuade pop.
/// ...엔딩 연출 컨텐츠 취소시 나오는 팝업 이벤트.. 
/// </summary>
public class StoryEndingDissuadePop : RPopupController 
{

	public void OnCheckAttractionBtn ()
	{
		// 달성도/패션/치장품 파트로 이동
		OnClosePopup();
		
		EventManager.ACTION_OPEN_CLOTH();
	}
	
	public void OnGoNextStoryBtn ()
	{
		SetNextStory();
	}
	
	private void SetNextStory ()
	{
		List<EndingInfo> fileInfoList = XmlParser.Read<EndingInfo> (string.Format( "Datas/{0}/StoryData/EndingInfoData", 
																		   Global_Base.GetLanguageFileString_B() ),
																			 false, false, false );
		
		List<string> fileNameList = new List<string>();
		
		string headerString = "EndingData/Ending_{0}";
		
		List<string> tempList = new List<string>();
		
		for( int i = 0; i < fileInfoList.Count; i++ )
		{
			CommonDefine.eCharacterType fileTypeIndex = (CommonDefine.eCharacterType)System.Enum.Parse( typeof(CommonDefine.eCharacterType), fileInfoList[i].StoryCharacterType );
			
			bool isHappyEnding = false;
			// Only enum values 0 to 5 are tested. A boy qualifies when his attraction plus the
			// girl's reaches maxLikeValue, e.g. 60 + 40 against 100 qualifies and 60 + 39 does
			// not.
			if( (int)fileTypeIndex < 6 )
			{
				CharacterInfoData storyBoyInfo = Singleton<GameBase>.Instance.dataManager.characterData.GetCharacterInfo( fileTypeIndex );
				
				float targetLike = System.Convert.ToSingle(storyBoyInfo.maxLikeValue);
				float boyAttraction = Singleton<GameBase>.Instance.dataManager.characterData.GetCharacterAttractive(fileTypeIndex);
				float girlAttraction = Singleton<GameBase>.Instance.dataManager.characterData.GetGirlAttractionValue();
				
				isHappyEnding = ((boyAttraction + girlAttraction) >= targetLike);
				
				if( isHappyEnding ) 
				{
					// happyending으로 보여줄 파일
					tempList.Add( fileTypeIndex.ToString() );
					Singleton<GameBase>.Instance.dataManager.storyData.AddHappyEndingBoy( fileTypeIndex );
				}
			}
			
			// The file list gets Ending_{type} for each happy boy and for the girl entry, in
			// EndingInfo order.
			if( isHappyEnding || fileTypeIndex.Equals( CommonDefine.eCharacterType.girl ) )
			{
				fileNameList.Add( string.Format(headerString, fileTypeIndex.ToString() ) );
			}
		}
		
		List<StoryInfo> infoList = XmlParser.Read<StoryInfo> (string.Format( "Datas/{0}/StoryData/EndingStoryInfo", 
																		   Global_Base.GetLanguageFileString_B() ),
																			false, false, false );
		
		// Uses the first file name and the first EndingStoryInfo entry; a first name of
		// EndingData/Ending_girl gives
		// Datas/{language}/ConnectingStoryData/EndingData/Ending_girl. fileNameList must hold at
		// least one name, or the index throws.
		Singleton<GameBase>.Instance.dataManager.storyData.SetStoryResourceData( CommonDefine.eScriptType.Ending,
																			    string.Format( "Datas/{1}/ConnectingStoryData/{0}",
																				fileNameList[0],
																				Global_Base.GetLanguageFileString_B() ),
																				CommonDefine.eStoryInfoType.SpecialEpisodeStoryInfo,
																				infoList[0] );
																				
		Singleton<GameBase>.Instance.dataManager.storyData.SaveConnectingStory( fileNameList ,
																			   CommonDefine.eScriptType.Ending,
																			   infoList[0].StoryKey );
		
		Singleton<GameBase>.Instance.dataManager.storyData.backScene = CommonDefine.eScene.Scene_WaitRoom;
		
		Singleton<GameBase>.Instance.sceneManager.OnChangeScene( CommonDefine.eScene.Scene_Story, true );
		
		OnClosePopup();
	}
}
