using UnityEngine;

public class MyRoomShowController : MonoBehaviour
{
	const string SHOW_ALL_KEY = "SHOW_All_DECO";
	const string SHOW_ROOM_KEY = "SHOW_ONLY_DECO";

	public UITweener[] visibleObjTweener;
	public UILabel showBtnLabel;
	public GameObject characterObj;

	/// <summary>
	/// True means the covering UI and the character are shown.
	/// </summary>
	bool m_isShowAll = true;	//가린개 보이는 상황

	private void OnEnable()
	{
		InitObj();
	}
	
	void InitObj()
	{
		for(int i=0; i<visibleObjTweener.Length; i++)
		{
			visibleObjTweener[i].enabled = false;
			visibleObjTweener[i].ResetToBeginning();
		}

		// Each time the object is enabled, the view resets to show everything.
		m_isShowAll = true;

		ShowBtnToggleControl();
	}

	public void OnShowCtrlBtn()
	{
		m_isShowAll =!m_isShowAll;

		ShowBtnToggleControl();
		DoShowEffect();
	}

	void ShowBtnToggleControl()
	{
		// The label names the state a tap will switch to, not the current one.
		showBtnLabel.text = !m_isShowAll ? Localization.Get( SHOW_ALL_KEY ) : Localization.Get( SHOW_ROOM_KEY );

		characterObj.SetActive(m_isShowAll);
	}

	void DoShowEffect()
	{
		for(int i=0; i<visibleObjTweener.Length; i++)
		{
			visibleObjTweener[i].enabled = true;
			
			if(!m_isShowAll)
			{
				visibleObjTweener[i].PlayForward();
			}
			else
			{
				visibleObjTweener[i].PlayReverse();
			}
		}
	}

}
