/*
 * Drives the draw scene. Button handlers check tickets through CheckGotyaCount; StartGotya checks
 * the network, runs GotyaStart to pick a category per draw through gotyaResultCtrl, and hands each
 * pick to its category manager through SaveGotyaResult. After the draws it raises the save event
 * so the managers persist their picks, starts the result animation, deducts tickets for paid draws
 * and saves. m_IsUseGotYaBtn blocks new draws until DoShowResultEffect or an alert path clears it.
 * Watching a video after a paid draw rolls back that draw's picks and repeats the same count for
 * free.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;

public class GotyaSceneManager : RSceneController
{
	//------ const
	private const int GOTYA_ONCE = 1;
	/// <summary>
	/// A multiple draw gives six results for MULTIPLE_TICKET_COUNT, five tickets.
	/// </summary>
	private const int GOTYA_MULTIPLE = 6;
	private const int MULTIPLE_TICKET_COUNT = 5;
	private const string CAN_MULTIPLE = "canMulti";

	//------ Private
	private List<CommonDefine.eGotyaItemType> curGotyaItemTypeList = new List<CommonDefine.eGotyaItemType>();
	/// <summary>
	/// Last requested draw count as text, read back by OnGotyaAlertPopCancel.
	/// </summary>
	private string m_CurGotyaCount = "0";
	private bool m_IsUseGotYaBtn = true;
	private static GotyaSceneManager _instance;
	private bool isUseOkBtnResult = false;
	/// <summary>
	/// Count of the last paid draw; GetReward repeats this many draws after a watched video, and
	/// the free bonus draw does not change it.
	/// </summary>
	private int curGotyaCount = 0;
	private Action eventMovComplete;
	private Action eventMovCancel;
	
	//------ Public
	public bool isTestMode = false;
	public CommonDefine.eGotyaItemType defaultGotyaItemType = CommonDefine.eGotyaItemType.AlbumKey;
	public GotyaResultController gotyaResultCtrl;
	public TurtlActionController turtleActionCtrl;
	public GotyaDecoItemManager decoItemMngr;
	public GotyaAlbumKeyManager albumKeyMngr;
	public GotyaSpecialClothManager specialClothMngr;
	public GotyaInviteTicketManager inviteTicketMngr;
	public GotyaDecoInteriorManager interiorMngr;
	public GotyaDailyBonusController bonusCtrl;
	public GameObject gotyaLoadingObj;
	public bool isShowMovAdBtn = false;
	public GameObject testRateObj;
	//================ Public Static Instance
	public static GotyaSceneManager Instance 
	{
		get 
		{
			// Looks for an existing component first, then for a GameObject named after the type,
			// and creates one only when neither exists.
			if(_instance == null) 
			{
				_instance = (GotyaSceneManager)FindObjectOfType(typeof(GotyaSceneManager));
				
				if(_instance == null) 
				{
					string instanceName = typeof(GotyaSceneManager).ToString();
					GameObject obj = GameObject.Find(instanceName);
					if(obj == null) 
					{
						obj = new GameObject();
						obj.name = instanceName;
					}
					
					_instance = obj.AddComponent<GotyaSceneManager>();
				}
				
			}
			
			return _instance;
		}
	}

	//================ Override Methods
	public override void SceneEnable()
	{
		base.SceneEnable();
		
		bonusCtrl.DoCheckBonusTicket();
		gotyaLoadingObj.SetActive(false);
		testRateObj.SetActive(isTestMode);
	}
	
	private bool IsCanMultipleGotya()
	{
		// Defaults to "true" when nothing is stored; bool.Parse accepts the "True" or "False" text
		// that SetCanMultipleGotyaState writes.
		return bool.Parse(Singleton<GameBase>.Instance.dataManager.GetData(CAN_MULTIPLE, "true"));
	}

	private void SetCanMultipleGotyaState(bool _isCanMultiple)
	{
		Singleton<GameBase>.Instance.dataManager.SaveCurData(CAN_MULTIPLE, _isCanMultiple.ToString());
	}

//	************** Public Events
	public void OnGotyaOnceFreeBtn()
	{
		if(!m_IsUseGotYaBtn)
			return;

		// Disabling before CheckGotyaCount blocks repeat taps; the free path skips the ticket
		// check, so no ticket alert is shown here.
		UseBtnEnable(false);
		CheckGotyaCount(GOTYA_ONCE , true);
		Singleton<GameBase>.Instance.backManager.isDontUseESC = true;
	}
	
	public bool IsUseGotyaBtn()
	{
		return m_IsUseGotYaBtn;
	}
	
	public void OnGotyaOnceBtn()
	{
		if(!m_IsUseGotYaBtn)
			return;
		
		// If tickets are short, CheckGotyaCount only opens the alert; its OK handler
		// OnGotyaAlertOK re-enables the buttons that the next line disables.
		CheckGotyaCount(GOTYA_ONCE , false);
		UseBtnEnable(false);
		curGotyaCount = GOTYA_ONCE;

		Singleton<GameBase>.Instance.backManager.isDontUseESC = true;
	}
	
	public void OnGotyaMultipleBtn()
	{
		if(!m_IsUseGotYaBtn)
			return;
		
		CheckGotyaCount(GOTYA_MULTIPLE , false);
		curGotyaCount = GOTYA_MULTIPLE;
		UseBtnEnable(false);	
		
		Singleton<GameBase>.Instance.backManager.isDontUseESC = true;
	}
	
	//// Use Btn State
	public void UseBtnEnable(bool _isUse)
	{
		Debug.Log("===============_isUseBtn : " + _isUse);
		m_IsUseGotYaBtn = _isUse;
	}
	
	public void OnGotyaByMov()
	{
		// Removing before adding keeps each handler subscribed once, even if this is called again
		// before the video finishes.
		eventMovComplete -= EventMovComplete;
		eventMovCancel -= EventMovCancel;
		eventMovComplete += EventMovComplete;
		eventMovCancel += EventMovCancel;
		
		Singleton<GameBase>.Instance.SDKManager.DoShowVideo(eventMovComplete, eventMovCancel);
	}

	private void EventMovCancel()
	{
		eventMovComplete -= EventMovComplete;
		eventMovCancel -= EventMovCancel;
	}
	
	private void EventMovComplete()
	{
		eventMovComplete -= EventMovComplete;
		eventMovCancel -= EventMovCancel;
		
		UseBtnEnable(false);
		StartCoroutine( PassNextFrame() );
		// GetReward waits one frame, then raises the remove event so every manager strips the
		// previous draw's picks from storage before the same number of draws is made again for
		// free.
		StartCoroutine( GetReward() );
	}

	private IEnumerator PassNextFrame()
	{
		yield return 0;
	}
	
	private IEnumerator GetReward()
	{
		yield return 0;
		Debug.Log("===========GetReward!!??");
		EventManager.EVENT_GOTYA_RMOVE_PREV_RESULT();
		CheckGotyaCount(curGotyaCount, true);
		Singleton<GameBase>.Instance.backManager.isDontUseESC = true;
	}
	
	public void CheckGotyaCount(int _gotyaCount ,bool _isFree)
	{
		int gotyaTicketCount = Convert.ToInt32(Singleton<GameBase>.Instance.goodsManager.canGotyaValue);
		m_CurGotyaCount = _gotyaCount.ToString();
		// Only paid draws set the flag that is later passed to ShowResultEffect, so results of
		// free or video draws are shown with it off.
		isShowMovAdBtn = !_isFree;

		Debug.Log("=======isShowMovAdBtn : " + isShowMovAdBtn);
		int needGCount = 1;
		// Any count above one costs the multiple price: six draws need 5 tickets, so with 4
		// tickets the multiple button opens the ticket alert while a single draw still runs.
		if(_gotyaCount > 1) needGCount = MULTIPLE_TICKET_COUNT;
		
		if(gotyaTicketCount >= needGCount || _isFree)
		{
			// StartGotya runs synchronously up to its first yield, so the caller's code after
			// CheckGotyaCount runs only after that point.
			StartCoroutine(StartGotya(_gotyaCount , _isFree));
		}else
		{
			Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, "OnGotyaAlertOK" , null
			, Localization.Get("COMMON_ALERT") , Localization.Get("GOTYA_TICKET_ALERT") , Localization.Get("COMMON_OK") , string.Empty );

		}
	}
	
	
	private bool IsConnectNetwork()
	{
        if (NetworkInterface.GetIsNetworkAvailable())
        {
            return true;
        }
        else
        {
            return false;
        }
	}
	
	
	private IEnumerator StartGotya(int _gotyaCount , bool _isFree)
	{
		if(!IsConnectNetwork())
		{
			Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty , string.Empty , Localization.Get("COMMON_ALERT"), Localization.Get("NETWORK_CHECK_ALERT"), Localization.Get("COMMON_OK") , string.Empty , false);
			// Yields once after the network alert, then restores buttons and ESC and stops the draw.
			yield return null;
			// Restoring only after that yield matters because OnGotyaOnceBtn and
			// OnGotyaMultipleBtn call UseBtnEnable(false) after CheckGotyaCount returns; a restore
			// before the first yield would be undone.
			Singleton<GameBase>.Instance.backManager.isDontUseESC = false;
			UseBtnEnable(true);
			yield break;
		}
			
		AudioController.Play("effect_gachamachine");
		gotyaLoadingObj.SetActive(true);
		yield return StartCoroutine(GotyaStart(_gotyaCount));
		gotyaLoadingObj.SetActive(false);

		// An empty list means every draw came back Undefine, so nothing is saved and no ticket is
		// spent.
		if(curGotyaItemTypeList.Count <= 0)
		{
			Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty , string.Empty , Localization.Get("COMMON_ALERT") , Localization.Get("GOTYA_HAVE_ALL_ITEM_ALERT") , Localization.Get("COMMON_OK"), string.Empty, false );
			Singleton<GameBase>.Instance.backManager.isDontUseESC = false;
			AudioController.Stop("effect_gachamachine");
			UseBtnEnable(true);
			yield break;
		}
		// Raised before the result animation so that each manager appends this round's picks to
		// its stored list.
		EventManager.EVENT_DO_SAVE_GOTYA_RESULT();

		turtleActionCtrl.DoResultAction(curGotyaItemTypeList);
		
		if(!_isFree)
		{
			int ticketCount =1;
			if(_gotyaCount > 1)
			{
				ticketCount = MULTIPLE_TICKET_COUNT;
			}
			
			
			// The ticket cost is passed as a negative string: "-1" for one draw and "-5" for six.
			Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.GotyaTicket , (-1 * ticketCount).ToString());
		}
		// The mission counter grows by the number of draws, six for a multiple draw, not by the
		// tickets spent.
		Singleton<GameBase>.Instance.dataManager.characterData.SaveSpecialRewardMissionCount(CommonDefine.eSpecialRewardType.Gotya, _gotyaCount);
		Singleton<GameBase>.Instance.dataManager.SaveCloud();
	}

	public void OnGotyaAlertOK()
	{
		UseBtnEnable(true);
		
		Singleton<GameBase>.Instance.backManager.isDontUseESC = false;

		Singleton<GameBase>.Instance.goodsManager.OpenChargeGoods(CommonDefine.eChargeType.gotya);
		
	}
	
	public IEnumerator GotyaStart(int _gotyaCount)
	{
		curGotyaItemTypeList.Clear();
		// Each draw asks gotyaResultCtrl for a category and drops Undefine, so the list can be
		// shorter than _gotyaCount. Each kept pick is handed to its manager at once, so later
		// draws in the same round already exclude it.
		for(int i=0; i < _gotyaCount; i++)
		{
			CommonDefine.eGotyaItemType curType = gotyaResultCtrl.GetEnableGotya();
			
			if(!curType.Equals(CommonDefine.eGotyaItemType.Undefine))
			{
				curGotyaItemTypeList.Add(curType);
				SaveGotyaResult(curType);
			}
			yield return new WaitForEndOfFrame();
		}
	}
	
    private void OnGotyaAlertPopCancel()
    {
		curGotyaItemTypeList.Clear();
		// m_CurGotyaCount is the text of the last requested count, e.g. "6" fills six
		// defaultGotyaItemType results.
		int gotyaCount = Convert.ToInt32(m_CurGotyaCount);	
		
	
		for(int i=0; i < gotyaCount; i++)
		{
			curGotyaItemTypeList.Add(defaultGotyaItemType);
			SaveGotyaResult(defaultGotyaItemType);
		}
		
		turtleActionCtrl.DoResultAction(curGotyaItemTypeList);
		
    }

    private void OnGotyaAlertPopOK()
    {
		OnGotyaAlertOK();
    }
    
    
	void SaveGotyaResult(CommonDefine.eGotyaItemType _gotyaItem)
	{
		// Types without a case are ignored and get no result object.
		switch(_gotyaItem)
		{
			case CommonDefine.eGotyaItemType.AlbumKey:
				SaveAndCheckAlbumKey();
				break;
			case CommonDefine.eGotyaItemType.DecoItem:
				SaveAndCheckDecoItem();
				break;
			case CommonDefine.eGotyaItemType.InviteTicket:
				SaveAndCheckInviteTicket();
				break;
			case CommonDefine.eGotyaItemType.SpecialCloth:
				SaveAndCheckSpecialCloth();
				break;
			case CommonDefine.eGotyaItemType.DecoInterior:
				SaveAndCheckInteriorItem();
				break;
		}
	}
	
	private void SaveAndCheckAlbumKey()
	{
		GotyaItemInfo gotyaItem = albumKeyMngr.DoAlbumKeyGotya();
		gotyaResultCtrl.SetResultObj(CommonDefine.eGotyaItemType.AlbumKey , gotyaItem);

		
	}
	
	private void SaveAndCheckDecoItem()
	{
		// DoDeocoItemGotya returns null when all 20 items are owned or pending, and that null goes
		// to SetResultObj unchanged.
		GotyaItemInfo gotyaItem = decoItemMngr.DoDeocoItemGotya();
		gotyaResultCtrl.SetResultObj(CommonDefine.eGotyaItemType.DecoItem , gotyaItem);
	}
	
	private void SaveAndCheckInviteTicket()
	{
		Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~SaveAndCheckInviteTicket CALL!!!!!!!!!!!!");
		GotyaItemInfo gotyaItem = inviteTicketMngr.DoInviteTicketGotya();
		gotyaResultCtrl.SetResultObj(CommonDefine.eGotyaItemType.InviteTicket , gotyaItem);
	}
	
	private void SaveAndCheckInteriorItem()
	{
		// DoInteriorGotya returns null once 25 interiors are owned or pending, and that null is
		// passed on as it is.
		GotyaItemInfo gotyaItem = interiorMngr.DoInteriorGotya();
		gotyaResultCtrl.SetResultObj(CommonDefine.eGotyaItemType.DecoInterior , gotyaItem);
	}
	
	private void SaveAndCheckSpecialCloth()
	{
		GotyaItemInfo gotyaItem = specialClothMngr.DoSpecialClothGotya();
		gotyaResultCtrl.SetResultObj(CommonDefine.eGotyaItemType.SpecialCloth , gotyaItem);
	}
	
	public void DoShowResultEffect()
	{
		// Re-enables draws and stops the machine sound that StartGotya started; ESC stays blocked
		// until GotyaEnd.
		UseBtnEnable(true);
		AudioController.Stop("effect_gachamachine");
		gotyaResultCtrl.ShowResultEffect(curGotyaItemTypeList , isShowMovAdBtn);
	}
	
	public void GotyaEnd()
	{
		Singleton<GameBase>.Instance.backManager.isDontUseESC = false;
	}
}
