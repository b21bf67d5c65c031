/*
 * Popup that lets the player spend an invite ticket on one character. Enabling it lays out one
 * entry per configured character in a grid, sets the ticket value to "1" and takes over ESC
 * handling. Selection events record the chosen type. Confirming writes an invite flag for that
 * type, sets the ticket to "0", saves to the cloud and closes. ESC opens a confirm alert instead
 * of closing, and closing raises EVENT_INVITEBOY.
 */
using UnityEngine;

public class InviteTicketPop_CharacterManager : RPopupController {
	[System.Serializable]
	public class InviteBoyInfo
	{
		public CommonDefine.eCharacterType boyType = CommonDefine.eCharacterType.Undefine;
		public string spriteName = string.Empty;
	}

	[SerializeField]
	private InviteBoyInfo[] m_InviteBoyInfo = null;
	[SerializeField]
	private GameObject m_CharacterRoot = null;
	[SerializeField]
	private InviteTicketPopupContents m_ContentsPrefab = null;
	[SerializeField]
	private Vector2 m_ContentsGrid = Vector2.zero;
	[SerializeField]
	private int m_LineContentsCount = 3;

	/// <summary>
	/// Stays Undefine until a selection event arrives; OnUseInviteTiketOK treats Undefine as no
	/// choice.
	/// </summary>
	private CommonDefine.eCharacterType m_SelectCharType = CommonDefine.eCharacterType.Undefine;

	void OnEnable()
	{
		// 캐릭터 팝업 생성
		CreateCharacterContents();

		// 워터마크에 등록된 초대장 수 갱신
		Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.BoyTicket, "1" );

		// esc키 지원유 해제
		Singleton<GameBase>.Instance.backManager.isDontUseESC = true;

		// EVENT_ESCAPE is removed in OnClosePopup and EventEscape, not in OnDisable; OnAlertOK
		// adds it back.
		EventManager.EVENT_ESCAPE += EventEscape;
		EventManager.ACTION_SELECT_TICKET_INVITEBOY += ActionSelectInviteBoy;
		EventManager.EVENT_INVITEBOY += EventInviteBoy;
	}

	void OnDisable()
	{
		EventManager.ACTION_SELECT_TICKET_INVITEBOY -= ActionSelectInviteBoy;
		EventManager.EVENT_INVITEBOY -= EventInviteBoy;
	}

	// 초대장 이벤트
	private void EventInviteBoy()
	{
		EventManager.EVENT_INVITEBOY += EventInviteBoy;
	}

	// 초대장 캐릭터 선택
	private void ActionSelectInviteBoy(CommonDefine.eCharacterType _boyType)
	{
		// Only in the wait room is the choice also handed to the wait room's invite manager;
		// elsewhere it is kept only in this popup.
		if( Singleton<GameBase>.Instance.sceneManager.curScene.curSceneType.Equals(CommonDefine.eScene.Scene_WaitRoom))
		{
			WaitRoomSceneManager.Instance.inviteBoyMng.selectBoyByInvitePop = _boyType;	
		}

		m_SelectCharType = _boyType;
	}

	// 팝업 종료시 처리
	public override void OnClosePopup ()
	{
		base.OnClosePopup ();

		// esc키 지원유 해제
		Singleton<GameBase>.Instance.backManager.isDontUseESC = false;

		EventManager.EVENT_ESCAPE -= EventEscape;

		// With no subscribers the delegate is null, so it is checked before being invoked.
		if(EventManager.EVENT_INVITEBOY != null)
		{
			EventManager.EVENT_INVITEBOY();
		}
	}

	// 이벤트 esc
	private void EventEscape()
	{
		// Unsubscribing here means further escape events do not reach this handler while the alert
		// is open; OnAlertOK re-adds it.
		EventManager.EVENT_ESCAPE -= EventEscape;
		// esc키 지원유 해제
		Singleton<GameBase>.Instance.backManager.isDontUseESC = true;
		// The string "OnAlertOK" names the handler below on this game object.
		Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(this.gameObject, "OnAlertOK", string.Empty, Localization.Get("COMMON_ALERT"), Localization.Get("INVITE_ALERT"), Localization.Get("COMMON_OK"), string.Empty, false, false);
	}

	// 종료 확인 팝업 확인
	private void OnAlertOK()
	{
		EventManager.EVENT_ESCAPE += EventEscape;
		// esc키 지원유 해제
		Singleton<GameBase>.Instance.backManager.isDontUseESC = false;
	}

	// 수동 활성화 조건 체크
	public override bool CheckMenuallyConditionCheck ()
	{
		// The base result is ignored; the answer depends only on the parsed ticket count, e.g. "1"
		// gives true and "0" gives false, and a non-numeric value makes int.Parse throw.
		base.CheckMenuallyConditionCheck ();

		// 남은 초대장 확인
		int restInvite = int.Parse(Singleton<GameBase>.Instance.goodsManager.boyTicketValue);

		if( restInvite > 0)
		{
			return true;
		}

		return false;
	}

	// 캐릭터 컨텐츠 생성
	private void CreateCharacterContents()
	{
		// Entries go left to right in steps of m_ContentsGrid.x and wrap every m_LineContentsCount
		// entries. With 3 per line and a grid of (200, 250), indices 0–2 sit at x 0, 200, 400 and
		// index 3 at (0, -250).
		Vector2 createVec = new Vector2(0f,0f);
		int lineCount = 0;

		for( int i = 0; i < m_InviteBoyInfo.Length; i++)
		{
			if( i != 0)
			{
				// m_LineContentsCount must be above zero or the modulo throws.
				if( i % m_LineContentsCount == 0 )
				{
					createVec.x = 0f;
					createVec.y = createVec.y - m_ContentsGrid.y;
					lineCount++;
				}
				else
				{
					createVec.x = createVec.x + m_ContentsGrid.x;
				}
			}

			InviteTicketPopupContents inviteContentsObj = Instantiate(m_ContentsPrefab) as InviteTicketPopupContents;
			inviteContentsObj.SetBoyContents(m_InviteBoyInfo[i].boyType, m_InviteBoyInfo[i].spriteName);
			// The parent is set first so the scale and position below are local to
			// m_CharacterRoot.
			inviteContentsObj.transform.parent = m_CharacterRoot.transform;
			inviteContentsObj.transform.localScale = Vector3.one;
			inviteContentsObj.transform.localPosition = new Vector3( createVec.x, createVec.y, 0f);
		}
	}

	// 초대장 소모 확인
	public void OnUseInviteTiketOK()
	{
		if(m_SelectCharType.Equals(CommonDefine.eCharacterType.Undefine))
		{
			// With no character chosen, this shows the leave alert instead of spending the ticket.
			EventEscape();
			return;
		}

		Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.BoyTicket, "0" );
		// 초대된 캐릭터 표시 저장.
		Singleton<GameBase>.Instance.dataManager.SaveCurData(string.Format("{0}{1}",m_SelectCharType, "_isInvite"), "true");
		Singleton<GameBase>.Instance.dataManager.SaveCloud();
		OnClosePopup();
	}

}
