/*
 * Switches the waiting room between its places. On Awake it restores the last place from UIdata,
 * activates only that place's controller, stores the choice back and highlights the matching
 * toggle buttons. While enabled, it listens for the collider event and turns every collider in
 * colliderItem on or off.
 */
using UnityEngine;

public class WaitPlaceManager : MonoBehaviour 
{
	public enum eWaitPlaceType
	{
		MyRoom,
		OutSide,
		MAXCOUNT,
		Undefine
	}
	
	[SerializeField]private WaitPlaceController[] m_WaitPlaceObjs;
	/// <summary>
	/// Starting at MAXCOUNT guarantees that the first OnChangeTapBtn call, made from Awake, is
	/// never skipped as a repeat.
	/// </summary>
	[HideInInspector]public eWaitPlaceType curPlaceType = eWaitPlaceType.MAXCOUNT;
	
	public BoxCollider[] colliderItem;
	void Awake()
	{
		InitTapActive();
	}

	void OnEnable()
	{
		EventManager.EVENT_WAITROOM_COLLIDER_ENABLE += EventColliderEnable;
	}

	void OnDisable()
	{
		EventManager.EVENT_WAITROOM_COLLIDER_ENABLE -= EventColliderEnable;
	}

	void EventColliderEnable(bool _isEnable)
	{
		SetWaitRoomColliderEnable(_isEnable);
	}

	/// <summary>
	/// 대기실 콜라이더 온오프 ..
	/// </summary>
	public void SetWaitRoomColliderEnable(bool _isEnable)
	{
		for (int i = 0; i < this.colliderItem.Length; i ++)
		{
			this.colliderItem[i].enabled = _isEnable;
		}
	}

	/// <summary>
	/// 대기실 초기 공간 뭐 보여줄지 정해서 진입...
	/// </summary>
	void InitTapActive()
	{
		eWaitPlaceType _type = Singleton<GameBase>.Instance.dataManager.UIdata.lastWaitRoomType;
		OnChangeTapBtn(_type);
	}

	public void InitWaitPlace(eWaitPlaceType _type)
	{
		// Only sets the current type and the buttons; it neither activates place objects nor saves
		// the last type.
		this.curPlaceType = _type;
		SetBtn(_type);
	}

	void SetTapActiveAll(bool _isActive)
	{
		// Loops up to MAXCOUNT, so m_WaitPlaceObjs needs at least two entries, ordered MyRoom then
		// OutSide.
		for(int i = 0; i < (int)WaitPlaceManager.eWaitPlaceType.MAXCOUNT; i ++)
		{
			this.m_WaitPlaceObjs[i].gameObject.SetActive(_isActive);
		}
	}

	void SetTapActive(WaitPlaceManager.eWaitPlaceType _type)
	{
		this.curPlaceType = _type;
		SetTapActiveAll(false);
		this.m_WaitPlaceObjs[(int)_type].gameObject.SetActive(true);
		Singleton<GameBase>.Instance.dataManager.UIdata.lastWaitRoomType = _type;
	}
	
	//탭 버튼 온 이벤트
	public void OnChangeTapBtn(eWaitPlaceType _type)
	{
		// Choosing the place already shown does nothing and plays no sound.
		if(this.curPlaceType == _type)		return;
		AudioController.Play("effect_moveroom");		
		SetTapActive(_type);
		SetBtn(_type);
	}

	public TapToggleController[] toggleObjs;	//메인 양쪽 배경 토글버튼...
	
	/// <summary>
	/// 토글버튼 변경해줌..
	/// </summary>
	/// <param name="_type">Type.</param>
	public void SetBtn(WaitPlaceManager.eWaitPlaceType _type)
	{
		for(int i = 0; i < this.toggleObjs.Length; i ++)
		{
			// Each toggle is lit only when its own place type equals the requested one; all others
			// are turned off.
			if(this.toggleObjs[i].waitPlaceType.Equals(_type))
			{
				this.toggleObjs[i].OnSetToggleUI(true);
			}
			else
			{
				this.toggleObjs[i].OnSetToggleUI(false);
			}
		}
	}
}
