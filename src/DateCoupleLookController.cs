/*
 * Builds one selectable couple-look item per entry in the couple-look data and fills them with the
 * chosen boy's items. OnEnable clears the old items and resets the selection. It then creates one
 * item per entry in boy_1's data file. SelectDateBoy later loads the chosen boy's data and pushes
 * each entry's Shop_Info, by position, into the item created at the same index.
 */
using UnityEngine;
using System.Collections.Generic;
using MelviRia;

public class DateCoupleLookController : MonoBehaviour {
	public DateCoupleLookUnit coupleLookUnit;
	
	public GameObject coupleLookUnitRoot;

	public UIGrid coupleLookGrid;

	/// <summary>
	/// Filled in creation order by SetCoupleLookUnit, so index i here matches entry i of the loaded
	/// JSON array.
	/// </summary>
	List<DateCoupleLookUnit> coupleLookUnitList = new List<DateCoupleLookUnit>();

	CommonDefine.eCharacterType m_CurSelectBoy = CommonDefine.eCharacterType.Undefine;

	void OnEnable() {
		ClearRoot();
		coupleLookUnitList.Clear();
		// Resetting to Undefine means the first SelectDateBoy after re-enabling always refills the
		// items, even for the same boy.
		m_CurSelectBoy = CommonDefine.eCharacterType.Undefine;
		SetCoupleLookUnit();
	}

	public void SelectDateBoy(CommonDefine.eCharacterType _selectBoyType) {
		// Repeated selection of the current boy is ignored, so the items are not refilled.
		if(m_CurSelectBoy.Equals(_selectBoyType)) {
			return;
		}

		m_CurSelectBoy = _selectBoyType;
		SetDateCoupleLook(_selectBoyType);
	}

	void SetCoupleLookUnit() {
		// Only boy_1's file decides how many items exist; the path resolves to
		// JsonDatas/<language>/BoyCoupleLook/CoupleLook_boy_1.
		string buyJsonPath = string.Format("JsonDatas/{3}/Boy{0}/{1}_{2}", CommonDefine.eBoyLookType.CoupleLook,
		                                    CommonDefine.eBoyLookType.CoupleLook, CommonDefine.eCharacterType.boy_1, Global_Base.GetLanguageFileString_B());
		MelviRia.JSONObject buyJson = Singleton<GameBase>.Instance.dataManager.GetJsonData(buyJsonPath);
		
		for(int i=0; i<buyJson.Count; ++i) {
			DateCoupleLookUnit coupleLookUnit_ = Instantiate(coupleLookUnit) as DateCoupleLookUnit;
			coupleLookUnit_.transform.parent = coupleLookUnitRoot.transform;
			coupleLookUnit_.transform.localScale = Vector3.one;
			coupleLookUnit_.transform.localPosition = Vector3.zero;
			
			coupleLookUnitList.Add(coupleLookUnit_);
		}
		// The grid lays out the new children on its next update rather than immediately.
		coupleLookGrid.repositionNow = true;
	}

	void SetDateCoupleLook(CommonDefine.eCharacterType _boyType) {
		// Same path pattern as above with the selected boy's name, e.g. boy_3 gives
		// JsonDatas/<language>/BoyCoupleLook/CoupleLook_boy_3.
		string buyJsonPath = string.Format("JsonDatas/{3}/Boy{0}/{1}_{2}", CommonDefine.eBoyLookType.CoupleLook,
		                                    CommonDefine.eBoyLookType.CoupleLook, _boyType.ToString(), Global_Base.GetLanguageFileString_B());
		MelviRia.JSONObject buyJson = Singleton<GameBase>.Instance.dataManager.GetJsonData(buyJsonPath);
		
		// Indexes coupleLookUnitList by the same i, so the selected boy's file must not have more
		// entries than boy_1's or the list lookup throws.
		for(int i=0; i<buyJson.Count; ++i) { 
			MelviRia.JSONObject shopInfoJson = buyJson[i]["Shop_Info"];
			coupleLookUnitList[i].SetCoupleLookUnit(_boyType, shopInfoJson, i);
		}
	}
	

	void ClearRoot() {
		// GameObject.Destroy takes effect at the end of the frame, so the old children still exist
		// while the new ones are created in the same OnEnable.
		foreach(Transform child in coupleLookUnitRoot.transform) {
			GameObject.Destroy(child.gameObject);
		}
	}

}
