/*
 * Fills the cabinet list with one unit per part for each girl look type that is not excluded. The
 * language-specific MyLookItemData JSON is loaded once; the jsonObj check stops a second fill.
 * Each look type's JSON is found under the enum name for its index. Within it, each part is keyed
 * by the eNormalLookParts name at the same index. The grid is asked to lay out again once all
 * units are added.
 */
using UnityEngine;

public class MyLookCabinet : LookCabinetController
{
    private const string DATE_TITLE_FILEPATH = "JsonDatas/{0}/MyLookItemData";
    public CommonDefine.eGirlNormalLookType[] notShowLookType;

    public CabinetMyLookUnit myLookUnit;

    MelviRia.JSONObject jsonObj;

    void Start()
    {
        InitObject();
    }

    void InitObject()
    {
        if (jsonObj != null)
            return;

        jsonObj = Singleton<GameBase>.Instance.dataManager.GetJsonData(string.Format(DATE_TITLE_FILEPATH, Global_Base.GetLanguageFileString_B()));

        for (int i = 0; i < jsonObj.Count; i++)
        {
            // Index i is treated as an eGirlNormalLookType value, so the JSON's top-level entry
            // count is expected to follow the enum order.
            if (!IsShowLookType((CommonDefine.eGirlNormalLookType)i))
                continue;

            string lookKey = ((CommonDefine.eGirlNormalLookType)i).ToString();
            SetItemUnit((CommonDefine.eGirlNormalLookType)i, jsonObj[lookKey]);
        }
        // NGUI's UIGrid applies repositionNow on its next update, so the units are arranged once
        // rather than after each instantiate.
        listGrid.repositionNow = true;
    }


    bool IsShowLookType(CommonDefine.eGirlNormalLookType _itemType)
    {
        // A linear scan: a type listed anywhere in notShowLookType is hidden, and an empty array
        // hides nothing.
        for (int i = 0; i < notShowLookType.Length; i++ )
        {
            if (notShowLookType[i].Equals(_itemType))
            {
                return false;
            }
        }

        return true;
    }

    void SetItemUnit(CommonDefine.eGirlNormalLookType _lookType, MelviRia.JSONObject _unitJosn)
    {
        for (int i = 0; i < _unitJosn.Count; i++)
        {
            CabinetMyLookUnit curMyLookUnit = Instantiate(myLookUnit);
            curMyLookUnit.InitUnitObject(_unitJosn[((CommonDefine.eNormalLookParts)i).ToString()], _lookType, (CommonDefine.eNormalLookParts)i, scrollView);
            curMyLookUnit.transform.parent = unitListRoot.transform;
            curMyLookUnit.transform.localScale = Vector3.one;
            curMyLookUnit.transform.localPosition = Vector3.zero;
        }
    }
}
