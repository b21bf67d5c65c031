/*
 * Shows the boy selected for a date next to the player's girl character. Each boy-selection event
 * replaces the boy model under boyPrefabRoot with a fresh copy in pose 0 and emotion 0, then plays
 * the change tween. The girl is created once, on the first valid selection, and reused. She is
 * reset to her current look in the normal pose every time.
 */
using UnityEngine;
using System.Collections.Generic;

public class DateShowCharacterController : MonoBehaviour {
	public GameObject boyPrefabRoot;
	public GameObject girlPrefabRoot;

	public GirlObjectUnit girlUnit;

	CommonDefine.eCharacterType curShowBoyType;

	GirlObjectUnit m_GirlUnit;

	public UITweener changeTweener;

	List<BoyObjectUnit> boyUnitList = new List<BoyObjectUnit>();

	void OnEnable() {
		EventManager.EVENT_SELECT_DATE_BOY += EventSelectDateBoy;
	}

	void OnDisable() {
		EventManager.EVENT_SELECT_DATE_BOY -= EventSelectDateBoy;
	}

	/// <summary>
	/// The tween plays even when CreateInviteBoy returns early for Undefine.
	/// </summary>
	void EventSelectDateBoy(CommonDefine.eCharacterType _selectBoyType) {
		CreateInviteBoy(_selectBoyType);
		
		changeTweener.enabled = true;
		changeTweener.ResetToBeginning();
		changeTweener.PlayForward();
	}
	
	void LoadGirlPrefabs() {
		m_GirlUnit = Instantiate(girlUnit) as GirlObjectUnit;
		m_GirlUnit.transform.parent = girlPrefabRoot.transform;
		m_GirlUnit.transform.localPosition = Vector3.zero;
		m_GirlUnit.transform.localScale = Vector3.one;
	}
	
	void CreateInviteBoy(CommonDefine.eCharacterType _type, bool _isForceShow = false) {
		// object.Equals boxes both enum values and compares them by value, so this matches only
		// Undefine.
		if(object.Equals(_type, CommonDefine.eCharacterType.Undefine)) {
			return;
		}
		
		// Old boy models are destroyed at the end of the frame, after the new one has already been
		// added.
		foreach(Transform child in boyPrefabRoot.transform) {
			GameObject.Destroy(child.gameObject);
		}

		BoyObjectUnit _boyObjectUnit = Singleton<GameBase>.Instance.dataManager.characterData.GetBoyObjectUnit(_type);
		_boyObjectUnit = Instantiate(_boyObjectUnit) as BoyObjectUnit;
		_boyObjectUnit.transform.parent = boyPrefabRoot.transform;
		_boyObjectUnit.transform.localScale = Vector3.one;
		_boyObjectUnit.transform.localPosition = Vector3.zero;
		
		_boyObjectUnit.SetPose(CommonDefine.eBoyPoseType.Pose_0, false);
		_boyObjectUnit.SetEmotion(0);
		
		// A boy who is not the saved couple-look boy has his previous look applied through
		// SetBoyPrevLook.
		if(!Singleton<GameBase>.Instance.dataManager.characterData.GetCoupleLookBoy().Equals(_type)) {
			Singleton<GameBase>.Instance.dataManager.characterData.SetBoyPrevLook(_type, true);
		}
		
		// Created lazily here and kept in m_GirlUnit, so later selections reuse the same girl
		// object.
		if(m_GirlUnit == null) {
			LoadGirlPrefabs();
		}
		
		m_GirlUnit.SetChangeGirlPose(CommonDefine.eGirlLookType.NowLook, CommonDefine.eCouplePoseType.Normal, CommonDefine.eOldType.Default);
		m_GirlUnit.SetEmotion(0);
	}
	
	void LoadBoyResource(CommonDefine.eCharacterType _type) {
		BoyObjectUnit _boyObjectUnit = Singleton<GameBase>.Instance.dataManager.characterData.GetBoyObjectUnit(_type);
		_boyObjectUnit = Instantiate(_boyObjectUnit) as BoyObjectUnit;
		_boyObjectUnit.transform.parent = boyPrefabRoot.transform;
		_boyObjectUnit.transform.localScale = Vector3.one;
		_boyObjectUnit.transform.localPosition = Vector3.zero;
		_boyObjectUnit.gameObject.SetActive(false);
		
		_boyObjectUnit.SetPose(CommonDefine.eBoyPoseType.Pose_0, false);
		
		boyUnitList.Add(_boyObjectUnit);
	}
}
