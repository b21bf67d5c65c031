/*
 * Builds the gold purchase list. The first time the tab is enabled, it reads the charge rows from
 * a language-specific XML file, clones one ChargeGoldUnit per row under unitRoot, passes each
 * clone its row, and asks the grid to lay them out.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChargeGoldTap : ChargeGroupUnit
{
    private const string CHARGE_GOLD_DATA_PATH = "Datas/{0}/ChargeGoods/ChargeGoldInfo";

    public ChargeGoldUnit goldUnit;
    public GameObject unitRoot;
    public UIGrid grid;

    List<ChargeData> goldList = new List<ChargeData>();
    void OnEnable()
    {

        SetChargeData();
    }

    void SetChargeData()
    {
        // Units that are already built are kept, so re-enabling the tab never adds duplicate
        // entries.
        if (goldList.Count > 0)
        {
            return;
        }

        goldList = XmlParser.Read<ChargeData>(string.Format(CHARGE_GOLD_DATA_PATH, Global_Base.GetLanguageFileString_B()), false, false, false);

        for (int i = 0; i < goldList.Count; i++)
        {
            Debug.Log("==========================goldChargeValue : " + goldList[i].ChargeValue);
            ChargeGoldUnit unit = Instantiate<ChargeGoldUnit>(goldUnit);
            unit.gameObject.SetActive(true);
            unit.transform.parent = unitRoot.transform;

            // Reset after parenting, because a reparented clone keeps its world position and
            // scale.
            unit.transform.localPosition = Vector3.zero;
            unit.transform.localScale = Vector3.one;
            unit.SetGoldUnit(i, goldList[i].ChargeValue, goldList[i].Price, goldList[i].BonusValue, goldList[i].InAPPKey);
        }

        this.grid.repositionNow = true;

    }
}
