/*
 * One boy tab button. SetUnit fixes its boy and name labels and clears the highlight, and
 * SelectBoy stores the selection in the UI data and highlights only the tab whose boy matches.
 */
using UnityEngine;

public class RecordDateBoyBtnUnit : MonoBehaviour 
{
	private const string SELECT_SPRITE_NAME = "tap_p13_1on";
	private const string DESELECT_SPRITE_NAME = "tap_p13_1off";
	
	public GameObject btnOnObj;
	public UILabel[] boyNameLabel;
	
	public CommonDefine.eCharacterType curBoyType = CommonDefine.eCharacterType.Undefine;
	
#region PUBLIC FUNC
	public void SetUnit(CommonDefine.eCharacterType _boyType)
	{
		curBoyType = _boyType;
		
		btnOnObj.SetActive(false);
		
		for(int i = 0; i < boyNameLabel.Length; i++)
		{
			boyNameLabel[i].text = GameBase.Instance.dataManager.characterData.GetBoyName(_boyType);
		}
	}
	
	public void SelectBoy(CommonDefine.eCharacterType _boyType)
	{
		// Every tab writes the same value, and RecordSelectBoyManager.Start reads it back to
		// restore the last selected tab.
		GameBase.Instance.dataManager.UIdata.selectRecordTapBoy = _boyType;
		
		btnOnObj.SetActive(_boyType.Equals(curBoyType));
	}
	
#endregion
}
