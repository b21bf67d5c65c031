/// <summary>
/// 캐릭터 매니저(이벤트 캐릭터 연출 포함)
/// </summary>

using UnityEngine;
using System;

public class StoryCharacterManager : MonoBehaviour 
{
	#region 재생 캐릭터 타입
	/// <summary>
	/// Entry directions for characters; MAXCOUNT only counts the real values.
	/// </summary>
	public enum eCharacterTransType
	{
		Right,
		Left,
		Center,
		MAXCOUNT,
	}
	#endregion
	
	// 소녀 유닛 데이터
	public GirlObjectUnit girlUnitData;
	private GirlObjectUnit m_GirlUnit;
	
	// 캐릭터 indent tween
	public UITweener[] showTweener;
	
	// root
	public GameObject characterRoot;

	private CharacterObjectController m_CurCharacterObj;
	// Character type
	private CommonDefine.eCharacterType m_CurCharacterType;
	// 캐릭터 출력 연혹 데이터 타입
	private int m_ShowEffectType;
	
	//--------------------------------------
	// 보이,소녀,NPC 오브젝트
	//--------------------------------------
	public BoyObjectUnit boyObject;
	public GirlObjectUnit girlObject;
	public NPCObjectUnit NPCObject;
	//--------------------------------------
	// 현재 화면에 설정되어 있는 캐릭터 타입
	//--------------------------------------
	
	public CommonDefine.eActorType curActorType = CommonDefine.eActorType.Undefine;
	
	/// <summary>
	/// 조건부 선택지 : ','문자열에서 선택지 index 
	/// </summary>
	private int m_CurSelectionIndex = 0;
	
	/// <summary>
	/// 표정 데이터 불러온 후 문자열 분리 
	/// #선택지 포함
	/// </summary>
	/// <param name="_emotionString">_emotion string</param>
	/// <returns>연출 표정에 대한 index</returns>
	private int GetCurEmotionIndex(string _emotionString)
	{
		string[] _emotionArr = _emotionString.Split(',');
		
		// 분리 한 개 이상이면(선택지 중 텍스트 에 의한 설정)
		if (_emotionArr.Length > 1)
		{
			// The stored selection index must be inside the list or the array access throws.
			m_CurSelectionIndex = Convert.ToInt32(StorySceneManager.Instance.storyDataMng.GetLastSelectionIndex());
		}
		else
		{
			m_CurSelectionIndex = 0;
		}
		
		// 현재 들어온 emotion string
		string _emotionStr = _emotionArr[m_CurSelectionIndex];

		return Convert.ToInt32(_emotionStr);
	}
	
	/// <summary>
	/// Same selection rule as emotions; an empty string yields Pose_0 and each entry must be an
	/// eBoyPoseType name.
	/// </summary>
	private CommonDefine.eBoyPoseType GetCurPoseType(string _poseTypeString)
	{
		string _curType = string.Empty;

		if (string.IsNullOrEmpty(_poseTypeString))
		{
			_curType = CommonDefine.eBoyPoseType.Pose_0.ToString();
		}
		else
		{
			string[] _poseTypeArr = _poseTypeString.Split(',');
			
			// 분리 한 개 이상이면(선택지 중 텍스트 에 의한 설정)
			if (_poseTypeArr.Length > 1)
			{
				m_CurSelectionIndex = Convert.ToInt32(StorySceneManager.Instance.storyDataMng.GetLastSelectionIndex());
			}
			else
			{
				m_CurSelectionIndex = 0;
			}
			_curType = _poseTypeArr[m_CurSelectionIndex];
		}
		
		return 
			(CommonDefine.eBoyPoseType) Enum.Parse(typeof(CommonDefine.eBoyPoseType), _curType);		
	}
	
	//--------------------------------------
	// Public functions
	//--------------------------------------
	
