/*
 * End object that announces a spin-off story. SetSpinOffObj unlocks spin-off content according to
 * the script type, fills the localized description and name labels, switches between the English
 * and default label sets, and spawns the boy. OnGoSpinOffPage leaves for the boy's room by ending
 * the story and raising the end-object close event with Scene_HisRoom.
 */
using UnityEngine;

public class StorySpinOffObject : StoryEndObjectController
{
	/// <summary>
	/// Indexed by eLabel, so it needs Name at 0 and desc at 1.
	/// </summary>
	public UILabel[] labelArr;
	public UILabel[] labelArr_En;
	public GameObject m_TitleLabel;
	public GameObject boyRoot;
	
	enum eLabel
	{
		Name = 0,
		desc,
		MAXCOUNT,
		Undefine,
	}
	
	CommonDefine.eCharacterType m_CurDateBoyType = CommonDefine.eCharacterType.Undefine;
	
	void OnEnable ()
	{
		Singleton<GameBase>.Instance.backManager.isDontUseESC = true;
	}
	
	public void SetSpinOffObj ( CommonDefine.eCharacterType _boyType, CommonDefine.eScriptType _scriptType )
	{
		m_CurDateBoyType = _boyType;
		
		int openStoryCount = 0;
		// Episode and Competition unlock spin-off story 0 for this boy only. HappyEnding unlocks
		// story 1 for all types 0 to 5 and grants this boy spin-off look 1. Any other script type
		// unlocks nothing and keeps the count at 0.
		switch( _scriptType )
		{
		case CommonDefine.eScriptType.Episode:
		case CommonDefine.eScriptType.Competition:
			openStoryCount = 0;
			OpenBoySpinOff ( m_CurDateBoyType, openStoryCount );
			break;
		case CommonDefine.eScriptType.HappyEnding:
			openStoryCount = 1;
			AllBoySpinOffStory ( openStoryCount );
			DoRewardSpinOffCloth( m_CurDateBoyType );
			break;
		}
		
		// The count picks the keys, e.g. HappyEnding uses SPINOFF_OPEN_MENT_1 and SPINOFF_ITEM_2.
		// The name key uses the type's number, so type 3 reads BOY_NAME_3.
		Singleton<GameBase>.Instance.dataManager.characterData.spinoffMent = Localization.Get( string.Format("SPINOFF_OPEN_MENT_{0}",openStoryCount) );
		string boyName = Localization.Get( string.Format("BOY_NAME_{0}", ((int)_boyType)) );
		
		string desc = string.Format("{0} {1}", boyName, Localization.Get(string.Format("SPINOFF_ITEM_{0}",openStoryCount+1)) );
		labelArr[(int)eLabel.desc].text = string.Format( Localization.Get( "SPIN_OFF_POP_DESC" ), desc );
		
		
		// English shows both English labels and hides the default name and title; every other
		// language does the reverse.
		if( Singleton<GameBase>.Instance.m_Lang.Equals(SystemLanguage.English))
		{
			labelArr_En[0].text = boyName;
			labelArr[(int)eLabel.Name].gameObject.SetActive(false);
			m_TitleLabel.SetActive(false);
			labelArr_En[0].gameObject.SetActive(true);
			labelArr_En[1].gameObject.SetActive(true);

		}
		else
		{
			labelArr[(int)eLabel.Name].text = boyName;
			labelArr_En[0].gameObject.SetActive(false);
			labelArr_En[1].gameObject.SetActive(false);
			labelArr[(int)eLabel.Name].gameObject.SetActive(true);
			m_TitleLabel.SetActive(true);
		}
		
		CreateBoy( _boyType );
	}
	
	void DoRewardSpinOffCloth ( CommonDefine.eCharacterType _storyBoyType )
	{
        // Writes the same HaveBoyLook key pattern that the end object manager reads for couple
        // looks, here with SpinOffLook and index 1.
        Singleton<GameBase>.Instance.dataManager.SaveCurData(string.Format("HaveBoyLook_{0}_{1}_{2}",
                                                                            _storyBoyType, 
                                                                            CommonDefine.eBoyLookType.SpinOffLook, 
                                                                            1),
                                                            "true");
	}
	
	void OpenBoySpinOff ( CommonDefine.eCharacterType _storyBoyType, int _storyIndex )
	{
		Singleton<GameBase>.Instance.dataManager.characterData.SaveSpinOffOpenStory(_storyBoyType, _storyIndex);
	}
	
	void AllBoySpinOffStory ( int _storyIndex )
	{
		for( int i = 0; i < 6; i++ )
		{
			Singleton<GameBase>.Instance.dataManager.characterData.SaveSpinOffOpenStory( (CommonDefine.eCharacterType)i, _storyIndex );
		}
	}
	
	void CreateBoy ( CommonDefine.eCharacterType _boyType )
	{
		BoyObjectUnit tempBoy = Instantiate( Singleton<GameBase>.Instance.dataManager.characterData.GetBoyObjectUnit( _boyType ) ) as BoyObjectUnit;
		tempBoy.transform.parent = boyRoot.transform;
		tempBoy.transform.localScale = Vector3.one;
		tempBoy.transform.localPosition = Vector3.zero;
		
		tempBoy.SetPose( CommonDefine.eBoyPoseType.Pose_WholeBody, false );
		tempBoy.SetEmotion( 0 );
	}
	
	public void OnGoSpinOffPage()
	{
        Singleton<GameBase>.Instance.backManager.isDontUseESC = false;
        // The boy is stored for the room scene before the close event makes the end object manager
        // change scenes.
        Singleton<GameBase>.Instance.dataManager.characterData.hisRoomCharacter = m_CurDateBoyType;
        StorySceneManager.Instance.EndStory(false);
        EventManager.EVENT_STORY_END_OBJECT_CLOSE(CommonDefine.eScene.Scene_HisRoom);
	}
}
