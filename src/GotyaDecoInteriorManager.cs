/*
 * Draws an interior decoration the player does not yet own, out of 25 design and interior
 * combinations stored as "design_interior" strings in the comma-separated "InteriorHaveItemList"
 * entry. Each draw adds its pick to m_CompInteriorList in memory. The save event appends that list
 * to the stored entry, the remove event takes its entries back out, and the result-end event
 * clears it. m_HaveInteriorList is the owned list as of the last RefreshList, which
 * CheckHaveAllItem calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class GotyaDecoInteriorManager : GotyaItemController {
	
	private int m_RandomDesign;
	private int m_RandomInterior;
	private bool m_IsGetItem;
	/// <summary>
	/// Snapshot of the stored owned items; it is reloaded only by RefreshList, so draws exclude
	/// owned items as of that call.
	/// </summary>
	private List<string> m_HaveInteriorList = new List<string>();
	/// <summary>
	/// Items drawn in the current round, kept after saving until the result ends so that a later
	/// remove event can roll them back.
	/// </summary>
	private List<string> m_CompInteriorList = new List<string>();
	/// <summary>
	/// One object reused by every draw, so each successful DoInteriorGotya returns the same
	/// instance with new field values.
	/// </summary>
	private GotyaItemInfo m_GotyaItemInfo = new GotyaItemInfo();
	private string m_RandomInteriorItem = string.Empty;
	

	protected override void EventSaveGotyaItem()
	{
		base.EventSaveGotyaItem();
		SaveInteriorDecoData();
	}

	protected override void EventResetSaveGotyaItem()
	{
		base.EventResetSaveGotyaItem();
		m_CompInteriorList.Clear();			
	}

	protected override void EventRemoveResultItem()
	{
		base.EventRemoveResultItem();
		RemovePrevItems();
	}
	
	/// <summary>
	/// Rewrites the stored entry without this round's picks, e.g. stored "0_1,2_3" minus "2_3"
	/// becomes "0_1"; with no picks the entry is left untouched.
	/// </summary>
	private void RemovePrevItems()
	{
		if(m_CompInteriorList.Count <= 0)
			return;
			
		List<string> haveItemList = GetHaveDecoList("InteriorHaveItemList");
		for(int i=0; i < m_CompInteriorList.Count; i++)
		{
			haveItemList.Remove(m_CompInteriorList[i]);
		}
		m_CompInteriorList.Clear();	
		
		SaveResetInteriorDecoData(haveItemList);	
	}

	
	private void SaveResetInteriorDecoData(List<string> _removeCompleteList)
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
		Singleton<GameBase>.Instance.dataManager.SaveCurData("InteriorHaveItemList" , sb.ToString());
	}

	
	public void RefreshList()
	{
		m_HaveInteriorList = GetHaveDecoList("InteriorHaveItemList");
	}

	public override bool CheckHaveAllItem()
	{
		RefreshList();
		int defaultItemCount = 25;
		// Owned plus pending items reaching 25, the count of 5 designs by 5 interiors, means
		// nothing is left to draw.
		if((m_HaveInteriorList.Count + m_CompInteriorList.Count) >= defaultItemCount)
			return true;
		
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
				// Empty pieces from leading, trailing or doubled commas are dropped, so a stored
				// "0_1,,2_3," reads as two items.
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
	public GotyaItemInfo DoInteriorGotya()
	{
		bool isGot = SaveAndSetDecoInteriorGotya();
		if(!isGot) return null;
		
		return m_GotyaItemInfo;
	}

	private bool SaveAndSetDecoInteriorGotya()
	{
		int maxInteriorCount = 25;
		
		// This cap keeps SetDataStart's retry loop from spinning forever, since with all 25
		// combinations taken it would never find a free one.
		if((m_HaveInteriorList.Count + m_CompInteriorList.Count) >= maxInteriorCount)
		{	
			return false;
		}
		// StartCoroutine runs SetDataStart's loop up to its first yield before returning, so
		// m_RandomDesign, m_RandomInterior and m_RandomInteriorItem already hold the new pick on
		// the lines below.
		StartCoroutine(SetData());
		
		m_GotyaItemInfo.iconSpriteName = string.Format("Icon_{0}_{1}" , ((MyRoomDecoManager.eDesignType)m_RandomDesign).ToString() ,((MyRoomDecoManager.eInteriorType)m_RandomInterior).ToString());
		string designName = Localization.Get(string.Format("DESIGN_{0}",((MyRoomDecoManager.eDesignType)m_RandomDesign).ToString()));
		string interiorName = Localization.Get(string.Format("INTERIOR_{0}",((MyRoomDecoManager.eInteriorType)m_RandomInterior).ToString()));
		m_GotyaItemInfo.itemName = Localization.Get(string.Format("{0} {1}",designName,interiorName));
		m_GotyaItemInfo.typeName = Localization.Get("MYROOM_INTERIOR_TITLE");

		m_CompInteriorList.Add(m_RandomInteriorItem);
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
			// Range(0, 5) yields 0 to 4 for both parts, giving the 25 possible keys such as "3_0".
			m_RandomDesign = Random.Range(0 , 5);
			m_RandomInterior = UnityEngine.Random.Range(0 , 5);
			m_RandomInteriorItem = string.Format("{0}_{1}" , m_RandomDesign , m_RandomInterior);
			
			// Retries until the key is neither owned nor already drawn this round, so one round
			// never yields duplicates.
			if(!m_HaveInteriorList.Contains(m_RandomInteriorItem) && !m_CompInteriorList.Contains(m_RandomInteriorItem))
				break;
		}
		yield return new WaitForEndOfFrame();
	}
	
	
	private void SaveInteriorDecoData()
	{
		StringBuilder sb = new StringBuilder();
		
		string compHaveItemList = Singleton<GameBase>.Instance.dataManager.GetData("InteriorHaveItemList", string.Empty);
		sb.Append(compHaveItemList);
		
		// A comma joins the stored text and the new picks only when both are non-empty.
		if(!string.IsNullOrEmpty(compHaveItemList) && m_CompInteriorList.Count > 0)
			sb.Append(',');
		
		for(int i=0; i < m_CompInteriorList.Count; i++)
		{
			// Picks already in the owned snapshot are skipped so they are not stored twice.
			if(m_HaveInteriorList.Contains(m_CompInteriorList[i]))
				continue;
				
			sb.Append(m_CompInteriorList[i]);
			if(i != m_CompInteriorList.Count-1)
			{
				sb.Append(',');
			}
		}
		Singleton<GameBase>.Instance.dataManager.SaveCurData("InteriorHaveItemList" , sb.ToString());
	}
	
}
