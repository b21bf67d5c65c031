using UnityEngine;
using MelviRia;
using static CommonDefine;

/// <summary>
/// Plain data holder. decoValue is kept as text.
/// </summary>
public class RoomDecoUnitInfo
{
	public bool isSelect = false;
	public bool isHaveItem = false;
	public string itemName = string.Empty;
	public string iconSpriteName = string.Empty;
	public string decoValue = string.Empty;
}

/// <summary>
/// Shows one tab's cabinet at a time. cabinetObjArr is ordered by the eTapType number.
/// </summary>
public class MyRoomDecoTapController : MonoBehaviour
{
	public enum eTapType
	{
		item,
		interior,
		Undefine,
	}
	
	public MyRoomDecoTapUnit[] tapUnitArr;
	public GameObject[] cabinetObjArr;
	public eTapType defaultTapType;

	// Use this for initialization
	void OnEnable()
	{
		OnTapBtn( defaultTapType );
	}

	public void OnTapBtn(eTapType _tapType)
	{
		//탭중 1개만 활성화
		for(int i=0; i<tapUnitArr.Length; i++)
		{
			tapUnitArr[i].OnSelectTap(_tapType);
		}

		//캐비넷 활성화
		SetShowCurCabinet(_tapType);
	}

	void SetShowCurCabinet( eTapType _tapType )
	{
		for(int i=0; i<cabinetObjArr.Length; i++)
		{
			// Only the cabinet whose index equals the tab number stays active.
			cabinetObjArr[i].SetActive( i.Equals((int)_tapType) );
		}
	}
}
