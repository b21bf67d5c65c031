using UnityEngine;
using System.Collections.Generic;
using static CommonDefine;
using eItemType = MyRoomDecoManager.eItemType;
using System;
using System.Text;

/// <summary>
/// Item tab. Owned and selected items are stored as comma-joined item numbers, for example "0,3,7".
/// </summary>
public class MyRoomItemDecoCabinet : MyRoomDecoCabinetController
{
	const string ITEM_KEY = "ITEM_{0}";
	const string ITEM_ICON_KEY = "Icon_Item_{0}";
	public MyRoomDecoItemListUnit itemListUnit;
	
	List<string> m_HaveItemList = new List<string>();
	List<string> m_SelectItemList = new List<string>();

	private void OnEnable()
	{
		EventManager.EVENT_SELECT_ITEM += ActionSelectItem;
	}

	private void OnDisable()
	{
		EventManager.EVENT_SELECT_ITEM -= ActionSelectItem;
	}
	
	// Use this for initialization
	void Start()
	{
		SetData();
	}
	
	public void SetData()
	{
		LoadDecoInfoData();
		LoadSaveData();
		
		// Fixed at 20 rows. eItemType and decoInfoJson must each cover indexes 0 to 19.
		for(int i=0; i<20; i++)
		{
			MyRoomDecoItemListUnit newUnit = GetNewItemUnit();
			
			string itemColumnName = ((eItemType)i).ToString();
			string itemName = Localization.Get( string.Format( ITEM_KEY, itemColumnName ) );
			// The icon sprite name is looked up through Localization, so every item needs an ICON
			// key entry.
			string iconSprite = Localization.Get( string.Format( ITEM_ICON_KEY, itemColumnName ) );
			// Unlike the interior tab, values are read by position in decoInfoJson, not by name.
			int itemDecoValue = Convert.ToInt32( decoInfoJson[i].ToString() );
			bool isHaveItem = IsHaveItem( (eItemType)i );
			bool isSelectItem = IsSelectItem( (eItemType)i );
			
			if(isHaveItem)
			{
				// Adds to the same curDecoScore as the interior tab, so the total covers both
				// cabinets.
				Singleton<GameBase>.Instance.dataManager.UIdata.curDecoScore += itemDecoValue;
			}
			newUnit.InitItemUnit(scrollView, itemName, iconSprite, itemDecoValue, (eItemType)i, isHaveItem, isSelectItem);
		}
		
		listGrid.repositionNow = true;
	}
	
	MyRoomDecoItemListUnit GetNewItemUnit()
	{
		MyRoomDecoItemListUnit newItemUnit = Instantiate( itemListUnit ) as MyRoomDecoItemListUnit;
		
		newItemUnit.transform.parent = unitListRoot.transform;
		newItemUnit.transform.localPosition = Vector3.zero;
		newItemUnit.transform.localScale = Vector3.one;

		return newItemUnit;
	}
	
	void LoadSaveData()
	{
		m_HaveItemList = LoadData("DecoItemHaveList");
		m_SelectItemList = LoadData("MyRoomSelectItem");
	}
	
	bool IsHaveItem(eItemType _itemType)
	{
		string itemNum = ((int)_itemType).ToString();
		
		if(m_HaveItemList.Contains(itemNum))
		{
			return true;
		}
		
		return false;
	}
	
	bool IsSelectItem(eItemType _itemType)
	{
		string itemNum = ((int)_itemType).ToString();
		
		if(m_SelectItemList.Contains(itemNum))
		{
			return true;
		}
		return false;
	}
	
	List<string> LoadData(string _saveKey)
	{
		string haveItem = Singleton<GameBase>.Instance.dataManager.GetData(_saveKey, string.Empty);
		
		List<string> saveDataList = new List<string>();
		// A missing or empty key gives an empty list, meaning nothing is owned or selected.
		if(string.IsNullOrEmpty(haveItem))
		{
			return saveDataList;
		}
		
		string[] saveData = haveItem.Split(',');
		
		for(int i=0; i<saveData.Length; i++)
		{
			saveDataList.Add(saveData[i]);
		}
		
		return saveDataList;
	}

	//아이템 선택
	public void ActionSelectItem(eItemType _selectItemType)
	{
		SaveSelectData( _selectItemType );
	}
	
	void SaveSelectData( eItemType _selectItemType )
	{
		// Add if absent, remove if present. The list rows and MyRoomDecoItem toggle on the same
		// event, so all three stay in step.
		if( !m_SelectItemList.Contains( ( (int)_selectItemType ).ToString() ) )
		{
			m_SelectItemList.Add( ( (int)_selectItemType ).ToString() );
		}
		else
		{
			m_SelectItemList.Remove( ( (int)_selectItemType ).ToString() );
		}
		
		SaveCloudDatas( m_SelectItemList, "MyRoomSelectItem" );
	}
	
	/// <summary>
	/// Joins with commas and no trailing separator, for example ["1","4"] becomes "1,4", and an
	/// empty list saves "".
	/// </summary>
	void SaveCloudDatas( List<string> _saveList, string _saveKey )
	{
		StringBuilder stringBuilder = new StringBuilder();
		for(int i=0; i<_saveList.Count; i++)
		{
			stringBuilder.Append( _saveList[i] );
			
			if( i != _saveList.Count-1 )
			{
				stringBuilder.Append( ',' );
			}
		}
		
		Singleton<GameBase>.Instance.dataManager.SaveCurData( _saveKey, stringBuilder.ToString() );
	}
}
