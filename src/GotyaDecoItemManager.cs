/*
 * Draws a decoration item the player does not yet own, out of item numbers 0 to 19 kept as a
 * comma-separated list in the "DecoItemHaveList" entry. Each draw adds its number to
 * m_CompHaveItemList. The save event appends that list to the stored entry, the remove event
 * strips those numbers back out, and the result-end event clears the list. The owned list used to
 * exclude numbers is reloaded only through RefreshList, which CheckHaveAllItem calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class GotyaDecoItemManager : GotyaItemController {
	
	private int randItemValue;
	
	private List<string> m_HaveItemList = new List<string>();
	/// <summary>
	/// Numbers drawn this round, held until the result ends so they can be rolled back.
	/// </summary>
	private List<string> m_CompHaveItemList = new List<string>();
	
	private GotyaItemInfo m_GotyaItemInfo = new GotyaItemInfo();

	protected override void EventSaveGotyaItem()
	{
		base.EventSaveGotyaItem();
		SaveItemDecoData();
	}
	
	protected override void EventResetSaveGotyaItem()
	{
		base.EventResetSaveGotyaItem();
		m_CompHaveItemList.Clear();			
	}
	
	protected override void EventRemoveResultItem()
	{
		base.EventRemoveResultItem();
		RemovePrevItems();
	}
	
	private void RemovePrevItems()
	{
		Debug.Log("==-=-=-=-=-=-=-=-=-=-=-=- compHaveItemCount : " + m_CompHaveItemList.Count);
		if(m_CompHaveItemList.Count <= 0)
		{
			return;
		}
		// Loads the stored list, removes each of this round's numbers once and writes the rest
		// back, e.g. "3,7,12" minus "7" saves "3,12".
		List<string> haveItemList = GetHaveDecoList("DecoItemHaveList");
		for(int i=0; i < m_CompHaveItemList.Count; i++)
		{
			haveItemList.Remove(m_CompHaveItemList[i]);
			Debug.Log("=======/////////////////////// m_CompHaveItemList[i] : " + m_CompHaveItemList[i]);
		}
		m_CompHaveItemList.Clear();	
		SaveResetItemDecoData(haveItemList);	
	}

	private void SaveResetItemDecoData(List<string> _removeCompleteList)
	{
		StringBuilder sb = new StringBuilder();

		for(int i=0; i < _removeCompleteList.Count; i++)
		{
			sb.Append(_removeCompleteList[i]);

			if(i != _removeCompleteList.Count-1)
			{
				sb.Append(',');
			}
		}
		Singleton<GameBase>.Instance.dataManager.SaveCurData("DecoItemHaveList" , sb.ToString());
	}
	
	public void RefreshList()
	{
		m_HaveItemList = GetHaveDecoList("DecoItemHaveList");
	}
	
	public override bool CheckHaveAllItem()
	{
		RefreshList();
		

		int maxItemCount = 20;
		// Twenty is the size of the drawable range 0 to 19, so owned plus pending at 20 leaves
		// nothing to draw.
		if((m_HaveItemList.Count + m_CompHaveItemList.Count) >= maxItemCount)
		{	
			return true;
		}
		return false;
	}
	
	private List<string> GetHaveDecoList(string _key)
	{
		string compareString = Singleton<GameBase>.Instance.dataManager.GetData(_key, string.Empty);
		List<string> tempList = new List<string>();
		
        if (!string.IsNullOrEmpty(compareString))
        {
            string[] newarr = compareString.Split(',');
            for (int i = 0; i < newarr.Length; i++)
            {
				if(string.IsNullOrEmpty(newarr[i]))
					continue;

				tempList.Add(newarr[i]);
            }
		}
		return tempList;
	}

	private void SaveDecoList(string _key , string _decoList)
	{
		Singleton<GameBase>.Instance.dataManager.SaveCurData(_key , _decoList);
	}
	
	//========================== Public Methods
	public GotyaItemInfo DoDeocoItemGotya()
	{
		bool isGot = false;
		isGot = SaveAndSetDecoItemGotya();
		if(!isGot) return null;

		return m_GotyaItemInfo;
	}


	private bool SaveAndSetDecoItemGotya()
	{
					
		int maxItemDecoCount = 20;
		// Without this cap the retry loop in SetDataStart would never end once all 20 numbers are
		// taken.
		if((m_HaveItemList.Count + m_CompHaveItemList.Count) >= maxItemDecoCount)
		{	
			return false;
		}
		
		// This reset is overwritten before use: StartCoroutine runs SetDataStart's loop
		// synchronously up to its first yield, so randItemValue holds the new pick on the next
		// line.
		randItemValue = 0;
		StartCoroutine(SetData());
		
		// The number is cast to MyRoomDecoManager.eItemType to build the icon and localisation
		// keys.
		m_GotyaItemInfo.iconSpriteName = string.Format("Icon_Item_{0}" ,((MyRoomDecoManager.eItemType)randItemValue).ToString());
		m_GotyaItemInfo.itemName = Localization.Get(string.Format("ITEM_{0}",((MyRoomDecoManager.eItemType)randItemValue).ToString()));
		m_GotyaItemInfo.typeName = Localization.Get("MYROOM_ITEM_TITLE");

		m_CompHaveItemList.Add(randItemValue.ToString());
		
		return true;
	}
	
	
	private IEnumerator SetData()
	{
		yield return StartCoroutine(SetDataStart());
	}
	
	private IEnumerator SetDataStart()
	{
		while(true)
		{
			// Range(0, 20) returns 0 to 19; a number is kept only if it is neither owned nor drawn
			// earlier this round.
			randItemValue = Random.Range(0 , 20);
			if(!m_HaveItemList.Contains(randItemValue.ToString()) && !m_CompHaveItemList.Contains(randItemValue.ToString()))
				break;
		}
		yield return new WaitForEndOfFrame();
	}
	
	
	private void SaveItemDecoData()
	{
		// With nothing drawn this round, the stored entry is not rewritten.
		if(m_CompHaveItemList.Count <= 0)
			return;
		
		StringBuilder sb = new StringBuilder();
		
		string compHaveItemList = Singleton<GameBase>.Instance.dataManager.GetData("DecoItemHaveList", string.Empty);
		sb.Append(compHaveItemList);

		// Checking for a trailing comma before adding one keeps the separators single even if the
		// stored text already ends with one.
		bool isEndSign = sb.ToString().EndsWith(",");
		if(!string.IsNullOrEmpty(compHaveItemList) && (!isEndSign))
			sb.Append(',');
		
		for(int i=0; i < m_CompHaveItemList.Count; i++)
		{
			// Numbers already in the owned snapshot are left out, and a comma follows each
			// appended number except the last in the list.
			if(m_HaveItemList.Contains(m_CompHaveItemList[i]))
				continue;
				
			sb.Append(m_CompHaveItemList[i]);

			isEndSign = sb.ToString().EndsWith(",");
			if(i != m_CompHaveItemList.Count-1 && !isEndSign)
			{
				sb.Append(",");
			}
		}
		Singleton<GameBase>.Instance.dataManager.SaveCurData("DecoItemHaveList" , sb.ToString());
	}
}
