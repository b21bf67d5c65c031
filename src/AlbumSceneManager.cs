/*
 * Drives the album scene. On enable it refreshes the story-key label, sets the background sprite
 * for the current album type and shows the chapter-select group. When UIdata holds a previous
 * album, it then jumps straight to the story-select group for that album. Choosing a story builds
 * a language-specific episode file path, looks up the matching StoryInfo, hands both to storyData
 * and switches to the story scene. The EVENT_OPEN_PUZZLE subscription added in SceneEnable is
 * removed in SceneDisable, and while subscribed it only refreshes the key count.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlbumSceneManager : RSceneController 
{
	public enum eGroupType
	{
		chapterSelect,
		storySelect,
		Undefine
	}
	
	/// <summary>
	/// The placeholders are reversed: {1} takes the language folder and {0} the file name, matching
	/// the argument order in LoadStoryInfoXMLFile.
	/// </summary>
	private const string SPECIAL_STORY_PATH = "Datas/{1}/{0}";		//스페셜 앨범 스토리 파일명
	private const string ALBUM_BG_NAME = "bookcover_p13_{0}";		//앨범 타입별 백그라운드 이미지 네임..
	private static AlbumSceneManager _instance;
	
	/// <summary>
	/// Lazily resolves the instance. It first looks for an existing component in the scene, then
	/// for a GameObject named with the type's full name, creating that object if absent, and adds a
	/// new component to it; the result is cached in _instance.
	/// </summary>
	public static AlbumSceneManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (AlbumSceneManager)FindObjectOfType(typeof(AlbumSceneManager));
				if (_instance == null)
				{
					string resourceName = typeof(AlbumSceneManager).ToString();
					GameObject singletonObject = GameObject.Find(resourceName);
					if(singletonObject == null)
					{
						singletonObject = new GameObject();
						singletonObject.name = resourceName;
					}
					_instance = singletonObject.AddComponent<AlbumSceneManager>();
				}
			}
			return _instance;
		}
	}
	
	public UISprite albumBG;					//백그라운드 사진.. 앨범 종류별 다른소스 설정해줘야됨..
	public UILabel storyKeyCountLabel;			//스토리 열쇠 갯수 레이블..
	/// <summary>
	/// Indexed by casting eGroupType to int, so element 0 must be the chapter-select group and
	/// element 1 the story-select group.
	/// </summary>
	public GameObject[] ObjGroup;				//앨범페이지 각각 그룹오브젝트들..

	public AlbumChapterInfo curSelectAlbumInfo;	//현재 선택된 앨범정보들...
	public UIPanel decoSliderPanel;
	
	[SerializeField]private AlbumChapterSelectController m_ChapterSelectPage;	//챕터선택 페이지..
	[SerializeField]private AlbumStoryController m_StorySelectPage;				//스토리선택 페이지..
	
	public CommonDefine.eScriptType curScriptType;
	public GameObject colliderBG;			//연출중에 클릭막기 위한.. collider
	public DecoSlider decoSlider;			//슬라이더...

	public override void SceneDisable()
	{
		base.SceneDisable();
		EventManager.EVENT_OPEN_PUZZLE -= OpenStory;
	}

	public void OpenStory(CommonDefine.eCharacterType _characterType)
	{
		SetKeyCount();
	}

	public void SetScriptType(CommonDefine.eScriptType _scriptType)
	{
		this.curScriptType = _scriptType;
	}

	void SetCurAlbumInfo(AlbumChapterInfo _curAlbumInfo)
	{
		this.curSelectAlbumInfo = _curAlbumInfo;
	}

	public override void SceneEnable()
	{
		base.SceneEnable();
		this.SetKeyCount();		//스토리 열쇠 카운트 설정..
		this.colliderBG.SetActive(false);	//연출용 배경 콜라이더 잠시 꺼둠..
		EventManager.EVENT_OPEN_PUZZLE += OpenStory;
		this.SetAlbumInfo();	//앨범..정보들.. 셋...
		this.SetChapterSelectPage();			//스토리 선택 페이지 셋팅..	
		Singleton<GameBase>.Instance.dataManager.UIdata.SaveNewAlbumStory(false);

		// Chapter select is set up first and then replaced here, reopening the story page at
		// prevAlbumIndex, the chapter number DoChangeToStoryPage saved on an earlier visit.
		if(Singleton<GameBase>.Instance.dataManager.UIdata.prevAlbumInfo != null)
		{
			this.DoChangeToStoryPage(Singleton<GameBase>.Instance.dataManager.UIdata.prevAlbumInfo, 
			                         Singleton<GameBase>.Instance.dataManager.UIdata.prevAlbumIndex);
		}
	}

	void SetKeyCount()
	{
		this.storyKeyCountLabel.text = Singleton<GameBase>.Instance.goodsManager.canOpenKeyValue;
	}

	void SetChapterSelectPage()
	{
		SetGroupVisible(eGroupType.chapterSelect);
		this.m_ChapterSelectPage.InitChapterPage();
	}

	void SetAlbumInfo()
	{
		// The enum value is shifted by one, so album type 0 selects sprite "bookcover_p13_1" and
		// type 1 selects "bookcover_p13_2".
		this.albumBG.spriteName = string.Format(ALBUM_BG_NAME, 
		                                       (int)Singleton<GameBase>.Instance.dataManager.UIdata.curAlbumType + 1);
	}

	/// <summary>
	/// 앨범 각페이지 그룹 컨트롤 ...
	/// </summary>
	/// <param name="_type">Type.</param>
	void SetGroupVisible(eGroupType _type)
	{
		// Every group is hidden first so that only the requested one ends up active.
		SetGroupVisibleAll(false);
		this.ObjGroup[(int)_type].SetActive(true);
		Debug.Log("=====================eGroupType : " + _type);
	}

	/// <summary>
	/// 오토 슬라이드 액티브 셋팅..
	/// </summary>
	/// <param name="_isActive">If set to <c>true</c> is active.</param>
	public void SetSliderActive(bool _isActive)
	{
		if(_isActive)
		{
			this.decoSliderPanel.alpha = 1.0f;
		}
		else
		{
			//디카폰 아이폰 해상도 문제로 아예 꺼버리면 안되서 알파 사용중...
			this.decoSliderPanel.alpha = 0.01f;
		}
	}

	/// <summary>
	/// 모든 앨범페이지.. 오브젝트 오프
	/// </summary>
	/// <param name="_isVisible">If set to <c>true</c> is visible.</param>
	void SetGroupVisibleAll(bool _isVisible)
	{
		for(int i = 0; i < this.ObjGroup.Length; i++)
		{
			this.ObjGroup[i].SetActive(_isVisible);
		}
	}
	
	public void DoPageChange(eGroupType _type)
	{
		SetGroupVisible(_type);
	}

	/// <summary>
	/// 스토리선택 페이지로 이동...
	/// </summary>
	/// <param name="_curAlbumInfo">Current info</param>
	public void DoChangeToStoryPage(AlbumChapterInfo _curAlbumInfo, int _chapterNum)
	{
		SetGroupVisible(eGroupType.storySelect);
		SetCurAlbumInfo(_curAlbumInfo);
		this.m_StorySelectPage.InitStorySelectPage(_curAlbumInfo, _chapterNum);
		// Saved so that SceneEnable can reopen this chapter the next time the scene is entered.
		Singleton<GameBase>.Instance.dataManager.UIdata.prevAlbumIndex = _chapterNum;
	}
	
	public void GoStoryPage(int _chapterNum, CommonDefine.eCharacterType _charType)
	{
		// Enums format as their member names, giving a path like Datas/<language
		// folder>/AlbumEpisode/<album type>_<chapter>_<character type>.
		string _filePath = "Datas/{3}/AlbumEpisode/{0}_{1}_{2}";
		string _fileName = string.Format(_filePath, 
		                                 Singleton<GameBase>.Instance.dataManager.UIdata.curAlbumType, 
		                                 _chapterNum,
		                                 _charType,
		                                 Global_Base.GetLanguageFileString_B());
		
		Debug.Log("filePath : " + _fileName);
		
		//스토리 정보를 세팅..
		CommonDefine.eScriptType _scriptType = 
			(CommonDefine.eScriptType)System.Enum.Parse(typeof(CommonDefine.eScriptType),this.curSelectAlbumInfo.AlbumType);
		// The StoryInfo passed here is null when GetCurAlbumStoryInfo finds no matching row; it is
		// forwarded unchanged.
		Singleton<GameBase>.Instance.dataManager.storyData.SetStoryResourceData
			(_scriptType, 
			 _fileName, 
			 CommonDefine.eStoryInfoType.SpecialEpisodeStoryInfo,
			 GetCurAlbumStoryInfo(_scriptType, _chapterNum, _charType));
		// Records this scene as the one the story scene returns to.
		Singleton<GameBase>.Instance.dataManager.storyData.backScene = this.curSceneType;

		//처음 진입하는 스토리 씬은 ESC 허용..
		Singleton<GameBase>.Instance.backManager.isDontUseESC = false;

		Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_Story, true);		
		Singleton<GameBase>.Instance.backManager.isDontUseESC = false;
	}

	StoryInfo GetCurAlbumStoryInfo(CommonDefine.eScriptType _scriptType,int _chapterNum, CommonDefine.eCharacterType _charType)
	{
		List<StoryInfo> _storyInfoList = new List<StoryInfo>();
		// The XML is read again on every call. Rows are then matched as strings against the script
		// type name, the chapter number in decimal and the character type name, and the first
		// match wins.
		_storyInfoList = 
			XmlParser.Read<StoryInfo>(string.Format("Datas/{0}/AlbumChapterStoryInfoData", Global_Base.GetLanguageFileString_B()), false, false, false);
		
		for(int i = 0; i < _storyInfoList.Count; i ++)
		{
			if(_storyInfoList[i].StoryType.Equals(_scriptType.ToString())
			   && _storyInfoList[i].StoryNum.Equals(_chapterNum.ToString())
			   && _storyInfoList[i].StoryKey.Equals(_charType.ToString()))
			{
				return _storyInfoList[i];
			}
		}
		
		return null;
	}
	
	void LoadSpecialStoryInfo()
	{
	}
	
	/// <summary>
	/// 스페셜 에피소드 인포 XML 파일 로드.
	/// </summary>
	/// <returns>The story info XM lF ile.</returns>
	List<StoryInfo> LoadStoryInfoXMLFile()
	{
		// Produces Datas/<language folder>/SpecialEpisodeStoryInfo.
		string _filePath = string.Format(SPECIAL_STORY_PATH, CommonDefine.eStoryInfoType.SpecialEpisodeStoryInfo, Global_Base.GetLanguageFileString_B());
		List<StoryInfo> _storyInfoList = XmlParser.Read<StoryInfo>(_filePath, false, false, false);
		return _storyInfoList;
	}
}
