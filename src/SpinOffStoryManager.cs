/*
 * Keeps spin-off story buttons up to date with purchases. While enabled, it listens for
 * EVENT_BUY_BOY_LOOK. For spin-off looks, it refreshes the button at the bought index for the His
 * Room character and stores the boy and index for ShowToast.
 */
using UnityEngine;

public class SpinOffStoryManager : MonoBehaviour 
{
	public SpinOffStoryUnit[] spinOffStoryUnit;

	public HisRoomTip tipMent;

	CommonDefine.eCharacterType m_boyType;
	int m_Index = 0;

	public ChangeLookPop changeLookPop;

	void OnEnable()
	{
		EventManager.EVENT_BUY_BOY_LOOK += EventBuySpinOffItem;
	}
	void OnDisable()
	{
		EventManager.EVENT_BUY_BOY_LOOK -= EventBuySpinOffItem;
	}
	void EventBuySpinOffItem( CommonDefine.eCharacterType _boyType, CommonDefine.eBoyLookType _lookType, int _index )
	{
		if ( _lookType != CommonDefine.eBoyLookType.SpinOffLook ) return;

		CommonDefine.eCharacterType characterType = Singleton<GameBase>.Instance.dataManager.characterData.hisRoomCharacter;
		// The look index picks the story unit directly, so spinOffStoryUnit must have an entry for
		// every index that can be bought.
		spinOffStoryUnit[_index].SetCurStoryBtn( characterType );
		m_boyType = _boyType;
		m_Index = _index;
	}

	public void ShowToast()
	{
		// The story number shown is 1-based, so index 1 reads as 2.
		string ment = string.Format( Localization.Get("SPINOFF_STORY_OPEN") , Singleton<GameBase>.Instance.dataManager.characterData.GetBoyName(m_boyType), (m_Index+1));
		tipMent.DoShowTipToast(ment);
	}

	//히스룸 진입시 호출되는 perform
	public void SetSpinOffStory()
	{
		CommonDefine.eCharacterType characterType = Singleton<GameBase>.Instance.dataManager.characterData.hisRoomCharacter;
		for ( int i = 0 ; i < spinOffStoryUnit.Length ; ++i )
		{
			spinOffStoryUnit[i].SetCurStoryBtn( characterType );
		}
	}
}
