/*
 * Runs the my-room waiting place. DoStart shows a first-visit alert once, opens any tab forced
 * through UIdata, spawns the girl object, subscribes to the album-story event, and sets both the
 * album open mark and the induce popup. Tab handlers are public methods named exactly like the
 * eOpenTapType members, which lets a forced tab be opened by sending its enum name as a message.
 * DoDisable removes the subscription that DoStart added.
 */
using UnityEngine;

public class MyRoomContents : WaitPlaceController
{
	public enum eOpenTapType
	{
		OnGotYa,
		OnDecoItem,
		OnMemoryBox,
		OnMiniStory,
		OnMemoryAlbum,
		Undefine
	}
	
	/// <summary>
	/// Local-data key whose stored value becomes "true" after the first visit.
	/// </summary>
	private const string FIRST_CHECK_KEY = "MyRoomFirst";
	
	public GirlObjectUnit girlUnit;							//소녀 오브젝트 프리팹..
	public MemoryAlbumSelectPop albumSelectPop;				//추억앨범 로비선택 팝업창
	
	public MyRoomDecoManager myRoomDecoManager;				//내방 꾸미기 모여있는 곳..
	
	private GirlObjectUnit m_GirlUnit;						//소녀 오브젝트 인스턴스..
	public GameObject girlRoot;								//소녀 오브젝트 붙을 곳..
	
	public GameObject openMark;			//추억앨범 놀러가기 체크 오픈마크..
	public AlbumInducePop albumInducePop;
	public override void DoStart()
	{
		base.DoStart();
		CheckFirstTime();
		CheckOpenForceTap();
		InitGirlObject();
		EventManager.EVENT_OPEN_ALBUM_STORY += EventOpenAlbumStory;
		CheckOpenMark();
		CheckAlbumInducePop();
	}

	void CheckAlbumInducePop()
	{
		// A negative albumInduceIndex means there is nothing to promote, so the popup stays
		// closed.
		if(Singleton<GameBase>.Instance.dataManager.UIdata.albumInduceIndex >= 0)
		{
			Singleton<GameBase>.Instance.popupManager.OpenPopupForce(this.albumInducePop, false);
		}
	}
	
	public override void DoDisable()
	{
		base.DoDisable();
		EventManager.EVENT_OPEN_ALBUM_STORY -= EventOpenAlbumStory;
	}

	void EventOpenAlbumStory()
	{
		this.openMark.SetActive(true);
	}

	void CheckOpenMark()
	{
		this.openMark.SetActive(Singleton<GameBase>.Instance.dataManager.UIdata.GetNewAlbumStory());
	}

	//첫방문 체크..
	void CheckFirstTime()
	{
		// A missing key defaults to "false". The flag is saved before the alert is shown, so the
		// alert appears only once.
		if(Singleton<GameBase>.Instance.dataManager.GetLocalData(FIRST_CHECK_KEY, "false").Equals("true"))			return;
		Singleton<GameBase>.Instance.dataManager.SaveLocalData(FIRST_CHECK_KEY, "true");
		Singleton<GameBase>.Instance.dataManager.UIdata.ShowMyRoomFirstAlert();		
	}
	
	void CheckOpenForceTap()
	{
		if(Singleton<GameBase>.Instance.dataManager.UIdata.openForceTapType != eOpenTapType.Undefine)
		{
			// SendMessage dispatches by the enum member's name, so handler names and enum members
			// must stay identical. Resetting to Undefine afterwards makes the forced tab open only
			// once.
			gameObject.SendMessage(Singleton<GameBase>.Instance.dataManager.UIdata.openForceTapType.ToString());
			Singleton<GameBase>.Instance.dataManager.UIdata.openForceTapType = eOpenTapType.Undefine;
		}
	}
	
	void InitGirlObject()
	{
		// The instance is created once and reused on later DoStart calls, but its pose and emotion
		// are reset every time.
		if(this.m_GirlUnit == null)
		{
			this.m_GirlUnit = Instantiate(this.girlUnit) as GirlObjectUnit;
			this.m_GirlUnit.transform.parent = this.girlRoot.transform;
			this.m_GirlUnit.transform.localPosition = Vector3.zero;
			this.m_GirlUnit.transform.localScale = Vector3.one;
		}
		
		m_GirlUnit.SetChangeGirlPose(CommonDefine.eGirlLookType.NowLook,
		                             CommonDefine.eCouplePoseType.Normal,
		                             CommonDefine.eOldType.Default);
		m_GirlUnit.SetEmotion(0);
	}
	
	
	public void OnDecoItem()
	{	
		this.myRoomDecoManager.OnShowDecoCabinet();
	}
	
	public void OnGotYa()
	{
		Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_Gotya, true);
	}
	
	public void OnMemoryBox()
	{
		Singleton<GameBase>.Instance.dataManager.UIdata.selectRecordTapBoy = CommonDefine.eCharacterType.Undefine;
		Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_Record, true);
	}
	
	public void OnMiniStory()
	{
		Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_MiniStory, true);
	}

	public void OnMemoryAlbum()
	{
		var albumPop = this.albumSelectPop;
		Singleton<GameBase>.Instance.popupManager.OpenPopupForce(albumPop, false);
		// Opening the album clears the new-story mark that EventOpenAlbumStory or CheckOpenMark
		// turned on.
		this.openMark.SetActive(false);
	}


}
