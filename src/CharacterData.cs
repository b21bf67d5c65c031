/*
 * Keeps the player's character state: the girl's wardrobe and what she wears, the boys' current,
 * previous and owned looks, spin-off accessories and stories, special-reward mission counters, and
 * attractiveness values. Almost everything is stored as strings in
 * Singleton<GameBase>.Instance.dataManager through GetData with a default and SaveCurData, with
 * lists packed as comma-separated text. Look tables are read from XML and character data from
 * language-specific JSON. Start loads the girl look tables, then rebuilds the in-memory owned-look
 * list and the attraction sum from it. EventManager handlers are attached in OnEnable and removed
 * in OnDisable, and several of them call back into the same save methods.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using MelviRia;

public class CharacterData : MonoBehaviour
{
	/// <summary>
	/// 초대에 사용할 캐릭터
	/// </summary>
	private const string CURINVITEBOY = "CurInviteBoy";
	/// <summary>
	/// 초대 사용여부
	/// </summary>
	public const string ISINVITE = "_isInvite";
	public CommonDefine.eCharacterType UseInviteTicketBoy = CommonDefine.eCharacterType.Undefine;

	public const string CHARACTERPREFAB = "character_";
	public const string BOYPREFB = "boyprefabs";
	public const string GIRL_FAM_NAME = "GirlFirstlName";
	public const string GIRL_LAST_NAME = "GirlLastlName";
	/// <summary>
	/// Prefix for per-boy attractiveness keys; the enum name is appended, so a type named X is
	/// stored under "Boy_Attractive_Value_X".
	/// </summary>
	public const string BOY_ATTRACTIVE_VALUE = "Boy_Attractive_Value_";
	public const string IS_GIRL_WEAR_SET = "isGirlWearSet";
	/// <summary>
	/// Key for the girl's worn normal look: comma-separated integers, each the eGirlNormalLookType
	/// value in one part slot, with "0,0,0,0,0" as the default wherever it is read.
	/// </summary>
	public const string GIRL_WEAR_LOOK_INDEX_LIST = "GirlWearLookIndexList";
	/// <summary>
	/// Backup of the worn-look string; SaveGirlPrevLookData fills it and SetGirlPrevLook restores
	/// it and then empties it.
	/// </summary>
	public const string GIRL_PREV_WEAR_LOOK_INDEX_LIST = "GirlPrevWearLookIndexList";

	[SerializeField]
	private string m_CharacterInfoFilePath;

	/// <summary>
	/// JSON holding an AttractionValue per look type and part, summed by InitAttractionValue.
	/// </summary>
	private const string GIRL_LOOK_ITEM_DATA_PATH = "JsonDatas/{0}/MyLookItemData";	

	/// <summary>
	/// Placeholders are out of order: {0} is the file name and {1} the language folder, matching
	/// the argument order in LoadGirlLookItemInfoList.
	/// </summary>
	private const string LOOK_DATA_PATH_HEAD = "Datas/{1}/ItemData/{0}";
	private const string GIRL_NORMAL_LOOK_DATA_FILENAME = "GirlNormalLookData";
	private const string GIRL_SPECIAL_LOOK_DATA_FILENAME = "GirlSpecialLookData";
	private const string GIRL_COUPLE_LOOK_DATA_FILENAME = "GirlCoupleLookData";


	/// <summary>
	/// Key for the owned girl normal items, stored as comma-separated "Type_Part" entries that
	/// mirror m_GirlHaveLookList.
	/// </summary>
	private const string GIRL_LOOK_HAVE_DATA = "GirlLookHaveData";
	private const string ATTRACTION_VALUE = "AttractionValue";

	/// <summary>
	/// Couple-look indices checked per boy (0 and 1) when counting owned looks.
	/// </summary>
	const int BOY_COUPLE_LOOK_COUNT = 2;
	const int BOY_SPECIAL_LOOK_COUNT = 2;

	/// <summary>
	/// Per-boy key formats filled with the character type; the PREV_ pair holds the last non-couple
	/// look so it can be put back later.
	/// </summary>
	public const string LOOK_TYPE = "LookType_{0}";
	public const string LOOK_DATA_INDEX = "LookDataIndex_{0}";
	public const string PREV_LOOK_TYPE = "PrevLookType_{0}";
	public const string PREV_LOOK_DATA_INDEX = "PrevLookDataIndex_{0}";

	public const string LOOK_DATA_PATH_HEADER = "JsonDatas/{3}/Boy{0}/{1}_{2}";
	/// <summary>
	/// One key per boy, look type and data index; SetBoyHaveItem stores "true" under it.
	/// </summary>
	public const string HAVE_BOY_LOOK = "HaveBoyLook_{0}_{1}_{2}";
	public const string HAVE_SPINOFF_ACC = "HaveSpinOffAcc_{0}";
	public const string WEAR_SPINOFF_ACC = "WearSpinOffAcc_{0}";
	public const string SPIN_OFF_STORY = "SpinOffStory_{0}";

	/// <summary>
	/// Comma list of owned boy special looks, each entry written as "Type-index".
	/// </summary>
	public const string BOY_HAVE_SPECIAL_LOOK_INDEX_LIST = "BoyHaveSpecialLookIndexList";

	public const string GIRL_LOOK_TYPE = "GirlLookType";
	public const string GIRL_PREV_LOOK_TYPE = "GirPrevlLookType";
	public const string GIRL_COUPLE_LOOK_INDEX = "GirlCoupleLookIndex";
	public const string GIRL_SPECIAL_LOOK = "GirlSpecialLookIndex";
	public const string COUPLE_LOOK_BOY_TYPE = "CoupleLookBoyType";

	/// <summary>
	/// Comma list of owned girl special look indices, kept as strings.
	/// </summary>
	public const string GIRL_HAVE_SPECIAL_LOOK_INDEX_LIST = "GirlHaveSpecialLookIndexList";

	/// <summary>
	/// Divisor used by GetSpecialLookGroupCount; with integer division, 7 special looks give 3
	/// groups.
	/// </summary>
	const int GIRL_SPECIAL_GROUP_UNIT_COUNT = 2;

	/// <summary>
	/// Mission counter key per reward type, e.g. the BoyLook type gives "MissionBoyLook".
	/// </summary>
	public const string SPECIAL_REWARD_MISSION_COUNT = "Mission{0}";
	public const string SPECIAL_REWARD_GET_REWARD_COUNT = "GetSpecialReward{0}";

	/// <summary>
	/// Daily claim flag per reward type, holding "True" or "False".
	/// </summary>
	public const string DAILY_SPECIAL_REWARD_STATE = "GetReward_{0}";

	/// <summary>
	/// Key for the comma list appended by SaveWearSpecialLook.
	/// </summary>
	public const string WEAR_SPECIAL_LOOK_LIST = "wearSpecial";
	
	private CommonDefine.eCharacterType m_SelectDateBoy = CommonDefine.eCharacterType.Undefine;
	public CommonDefine.eCharacterType selectDateBoy {
		get { return m_SelectDateBoy;}
		set { m_SelectDateBoy = value;}
	}

	public BoyObjectUnit[] boyObjectUnitList;
	public GirlObjectUnit girlObject;
	private CommonDefine.eCharacterType m_HisRoomCharacter;
	public CommonDefine.eCharacterType hisRoomCharacter {
		get { return m_HisRoomCharacter; }
		set { m_HisRoomCharacter = value; }
	}

	/// <summary>
	/// Look tables filled by LoadGirlLookItemInfoList; the getters index them directly by enum
	/// value, so they must be loaded first.
	/// </summary>
	private List<GirlNormalLookInfo> m_GirlNormalLookList = new List<GirlNormalLookInfo>();
	private List<GirlSetLookInfo> m_GirlSpecialLookList = new List<GirlSetLookInfo>();
	private List<GirlSetLookInfo> m_GirlCoupleLookList = new List<GirlSetLookInfo>();

	/// <summary>
	/// In-memory copy of the owned "Type_Part" entries with duplicates removed;
	/// SaveGirlNormalLookWearData adds to it and writes the whole list back under
	/// GIRL_LOOK_HAVE_DATA.
	/// </summary>
	private List<string> m_GirlHaveLookList = new List<string>();
	/// <summary>
	/// Attraction total kept as text; InitAttractionValue recomputes it and SetGirlAttractionValue
	/// replaces it, and this class never stores it in dataManager.
	/// </summary>
	private string m_AttractionValue = "0";

	public string spinoffMent = string.Empty;

	/// <summary>
	/// Subscribes seven handlers; OnDisable removes the same seven, so a disabled component gets no
	/// events.
	/// </summary>
	void OnEnable()
	{
		EventManager.EVENT_SELECT_MY_LOOK_ITEM += SaveGirlNormalLookWearData;
		EventManager.EVENT_SELECT_BOY_LOOK += EventSelectBoyLook;
		EventManager.EVENT_WEAR_SPINOFF_ACC += EventSelectSpinOffAcc;
		EventManager.EVENT_BUY_SPINOFF_ACC += EventBuySpinOffAcc;
		EventManager.EVENT_SELECT_COUPLE_BOY += SaveCoupleLookBoy;
        EventManager.EVENT_DO_CHECK_SPECIAL_MISSION += EventCheckSpecialMission;
        EventManager.EVENT_INAPP_BUY_COMPLETE += InAppSuccess;
	}



	void OnDisable()
	{
        EventManager.EVENT_INAPP_BUY_COMPLETE -= InAppSuccess;

		EventManager.EVENT_SELECT_MY_LOOK_ITEM -= SaveGirlNormalLookWearData;
		EventManager.EVENT_SELECT_BOY_LOOK -= EventSelectBoyLook;
		EventManager.EVENT_WEAR_SPINOFF_ACC -= EventSelectSpinOffAcc;
		EventManager.EVENT_BUY_SPINOFF_ACC -= EventBuySpinOffAcc;
		EventManager.EVENT_SELECT_COUPLE_BOY -= SaveCoupleLookBoy;
        EventManager.EVENT_DO_CHECK_SPECIAL_MISSION -= EventCheckSpecialMission;
	}

    /// <summary>
    /// Runs after a purchase. When the item key equals the data key mapped from the fixed in-app
    /// key, it records a 16-unit Day limit under that data key and then raises the every-gold start
    /// event.
    /// </summary>
    void InAppSuccess(string _itemKey)
    {
        Debug.Log("================InAppSuccess?? : " + _itemKey);
        if (_itemKey.Equals(Singleton<GameBase>.Instance.SDKManager.inAppManager.GetDataKeyByInAppKey("ilzzin2_pk_glo_everygold")))
        {
            Singleton<GameBase>.Instance.timeCheckManager.SaveLimitedDay(Singleton<GameBase>.Instance.SDKManager.inAppManager.GetDataKeyByInAppKey("ilzzin2_pk_glo_everygold"), TimeCheckManager.eTimerType.Day, 16, true);
            Debug.Log("===================everygold Limitedday : " + Singleton<GameBase>.Instance.timeCheckManager.GetRemainEventTime("ilzzin2_pk_glo_everygold"));
            EventManager.EVENT_EVRY_GOLD_EVENT_START();
        }
    }

	/// <summary>
	/// Loads the tables at startup so that look queries and counts have data to work with.
	/// </summary>
	void Start()
	{
		RefreshGirlNormalLookItem();
	}

	/// <summary>
	/// Order matters: InitAttractionValue walks m_GirlHaveLookList, so InitGirlHaveLookList must
	/// run before it. Each call rereads the tables using the current language file string.
	/// </summary>
	public void RefreshGirlNormalLookItem()
	{
		LoadGirlLookItemInfoList();

		InitGirlHaveLookList();
		InitAttractionValue();
	}

    private void EventCheckSpecialMission()
    {
    }

	/// <summary>
	/// Handler for EVENT_WEAR_SPINOFF_ACC; it only stores the wear flag.
	/// </summary>
	void EventSelectSpinOffAcc(CommonDefine.eCharacterType _characterType, bool _isWear)
	{
		SaveSpinOffWearStateData(_characterType, _isWear);
	}

	/// <summary>
	/// Handler for EVENT_BUY_SPINOFF_ACC; it marks the accessory as owned, and nothing in this
	/// class clears that flag.
	/// </summary>
	public void EventBuySpinOffAcc(CommonDefine.eCharacterType _characterType)
	{
		SaveSpinOffHaveAccStateData(_characterType, true);
	}

	public GirlObjectUnit GetGirlUnit()
	{
		return girlObject;
	}

	#region 스페셜 보상
	/// <summary>
	/// Appends with no duplicate check: saving "A" and then "B" gives "A,B", and saving "A" again
	/// gives "A,B,A".
	/// </summary>
	public void SaveWearSpecialLook(string _lookKey)
	{	
		string wearSpecialList = Singleton<GameBase>.Instance.dataManager.GetData(WEAR_SPECIAL_LOOK_LIST, string.Empty);

		if (string.IsNullOrEmpty(wearSpecialList))
		{
			Singleton<GameBase>.Instance.dataManager.SaveCurData(WEAR_SPECIAL_LOOK_LIST, _lookKey);
		}
		else
		{
			Singleton<GameBase>.Instance.dataManager.SaveCurData(WEAR_SPECIAL_LOOK_LIST, string.Format("{0},{1}", wearSpecialList, _lookKey));
		}
	}

	/// <summary>
	/// Matches whole list entries only, so "A" does not match a stored "AB".
	/// </summary>
	public bool IsWearSpecialLook(string _lookKey)
	{
		List<string> wearSpecialList = GetWearSpecialLookList();
		Debug.Log("~~~~~~~~~~~~~~~~~~~~~~boyLook : " + _lookKey);

		return wearSpecialList.Contains(_lookKey);
	}

	/// <summary>
	/// Splits the stored string on commas; an empty or missing value returns an empty list.
	/// </summary>
	public List<string> GetWearSpecialLookList()
	{
		List<string> wearSpecialList = new List<string>();
		
		string wearSpecialData = Singleton<GameBase>.Instance.dataManager.GetData(WEAR_SPECIAL_LOOK_LIST, string.Empty);
		
		if (!string.IsNullOrEmpty(wearSpecialData))
		{
			string[] splitString = wearSpecialData.Split(',');
			
			for (int i=0; i<splitString.Length; i++)
			{
				wearSpecialList.Add(splitString[i]);	
			}
		}

		return wearSpecialList;
	}

	/// <summary>
	/// Adds the same amount to both the GirlLook and the BoyLook mission counters; each call raises
	/// the special-mission check event.
	/// </summary>
	public void SaveGirlAndBoyItemCount(int _itemCount)
	{
		SaveGirlItemCount(_itemCount);
		SaveBoysItemCount(_itemCount);
	}

	/// <summary>
	/// bool.Parse ignores case, so the "True"/"False" written by SetDailyRewrardState and the
	/// default "false" both parse.
	/// </summary>
	public bool IsGetDailyReward(CommonDefine.eSpecialRewardType _rewardType)
	{
		string key = string.Format(DAILY_SPECIAL_REWARD_STATE, _rewardType);
		string isGet = Singleton<GameBase>.Instance.dataManager.GetData(key, "false");

		return bool.Parse(isGet);
	}

	public void SetDailyRewrardState(CommonDefine.eSpecialRewardType _rewardType, bool _isGetReward)
	{
		string key = string.Format(DAILY_SPECIAL_REWARD_STATE, _rewardType);
		Singleton<GameBase>.Instance.dataManager.SaveCurData(key, _isGetReward.ToString());
	}

	/// <summary>
	/// BoyLook and GirlLook are counted live from owned items; every other reward type reads its
	/// stored Mission counter, which defaults to 0.
	/// </summary>
	public int GetMissionCount(CommonDefine.eSpecialRewardType _rewardType)
	{
		if (_rewardType.Equals(CommonDefine.eSpecialRewardType.BoyLook))
        {
            return GetBoyHaveLookCount();
        }
        else if (_rewardType.Equals(CommonDefine.eSpecialRewardType.GirlLook))
        {
            return GetGirlHaveLookCount();
        }

		string key = string.Format(SPECIAL_REWARD_MISSION_COUNT, _rewardType);
		string count = Singleton<GameBase>.Instance.dataManager.GetData(key, "0");

		return Convert.ToInt32(count);
	}

	/// <summary>
	/// Notifies listeners before writing. The new value is GetMissionCount plus _plusCount, so for
	/// BoyLook and GirlLook the base is the live owned count: 3 owned boy looks plus 1 writes "4".
	/// </summary>
	public void SaveSpecialRewardMissionCount(CommonDefine.eSpecialRewardType _rewardType, int _plusCount = 1)
	{
        if (EventManager.EVENT_DO_CHECK_SPECIAL_MISSION != null)
        {
            EventManager.EVENT_DO_CHECK_SPECIAL_MISSION();
        }

		string key = string.Format(SPECIAL_REWARD_MISSION_COUNT, _rewardType);
		
		int curCount = GetMissionCount(_rewardType) + _plusCount;

		Singleton<GameBase>.Instance.dataManager.SaveCurData(key, curCount.ToString());
	}

	/// <summary>
	/// Sets the Mission counter for the reward type back to "0".
	/// </summary>
	public void ResetRewardMissionCount(CommonDefine.eSpecialRewardType _rewardType)
	{
		string key = string.Format(SPECIAL_REWARD_MISSION_COUNT, _rewardType);
		Singleton<GameBase>.Instance.dataManager.SaveCurData(key, 0.ToString());
	}

	/// <summary>
	/// Number of times the reward was claimed, stored under GetSpecialReward{type} with a default
	/// of 0.
	/// </summary>
	public int GetSpecialRewardCompleteCount(CommonDefine.eSpecialRewardType _rewardType)
	{
		string key = string.Format(SPECIAL_REWARD_GET_REWARD_COUNT, _rewardType);
		string count = Singleton<GameBase>.Instance.dataManager.GetData(key, "0");

		return Convert.ToInt32(count);
	}

	/// <summary>
	/// Resets the GetSpecialReward claim counter, not the Mission counter.
	/// </summary>
	public void ResetSpecialRewardMissionCount(CommonDefine.eSpecialRewardType _rewardType)
	{
		string key = string.Format(SPECIAL_REWARD_GET_REWARD_COUNT, _rewardType);
		Singleton<GameBase>.Instance.dataManager.SaveCurData(key, 0.ToString());
	}

	/// <summary>
	/// Raises the claim counter by exactly one: a stored 2 becomes "3".
	/// </summary>
	public void SaveSpecialRewardGetCount(CommonDefine.eSpecialRewardType _rewardType)
	{
		string key = string.Format(SPECIAL_REWARD_GET_REWARD_COUNT, _rewardType);
		
		int curCount = GetSpecialRewardCompleteCount(_rewardType) + 1;
		
		Singleton<GameBase>.Instance.dataManager.SaveCurData(key, curCount.ToString());
	}

	public void SaveBoysItemCount(int _itemCount)
	{
		SaveSpecialRewardMissionCount(CommonDefine.eSpecialRewardType.BoyLook, _itemCount);
	}

	public void SaveGirlItemCount(int _itemCount)
	{
		SaveSpecialRewardMissionCount(CommonDefine.eSpecialRewardType.GirlLook, _itemCount);
	}

	/// <summary>
	/// Stores "True" or "False" under WearSpinOffAcc_{type}.
	/// </summary>
	public void SaveSpinOffWearStateData(CommonDefine.eCharacterType _characterType, bool _isWear)
	{
		string key = string.Format(WEAR_SPINOFF_ACC, _characterType);
		Singleton<GameBase>.Instance.dataManager.SaveCurData(key, _isWear.ToString());
	}

	/// <summary>
	/// Exact entry match: with "1,3" stored, 3 is found and 13 is not. An empty value splits into
	/// one empty entry, which matches no number.
	/// </summary>
	public bool IsHaveSpinOffStory(CommonDefine.eCharacterType _boyType, int _storyIndex)
	{
		string haveStory = GetSpinOffStoryData(_boyType);

		string[] splitStr = haveStory.Split(',');

		if (Array.IndexOf(splitStr, _storyIndex.ToString()) >= 0)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Returns true only when the index is newly recorded. The first story is written alone, later
	/// ones are appended after a comma, and an index already present writes nothing and returns
	/// false.
	/// </summary>
	public bool SaveSpinOffOpenStory(CommonDefine.eCharacterType _boyType, int _saveStoryIndex)
	{
		string key = string.Format(SPIN_OFF_STORY, _boyType);
		
		string haveStory = GetSpinOffStoryData(_boyType);

		if (string.IsNullOrEmpty(haveStory))
		{
			Singleton<GameBase>.Instance.dataManager.SaveCurData(key, _saveStoryIndex.ToString());
			
			return true;
		}
		else
		{	
			
			if (!IsHaveSpinOffStory(_boyType, _saveStoryIndex))
			{
				Singleton<GameBase>.Instance.dataManager.SaveCurData(key, string.Format("{0},{1}", haveStory, _saveStoryIndex));
				return true;
			}
		}

		return false;
	}


	public string GetSpinOffStoryData(CommonDefine.eCharacterType _boyType)
	{
		string key = string.Format(SPIN_OFF_STORY, _boyType);

		string sotry = Singleton<GameBase>.Instance.dataManager.GetData(key, string.Empty);

		return sotry;
	}

	/// <summary>
	/// Stores the ownership flag as "True" or "False"; the only caller shown passes true.
	/// </summary>
	void SaveSpinOffHaveAccStateData(CommonDefine.eCharacterType _characterType, bool _isHave)
	{
		string key = string.Format(HAVE_SPINOFF_ACC, _characterType);
		
		Singleton<GameBase>.Instance.dataManager.SaveCurData(key, _isHave.ToString());
	}

	/// <summary>
	/// Reads "false" when nothing has been stored.
	/// </summary>
	public bool IsHaveSpinOffAcc(CommonDefine.eCharacterType _boyType)
	{
		string key = string.Format(HAVE_SPINOFF_ACC, _boyType);
		string isHave = Singleton<GameBase>.Instance.dataManager.GetData(key, "false");
		
		return bool.Parse(isHave);
	}




	/// <summary>
	/// 저장된 남자의 룩 타입을 리턴
	/// </summary>
	/// <param name="_characterType">Character type.</param>
	public CommonDefine.eBoyLookType GetSavedBoyLookType(CommonDefine.eCharacterType _characterType)
	{		
		// The key uses the enum name. The default is DefaultLook, and Enum.Parse throws if the
		// stored text is not an eBoyLookType name.
		string key = string.Format(LOOK_TYPE, _characterType.ToString());
		string lookType = Singleton<GameBase>.Instance.dataManager.GetData(key, CommonDefine.eBoyLookType.DefaultLook.ToString());		
		
		return (CommonDefine.eBoyLookType)Enum.Parse(typeof(CommonDefine.eBoyLookType), lookType);
	}

	/// <summary>
	/// 저장된 남자의 룩 인덱스 타입을 리턴
	/// </summary>
	/// <param name="_characterType">Character type.</param>
	public int GetSavedBoyLookIndex(CommonDefine.eCharacterType _characterType)
	{
		// Index of the boy's current look, 0 when nothing has been stored.
		string key = string.Format(LOOK_DATA_INDEX, _characterType);
		string lookIndex = Singleton<GameBase>.Instance.dataManager.GetData(key, "0");		
		
		return Convert.ToInt32(lookIndex);
	}

	/// <summary>
	/// Compares each stored entry as text, so index 1 does not match an entry "11".
	/// </summary>
	public bool IsHaveGirlSpecialLook(int _specialLookIndex)
	{
		if (string.IsNullOrEmpty(Singleton<GameBase>.Instance.dataManager.GetData(GIRL_HAVE_SPECIAL_LOOK_INDEX_LIST, string.Empty)))
		{
			return false;
		}

		string[] arrIndex = Singleton<GameBase>.Instance.dataManager.GetData(GIRL_HAVE_SPECIAL_LOOK_INDEX_LIST, string.Empty).Split(',');
		
		foreach(string index in arrIndex)
		{
			if (index.Equals(_specialLookIndex.ToString()))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Removes the first matching entry, clears the stored list, and then rebuilds it by re-adding
	/// each remaining entry. For example "0,2,5" without "2" is written as "0" and then "0,5".
	/// </summary>
	public void SetRemoveGirlSpecialLookIndex(string _index)
	{
		//임시 저장
		List<string> lookIndexList = GetGirlSpecialLookIndexList();

		lookIndexList.Remove(_index);

		Singleton<GameBase>.Instance.dataManager.SaveCurData(GIRL_HAVE_SPECIAL_LOOK_INDEX_LIST, string.Empty);

		for (int i=0; i<lookIndexList.Count; i++)
		{
			SetAddHaveGirlSpecialLookIndex(lookIndexList[i]);
		}
	}
	
	/// <summary>
	/// 여자 캐릭터가 소유한 특별 의상의 인덱스 리스트를 리턴
	/// </summary>
	public List<string> GetGirlSpecialLookIndexList()
	{
		// Split on an empty string returns one element, so with no stored data this returns a list
		// holding one empty string.
		string[] indexList = Singleton<GameBase>.Instance.dataManager.GetData(GIRL_HAVE_SPECIAL_LOOK_INDEX_LIST, string.Empty).Split(',');
		
		List<string> newList = new List<string>();

		for (int i=0; i<indexList.Length; i++)
		{
			newList.Add(indexList[i]);
		}

		return newList;
	}

	/// <summary>
	/// Uses the count to decide whether a comma is needed; no duplicate check is made.
	/// </summary>
	public void SetAddHaveGirlSpecialLookIndex(string _index)
	{
		string appendLookIndex = string.Empty;

		if (GetHaveGirlSpecialLookCount() > 0)
		{
			string haveLookIndecies = Singleton<GameBase>.Instance.dataManager.GetData(GIRL_HAVE_SPECIAL_LOOK_INDEX_LIST, string.Empty);
			appendLookIndex = string.Format("{0},{1}", haveLookIndecies, _index);
		}
		else
		{
			appendLookIndex = _index;
		}

		Singleton<GameBase>.Instance.dataManager.SaveCurData(GIRL_HAVE_SPECIAL_LOOK_INDEX_LIST, appendLookIndex);
	}

	/// <summary>
	/// Returns 0 for an empty value; otherwise the number of comma entries, so "0,3" gives 2.
	/// </summary>
	public int GetHaveGirlSpecialLookCount()
	{
		if (string.IsNullOrEmpty(Singleton<GameBase>.Instance.dataManager.GetData(GIRL_HAVE_SPECIAL_LOOK_INDEX_LIST, string.Empty)))
		{
			return 0;
		}

		string[] indexList = Singleton<GameBase>.Instance.dataManager.GetData(GIRL_HAVE_SPECIAL_LOOK_INDEX_LIST, string.Empty).Split(',');

		return indexList.Length;
	}

	/// <summary>
	/// Stores the enum name; GetSavedSpecialLookType parses it back.
	/// </summary>
	public void SaveGirlSpecialLook(CommonDefine.eGirlSpecialLookType _lookType)
	{
		Singleton<GameBase>.Instance.dataManager.SaveCurData(GIRL_SPECIAL_LOOK, _lookType.ToString());
	}

	/// <summary>
	/// Returns the number of comma-separated pieces in the stored boy special-look string.
	/// </summary>
	public int GetHaveBoySpecialLookCount()
	{
		string[] indexList = Singleton<GameBase>.Instance.dataManager.GetData(BOY_HAVE_SPECIAL_LOOK_INDEX_LIST, string.Empty).Split(',');
		
		return indexList.Length;
	}

	/// <summary>
	/// Builds the entry as "{type}-{index}" from the enum name, e.g. index 1 for a type named X
	/// becomes "X-1", and looks for an exact match.
	/// </summary>
	public bool IsHaveBoySpecialLook(CommonDefine.eCharacterType _boyType, int _specialLookIndex)
	{
		string[] indexList = Singleton<GameBase>.Instance.dataManager.GetData(BOY_HAVE_SPECIAL_LOOK_INDEX_LIST, string.Empty).Split(',');
		string indexFormat = "{0}-{1}";
		string index = string.Format(indexFormat, _boyType, _specialLookIndex); 
		

		for (int i=0; i<indexList.Length; i++)
		{
			if (indexList[i].Equals(index))
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Appends a "Type-index" entry after a comma, or writes it alone when the count is zero.
	/// </summary>
	public void SetAddHaveBoysSpecialLookIndex(CommonDefine.eCharacterType _boyType, int _lookIndex)
	{
		string appendLookIndex = string.Empty;

		string indexFormat = "{0}-{1}";
		string index = string.Format(indexFormat, _boyType, _lookIndex); 

		if (GetHaveBoySpecialLookCount() > 0)
		{
			string haveLookIndecies = Singleton<GameBase>.Instance.dataManager.GetData(BOY_HAVE_SPECIAL_LOOK_INDEX_LIST, string.Empty);
			appendLookIndex = string.Format("{0},{1}", haveLookIndecies, index);
		}
		else
		{
			appendLookIndex = index;
		}

		Singleton<GameBase>.Instance.dataManager.SaveCurData(BOY_HAVE_SPECIAL_LOOK_INDEX_LIST, appendLookIndex);
	}

	/// <summary>
	/// Removes the first matching "Type-index" entry, clears the stored list, then splits each
	/// remaining entry on '-' back into a type and an integer and adds it again through
	/// dataManager.characterData.
	/// </summary>
	public void SetRemoveBoySpecialLookIndex(CommonDefine.eCharacterType _boyType, string _index)
	{
		//임시 저장
		List<string> lookIndexList = GetBoySpecialLookIndexList();

		string indexFormat = "{0}-{1}";
		string index = string.Format(indexFormat, _boyType, _index); 
		
		lookIndexList.Remove(index);

		Singleton<GameBase>.Instance.dataManager.SaveCurData(BOY_HAVE_SPECIAL_LOOK_INDEX_LIST, string.Empty);

		for (int i=0; i<lookIndexList.Count; i++)
		{
			// Blank entries have no '-' part to parse, so they are skipped.
			if (string.IsNullOrEmpty(lookIndexList[i]))
				continue;

			string[] splitString = lookIndexList[i].Split('-');
			CommonDefine.eCharacterType boyType = (CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), splitString[0]);
			int boyIndex = Convert.ToInt32(splitString[1]);

			Singleton<GameBase>.Instance.dataManager.characterData.SetAddHaveBoysSpecialLookIndex(boyType, boyIndex);
		}
	}
	
	/// <summary>
	/// 남자 캐릭터가 소유한 특별 의상의 인덱스 리스트를 리턴
	/// </summary>
	public List<string> GetBoySpecialLookIndexList()
	{
		string[] indexList = Singleton<GameBase>.Instance.dataManager.GetData(BOY_HAVE_SPECIAL_LOOK_INDEX_LIST, string.Empty).Split(',');
		
		List<string> newList = new List<string>();
		
		for (int i=0; i<indexList.Length; i++)
		{
			newList.Add(indexList[i]);
		}
		
		return newList;
	}

	/// <summary>
	/// Stores the couple look as its integer value, unlike the special look, which is stored by
	/// name.
	/// </summary>
	public void SaveGirlCoupleLook(CommonDefine.eGirlCoupleLookType _lookType)
	{		
		int coupleLookType = (int)_lookType;		
		
		Singleton<GameBase>.Instance.dataManager.SaveCurData(GIRL_COUPLE_LOOK_INDEX, coupleLookType.ToString());
	}

	/// <summary>
	/// Stores the enum name that GetSavedGirlLookType parses.
	/// </summary>
	public void SaveGirlLookType(CommonDefine.eGirlLookType _girlLookType)
	{
		Singleton<GameBase>.Instance.dataManager.SaveCurData(GIRL_LOOK_TYPE, _girlLookType.ToString());
	}

	/// <summary>
	/// Defaults to NormalLook when nothing has been stored.
	/// </summary>
	public CommonDefine.eGirlLookType GetSavedGirlLookType()
	{
		string girlLookType = Singleton<GameBase>.Instance.dataManager.GetData(GIRL_LOOK_TYPE, CommonDefine.eGirlLookType.NormalLook.ToString());
		
		return (CommonDefine.eGirlLookType)Enum.Parse(typeof(CommonDefine.eGirlLookType), girlLookType);
	}

	/// <summary>
	/// Handler for EVENT_SELECT_COUPLE_BOY. SetBoyPrevLook runs for the previous couple boy with
	/// its event turned off, and then the new boy's enum name is stored.
	/// </summary>
	public void SaveCoupleLookBoy(CommonDefine.eCharacterType _boyType)
	{
		//저장하기 전에 이전 저장된 남자를 이전 어느 처리
		SetBoyPrevLook(GetCoupleLookBoy(), false);

		Singleton<GameBase>.Instance.dataManager.SaveCurData(COUPLE_LOOK_BOY_TYPE, _boyType.ToString());
	}

	/// <summary>
	/// Returns Undefine when no couple boy has been stored.
	/// </summary>
	public CommonDefine.eCharacterType GetCoupleLookBoy()
	{
		string girlLookType = Singleton<GameBase>.Instance.dataManager.GetData(COUPLE_LOOK_BOY_TYPE, CommonDefine.eCharacterType.Undefine.ToString());
		
		return (CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), girlLookType);
	}

	/// <summary>
	/// Enum.Parse also accepts numeric text, so the default "0" becomes the enum member whose value
	/// is 0.
	/// </summary>
	public CommonDefine.eGirlSpecialLookType GetSavedSpecialLookType()
	{	
		string specialTypeKey = GIRL_SPECIAL_LOOK;
		
		string girlLookType = Singleton<GameBase>.Instance.dataManager.GetData(specialTypeKey, "0");
		
		return (CommonDefine.eGirlSpecialLookType)Enum.Parse(typeof(CommonDefine.eGirlSpecialLookType), girlLookType);
	}

	/// <summary>
	/// Returns the integer at one comma position: ("4,7,9", 1) gives 7. An index past the end
	/// throws.
	/// </summary>
	int GetSplitIndex(string _splitString, int _getIndex)
	{
		string[] splitString = _splitString.Split(',');

		return Convert.ToInt32(splitString[_getIndex]);
	}

	/// <summary>
	/// Casts the stored integer back to the enum; the default is value 0.
	/// </summary>
	public CommonDefine.eGirlCoupleLookType GetSavedGirlCoupleLookType()
	{
		string coupleLookIndex = Singleton<GameBase>.Instance.dataManager.GetData(GIRL_COUPLE_LOOK_INDEX, "0");
		int curLook = Convert.ToInt32(coupleLookIndex);
		
		return (CommonDefine.eGirlCoupleLookType)curLook;
	}

	
	/// <summary>
	/// When the boy currently in a couple look switches to any other look type,
	/// EVENT_SELECT_COUPLE_BOY is raised with Undefine (SaveCoupleLookBoy here receives it), and
	/// then the new look is saved.
	/// </summary>
	void EventSelectBoyLook(CommonDefine.eCharacterType _characterType, CommonDefine.eBoyLookType _boyLookType, int _dataIndex)
	{		
		if (GetCoupleLookBoy().Equals(_characterType) && !_boyLookType.Equals(CommonDefine.eBoyLookType.CoupleLook))
		{
			EventManager.EVENT_SELECT_COUPLE_BOY(CommonDefine.eCharacterType.Undefine);
		}		
		
		SaveBoyLook(_characterType, _boyLookType, _dataIndex);
	}

	/// <summary>
	/// Always writes the current look type and index under LOOK_TYPE and LOOK_DATA_INDEX.
	/// </summary>
	void SaveBoyLook(CommonDefine.eCharacterType _characterType, CommonDefine.eBoyLookType _boyLookType, int _dataIndex)
	{
		string key = string.Format(LOOK_TYPE, _characterType);
		string dataIndexKey = string.Format(LOOK_DATA_INDEX, _characterType);
		
		Singleton<GameBase>.Instance.dataManager.SaveCurData(key, _boyLookType.ToString());
		Singleton<GameBase>.Instance.dataManager.SaveCurData(dataIndexKey, _dataIndex.ToString());


		//마지막으로 입은 의상을 기억하는 용도
		if (!_boyLookType.Equals(CommonDefine.eBoyLookType.CoupleLook))
		{
			// Couple looks are left out of the PREV pair, so the look restored after a couple look
			// is the last non-couple one.
			key = string.Format(PREV_LOOK_TYPE, _characterType);
			dataIndexKey = string.Format(PREV_LOOK_DATA_INDEX, _characterType);
			
			Singleton<GameBase>.Instance.dataManager.SaveCurData(key, _boyLookType.ToString());
			Singleton<GameBase>.Instance.dataManager.SaveCurData(dataIndexKey, _dataIndex.ToString());
		}
	}

	/// <summary>
	/// 입힌 의상을 원래 의상으로 되돌림
	/// </summary>
	/// <param name="_boyType">Boy type.</param>
	public void SetBoyPrevLook(CommonDefine.eCharacterType _boyType, bool _isUseEvent = true)
	{				
		// Reads the PREV pair, defaulting to DefaultLook and 0. With _isUseEvent it raises
		// EVENT_SELECT_BOY_LOOK, which EventSelectBoyLook here receives and saves as the current
		// look.
		string key = string.Format(PREV_LOOK_TYPE, _boyType);
		string dataIndexKey = string.Format(PREV_LOOK_DATA_INDEX, _boyType);
		
		string lookType = Singleton<GameBase>.Instance.dataManager.GetData(key, CommonDefine.eBoyLookType.DefaultLook.ToString());
		string lookIndex = Singleton<GameBase>.Instance.dataManager.GetData(dataIndexKey, "0");
		
		CommonDefine.eBoyLookType savedLookType = (CommonDefine.eBoyLookType)Enum.Parse(typeof(CommonDefine.eBoyLookType), lookType);
		
		if (_isUseEvent)
		{
			EventManager.EVENT_SELECT_BOY_LOOK(_boyType, savedLookType, Convert.ToInt32(lookIndex));
		}
	}

	/// <summary>
	/// Each table is read from "Datas/{language}/ItemData/{file}" and replaces the previous list.
	/// </summary>
	void LoadGirlLookItemInfoList()
	{	
		m_GirlNormalLookList = XmlParser.Read<GirlNormalLookInfo>(string.Format(LOOK_DATA_PATH_HEAD, GIRL_NORMAL_LOOK_DATA_FILENAME, Global_Base.GetLanguageFileString_B()), false, false, false);		

		m_GirlSpecialLookList = XmlParser.Read<GirlSetLookInfo>(string.Format(LOOK_DATA_PATH_HEAD, GIRL_SPECIAL_LOOK_DATA_FILENAME, Global_Base.GetLanguageFileString_B()), false, false, false);		

		m_GirlCoupleLookList = XmlParser.Read<GirlSetLookInfo>(string.Format(LOOK_DATA_PATH_HEAD, GIRL_COUPLE_LOOK_DATA_FILENAME, Global_Base.GetLanguageFileString_B()), false, false, false);
	}

	/// <summary>
	/// Counts owned girl items: normal items over the first seven look types and five parts,
	/// leaving out Set parts and the Basic type; then special looks by list index; then couple
	/// looks for the first six character types at two indices each.
	/// </summary>
	public int GetGirlHaveLookCount()
	{
		int counter = 0;

		for (int i = 0; i < 7; i++)
		{
			for (int j = 0; j < 5; j++)
			{
				if (IsHaveGirlLookItem((CommonDefine.eGirlNormalLookType)i, (CommonDefine.eNormalLookParts)j))
				{
					//베이직을 갖고 있는경우는 체크 하지 않는다.
					if ((CommonDefine.eNormalLookParts)j == CommonDefine.eNormalLookParts.Set || (CommonDefine.eGirlNormalLookType)i == CommonDefine.eGirlNormalLookType.Basic)
						continue;

					counter++;
				}
			}
		}

		for (int i = 0; i < m_GirlSpecialLookList.Count; i++)
		{
			if (Singleton<GameBase>.Instance.dataManager.characterData.IsHaveGirlSpecialLook(i))
			{			
				counter++;
			}
		}

		for (int index = 0; index < BOY_COUPLE_LOOK_COUNT; index++)
		{
			for (int boyIndex = 0; boyIndex < 6; boyIndex++)
			{
				if (IsHaveBoyItem((CommonDefine.eCharacterType)boyIndex, CommonDefine.eBoyLookType.CoupleLook, index))
				{
					counter++;
				}
			}
		}

		return counter;
	}

	/// <summary>
	/// For each of the first six character types, counts up to six items: two special looks, two
	/// couple looks, the spin-off accessory, and the spin-off look at data index 1.
	/// </summary>
	public int GetBoyHaveLookCount()
	{
		int counter = 0;

		for (int i = 0; i < 6; i++)
		{
			CommonDefine.eCharacterType boyType = (CommonDefine.eCharacterType)i;

			for (int lookIndex = 0; lookIndex < BOY_SPECIAL_LOOK_COUNT; lookIndex++)
			{
				if (IsHaveBoySpecialLook(boyType, lookIndex))
				{
					counter++;
				}
			}

			for (int lookIndex = 0; lookIndex < BOY_COUPLE_LOOK_COUNT; lookIndex++)
			{
				if (IsHaveBoyItem(boyType, CommonDefine.eBoyLookType.CoupleLook, lookIndex))
				{
					counter++;
				}
			}
			
			if (IsHaveSpinOffAcc(boyType))
			{
				counter++;
			}

			if (IsHaveBoyItem(boyType, CommonDefine.eBoyLookType.SpinOffLook, 1))
			{
				counter++;
			}
		}

		return counter;
	}

	/// <summary>
	/// Marks one boy look as owned by storing "true" under the HAVE_BOY_LOOK key.
	/// </summary>
	public void SetBoyHaveItem(CommonDefine.eCharacterType _characterType, CommonDefine.eBoyLookType _lookType, int _dataIndex)
	{
		string key = string.Format(HAVE_BOY_LOOK, _characterType, _lookType, _dataIndex);

		Singleton<GameBase>.Instance.dataManager.SaveCurData(key, "true");
	}

	/// <summary>
	/// Convert.ToBoolean accepts "true" in any case; the default "false" means not owned.
	/// </summary>
	public bool IsHaveBoyItem(CommonDefine.eCharacterType _characterType, CommonDefine.eBoyLookType _lookType, int _dataIndex)
	{
		string key = string.Format(HAVE_BOY_LOOK, _characterType, _lookType, _dataIndex);

		string isHave = Singleton<GameBase>.Instance.dataManager.GetData(key, "false");
		
		return Convert.ToBoolean(isHave);
	}

	/// <summary>
	/// Rebuilds the total from scratch. Each owned entry is split on '_' into look type and part,
	/// "NULL" entries and Set parts are skipped, and each remaining AttractionValue from the JSON
	/// is added with its quotes trimmed. For example, values 10 and 5.5 give "15.5".
	/// </summary>
	void InitAttractionValue()
	{
		JSONObject jsonData = Singleton<GameBase>.Instance.dataManager.GetJsonData(string.Format(GIRL_LOOK_ITEM_DATA_PATH, Global_Base.GetLanguageFileString_B()));

		string[] keys;
		string addValue = "0";

		m_AttractionValue = "0";
		for (int i=0; i<m_GirlHaveLookList.Count; ++i)
		{		
			if (m_GirlHaveLookList[i].Equals("NULL"))
			{
				continue;
			}
			keys = m_GirlHaveLookList[i].Split('_');
			JSONObject _jsonData = jsonData[keys[0]];
			JSONObject ____jsonData = _jsonData[keys[1]];

			if (keys[1].Equals("Set"))
			{
				continue;
			}
			
			addValue = ____jsonData[ATTRACTION_VALUE].ToString().Trim('"');
			
			m_AttractionValue = (Convert.ToSingle(m_AttractionValue) + Convert.ToSingle(addValue)).ToString();
		}
	}

	/// <summary>
	/// When nothing is stored, the default comes from GetFirstGirlLookHaveData. Repeated entries
	/// are dropped and the first order is kept, so "a,b,a" gives [a, b].
	/// </summary>
	void InitGirlHaveLookList()
	{
		m_GirlHaveLookList.Clear();
		
		string curDatas = Singleton<GameBase>.Instance.dataManager.GetData(GIRL_LOOK_HAVE_DATA, GetFirstGirlLookHaveData());
		string[] dataArray = curDatas.Split(',');
		
		for (int i = 0; i < dataArray.Length; ++i)
		{
			if (m_GirlHaveLookList.Contains(dataArray[i]))
			{
				continue;
			}
			
			m_GirlHaveLookList.Add(dataArray[i]);
		}
	}

	/// <summary>
	/// Key is "{lookType}_{part}", built from the enum names.
	/// </summary>
	public bool IsHaveGirlLookItem(CommonDefine.eGirlNormalLookType _lookType, CommonDefine.eNormalLookParts _lookPart)
	{
		string formatKey = "{0}_{1}";

		string key = string.Format(formatKey, _lookType, _lookPart);

		return m_GirlHaveLookList.Contains(key);
	}

	/// <summary>
	/// Requires all five part values from 0 through 4, whereas IsHaveAllPartItems checks only 1 to
	/// 4.
	/// </summary>
	bool IsHaveGirlNormalSetItem(CommonDefine.eGirlNormalLookType _lookType)
	{
		string formatKey = "{0}_{1}";

		string key = string.Empty;

		for (int i = 0; i < 5; i++)
		{
			key = string.Format(formatKey, _lookType, (CommonDefine.eNormalLookParts)i);

			if (!m_GirlHaveLookList.Contains(key))
				return false;
		}

		return true;
	}

	/// <summary>
	/// Builds the starting owned list: Basic for parts 1 to 4, giving four comma-separated entries
	/// with no trailing comma.
	/// </summary>
	string GetFirstGirlLookHaveData()
	{
		string formatKey = "{0}_{1}";	
	
		StringBuilder stringBuilder = new StringBuilder();
		CommonDefine.eGirlNormalLookType lookType = CommonDefine.eGirlNormalLookType.Basic;

		string result = string.Empty;

		for (int i = 1; i < 5; i++)
		{
			result = string.Format(formatKey, lookType.ToString(), (CommonDefine.eNormalLookParts)i);
			stringBuilder.Append(result);

			if (i != 4)
				stringBuilder.Append(",");
		}

		return stringBuilder.ToString();
	}

	/// <summary>
	/// Indexes the loaded table directly; an index outside it throws ArgumentOutOfRangeException.
	/// </summary>
	public GirlNormalLookInfo GetGirlNormalLookData(int _index)
	{
		return m_GirlNormalLookList[_index];
	}

	public GirlSetLookInfo GetGirlSpecialLookData(CommonDefine.eGirlSpecialLookType _lookType)
	{
		return m_GirlSpecialLookList[(int)_lookType];
	}

	public GirlSetLookInfo GetGirlCoupleLookData(CommonDefine.eGirlCoupleLookType _setItemType)
	{
		return m_GirlCoupleLookList[(int)_setItemType];
	}

	public int GetGirlCoupleLookCount()
	{
		return m_GirlCoupleLookList.Count;
	}

	public int GetGirlSpecialLookCount()
	{
		return m_GirlSpecialLookList.Count;
	}

	/// <summary>
	/// Special looks divided by GIRL_SPECIAL_GROUP_UNIT_COUNT; any remainder is dropped.
	/// </summary>
	public int GetSpecialLookGroupCount()
	{
		return GetGirlSpecialLookCount() / GIRL_SPECIAL_GROUP_UNIT_COUNT;
	}

	public void SaveGirlSetItemData()
	{
		
	}

	/// <summary>
	/// Loads the prefab from Resources by enum name; Resources.Load returns null when no asset
	/// exists at that path.
	/// </summary>
	public NPCObjectUnit GetNPCUnit(CommonDefine.eCharacterType _npcType)
	{
		NPCObjectUnit npc = Resources.Load<NPCObjectUnit>(string.Format("Prefab/CharacterPrefabs/{0}", _npcType));

		return npc;
	}

	/// <summary>
	/// Returns a new array on each call; callers edit it and then save it back themselves.
	/// </summary>
	public string[] GetGirlNormalLookWearDataArr()
	{
		string girlItemIndex = Singleton<GameBase>.Instance.dataManager.GetData(GIRL_WEAR_LOOK_INDEX_LIST, "0,0,0,0,0");

		string[] dataArr = girlItemIndex.Split(',');

		return dataArr;
	}

	/// <summary>
	/// Overwrites the stored worn-look string as given, with no checks.
	/// </summary>
	public void SetGirlNormalLookWearDataReset(string _setString)
	{	
		Singleton<GameBase>.Instance.dataManager.SaveCurData(GIRL_WEAR_LOOK_INDEX_LIST, _setString);
	}

	/// <summary>
	/// The Set part is true only when every slot from 1 on holds this type. Any other part compares
	/// its own slot with the type's integer value.
	/// </summary>
	public bool IsGirlWearLook(CommonDefine.eGirlNormalLookType _lookType, CommonDefine.eNormalLookParts _lookPart)
	{	
		string[] lookWearDataArr = GetGirlNormalLookWearDataArr();

		if (_lookPart == CommonDefine.eNormalLookParts.Set)
		{
			return IsWearAllSameType(_lookType);
		}
		else
		{
			return lookWearDataArr[(int)_lookPart].Equals(((int)_lookType).ToString());
		}		
	}

	/// <summary>
	/// 해당 아이템을 가진 유무 체크
	/// </summary>
	/// <returns><c>true</c> if this instance is have girl normal item the specified _lookType _lookPart; otherwise, <c>false</c>.</returns>
	/// <param name="_lookType">Look type.</param>
	/// <param name="_lookPart">Look part.</param>
	public bool IsHaveGirlNormalItem(CommonDefine.eGirlNormalLookType _lookType, CommonDefine.eNormalLookParts _lookPart)
	{
		string formatKey = "{0}_{1}";

		string key = string.Format(formatKey, _lookType, _lookPart);
		
		return m_GirlHaveLookList.Contains(key);
	}

	/// <summary>
	/// True only when parts 1 through 4 of this type are all owned.
	/// </summary>
	public bool IsHaveAllPartItems(CommonDefine.eGirlNormalLookType _lookType)
	{
		string formatKey = "{0}_{1}";
		
		string key = string.Empty;
		
		for (int i = 1; i < 5; i++)
		{
			key = string.Format(formatKey, _lookType, (CommonDefine.eNormalLookParts)i);
			
			if (!m_GirlHaveLookList.Contains(key))
				return false;
		}
		
		return true;
	}

	/// <summary>
	/// Slot 0 is skipped. With "0,3,3,3,3" stored, type 3 returns true.
	/// </summary>
	public bool IsWearAllSameType(CommonDefine.eGirlNormalLookType _lookType)
	{
		string[] lookWearDataArr = GetGirlNormalLookWearDataArr();

		for (int i=1; i<lookWearDataArr.Length; ++i)
		{
			if (!lookWearDataArr[i].Equals(Convert.ToInt32(_lookType).ToString()))
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// 일반 의상 데이터 초기화
	/// </summary>
	public void InitGirlNormalLook()
	{
		// Writes "0" into the first five slots and saves them, so the stored string must have at
		// least five entries.
		string[] lookWearDataArr = GetGirlNormalLookWearDataArr();

		int i;
		for (i = 0; i < 5; i++)
		{
			lookWearDataArr[i] = 0.ToString();
		}

		string saveData = MakeAppendCommaData(lookWearDataArr);
		
		Singleton<GameBase>.Instance.dataManager.SaveCurData(GIRL_WEAR_LOOK_INDEX_LIST, saveData);
	}

	/// <summary>
	/// 현재 입고 있는 것을 이전 코드에 넣어주는 저장 처리
	/// </summary>
	public void SaveGirlPrevLookData()
	{
		// Only NormalLook is handled: the worn data is copied into the backup and the current look
		// is reset to zeros. Any other look type changes nothing.
		CommonDefine.eGirlLookType lookType = GetSavedGirlLookType();

		switch (lookType)
		{
			case CommonDefine.eGirlLookType.NormalLook:

				string data = Singleton<GameBase>.Instance.dataManager.GetData(GIRL_WEAR_LOOK_INDEX_LIST, "0,0,0,0,0");
				Singleton<GameBase>.Instance.dataManager.SaveCurData(GIRL_PREV_WEAR_LOOK_INDEX_LIST, data);
			
				InitGirlNormalLook();
				break;
		}
	}

	/// <summary>
	/// 이전 저장된것을 현재 코드로 저장 처리
	/// </summary>
	public void SetGirlPrevLook()
	{
		// Clears the backup after restoring it, so a second call has no effect until
		// SaveGirlPrevLookData runs again.
		string prevWearData = Singleton<GameBase>.Instance.dataManager.GetData(GIRL_PREV_WEAR_LOOK_INDEX_LIST, string.Empty);

		if (!string.IsNullOrEmpty(prevWearData))
		{
			SetGirlNormalLookWearDataReset(prevWearData);
			
			Singleton<GameBase>.Instance.dataManager.SaveCurData(GIRL_PREV_WEAR_LOOK_INDEX_LIST, string.Empty);
		}
	}

	/// <summary>
	/// Handler for EVENT_SELECT_MY_LOOK_ITEM. Choosing Set fills every slot with the type and marks
	/// all five of its parts as owned. Choosing a part toggles that single slot. In both cases slot
	/// 0 is reset when the parts no longer match, the string is saved, and the pose event is raised
	/// when asked for.
	/// </summary>
	public void SaveGirlNormalLookWearData(CommonDefine.eGirlNormalLookType _lookType, CommonDefine.eNormalLookParts _partsType, bool _IsUseEventCall)
	{
		string formatKey = "{0}_{1}";

		string key = string.Format(formatKey, _lookType, _partsType);
		string[] lookWearDataArr = GetGirlNormalLookWearDataArr();

		bool isSameCheck;

		if (_partsType == CommonDefine.eNormalLookParts.Set)
		{	
			isSameCheck = true;
			
			// Choosing the set that is already worn while in NormalLook switches the type to
			// Basic, so choosing it again takes the set off.
			if (lookWearDataArr[(int)_partsType].Equals(((int)_lookType).ToString()) && GetSavedGirlLookType() == CommonDefine.eGirlLookType.NormalLook)
			{
				_lookType = CommonDefine.eGirlNormalLookType.Basic;
			}

			//일단 이전 저장 꺼 백업을 한다
			SetGirlPrevLook();

			for (int i = 0; i < 5; i++)
			{
				if (!lookWearDataArr[i].Equals(((int)_lookType).ToString()))
				{
					lookWearDataArr[i] = ((int)_lookType).ToString();
					isSameCheck = false;
				}

				key = string.Format(formatKey, _lookType, (CommonDefine.eNormalLookParts)i);

				if (!m_GirlHaveLookList.Contains(key))
				{
					m_GirlHaveLookList.Add(key);
					Singleton<GameBase>.Instance.dataManager.SaveCurData(GIRL_LOOK_HAVE_DATA, MakeAppendCommaData(m_GirlHaveLookList));
				}
			}

			// If every slot already held the type and the girl is in NormalLook, all five slots go
			// back to "0".
			if (isSameCheck)
			{
				if (GetSavedGirlLookType() == CommonDefine.eGirlLookType.NormalLook)
				{
					for (int i= 0; i < 5; i++)
						lookWearDataArr[i] = 0.ToString();
				}
			}
		}
		else
		{
			// Choosing a part already worn in NormalLook takes it off by setting its slot to "0".
			if (IsGirlWearLook(_lookType, _partsType) && GetSavedGirlLookType() == CommonDefine.eGirlLookType.NormalLook)
			{
				lookWearDataArr[(int)_partsType] = 0.ToString();
			}
			else
			{		
				// When leaving another look type, the backed-up normal look is restored first, and
				// the array is reread so the chosen part is applied on top of it.
				if (GetSavedGirlLookType() != CommonDefine.eGirlLookType.NormalLook)
				{
					SetGirlPrevLook();
					lookWearDataArr = GetGirlNormalLookWearDataArr();
				}

				lookWearDataArr[(int)_partsType] = ((int)_lookType).ToString();
			}

			if (!m_GirlHaveLookList.Contains(key))
			{
				m_GirlHaveLookList.Add(key);
				Singleton<GameBase>.Instance.dataManager.SaveCurData(GIRL_LOOK_HAVE_DATA, MakeAppendCommaData(m_GirlHaveLookList));
			}
		}

		// Slot 0 keeps its value only when every later slot equals the chosen type: "3,3,3,2,3"
		// with type 3 resets slot 0 to "0".
		for ( int i = 1; i < lookWearDataArr.Length; ++i)
		{	
			if (!int.Parse(lookWearDataArr[i]).Equals((int)_lookType))
			{
				lookWearDataArr[0] = "0";
				break;
			}
		}

		string saveData = MakeAppendCommaData(lookWearDataArr);
		
		Singleton<GameBase>.Instance.dataManager.SaveCurData(GIRL_WEAR_LOOK_INDEX_LIST, saveData);
		
		if (_IsUseEventCall)
		{
			EventManager.EVENT_CHANGE_GIRL_POSE(CommonDefine.eGirlLookType.NormalLook, CommonDefine.eCouplePoseType.NowPose);
		}
	}
	
	/// <summary>
	/// Joins the entries with commas and no trailing comma; an empty list gives "".
	/// </summary>
	string MakeAppendCommaData(List<string> data)
	{
		StringBuilder stringBuilder = new StringBuilder();

		for (int i=0; i < data.Count; ++i)
		{
			stringBuilder.Append(data[i]);
			if (i != data.Count - 1)
			{
				stringBuilder.Append(',');
			}
		}

		return stringBuilder.ToString();
	}

	/// <summary>
	/// Array version of the join above: {"1","0","2"} becomes "1,0,2".
	/// </summary>
	string MakeAppendCommaData(string[] data)
	{
		StringBuilder stringBuilder = new StringBuilder();
		
		for (int i=0; i < data.Length; ++i)
		{
			stringBuilder.Append(data[i]);
			if (i != data.Length - 1)
			{
				stringBuilder.Append(',');
			}
		}
		
		return stringBuilder.ToString();
	}

	/// <summary>
	/// The stored value is parsed as a float, matching what SaveCharacterAttractive writes.
	/// </summary>
	public float GetCharacterAttractive(CommonDefine.eCharacterType _type)
	{
		// Reads the float stored under the prefix plus the enum name, 0 when nothing has been
		// stored.
		float totalValue = 0;

		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(BOY_ATTRACTIVE_VALUE);
		stringBuilder.Append(_type.ToString());
		string characterValueKey = stringBuilder.ToString();

		totalValue = Convert.ToSingle(Singleton<GameBase>.Instance.dataManager.GetData(characterValueKey, "0"));

		return totalValue;
	}

	/// <summary>
	/// Undefine is replaced by the story's current boy. The change is added to the stored value
	/// (12.5 plus 2 saves "14.5"), and then SaveCloud is called.
	/// </summary>
	public void SaveCharacterAttractive(CommonDefine.eCharacterType _characterType, float _attractiveValue)
	{
		if (_characterType.Equals(CommonDefine.eCharacterType.Undefine))
		{
			_characterType = Singleton<GameBase>.Instance.dataManager.storyData.curStoryBoy;
		}

		float old = GetCharacterAttractive(_characterType) + _attractiveValue;
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(BOY_ATTRACTIVE_VALUE);
		stringBuilder.Append(_characterType.ToString());
		string key = stringBuilder.ToString();

		Singleton<GameBase>.Instance.dataManager.SaveCurData(key, old.ToString());
		Singleton<GameBase>.Instance.dataManager.SaveCloud();
	}

	/// <summary>
	/// Replaces the value rather than adding to it, and does not call SaveCloud.
	/// </summary>
	public void SaveCharacterAttractiveForce(CommonDefine.eCharacterType _characterType, float _attractiveValue)
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(BOY_ATTRACTIVE_VALUE);
		stringBuilder.Append(_characterType.ToString());
		string key = stringBuilder.ToString();
		
		Singleton<GameBase>.Instance.dataManager.SaveCurData(key, _attractiveValue.ToString());
	}
	
	/// <summary>
	/// Reads the JSON on every call. A character with no entry returns a CharacterInfoData left
	/// with its defaults. Callers strip '"' from these strings, as GetBoyName and GetBoyBGM do.
	/// </summary>
	public CharacterInfoData GetCharacterInfo(CommonDefine.eCharacterType _characterType)
	{
		CharacterInfoData data = new CharacterInfoData ();

		JSONObject jsonData = Singleton<GameBase>.Instance.dataManager.GetJsonData(string.Format(m_CharacterInfoFilePath, Global_Base.GetLanguageFileString_B()));
		JSONObject _jsonData = jsonData[_characterType.ToString()];				

		if (_jsonData != null)
		{
			data.nameKey = _jsonData["NameKey"].ToString();
			data.maxLikeValue = _jsonData["MaxLikeValue"].ToString();
			data.ageKey = _jsonData["ageKey"].ToString();
            data.BGM = _jsonData["bgm"].ToString();
			data.HintAdjust = _jsonData["HintAdjust"].ToString();

		}

		return data;
	}

	/// <summary>
	/// In English the name in GIRL_LAST_NAME comes first, followed by a space and the name in
	/// GIRL_FAM_NAME when the full name is asked for. Other languages put the family name first
	/// with no space.
	/// </summary>
	public string GetUserName(bool _isFullName = false)
	{
		StringBuilder stringBuilder = new StringBuilder();
		
		if (Singleton<GameBase>.Instance.m_Lang == SystemLanguage.English)
		{
			stringBuilder.Append(Singleton<GameBase>.Instance.dataManager.GetData(GIRL_LAST_NAME, string.Empty));
			if (_isFullName)
			{
				stringBuilder.Append(" ");
				stringBuilder.Append(Singleton<GameBase>.Instance.dataManager.GetData(GIRL_FAM_NAME, string.Empty));
			}
		}
		else
		{
			if (_isFullName)
			{
				stringBuilder.Append(Singleton<GameBase>.Instance.dataManager.GetData(GIRL_FAM_NAME, string.Empty));
			}
			stringBuilder.Append(Singleton<GameBase>.Instance.dataManager.GetData(GIRL_LAST_NAME, string.Empty));
		}

		return stringBuilder.ToString();
	}

	public string GetBoyName(CommonDefine.eCharacterType _boyType)
	{		
		// Removes the quotes from the name key before the Localization lookup.
		string boyName = Localization.Get(GetCharacterInfo(_boyType).nameKey.Replace("\"", string.Empty));

		return boyName;
	}

	public string GetBoyAge(CommonDefine.eCharacterType _boyType)
	{
		return GetCharacterInfo (_boyType).ageKey;
	}

	public int GetBuyHintValue()
	{
		CharacterInfoData data = new CharacterInfoData();
		
		JSONObject jsonData = Singleton<GameBase>.Instance.dataManager.GetJsonData(string.Format(m_CharacterInfoFilePath, Global_Base.GetLanguageFileString_B()));
		// Reads the top-level BuyHintSelectionValue; Convert.ToInt32 throws if the text is not an
		// integer.
		string hintValue = jsonData["BuyHintSelectionValue"].ToString();		

		return Convert.ToInt32(hintValue);
	}
	
	public BoyObjectUnit GetBoyObjectUnit(CommonDefine.eCharacterType _characterType)
	{		
		// Indexes the serialized array by enum value and resets the unit's localPosition before
		// returning it.
		boyObjectUnitList[(int)_characterType].transform.localPosition = Vector3.zero;

		return boyObjectUnitList[(int)_characterType];
	}

	public CommonDefine.eCharacterType GetCurInviteBoyType()
	{
		// Reads CURINVITEBOY through GetStringByKey, passing the Undefine name, and parses the
		// result as an eCharacterType name.
		string str = Singleton<GameBase>.Instance.dataManager.GetStringByKey(CommonDefine.eCharacterType.Undefine.ToString(), new string[]{CURINVITEBOY});
		return (CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), str);
	}
	public void SaveCurInviteBoyType(CommonDefine.eCharacterType _boyType)
	{
		Singleton<GameBase>.Instance.dataManager.SaveCurData(CURINVITEBOY, _boyType.ToString());
	}

	/// <summary>
	/// Recomputes the sum of owned looks and caps it at GirlMaxAttractiveValue: a sum of 120 with a
	/// cap of 100 returns 100.
	/// </summary>
	public float GetGirlAttractionValue()
	{
		InitAttractionValue();

		JSONObject jsonData = Singleton<GameBase>.Instance.dataManager.GetJsonData(string.Format("JsonDatas/{0}/CharacterInfoData", Global_Base.GetLanguageFileString_B()));
		string maxAttractionValue = jsonData["GirlMaxAttractiveValue"].ToString();
		
		float ret = Math.Min(Convert.ToSingle(m_AttractionValue), Convert.ToSingle(maxAttractionValue));
		return Convert.ToSingle(ret);
	}

	/// <summary>
	/// Capped value divided by the cap, e.g. 45 / 100 = 0.45.
	/// </summary>
	public float GetCurGirlAttractionRate()
	{
		JSONObject jsonData = Singleton<GameBase>.Instance.dataManager.GetJsonData(string.Format("JsonDatas/{0}/CharacterInfoData", Global_Base.GetLanguageFileString_B()));
		string maxAttractionValue = jsonData["GirlMaxAttractiveValue"].ToString();		
		
		float top = Convert.ToSingle(maxAttractionValue);
		float bottom = Singleton<GameBase>.Instance.dataManager.characterData.GetGirlAttractionValue();
		float ret = bottom / top;

		return ret;
	}

	public string GetBoyBGM(CommonDefine.eCharacterType _boyType)
	{
		return GetCharacterInfo(_boyType).BGM.Trim('"');
	}

	public int GetCurGrilAttractionPercent()
	{
		// Math.Round rounds halves to even, so a rate of 0.125 gives 12 and 0.456 gives 46; the
		// result is then clamped to 0 to 100.
		double change = Math.Round(GetCurGirlAttractionRate() * 100);

		return ClampPercentRange(Math.Round(GetCurGirlAttractionRate() * 100).ToString());
	}

	/// <summary>
	/// int.Parse throws on text that is not a whole number, and results are kept within 0 to 100.
	/// </summary>
	public int ClampPercentRange(string _value)
	{
		int value = int.Parse(_value);
		return Mathf.Clamp(value, 0, 100);
	}

	/// <summary>
	/// Starts from GetGirlAttractionValue, the recomputed and capped sum, and adds the unit: a sum
	/// of 80 with a cap of 100 and a unit of 5 gives 85. The event, when asked for, receives the
	/// change and the new total as text.
	/// </summary>
	public void SetGirlAttractionValue(float _attractionUnitValue, bool _isActionEvent = false)
	{
		float updateValue = GetGirlAttractionValue();
		updateValue += _attractionUnitValue;

		m_AttractionValue = updateValue.ToString();

		if (_isActionEvent)
		{
			if (EventManager.EVENT_CHANGE_ATTRACTION_VALUE != null)
				EventManager.EVENT_CHANGE_ATTRACTION_VALUE(_attractionUnitValue.ToString(), m_AttractionValue);
		}
	}

	#endregion
}
