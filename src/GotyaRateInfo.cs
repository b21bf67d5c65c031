/*
 * Serializable pair of a draw item type and its rate, kept as a string.
 */
using UnityEngine;

[System.Serializable]
public class GotyaRateInfo
{
    public CommonDefine.eGotyaItemType gotyaItemType;

    public string gotyaRate;

    [HideInInspector]
    public bool isEnableGotya;
}
