/// <summary>
/// 객체(스크립트 제외) 관리(캐릭터, 코스튬, 이펙트(스크린/캐릭터), etc 
/// </summary>
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class StoryObjectManager : MonoBehaviour 
{
	#region 임시
	/// <summary>
	/// These enums are used only inside this class; eAniObjectType doubles as the index into
	/// storyObjUnitArr, so its member order is load-bearing.
	/// </summary>
	private enum eScreenEffectType
	{
		Focus,
		ShakeCam,
		Undefine,
	}
	
	private enum eSpecialClothType
	{
		SchoolLook,
		Undefine,
	}
	
	private enum eAniObjectType
	{
		Elevator,
		ClassDoor,
		Memory,
		Camera,
		Focus,
		Object_Cut,
		MiniCut,
		Illust,
		Competition,
		Prologue,
		MentBox,
		HeartScreenEffect,
		BoySchoolLookWholeBody,
		BoyIntroduceObj,
		Prologue_Nineteen,
		StoryBubbleScript,
		ForceChangeLookBoy,//보이의 룩이 스크립트와 상관없이 바로 바뀔수 있도록 함
		PrologueEndObj,
		
		/// <summary>
		/// ScriptIllust sits after PrologueEndObj, so it maps to the prefab slot right after the
		/// PrologueEndObj one, not next to Illust.
		/// </summary>
		ScriptIllust,
		Undefine,
	}
	#endregion
	
	#region 시나리오 오브젝트 타입
	/// <summary>
	/// object type에 따른 그룹 보여주기 설정 배열
	/// </summary>
	public CommonDefine.eStoryObjectType[] characterActiveFalseObjArr;
	public CommonDefine.eStoryObjectType[] scriptGroupActiveFalseObjArr;
	public CommonDefine.eStoryObjectType[] noMentGroupArr;
	public CommonDefine.eStoryObjectType[] noUseScreenUI;
	/// <summary>
	/// 프리팹 리스트 생성 .(생성 순서 항상 확인도록 주의)
	/// </summary>
	public StoryObjectUnit[] storyObjUnitArr;
	#endregion
	
	#region 현재 스크립트 데이터
	private ScriptData m_CurScriptData;
	#endregion
	
	#region 화면 타입
	
	private List<CommonDefine.eStoryObjectType> m_CharActiveFalseList = new List<CommonDefine.eStoryObjectType>();
	private List<CommonDefine.eStoryObjectType> m_ScriptActiveFalseList = new List<CommonDefine.eStoryObjectType>();
	private List<CommonDefine.eStoryObjectType> m_NoMentList = new List<CommonDefine.eStoryObjectType>();
	private List<CommonDefine.eStoryObjectType> m_NoUseUIList = new List<CommonDefine.eStoryObjectType>();
	#endregion

	#region object
	/// <summary>
	/// 다음 cut 출력 여부
	/// </summary>
	private string m_CurCutImage = string.Empty;
	/// <summary>
	/// 이전 cut 출력 여부
	/// </summary>
	private string m_PrevCutImage = string.Empty;
	public StoryCameraController storyCamController = null;
	#endregion

	#region
	/// <summary>
	/// 흉터 사용 여부 , 밴드사용 유무
	/// </summary>
	public bool isUseScarObject = false;
	public bool isUseBandObject = false;
	#endregion
	
	public GameObject objectRoot;
	public GameObject scriptGroup;
	public GameObject decoUI;

	#region object type 일시...
	/// <summary>
	/// 오브젝트 타입에 따른 케릭터 보여주기 설정
	/// </summary>
	/// <param name="_curObjType">_cur object type</param>
	public void DoByObjType(CommonDefine.eStoryObjectType _curObjType, int _objIndex)
	{
		// 아직 오브젝트 없는 것들 확인용...
		switch(_curObjType)
		{
			// 일반 선택지
			case CommonDefine.eStoryObjectType.Selection:
				StorySceneManager.Instance.selectionMng.SetSelections(m_CurScriptData, _curObjType, false);
				SetScriptMentMenually(string.Empty, string.Empty);
				break;
			// 데이트 선택지
			case CommonDefine.eStoryObjectType.Selection_Date:
				StorySceneManager.Instance.selectionMng.SetSelections(m_CurScriptData, _curObjType, true);
				SetScriptMentMenually(string.Empty, string.Empty);
				break;
			// 선택지 일때 나오는 답변 스크립트
			case CommonDefine.eStoryObjectType.Answer:
				SetAnswer();
				break;
			// 답장 문자
			case CommonDefine.eStoryObjectType.Message_Ring_Receive:
				SetRingControl(StoryPhoneUIController.ePhoneStateType.Message
					, "MESSAGE_RECEIVE", true);
				SetScriptMentMenually(string.Empty, string.Empty);
				break;
			// 보낸 문자
			case CommonDefine.eStoryObjectType.Message_Ring_Send:
				SetRingControl(StoryPhoneUIController.ePhoneStateType.Message
					, "MESSAGE_SEND", false);
				SetScriptMentMenually(string.Empty, string.Empty);
				break;
			// 통화 중
			case CommonDefine.eStoryObjectType.Calling_Ring:
				SetRingControl(StoryPhoneUIController.ePhoneStateType.Calling
					, "CALLING_ALERT", true);
				SetScriptMentMenually(string.Empty, string.Empty);
				break;
			// 문자 연출
			case CommonDefine.eStoryObjectType.Message_Me:
			case CommonDefine.eStoryObjectType.Message_Friend:
			case CommonDefine.eStoryObjectType.Message_Image_Me:
			case CommonDefine.eStoryObjectType.Message_Image_Friend:
				// CharacterType must be an exact eCharacterType name or Enum.Parse throws.
				SetShowMessage(_curObjType
					, m_CurScriptData.FilePath
					, (CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), m_CurScriptData.CharacterType)
					, _objIndex);
				SetScriptMentMenually(string.Empty, string.Empty);
				break;
			case CommonDefine.eStoryObjectType.Message_Script:
				break;
			case CommonDefine.eStoryObjectType.Call:
				break;
			case CommonDefine.eStoryObjectType.StoryObjectCut:
				SetCutImage(m_CurScriptData.FilePath, BundleManager.BundleName.object_cut, CommonDefine.eStoryObjectType.StoryObjectCut, _objIndex);
				break;
			case CommonDefine.eStoryObjectType.MiniCut:
				SetCutImage(m_CurScriptData.FilePath, BundleManager.BundleName.minicut, CommonDefine.eStoryObjectType.MiniCut, _objIndex);
				break;
			case CommonDefine.eStoryObjectType.ElevatorOpen:
				SetElevatorObject(true);
				break;
			case CommonDefine.eStoryObjectType.ElevatorClose:
				SetElevatorObject(false);
				break;
			case CommonDefine.eStoryObjectType.ClassDoorOpen:
				SetClassDoorObject(true, m_CurScriptData.FilePath, _objIndex);
				break;
			case CommonDefine.eStoryObjectType.ClassDoorClose:
				SetClassDoorObject(false, m_CurScriptData.FilePath, _objIndex);
				break;
			case CommonDefine.eStoryObjectType.Memory:
				SetMemoryObject();
				break;
			case CommonDefine.eStoryObjectType.Camera:
				SetCameraObject();
				break;
			case CommonDefine.eStoryObjectType.Illust:
				SetScriptIllust(m_CurScriptData.FilePath, _objIndex);
				break;
			case CommonDefine.eStoryObjectType.Illust_End:
				SetIllust(m_CurScriptData.FilePath, true, _objIndex);
				break;
			case CommonDefine.eStoryObjectType.Illust_NoScript:
				SetIllust(m_CurScriptData.FilePath, false, _objIndex);
				break;
			// 카메라 흔들림 효과
			case CommonDefine.eStoryObjectType.Shake:
				DoCameraShake();
				break;
			// 포커싱 효과 사용
			case CommonDefine.eStoryObjectType.Focus:
				SetFocusObject();
				break;
			case CommonDefine.eStoryObjectType.Ah:
				break;
			// 보이 의상 상처
			case CommonDefine.eStoryObjectType.Scar:
				SetScarGroup(true, false);
				break;
			// 보이 의상 상처, 밴드
			case CommonDefine.eStoryObjectType.Band:
				SetScarGroup(false, true);
				break;
			// 경쟁
			case CommonDefine.eStoryObjectType.Competition:
				// For competitions the line's CharacterType holds the rival and Script_1 and
				// Script_2 hold the win and lose story file paths.
				SetCompetition(m_CurScriptData.CharacterType, m_CurScriptData.Script_1, m_CurScriptData.Script_2);
				break;
			// 프롤로그
			case CommonDefine.eStoryObjectType.Prologue:
				SetPrologue();
				break;
			// 말풍선 박스 
			case CommonDefine.eStoryObjectType.MentBox:
				SetMentBox(m_CurScriptData.Script_1);
				break;
			// 하트 스크린 효과
			case CommonDefine.eStoryObjectType.HeartScreenEffect:
				SetOpenHeartScreenEffect();
				break;
			// 학교 룩으로 전체 보여주기
			case CommonDefine.eStoryObjectType.BoySchoolLookWholeBody:
				SetBoySchoolLookWholeBody(m_CurScriptData.CharacterType, m_CurScriptData.ShowEffectType);
				break;
			case CommonDefine.eStoryObjectType.BoyIntroduceObj:
				SetBoyIntroduceObj();
				break;
			case CommonDefine.eStoryObjectType.Prologue_Nineteen:
				SetPrologueNineteen();
				break;
			case CommonDefine.eStoryObjectType.StoryBubbleScript:
				SetBubbleScript(m_CurScriptData.FilePath, _objIndex);
				break;
			case CommonDefine.eStoryObjectType.ForceChangeLookWholeBody:
				SetBoyLookChangeForceWholeBody(m_CurScriptData.CharacterType);
				break;
			case CommonDefine.eStoryObjectType.PrologueEndObj:
				SetPrologueEndObj();
				break;
		}
	}
	#endregion
	
	private void SetPrologueEndObj()
	{
		StoryPrologueEndObj _prologueEnd = CreateStoryObject(eAniObjectType.PrologueEndObj) as StoryPrologueEndObj;
		_prologueEnd.DoStartPrologueEnd();
	}

	private void SetBoyLookChangeForce(string _boyType)
	{
	}
	
	private void SetBoyLookChangeForceWholeBody(string _boyType)
	{
		CommonDefine.eCharacterType _curType = (CommonDefine.eCharacterType) Enum.Parse(typeof(CommonDefine.eCharacterType), _boyType);
		
		StoryForceLookBoyObject _forceLookObject = CreateStoryObject(eAniObjectType.ForceChangeLookBoy) as StoryForceLookBoyObject;
		
		// 스쿨룩 보여주기
		_forceLookObject.SetBoyLookForce(_curType, 0);
	}
	
	/// <summary>
	/// 말풍선 스크립트 연출
	/// </summary>
	/// <param name="_filePath">_file path(콤마로 구분)</param>
	/// <param name="_objIndex">_obj index(string -> int)</param>
	private void SetBubbleScript(string _filePath, int _objIndex)
	{
		// 캐릭터 보여주기
		StoryBubbleScript _ment = CreateStoryObject(eAniObjectType.StoryBubbleScript) as StoryBubbleScript;
		_ment.SetBubbleScript(GetCurIndexString(_filePath, _objIndex));
	}
	
	/// <summary>
	/// 19페이지 내용 연출
	/// </summary>
	private void SetPrologueNineteen()
	{
		StoryPrologueNineteenObject _prologueNineteen
			= CreateStoryObject(eAniObjectType.Prologue_Nineteen) as StoryPrologueNineteenObject;
		_prologueNineteen.StartStory();
	}
	
	/// <summary>
	/// 보이 인트로 화면
	/// </summary>
	private void SetBoyIntroduceObj()
	{
		// 오브젝트 보여주기
		StoryBoyIntroduceObject _boyIntro = CreateStoryObject(eAniObjectType.BoyIntroduceObj) as StoryBoyIntroduceObject;
		_boyIntro.SetObj();
	}
	
	/// <summary>
	/// 교복 룩 연출 
	/// </summary>
	/// <param name="_boyType">_boy type(1~6)</param>
	/// <param name="_showEffectType">_show effect type(show tween by character type)</param>
	private void SetBoySchoolLookWholeBody(string _boyType, int _showEffectType)
	{
		// 교복 룩 보여주기
		StorySchoolLookWholeBody _schoolLook
			= CreateStoryObject(eAniObjectType.BoySchoolLookWholeBody) as StorySchoolLookWholeBody;
		_schoolLook.SetBoyObject(_boyType, _showEffectType);
	}
	
	/// <summary>
	/// 앱 시작시 하트 스크린 effect 실 
	/// </summary>
	private void SetOpenHeartScreenEffect()
	{
		StoryHeartOpenScreenEffect _heartEffect = CreateStoryObject(eAniObjectType.HeartScreenEffect) as StoryHeartOpenScreenEffect;
		_heartEffect.StartHeartEffect();
	}
	
	/// <summary>
	/// 말풍선 스크립트 보여주기
	/// </summary>
	private void SetMentBox(string _ment)
	{
		// 말풍선 보여주기 
		StoryBoxMentObject _mentBox = CreateStoryObject(eAniObjectType.MentBox) as StoryBoxMentObject;
		_mentBox.SetMent(_ment);
	}
	
	
	/// <summary>
	/// 프롤로그 출력
	/// </summary>
	private void SetPrologue()
	{
		// 프롤로그 출력
		CreateStoryObject(eAniObjectType.Prologue);
	}
	
	/// <summary>
	/// 경쟁 선택지
	/// </summary>
	/// <param name="_competitionNPC">_competition commoner</param>
	/// <param name="_winStoryFilePath">_win story file path</param>
	/// <param name="_loseStoryFilePath">_lose story file path</param>
	private void SetCompetition(string _competitionNPC, string _winStoryFilePath, string _loseStoryFilePath)
	{
		// 현재 스토리 정보
		StoryResourceData _storyResourceData = Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData;
		
		// 경쟁 선택지 출력
		StoryCompetitionObject _compet = CreateStoryObject(eAniObjectType.Competition) as StoryCompetitionObject;
		
		// 경쟁 선택지 초기화
		_compet.InitCompetition(_storyResourceData.storyInfo.StoryNum, 
			_competitionNPC, _winStoryFilePath, _loseStoryFilePath);
	}
	
	
	/// <summary>
	/// 일러스트 연출 출력
	/// </summary>
	/// <param name="_fileName">_file name</param>
	/// <param name="_isEndIllust">_is end illust</param>
	private void SetIllust(string _fileName, bool _isEndIllust, int _curObjIndex)
	{
		StoryIllustObjectUnit _illust = CreateStoryObject(eAniObjectType.Illust) as StoryIllustObjectUnit;
		
		// 일러스트 출력
		_illust.SetIllust(_fileName, true, _isEndIllust);
	}
	
	
	private void SetScriptIllust(string _fileName, int _curObjIndex)
	{
		m_CurCutImage = _fileName;
		
		// 이전 이미지 파일과 같지 않을 경우에만 다시 가져온다.
		bool _enableSetData = m_CurCutImage.Equals(m_PrevCutImage) ? false : true;
		
		StoryIllustObjectUnit _illust = CreateStoryObject(eAniObjectType.ScriptIllust) as StoryIllustObjectUnit;

		// 일러스트 출력
		_illust.SetIllust(_fileName, _enableSetData , false);
	}

	/// <summary>
	/// Splits a comma list and picks the entry for this object's position in the line's object-type
	/// list. A single value is returned whole for every index, so "a" serves all objects while
	/// "a,b" gives "b" to index 1. With two or more entries an index past the end throws.
	/// </summary>
	private string GetCurIndexString(string _fullString, int _index)
	{
		string[] _splitArr = _fullString.Split(',');
		
		if (_splitArr.Length
			> 1 )
		{
			return _splitArr[_index];
		}
		else
		{
			return _fullString;
		}
	}
	
	
	private void SetCutImage(string _imageFilePath, BundleManager.BundleName _bundleName, CommonDefine.eStoryObjectType _objType, int _objIndex)
	{
		UnityEngine.Debug.Log("미니컷!! :"+_imageFilePath);
	
		m_CurCutImage = GetCurIndexString(_imageFilePath, _objIndex);
		
		// 이전 컷 이미지와 다를경우에만 설정한다
		bool _enableSetData = m_CurCutImage.Equals(m_PrevCutImage) ? false : true;
		
		StoryImageCutObject _imageCut = CreateStoryObject(eAniObjectType.Object_Cut) as StoryImageCutObject;

		// 미니컷 보여주기 
		_imageCut.SetObject(GetCurIndexString(_imageFilePath, _objIndex), _bundleName, _objType, _enableSetData);
	}
	
	/// <summary>
	/// focus 보여주기
	/// </summary>
	private void SetFocusObject()
	{
		CreateStoryObject(eAniObjectType.Focus);
	}
	
	/// <summary>
	/// camera 보여주기
	/// </summary>
	private void SetCameraObject()
	{
		CreateStoryObject(eAniObjectType.Camera);
	}
	
	/// <summary>
	/// cut scene 보여주기
	/// </summary>
	private void SetMemoryObject()
	{
		CreateStoryObject(eAniObjectType.Memory);
	}
	
	/// <summary>
	/// 엘리베이트 타입 오브젝트 생성(문자 타입에 따라 알맞은 obj를 출력)
	/// </summary>
	/// <param name="_isOpen">_is open</param>
	private void SetElevatorObject(bool _isOpen)
	{
		StoryDoorObject _door = CreateStoryObject(eAniObjectType.Elevator) as StoryDoorObject;
		
		_door.DoPlayAni(_isOpen, string.Empty);
	}
	
	/// <summary>
	/// 교실 문 타입 오브젝트 생성(문자 타입에 따라 알맞은 obj를 출력)
	/// </summary>
	/// <param name="_isOpen">_is open</param>
	private void SetClassDoorObject(bool _isOpen, string _doorType, int _objIndex)
	{
		StoryDoorObject _door = CreateStoryObject(eAniObjectType.ClassDoor) as StoryDoorObject;
		
		_door.DoPlayAni(_isOpen, GetCurIndexString(_doorType, _objIndex));
	}
	
	
	/// <summary>
	/// story prefabs object...
	/// </summary>
	/// <param name="_objType">_obj type</param>
	/// <returns>object</returns>
	private StoryObjectUnit CreateStoryObject(eAniObjectType _objType)
	{
		// storyObjUnitArr is indexed by the numeric value of eAniObjectType, so the inspector
		// order of the prefab array must match the enum order exactly; inserting or reordering an
		// enum member shifts every lookup after it.
		StoryObjectUnit _prefabs = (StoryObjectUnit) Instantiate(storyObjUnitArr[(int) _objType]);
		
		// 재생할 오브젝트의 tr 설정
		_prefabs.transform.parent = objectRoot.transform;
		_prefabs.transform.localPosition = Vector3.zero;
		_prefabs.transform.localScale = Vector3.one;
	
		return _prefabs;
	}
	
	/// <summary>
	/// object init
	/// </summary>
	private void InitObject()
	{
		isUseScarObject = false;
		isUseBandObject = false;
		ResetObjectRoot();
	}
	
	/// <summary>
	/// object root 안에 생성되어 있는 모든 game object 삭제
	/// </summary>
	private void ResetObjectRoot()
	{
		// Destroy is deferred to the end of the frame, so destroyed children still sit under
		// objectRoot until then.
		foreach (Transform _deleteObj in objectRoot.transform)
		{
			Destroy(_deleteObj.gameObject);
		}
	}
	
	/// <summary>
	/// 보이 흉터, 밴드
	/// </summary>
	/// <param name="_isScarOn">_is on scar</param>
	/// <param name="_isBandOn">_is on band</param>
	private void SetScarGroup(bool _isScarOn, bool _isBandOn)
	{
		isUseScarObject = _isScarOn;
		isUseBandObject = _isBandOn;
	}
	
	
	/// <summary>
	/// 카메라 흔들림
	/// </summary>
	public void DoCameraShake()
	{
		// No shake while the cover page is showing.
		if (StorySceneManager.Instance.isOnCoverPage)
		{
			return;
		}
		
		// 카메라 흔들기 시작
		storyCamController.DoCameraShake();
	}
	
	/// <summary>
	/// 폰 UI에 벨소리 설정
	/// </summary>
	/// <param name="_phoneStateType">_phone state type</param>
	/// <param name="_alertMessageKey">_alert message key</param>
	/// <param name="_isVibrate">_is vibrate</param>
	private void SetRingControl(StoryPhoneUIController.ePhoneStateType _phoneStateType, string _alertMessageKey, bool _isVibrate)
	{
		// PhoneUI에 들어가는 문구를 language 파일에서 가져온다.
		string _alertMessage = Localization.Get(_alertMessageKey);
		
		// 설정해준다.
		StorySceneManager.Instance.phoneStateCtrl.SetPhoneState(_phoneStateType, _alertMessage, _isVibrate);
	}
	
	/// <summary>
	/// 스크립트 알림 박스 출력 여부
	/// </summary>
	/// <param name="_isNoMent">_is no ment</param>
	private void SetScriptMent(bool _isNoMent)
	{
		if (!_isNoMent)
		{
			// Script Manager에게 전달한다
			StorySceneManager.Instance.scriptMng.SetScript(m_CurScriptData.Script_1, m_CurScriptData.Name);
		}
	}
	
	private void SetNoUseUI(bool _isNoUseUI)
	{
		decoUI.SetActive(!_isNoUseUI);
	}
	
	/// <summary>
	/// Command 관련한 스크립트는 읽지 않아야 하므로 바로 SetScript를 호출하지 않는다.
	/// 메뉴얼하게 보내는 script & name
	/// </summary>
	/// <param name="_script">_script</param>
	/// <param name="_name">_name</param>
	private void SetScriptMentMenually(string _script, string _name)
	{
		StorySceneManager.Instance.scriptMng.SetScript(_script, _name);
	}
	
	/// <summary>
	/// set object
	/// </summary>
	/// <param name="_scriptData">_script data</param>
	/// <returns>default character acc</returns>
	public bool SetObject(ScriptData _scriptData)
	{
		// 캐릭터 비활성화 체크용 리스트
		SetCharacterEnableList();
		
		// 스크립트 그룹 비활성화 체크용 리스트
		SetScriptGropShow();
		
		// 스크립트 비출력 체크용 리스트
		SetNoScriptGroupShow();
		
		// UI 비출력 체크용 리스트
		SetNoUseUI();
		
		bool _result = true;
		
		m_CurScriptData = _scriptData;
		
		// 오브젝트 타입은 ','로 구분되어 있다.
		string[] _objectTypeSplitArr = StorySceneManager.Instance.GetSplitString(_scriptData.CurStoryObjType);
		
		
		// 오브젝트 초기화
		InitObject();
		
		// 컷 이미지 파일
		m_CurCutImage = string.Empty;
		
		CommonDefine.eStoryObjectType _curObjType;
		
		// 스크립트 타입
		bool _isNoMent = false;
		bool _isNoUseUI = false;
		
		// object가 콤마로 여러개 존재하므로 하나하나 체크한다.
		for( int i = 0; i < _objectTypeSplitArr.Length; i++ )
		{
			// An empty entry, as from a trailing or doubled comma, is treated as Normal; any other
			// name not in eStoryObjectType makes Enum.Parse throw.
			if ( string.IsNullOrEmpty(_objectTypeSplitArr[i]) )
			{
				_objectTypeSplitArr[i] = CommonDefine.eStoryObjectType.Normal.ToString();
			}
			
			_curObjType = (CommonDefine.eStoryObjectType) Enum.Parse(typeof(CommonDefine.eStoryObjectType), _objectTypeSplitArr[i]);
			
			// 스크립트에 대한 스킵 여부 판단
			if (!_isNoMent)
			{
				_isNoMent = m_NoMentList.Contains(_curObjType);
			}
			
			// UI 출력 변경해야하는 타입인지 확인
			if (!_isNoUseUI)
			{
				_isNoUseUI = m_NoUseUIList.Contains(_curObjType);
			}
			
			#region 캐릭터 안보이게 하는 타입이 있는지 체크
			// False is returned to the caller when any type on the line is in the character-hide
			// list.
			if (m_CharActiveFalseList.Contains(_curObjType))
			{
				_result = false;
			}
			#endregion
			
			#region Script Group SetActive 여부 판단
			// Set on every iteration, so the script group's visibility follows the last object
			// type on the line, not any earlier one.
			scriptGroup.SetActive(!m_ScriptActiveFalseList.Contains(_curObjType));
			#endregion
			
			// object 출력
			DoByObjType(_curObjType, i);
		}
	
		#region Script Controller 처리
		// Script 출력시키기
		SetScriptMent(_isNoMent);
		
		// UI 출력 여부 변경
		SetNoUseUI( _isNoUseUI );
		#endregion

		// object , 다음 페이지에 object setting 관련
		// 각 리소스 값들 확인하여 리셋 
		CheckLast();
		
		return _result;
	}

	/// <summary>
	/// 다음 리소스 확인 및 리셋
	/// </summary>
	private void CheckLast()
	{
		// 이미지 파일 체크(컷씬인지)
		if (string.IsNullOrEmpty(m_CurCutImage))
		{
			m_PrevCutImage = string.Empty;
		}
		else
		{
			m_PrevCutImage = m_CurCutImage;
		}
	}
	
	private void ResetString()
	{
	}
	
	/// <summary>
	/// Init Character false list
	/// </summary>
	private void SetCharacterEnableList()
	{
		if (m_CharActiveFalseList.Count > 0)
		{
			return;
		}
		
		for (int i = 0; i < characterActiveFalseObjArr.Length; i++)
		{
			m_CharActiveFalseList.Add(characterActiveFalseObjArr[i]);
		}
		
	}
	
	/// <summary>
	/// 스크립트 그룹 비활성화 할 타입을 리스트로 세팅한다(inspector에서 수정 요망)
	/// </summary>
	private void SetScriptGropShow()
	{
		if (m_ScriptActiveFalseList.Count > 0)
		{
			return;
		}
		
		for (int i = 0; i < scriptGroupActiveFalseObjArr.Length; i++)
		{
			m_ScriptActiveFalseList.Add(scriptGroupActiveFalseObjArr[i]);
		}
	}
	
	/// <summary>
	/// 스크립트가 출력되지 않아야 하는 리스트
	/// </summary>
	private void SetNoScriptGroupShow()
	{
		if (m_NoMentList.Count > 0)
		{
			return;
		}
		
		for (int i = 0; i < noMentGroupArr.Length; i++)
		{
			m_NoMentList.Add(noMentGroupArr[i]);
		}
	}
	
	private void SetNoUseUI()
	{
		if (m_NoUseUIList.Count > 0)
		{
			return;
		}
		
		for (int i = 0; i < noUseScreenUI.Length; i++)
		{
			m_NoUseUIList.Add(noUseScreenUI[i]);
		}
	}
	
	/// <summary>
	/// 보이 선택지 선택후 보여 지는 스크립트
	/// </summary>
	private void SetAnswer()
	{
		// 답변
		List<string> _curTextArr = StorySceneManager.Instance.GetCurScriptList();
		
		// 선택 한 answer index string value is number
		int _answerIndex = Convert.ToInt32(StorySceneManager.Instance.storyDataMng.GetLastSelectionIndex());
		
		// Script Manager에게 전달한다
		StorySceneManager.Instance.scriptMng.SetScript(_curTextArr[_answerIndex], m_CurScriptData.Name);
	}
	
	
	private void SetMessageRing(bool _isReceiv)
	{
	}
	

	
	
	/// <summary>
	/// 문자 타입 연출 보여주기
	/// </summary>
	private void SetShowMessage(CommonDefine.eStoryObjectType _type, string _filePath, CommonDefine.eCharacterType _characterType, int _curObjIndex)
	{
		// 메세지 오브젝트 보여주기
		StorySceneManager.Instance.messageMng.SetObject(_type, m_CurScriptData.Script_1, m_CurScriptData.Name
			, GetCurIndexString(_filePath, _curObjIndex)
			, _characterType);
		
		// 컬러 리턴 버튼 사용하도록 한다.
		StorySceneManager.Instance.SetNextPageColliderEnable(true);
	}
	
	#region Message 관련...
	private void SetCallRing()
	{
	}
	
	private void SetCall()
	{
	}
	#endregion
	
	
	#region COVERSCENE OBJECT
	
	private void SetStoryObjCut()
	{
	}
	
	
	private void SetMiniCut()
	{
	}
	
	private void SetAniObject(eAniObjectType _aniObjType, bool _isPlayReverse)
	{
	}
	
	
	private void SetMemory()
	{
	}
	
	private void SetIllust(bool _isEnd)
	{
	}
	
	private void SetSpecialCloth(eSpecialClothType _clothType)
	{
	}
	
	private void SetScreenEffect(eScreenEffectType _effectType)
	{
	}
	
	#endregion
	
	
	#region CHARACTER OBJECT 
	private void SetMessageScript()
	{
	}
	#endregion
}
