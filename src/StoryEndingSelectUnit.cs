/*
 * One selectable ending icon. SetSelectUnit stores the character, the ending type and the owning
 * popup, and picks the happy or normal sprite. OnSelectUnit asks for confirmation only on happy
 * units. OnSelectUnitOK saves the chosen ending, points story data at its script file and story
 * info, switches to the story scene, and grants a gotya ticket reward once for happy endings.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryEndingSelectUnit : MonoBehaviour
{

	/// <summary>
	/// {0} is the ending file name and {1} the language folder.
	/// </summary>
	private const string STORY_FILE_PATH = "Datas/{1}/ConnectingStoryData/EndingData/{0}";
	private const string HAPPY_ENDING_FILE = "HappyEnding_{0}";
	private const string NORMAL_ENDING_FILE = "NormalEnding";
	
	private const string HAPPY_ENDING_HEADER = "btn_p22_s{0}";
	private const string NORMAL_ENDING_HEADER = "btn_p22_f{0}";
	
	private const string REWARD_GOTYA_TICKET_VALUE = "1";
	public UISprite boyIconSprite;
	
	public bool m_IsHappyEnding;
	public CommonDefine.eCharacterType m_BoyType = CommonDefine.eCharacterType.Undefine;
	
	public CommonDefine.eEndingType m_EndingType;
	
	public StoryEndingSelectPop m_Parent;
	
	public void SetSelectUnit ( bool _isHappyEnding, CommonDefine.eCharacterType _BoyType, CommonDefine.eEndingType _endingType, StoryEndingSelectPop _parent )
	{
		m_Parent = _parent;
		m_IsHappyEnding = _isHappyEnding;
		m_BoyType = _BoyType;
		m_EndingType = _endingType;
		
		// The sprite number is the type value plus one, e.g. type 2 with a happy ending formats
		// HAPPY_ENDING_HEADER with 3.
		string spriteString = string.Format( (_isHappyEnding)? HAPPY_ENDING_HEADER: NORMAL_ENDING_HEADER, ((int)_BoyType + 1) );
		
		boyIconSprite.spriteName = spriteString;
	}
	
	public void OnSelectUnit ()
	{
		// Units without a happy ending ignore taps.
		if( !m_IsHappyEnding ) return;
		
		string happyEndingName = string.Empty;
		if( m_BoyType.Equals( CommonDefine.eCharacterType.Undefine ) )
		{
			happyEndingName = Localization.Get( "STORY_NormalEnding" );
		}
		else
		{
			happyEndingName = string.Format( Localization.Get( "BOY_HAPPY_ENDING" ), 
											Singleton<GameBase>.Instance.dataManager.characterData.GetBoyName(m_BoyType) );
		}
		string bodyString = string.Format( Localization.Get( "ENDING_SELECT_ALERT" ), happyEndingName );
		
		// The confirm callback is given as this GameObject plus the method name OnSelectUnitOK, so
		// that method must keep its name.
		Singleton<GameBase>.Instance.popupManager.CreateCommonPopup (gameObject,
						 "OnSelectUnitOK", string.Empty, 
						 Localization.Get( "COMMON_ALERT" ), bodyString, 
						 Localization.Get( "COMMON_OK" ), Localization.Get( "COMMON_CANCEL" ), false, false );

	}
	
	public void OnSelectUnitOK ()
	{
		Singleton<GameBase>.Instance.dataManager.storyData.SaveEndingStoryType ( m_EndingType );
		
		string tempFileNameString = string.Empty;
		
		// Normal uses NormalEnding; every other type uses HappyEnding_{type name}, e.g. a type
		// named X gives .../EndingData/HappyEnding_X.
		if( m_EndingType.Equals( CommonDefine.eEndingType.Normal ) )
		{
			tempFileNameString = NORMAL_ENDING_FILE;
		}
		else
		{
			tempFileNameString = string.Format( HAPPY_ENDING_FILE, m_EndingType.ToString() );
		}
			
		string path = string.Format( STORY_FILE_PATH, tempFileNameString, Global_Base.GetLanguageFileString_B() );
		
		List<StoryInfo> infoList = XmlParser.Read<StoryInfo> (string.Format( "Datas/{0}/StoryData/SelectEndingStoryInfo", 
																		  Global_Base.GetLanguageFileString_B() ),
																		  false, false, false );
		
		// SelectEndingStoryInfo entries are indexed by eEndingType value, so their order in the
		// file must follow that enum, and each StoryType must be an exact eScriptType name.
		StoryInfo storyInfo = infoList[(int)m_EndingType];
		CommonDefine.eScriptType type = (CommonDefine.eScriptType)System.Enum.Parse( typeof(CommonDefine.eScriptType), storyInfo.StoryType );
		
		Singleton<GameBase>.Instance.dataManager.storyData.SetStoryResourceData( type, path, 
																	CommonDefine.eStoryInfoType.SpecialEpisodeStoryInfo, 
																	storyInfo );
		
		Singleton<GameBase>.Instance.dataManager.storyData.SetStoryBoy( m_BoyType );
		
		Singleton<GameBase>.Instance.dataManager.storyData.backScene = CommonDefine.eScene.Scene_Main;
		Singleton<GameBase>.Instance.sceneManager.OnChangeScene( CommonDefine.eScene.Scene_Story, true );
		
		
		
		// Set after the scene change is requested; the load waits until the old scene is gone, so
		// this is saved before the story scene loads. Only the wait room reads it.
		Singleton<GameBase>.Instance.dataManager.storyData.endingBoy = m_BoyType;
		
		bool isAlreadyGetRewardGotya = Singleton<GameBase>.Instance.dataManager.storyData.IsAlreadyGetRewardItem( 
															type, 
															storyInfo.StoryKey, CommonDefine.eGoodsType.GotyaTicket );
		
		// The ticket count "1" is stored only for HappyEnding scripts whose gotya reward is not
		// yet marked as received.
		if( !isAlreadyGetRewardGotya && type.Equals(CommonDefine.eScriptType.HappyEnding) )
		{
			Singleton<GameBase>.Instance.dataManager.storyData.SaveScriptGotyaTicket( type, 
																				 storyInfo.StoryKey, 
																				 REWARD_GOTYA_TICKET_VALUE );
		}
		
		// The owning popup is closed last, after the scene change has been requested.
		m_Parent.OnClosePopup();
	}
}
