/*
 * Package shop popup with three tabs. Opening restores the don't-show checkbox and shows the tabs
 * marked isStartPop, and the tab buttons switch the visible group. The checkbox stores a flag plus
 * a one-day period, which CheckMenuallyConditionCheck consults when the popup would open
 * automatically.
 */
using UnityEngine;

public class PackagePop : RPopupController {

	public enum eTapGroup
	{
		LimitedTap = 0,
		StoryTap,
		GotyaTap,
		MAXCOUNT,
		Undefine
	}

	public GameObject[] tapGroup;
	public PKSelectTapUnit[] selectTapGroup;
	public UIToggle checkBox;
	public UIGrid taPGrid;

	private string PACK_SHOW_DAY = "pkHideDay";  
	private string IS_SHOW_PK = "isShowPK";  

	public override void OnOpenPopup()
	{
		base.OnOpenPopup ();
		SetCheckBox ();

		// tapGroup and selectTapGroup are parallel arrays: entry i of each belongs to the same
		// tab.
		for (int i = 0; i < selectTapGroup.Length; i++) {
			selectTapGroup[i].SetActiveState(selectTapGroup[i].isStartPop);
			tapGroup[i].gameObject.SetActive(selectTapGroup[i].isStartPop);
		}
	}

    public override bool CheckMenuallyConditionCheck()
    {
        base.CheckMenuallyConditionCheck();
        // Manual opens always proceed; only automatic opens honor the don't-show setting.
        if (isAutoOpen)
        {
            if (IsDontShowPop())
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return true;
        }
    }

	private void SetCheckBox()
	{
		
		checkBox.value = bool.Parse (GameBase.Instance.dataManager.GetData(IS_SHOW_PK, "false"));
	}

	public void OnEndLimitedEvent()
	{
		// Indexes follow eTapGroup: 0 is the limited tab and 1 the story tab.
		this.selectTapGroup [0].isStartPop = false;
		this.selectTapGroup [1].isStartPop = true;
		selectTapGroup [0].gameObject.SetActive (false);
		OnSelectTapBtn (PackagePop.eTapGroup.StoryTap);
		taPGrid.repositionNow = true;
	}
	
	public void OnSelectTapBtn(eTapGroup _tapType)
	{
		for (int i = 0; i < tapGroup.Length; i++) {
			tapGroup[i].SetActive(i.Equals((int)_tapType));
			selectTapGroup[i].SetActiveState(i.Equals((int)_tapType));
		}

	}
	
	 
	private bool IsDontShowPop()
	{
		// The isShowPK flag is true when the player chose not to see the popup.
		string _hideDay = GameBase.Instance.dataManager.GetData (IS_SHOW_PK, "false");
		bool isdontshow = bool.Parse (_hideDay);
		if (isdontshow) {
			Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~isDontShowPackPop");
			// Once the one-day period has passed, the flag is reset to false and the popup shows
			// again.
			if (GameBase.Instance.timeCheckManager.IsPastLimitedDay (PACK_SHOW_DAY, true)) {
				OnDontShowTodayCheck(false);
				return false;
			}
			return true;
		}
		
		return false;
	}
	
	public void OnDontShowTodayCheck(bool _isCheck)
	{
		// Unchecking only clears the flag; the one-day period is saved only when checking.
		GameBase.Instance.dataManager.SaveCurData (IS_SHOW_PK, _isCheck.ToString());
		if(_isCheck){
			GameBase.Instance.timeCheckManager.SaveLimitedDay(PACK_SHOW_DAY, TimeCheckManager.eTimerType.Day, 1, true);
		}
	}
}
