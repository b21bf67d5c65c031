/*
 * Builds the gotya ticket charge list. On first enable it reads the language-specific
 * ChargeGotyaInfo XML, clones one ChargeGotyaUnit per row under unitRoot and has the grid lay them
 * out.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChargeGotyaTap : ChargeGroupUnit
{
	public ChargeGotyaUnit gotyaUnit;
	public UIGrid unitGrid;
	public GameObject unitRoot;
	public ChargeGoodsPop m_ChargeGoodsPop;

	private List<ChargeData> gotyaChargeData = new List<ChargeData>();

	void OnEnable()
	{
		SetGotyaUnit ();
	}

	private void SetGotyaUnit()
	{
		// The parsed list also acts as a built-once flag, so later enables keep the existing
		// units. An empty file leaves the list empty, so the read repeats on the next enable.
		if (gotyaChargeData.Count > 0) {
			return;
		}
        gotyaChargeData = XmlParser.Read<ChargeData>(string.Format("Datas/{0}/ChargeGoods/ChargeGotyaInfo", Global_Base.GetLanguageFileString_B()), false, false);
		for (int i = 0; i < gotyaChargeData.Count; i++) {
			ChargeGotyaUnit tempUnit = (ChargeGotyaUnit)Instantiate (gotyaUnit);
			tempUnit.gameObject.SetActive (true);
			tempUnit.transform.parent = unitRoot.transform;
			tempUnit.transform.localPosition = Vector3.zero;
			tempUnit.transform.localScale = Vector3.one;
			// Each clone gets its row index, which ChargeGotyaUnit uses to pick its icon.
			tempUnit.SetGotyaUnit (i, gotyaChargeData [i].ChargeValue, gotyaChargeData [i].Price,
				gotyaChargeData[i].BonusValue, gotyaChargeData[i].ADJustKey, m_ChargeGoodsPop);
		}
		unitGrid.repositionNow = true;
	}
}