	/// <summary>
	/// character
	/// </summary>
	/// <param name="_characterType">_character type</param>
	/// <param name="_showEffectType">_show effect type</param>
	/// <param name="_emotionType">_emotion type</param>
	/// <param name="_poseType">_pose type</param>
	public void SetCharacter(string _characterType, int _showEffectType, 
		string _emotionType, string _oldType, string _poseType, string _defaultAcc, bool _isChangeLookForce)
	{
		// 기존 케릭터 삭제
		ResetCharacterRoot();
		
		CommonDefine.eCharacterType _curType 
			= (CommonDefine.eCharacterType) Enum.Parse(typeof(CommonDefine.eCharacterType), _characterType);
		
		// 스토리 store에서 받아온 emotion 타입
		int _emotionNum = 0;
		if (!string.IsNullOrEmpty(_emotionType))
		{
			_emotionNum = GetCurEmotionIndex(_emotionType);
		}
		
		CommonDefine.eOldType _curOldType;
		
		if (string.IsNullOrEmpty(_oldType))
		{
			_curOldType = CommonDefine.eOldType.Default;
		}
		else
		{
			_curOldType 
				= (CommonDefine.eOldType) System.Enum.Parse(typeof(CommonDefine.eOldType), _oldType);
		}
		
		//--------------------------------------
		//	보이
		//--------------------------------------
		if ((int)_curType < 6)
		{
			curActorType = CommonDefine.eActorType.boy;
			
			// 보이 포즈 타입
			CommonDefine.eBoyPoseType _poseIndex;
			if (string.IsNullOrEmpty(_poseType))
			{
				_poseIndex = CommonDefine.eBoyPoseType.Pose_0;
			}
			else
			{
				_poseIndex = GetCurPoseType(_poseType);
			}
			
			// The default accessory is on when no value is given; ON and OFF are mapped to true
			// and false, and any text Convert.ToBoolean rejects turns it off.
			string _isOnDefaultAcc = "true";
			
			if (!string.IsNullOrEmpty(_defaultAcc))
			{
				_isOnDefaultAcc = _defaultAcc.Replace("ON", "true")
										.Replace("OFF", "false");
			}
			
			// default acc
			if (string.IsNullOrEmpty(_isOnDefaultAcc))
			{
				_isOnDefaultAcc = "false";
			}
			
			bool _isOn = false;
			try
			{
				_isOn = Convert.ToBoolean(_isOnDefaultAcc);
			}
			catch
			{
				_isOn = false;
			}
			
			// 보이 오브젝트 보여주기
			SetBoyObject (_curType, _emotionNum, _curOldType, _poseIndex, _isOn, _isChangeLookForce);
		}
		//--------------------------------------
		//	소녀
		//--------------------------------------
		else if (_curType == CommonDefine.eCharacterType.girl)
		{
			curActorType = CommonDefine.eActorType.girl;
			
			// 소녀 오브젝트 보여주기
			SetGirlObject(_emotionNum, _curOldType);
		}
		//--------------------------------------
		//	기타
		//--------------------------------------
		else
		{
			curActorType = CommonDefine.eActorType.npc;
			SetNPCObejct(_curType, _emotionNum, _curOldType);
		}
		
		// The entrance tween runs for every actor type, so _showEffectType must be a valid index
		// into showTweener.
		DoPlayShowTween(_showEffectType);
	}
	
	/// <summary>
	/// Only reaches the boy when the current actor is a boy, because boyObject keeps the last boy
	/// even after another actor replaces it.
	/// </summary>
	public void SetBoyScar(bool _isOnScar, bool _isOnBand)
	{
		// 현재 케릭터의 타입이 보이와 같다면 > 전달
		if (curActorType == CommonDefine.eActorType.boy)
		{
			boyObject.SetScarObject(_isOnScar, _isOnBand);
		}
	}
	
	/// <summary>
	/// Character 다 보여지게 한다..
	/// </summary>
	/// <param name="_isVisible">_is visible</param>
	public void SetCharacterVisible(bool _isVisible)
	{
		characterRoot.SetActive(_isVisible);
	}

	/// <summary>
	/// reset transform
	/// </summary>
	public int[] resetPosIndex;
	
	//--------------------------------------
	// Character setting functions
	//--------------------------------------
	
	/// <summary>
	/// 보이 프리팹
	/// </summary>
	/// <param name="_characterType">캐릭터 타입(boy_1~6)</param>
	/// <param name="_emotionNum">표정</param>
	/// <param name="_oldType">old look or school look</param>
	/// <param name="_poseType">포즈 타입(1~10)</param>
	/// <param name="_isOnDefaultACC">default acc on/off</param>
	/// <param name="_isChangeLookForce">true 일때는 친구룩으로 대체</param>
	private void SetBoyObject(CommonDefine.eCharacterType _characterType, int _emotionNum, 
		CommonDefine.eOldType _oldType, CommonDefine.eBoyPoseType _poseType, bool _isOnDefaultACC, bool _isChangeLookForce)
	{
		// load boyprefab
		boyObject = (BoyObjectUnit) Instantiate(
			Singleton<GameBase>.Instance.dataManager.characterData.GetBoyObjectUnit(_characterType));
		
		boyObject.transform.parent = characterRoot.transform;
		boyObject.transform.localScale = Vector3.one;
		boyObject.transform.localPosition = Vector3.zero;
		boyObject.SetOldGroup(_oldType);
		
		// 친구룩 강제 여부
		if (_isChangeLookForce)
		{
			boyObject.SetChangeLookForce(_characterType, 0, false, _emotionNum, _poseType);
		}
		else
		{
			switch (_oldType)
			{
				// 학교룩일경우
				case CommonDefine.eOldType.SchoolLook:
					boyObject.SetHighSchool(_poseType, _emotionNum);
					break;
				// 일반 복장일경우
				case CommonDefine.eOldType.Default :
					boyObject.SetPose(_poseType, false);
					
					// Default Accessory On/Off
					boyObject.SetBoyDefaultAcc(_isOnDefaultACC);
					
					// Default Character
					boyObject.SetEmotion(_emotionNum);
					break;
			}
			
			// 흉터 설정
			boyObject.SetScarObject(StorySceneManager.Instance.objectMng.isUseScarObject, StorySceneManager.Instance.objectMng.isUseBandObject);
		}
	}
	
