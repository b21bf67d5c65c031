/*
 * Tab bar of boy buttons for the record screen. Start creates six tabs for character values 0 to
 * 5, then selects the boy saved in the UI data, or defaultShowBoyType when none is saved.
 * OnSelectBoy always leaves the episode layer, and for a new boy it highlights that boy's tab,
 * shows his character and refreshes the date page.
 */
using UnityEngine;
using System.Collections.Generic;

public class RecordSelectBoyManager : MonoBehaviour
{
	public RecordDateBoyBtnUnit boyBtnUnit;
	
	public UIGrid unitGrid;
	
	public GameObject unitRoot;
	
	public RecordCharacterManager selectBoyMng;
	
	public CommonDefine.eCharacterType defaultShowBoyType;
	
	public RecordEpisodeManager episodeMng;
	
	public RecordDateManager dateMng;
	
	private List<RecordDateBoyBtnUnit> boyBtnList = new List<RecordDateBoyBtnUnit>();
	
	/// <summary>
	/// Starts as Undefine, so the first selection made in Start passes the repeat check unless that
	/// selection is itself Undefine.
	/// </summary>
	private CommonDefine.eCharacterType m_CurSelectBoy = CommonDefine.eCharacterType.Undefine;
	
	private void Start ()
	{
		for(int i = 0; i < 6 ; i++)
		{
			RecordDateBoyBtnUnit _unit = GameObject.Instantiate(boyBtnUnit) as RecordDateBoyBtnUnit;
			
			_unit.gameObject.SetActive(true);
			
			_unit.transform.parent = unitRoot.transform;
			_unit.transform.localPosition = Vector3.zero;
			_unit.transform.localScale = Vector3.one;
			
			_unit.SetUnit((CommonDefine.eCharacterType)i);
			
			boyBtnList.Add(_unit);
		}
		
		unitGrid.repositionNow = true;
		
		CommonDefine.eCharacterType _curType = GameBase.Instance.dataManager.UIdata.selectRecordTapBoy;
		
		//말미에 저장된 UI데이터에 의해 등장하는 케릭터 변경
		if(_curType.Equals(CommonDefine.eCharacterType.Undefine)) 
		{
			OnSelectBoy(defaultShowBoyType);
		}
		else 
		{
			OnSelectBoy(_curType);
		}
	}
#region PUBLIC FUNC
	public void OnSelectBoy(CommonDefine.eCharacterType _boyType)
	{
		//탭을 누른 다음에 컷신캐릭터 만들 때 에피소드 끄기
		episodeMng.SelectDateBoy();
		
		// Tapping the current boy again still leaves the episode layer but skips rebuilding the
		// character and the album.
		if(m_CurSelectBoy.Equals(_boyType)) return;
		
		m_CurSelectBoy = _boyType;
		
		for(int i=0; i < boyBtnList.Count; i++)
		{
			boyBtnList[i].SelectBoy(_boyType);
		}
		
		selectBoyMng.SelectRecrodBoy(_boyType);
		
		dateMng.SetDateBoy(_boyType);
	}
#endregion
}
