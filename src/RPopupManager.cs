using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 전체 팝업 컨트롤러 매니저
/// </summary>
public class RPopupManager : MonoBehaviour {
	//전체 팝업 루트
	public GameObject 		popupRoot;
	//공용팝업
	public CommonPop 		commonPopupObj;

	public TweenScale 		tweenScale;
	public TweenAlpha 		TweenAlpha;
	
	private int popupDepth = 0;
	
	//팝업연결 대기 리스트
	private List<RPopupController> m_WaitPopupList 	   = new List<RPopupController>();
	//현재 팝업 List
	private List<RPopupController> m_ShowPopupList 	   = new List<RPopupController>();
	
	void OnEnable()
	{
		EventManager.EVENT_CLOSE_CURPOP += EventClosePopup;
	}
	
	void OnDisable()
	{
		EventManager.EVENT_CLOSE_CURPOP -= EventClosePopup;
	}
	
	private void EventClosePopup ()
	{	
		// The closing popup is assumed to be index 0, the front of the show list.
		if(m_ShowPopupList.Count > 0) {
			m_ShowPopupList.RemoveAt(0);
		}
		
		// Depth restarts only once no popup children remain under the root.
		if(GetCurPopupCount() <= 0)
			popupDepth = 0;

		CheckOpenPop();
	}
	
	/// <summary>
	/// 팝업 추가 
	/// </summary>
	/// <param name='_popup'>
	/// _popup 팝업오브젝트(프리팹)
	/// </param>
	/// <param name='_isUseParticleCam'>
	///  _isUseParticleCam : particle를 사용여부 
	/// </param>
	public void AddPopup (RPopupController _popup, bool _isUseParticleCam = false) {
		// With nothing shown or waiting the popup opens at once; otherwise it waits its turn.
		if(IsNullList()) {
			OpenPopupForce(_popup,_isUseParticleCam);
		} else {
			m_WaitPopupList.Add(_popup);
			CheckOpenPop();
		}
	}
	
	/// <summary>
	/// 강제로 팝업 추가
	/// </summary>
	public void AddForcePopup ( RPopupController _popup, bool _isUseParticleCam = false) {
		if(IsNullList()) {
			OpenPopupForce(_popup,_isUseParticleCam);
		} else {
			// Jumps the wait queue but still waits for the current popup to close.
			m_WaitPopupList.Insert (0,_popup);
			CheckOpenPop();
		}
	}
	
	/// <summary>
	/// 즉시 팝업 보여줘야 하는 팝업을 강제로 최상위로 넣는다.
	/// </summary>
	public void InsertForceMenuallyPopup(RPopupController _popup)
	{
		m_ShowPopupList.Insert(0,_popup);
	}
	public void CheckOpenPop () {
		if(m_ShowPopupList.Count <= 0 && m_WaitPopupList.Count > 0) {
			// Queued popups open one at a time, only when the show list is empty.
			m_ShowPopupList.Add(CreatePopup(m_WaitPopupList[0]));
			m_WaitPopupList.RemoveAt(0);
		} else {
			Singleton<GameBase>.Instance.pageEffectManager.SetParticleCamEnable(true);
		}
	}
	
	public bool IsNullList() {
		if(m_ShowPopupList.Count <= 0 && m_WaitPopupList.Count <= 0) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// 현재 팝업 강제 종료
	/// </summary>
	public void RemoveForceCurPop() {
		if(m_ShowPopupList.Count > 0) {
			m_ShowPopupList[0].OnClosePopupForce();
		}

		CheckOpenPop();
	}
	
	/// <summary>
	/// 강제로 팝업 오픈
	/// </summary>
	public void OpenPopupForce ( RPopupController _popup, bool _isUseParticleCam = false) {
		// Each forced open raises depth by ten, so stacked popups draw above earlier ones: the
		// first gets 1000 + 1 + 10.
		popupDepth ++;

		RPopupController newPop = CreatePopup(_popup, _isUseParticleCam);
		// Forced popups go to the front, so the next close event removes this one first.
		m_ShowPopupList.Insert(0,newPop);
		newPop.SetPanelDepth(m_ShowPopupList.Count + popupDepth*10+1000);
	}
	
	public int GetCurPopupCount () {
		int resultInt = 0;
		Transform popupRoot = Singleton<GameBase>.Instance.popupRoot.transform;
		foreach (Transform chlid in popupRoot) {
			resultInt ++;
		}
		
		return resultInt;
	}
	
	/// <summary>
	/// A given particle camera flag is set before OnOpenPopup reads it; without one the copy keeps
	/// the template's flag.
	/// </summary>
	private RPopupController CreatePopup ( RPopupController _CopyPopup, bool? _isUseParticleCam = null ) {
		RPopupController mPopup = (RPopupController)Instantiate(_CopyPopup);
		 
		mPopup.isOpenPopup 		= true;
		mPopup.transform.parent 	= popupRoot.transform;
		mPopup.transform.localScale = Vector3.one;
		mPopup.transform.localPosition = Vector3.zero;
		if(_isUseParticleCam.HasValue)
			mPopup.isUseParticleCam = _isUseParticleCam.Value;
		
		mPopup.OnOpenPopup();
		
		return mPopup;
	}
	
	// 공용 팝업 생성
	public void CreateCommonPopup (GameObject _targetObj, string _okMethod, string _cancelMethod, string _title, string _ment, string _okBtnKey, string _cancelBtnKey = "", bool _isUseCloseBtn = false, bool _isCustomStringColor = false) {
		commonPopupObj.Create(_targetObj, _okMethod , _cancelMethod, _title, _ment, _okBtnKey, _cancelBtnKey, _isUseCloseBtn, _isCustomStringColor);
		// The shared common popup is configured first, then a copy of it is opened.
		OpenPopupForce(commonPopupObj);
	}
	
	public void ShowCurListInfo ()
	{
		for(int i=0; i<m_ShowPopupList.Count; i++)
		{
			Debug.LogFormat("[{0}]CurList : {1}",i,m_ShowPopupList[i].name);
		}
	}
}
