/*
 * Base class for popups run by RPopupManager. The manager instantiates a copy, marks it with
 * isOpenPopup, parents it under the popup root and calls OnOpenPopup, which records the popup's
 * conditions and sets the particle camera. Start then plays the open sound and tweens. Closing
 * raises EVENT_CLOSE_CURPOP, which makes the manager drop the front of its show list and open the
 * next waiting popup, then destroys the object; subclasses here call the base first.
 */
using UnityEngine;

/// <summary>
/// 전체 팝업 컨트롤러 
/// </summary>
public class RPopupController : MonoBehaviour {
	
    [SerializeField] private string m_PrefKey;
    [SerializeField] private Conditions[] m_PopupConditions;
	
	public UIPanel popupPanel;
	[HideInInspector]
	public bool isUseParticleCam;
	
	[HideInInspector]
	public bool isOpenPopup;

	public bool isStartPopup;
	
	/// <summary>
	/// 팝업을 실행했을때 보낼 GameObject
	/// </summary>
	public GameObject sendMsgObject;
	/// <summary>
	/// 팝업을 실행했을때 날릴 메세지 
	/// </summary>
	public string sendMsgMethodName;
	
	public bool isMenuallyPop = false;
	
	public GameObject popTweenGroup;
	public UIPanel[] childPanel;
	
	[HideInInspector]
	public bool isAutoOpen;
	
	public string openSoundName = string.Empty;

    public object Clone()
    {
        // Shallow copy: reference fields such as the arrays and panels are shared with the source.
        return base.MemberwiseClone();
    }

	public Conditions[] PopupConditions
	{
		get { return m_PopupConditions; }
	}

	/// <summary>
	/// 팝업오픈시에 팝업컨트롤러에서 팝업기능을 실행시킬수있다
	/// </summary>
	public virtual void OnOpenPopup() {

        UpdateCondition();
		
		Singleton<GameBase>.Instance.pageEffectManager.SetParticleCamEnable(isUseParticleCam);
		
		// Manual popups opened outside the manager are pushed to the front of the show list; the
		// manager lists the copies it opens itself.
		if(isMenuallyPop && !isOpenPopup)
			Singleton<GameBase>.Instance.popupManager.InsertForceMenuallyPopup(this);
	}
	
	void Start () {
		SetPopOpenEffect();
	}
	
	public void PopupConditionCheck ()
	{
		// The base check always passes; subclasses override CheckMenuallyConditionCheck to keep
		// the popup out of the queue.
		if(CheckMenuallyConditionCheck())
		{
			Singleton<GameBase>.Instance.popupManager.AddPopup(this);
		}
	}

	public virtual bool CheckMenuallyConditionCheck()
	{
		return true;
	}

    private void UpdateCondition()
    {
		for (int i = 0; i < m_PopupConditions.Length; i++)
        {
            // Each condition is updated under this popup's m_PrefKey when it opens.
            Singleton<GameBase>.Instance.dataManager.conditionData.UpdateCondition(m_PopupConditions[i],m_PrefKey);
        }

    }

	public virtual void OnClosePopupForce () {
		OnClosePopup();
		Debug.Log("=================whosCalling???");
	}
	
	// 팝업을 종료할때(삭제 해야할 명령)
	public virtual void OnClosePopup () {
		
		// Raised before destroying, so RPopupManager removes index 0 of its show list, whichever
		// popup is closing, and opens the next waiting one.
		EventManager.EVENT_CLOSE_CURPOP ();
		
		if(null!=this.gameObject)
		{
			DestroyObject(this.gameObject);
		}
	}
	
	public virtual void SetPanelDepth(int _depth)
	{
		popupPanel.depth = _depth;

		for (int i=0; i<childPanel.Length; i++)
		{
			// Child panels sit just above the popup: depth 1011 gives children 1012, 1013 and so
			// on. OpenPopupForce passes count + popupDepth*10 + 1000, e.g. 1011 for the first
			// popup.
			childPanel[i].depth = _depth + 1 + i;
		}
	}
	
	void SetPopOpenEffect ()
	{
		AudioController.Play(!string.IsNullOrEmpty(openSoundName)?openSoundName:"effect_popup");
		
		if(popTweenGroup == null) {
			return;
		}
		
		UIPanel panel = popTweenGroup.GetComponent<UIPanel>();
		if(panel == null)
		{
			panel = popTweenGroup.AddComponent(typeof(UIPanel)) as UIPanel;	
		}
		
		// Start runs after OpenPopupForce has set popupPanel.depth, so the tween panel lands one
		// above the final depth.
		panel.depth = popupPanel.depth+1;
		
		// The new tween components copy curve, range and duration from the manager's shared
		// templates and play from the start.
		TweenScale scaleTween = popTweenGroup.AddComponent<TweenScale>();
		TweenAlpha alphaTween = popTweenGroup.AddComponent<TweenAlpha>();
		
		scaleTween.animationCurve = Singleton<GameBase>.Instance.popupManager.tweenScale.animationCurve;
		scaleTween.from = Singleton<GameBase>.Instance.popupManager.tweenScale.from;
		scaleTween.to = Singleton<GameBase>.Instance.popupManager.tweenScale.to;
		scaleTween.duration = Singleton<GameBase>.Instance.popupManager.tweenScale.duration;
		scaleTween.enabled = true;
		scaleTween.ResetToBeginning();
		scaleTween.PlayForward();
		
		alphaTween.animationCurve = Singleton<GameBase>.Instance.popupManager.TweenAlpha.animationCurve;
		alphaTween.from = Singleton<GameBase>.Instance.popupManager.TweenAlpha.from;
		alphaTween.to = Singleton<GameBase>.Instance.popupManager.TweenAlpha.to;
		alphaTween.duration = Singleton<GameBase>.Instance.popupManager.TweenAlpha.duration;
		alphaTween.enabled = true;
		alphaTween.ResetToBeginning();
		alphaTween.PlayForward();
	}
}