	/// <summary>
	/// 소녀 캐릭터 셋팅
	/// </summary>
	/// <param name="_emotionNum">_emotion index</param>
	/// <param name="_oldType">_old type</param>
	private void SetGirlObject(int _emotionNum, CommonDefine.eOldType _oldType)
	{
		// 프리팹 로드 
		LoadGirlPrefabs();

		// Girl old types other than Default and SchoolLook get the prefab but no pose or emotion.
		switch (_oldType)
		{
			case CommonDefine.eOldType.Default:
				// default look 설정 및 포즈 설정 
				m_GirlUnit.SetChangeGirlPose(CommonDefine.eGirlLookType.NowLook, 
					CommonDefine.eCouplePoseType.Normal, 
					_oldType);
					
				// emotion 설정
				m_GirlUnit.SetEmotion(_emotionNum);
				
				break;
			case CommonDefine.eOldType.SchoolLook:
				// hisschool pose 설정
				m_GirlUnit.SetHischoolPose(_emotionNum);
				break;
		}
	}
	
	/// <summary>
	/// 소녀 프리팹 로드 및 화면에 보여주기
	/// </summary>
	private void LoadGirlPrefabs()
	{
		// load prefab
		m_GirlUnit = (GirlObjectUnit) Instantiate(girlUnitData);
		m_GirlUnit.transform.parent = characterRoot.transform;
		m_GirlUnit.transform.localPosition = Vector3.zero;
		m_GirlUnit.transform.localScale = Vector3.one;
	}
	
	/// <summary>
	/// NPC캐릭터 셋팅(NPC character not have a poses except of emotion)
	/// </summary>
	/// <param name="_characterType"></param>
	/// <param name="_emotionNum"></param>
	private void SetNPCObejct(CommonDefine.eCharacterType _characterType, int _emotionNum, CommonDefine.eOldType _oldType)
	{
		// load npc prefabs
		NPCObjectUnit _npc = (NPCObjectUnit) Instantiate(
			Singleton<GameBase>.Instance.dataManager.characterData.GetNPCUnit(_characterType));
		
		_npc.transform.parent = characterRoot.transform;
		_npc.transform.localScale = Vector3.one;
		_npc.transform.localPosition = Vector3.zero;

		// story data 확인 후 npc 설정
		_npc.SetNPC(_emotionNum, _oldType);
	}
	
	/// <summary>
	/// Every entrance tween is rewound and disabled so only the selected one plays.
	/// </summary>
	private void ResetTweener()
	{
		for (int i = 0; i < showTweener.Length; i++)
		{
			showTweener[i].ResetToBeginning();
			showTweener[i].enabled = false;
		}
	}
	
	
	/// <summary>
	/// 캐릭터 들어오는 모션 출력
	/// </summary>
	private void DoPlayShowTween( int _showEffectType )
	{
		ResetTweener();
		
		showTweener[_showEffectType].enabled = true;
		
		showTweener[_showEffectType].PlayForward();
		
		// Effects listed in resetPosIndex snap the root back to the origin; the others reset only
		// its scale and keep the tweened position.
		if (IsResetPos(_showEffectType))
		{
			characterRoot.transform.localPosition = Vector3.zero;
		}
		else
		{
			characterRoot.transform.localScale = Vector3.one;
		}
	}
	
	/// <summary>
	/// 초기화되는 좌표
	/// </summary>
	/// <param name="_effectIndex"></param>
	/// <returns></returns>
	private bool IsResetPos(int _effectIndex)
	{
		for (int i = 0; i < resetPosIndex.Length; i++)
		{
			if ( _effectIndex.Equals( resetPosIndex[i] ))
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// root game object 하위 오브젝트 중 생성되어 있는것들은 리셋시킨다.
	/// </summary>
	private void ResetCharacterRoot()
	{
		foreach (Transform _deleteObj in characterRoot.transform)
		{
			Destroy(_deleteObj.gameObject);
		}
	}
}
