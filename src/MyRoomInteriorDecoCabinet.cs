using UnityEngine;
using System.Collections.Generic;
using MelviRia;
using static CommonDefine;
using System;
using System.Text;

/// <summary>
/// Interior tab of the decoration screen, with one list row per design and interior-slot pair.
/// </summary>
public class MyRoomInteriorDecoCabinet : MyRoomDecoCabinetController
{
	public MyRoomDecoInteriorListUnit interiorListUnit;

	List<string> m_HaveItemList = new List<string>();

	//초기 정보
	public void ReadBasicDecoInfo(List<MyRoomDecoManager.eDesignType> _selectItemList)
	{
		LoadDecoInfoData();
		LoadHaveItemList();
    
		// Builds 5 designs by 5 slots, 25 rows in all. Both enums must have at least 5 members,
		// and decoInfoJson must have an entry for every pair.
		for(int i=0; i<5; i++)
		{
			for(int j=0; j<5; j++)
			{
				MyRoomDecoInteriorListUnit newUnit = GetMakeUnit();
				bool isSelectItem = false;
				bool isHaveItem = false;

				// _selectItemList is indexed by interior slot, so it must hold at least 5 entries,
				// each naming the design chosen for that slot.
				isSelectItem = IsSelectItem(_selectItemList, (MyRoomDecoManager.eDesignType)i, (MyRoomDecoManager.eInteriorType)j);
				isHaveItem = IsHaveItem((MyRoomDecoManager.eDesignType)i, (MyRoomDecoManager.eInteriorType)j);
				
				// Only owned pieces add to the shared curDecoScore. It is added to and never reset
				// here, so a second call counts them again.
				if(isHaveItem)
				{
					Singleton<GameBase>.Instance.dataManager.UIdata.curDecoScore += GetCurDecoValue((MyRoomDecoManager.eDesignType)i, (MyRoomDecoManager.eInteriorType)j);
				}
				newUnit.InitInteriorUnit(scrollView, (MyRoomDecoManager.eDesignType)i, (MyRoomDecoManager.eInteriorType)j, GetCurDecoValue((MyRoomDecoManager.eDesignType)i, (MyRoomDecoManager.eInteriorType)j), isSelectItem, isHaveItem);
			}
		}

		listGrid.repositionNow = true;
	}


	/// <summary>
	/// Fills m_HaveItemList with "design_slot" keys, for example "2_3" for design 2, slot 3.
	/// </summary>
	void LoadHaveItemList()
	{
		string haveData = Singleton<GameBase>.Instance.dataManager.GetData("InteriorHaveItemList", string.Empty);

		StringBuilder stringBuilder = new StringBuilder();

		// On first run with no saved list, all 5 Vintage pieces are granted and saved, giving five
		// entries like "V_0,...,V_4" where V is the Vintage number.
		if(string.IsNullOrEmpty(haveData))  //스트링 초기화
		{
			for(int i=0; i<5; i++)
			{
				string unitString = string.Format("{0}{1}{2}",  (int)MyRoomDecoManager.eDesignType.Vintage , '_', (int)i);
				stringBuilder.Append(unitString);

				if(i != 4)
				{
					stringBuilder.Append(',');
				}
				m_HaveItemList.Add(unitString);
			}

			Singleton<GameBase>.Instance.dataManager.SaveCurData("InteriorHaveItemList", stringBuilder.ToString());
		}
		else
		{
			// Saved keys are kept as written. A key with stray spaces would never match
			// IsHaveItem.
			string[] haveItems = haveData.Split(',');
			for(int i=0; i<haveItems.Length; i++)
			{
				m_HaveItemList.Add(haveItems[i]);
			}
		}
	}

	/// <summary>
	/// The key format must match the one built in LoadHaveItemList, or owned pieces read as
	/// missing.
	/// </summary>
	bool IsHaveItem( MyRoomDecoManager.eDesignType _designType ,MyRoomDecoManager.eInteriorType _interiorType )
	{
		string myItem = string.Format("{0}{1}{2}",  (int)_designType, '_', (int)_interiorType);

		return m_HaveItemList.Contains( myItem );
	}

	bool IsSelectItem( List<MyRoomDecoManager.eDesignType> _haveItemList, MyRoomDecoManager.eDesignType _designType , MyRoomDecoManager.eInteriorType _interiorType )
	{
		return _haveItemList[(int)_interiorType].Equals( _designType );
	}

	/// <summary>
	/// Parses the score from decoInfoJson[design][slot]. Convert.ToInt32 throws if the stored text
	/// is not an integer.
	/// </summary>
	int GetCurDecoValue( MyRoomDecoManager.eDesignType _designType ,MyRoomDecoManager.eInteriorType _interiorType )
	{
		JSONObject haveItemJson = decoInfoJson[_designType.ToString()];
		string curValueString = haveItemJson[_interiorType.ToString()].ToString();
		return Convert.ToInt32( curValueString );
	}

	MyRoomDecoInteriorListUnit GetMakeUnit()
	{
		MyRoomDecoInteriorListUnit newUnit = Instantiate( interiorListUnit ) as MyRoomDecoInteriorListUnit;
		
		newUnit.transform.parent = unitListRoot.transform;
		newUnit.transform.localPosition = Vector3.zero;
		newUnit.transform.localScale = Vector3.one;

		return newUnit;
	}

}
