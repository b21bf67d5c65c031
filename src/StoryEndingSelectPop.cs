/*
 * Fills the ending selection popup with six units, one for each character type 0 to 5, marking
 * each as happy when its type is in the stored happy-ending list, then asks the grid to lay them
 * out.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryEndingSelectPop : RPopupController
{
	public StoryEndingSelectUnit endingSelectUnit;
	public GameObject unitRoot;
	public UIGrid unitGrid;
	
	public override void OnOpenPopup ()
	{
		List<CommonDefine.eCharacterType> happyEndingBoyList = Singleton<GameBase>.Instance.dataManager.storyData.GetHappyEndingBoyList();
		
		for( int i = 0; i < 6; i++ )
		{
			CharacterInfoData storyBoyInfo = Singleton<GameBase>.Instance.dataManager.characterData.GetCharacterInfo( (CommonDefine.eCharacterType)i);
			
			float targetLike = System.Convert.ToSingle(storyBoyInfo.maxLikeValue);
			float boyAttraction = Singleton<GameBase>.Instance.dataManager.characterData.GetCharacterAttractive( (CommonDefine.eCharacterType)i);
			float girlAttraction = Singleton<GameBase>.Instance.dataManager.characterData.GetGirlAttractionValue();
			
			StoryEndingSelectUnit tempUnit = Instantiate( endingSelectUnit ) as StoryEndingSelectUnit;
			tempUnit.transform.parent = unitRoot.transform;
			tempUnit.transform.localScale = Vector3.one;
			tempUnit.transform.localPosition = Vector3.zero;
			
			// A null list marks every unit as not happy.
			bool isHappyEnding = (happyEndingBoyList != null && 
								 happyEndingBoyList.Contains( (CommonDefine.eCharacterType)i ));
			// The loop index is cast to both eCharacterType and eEndingType, so values 0 to 5 of
			// the two enums must refer to the same character.
			tempUnit.SetSelectUnit(isHappyEnding, (CommonDefine.eCharacterType)i, (CommonDefine.eEndingType)i, this);
		}
		
		unitGrid.repositionNow = true;
	}
}
