/*
 * Builds the minicut grid once at Start. It reads every minicut row from a per-language XML file
 * and asks the story data which minicut numbers are opened. It then creates one unit per row under
 * minicutRoot and asks the grid to reposition.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One XML row, holding a boy type name and a minicut number as strings; both are parsed for each
/// row.
/// </summary>
public class MiniCutRecordInfo
{
	public string BoyType = string.Empty;
	public string MiniCutNum = string.Empty;
}

public class RecordMinicutController : MonoBehaviour
{
	public RecordEpiMinicutUnit minicutUnit;
	
	public GameObject minicutRoot;
	
	public UIGrid unitGrid;

	private void Start ()
	{
		SetMinicutUnit();
	}

#region PUBLIC FUNC
	public void SetMinicutUnit()
	{
		List<MiniCutRecordInfo> infoList = XmlParser.Read<MiniCutRecordInfo>( string.Format( "Datas/{0}/RecordData/MiniCutRecordData", Global_Base.GetLanguageFileString_B() ), false, false, false ); //XML 데이터	
		
		//열려있는 번들 인덱스 리스트
		List<string> _bundleIndexList = GameBase.Instance.dataManager.storyData.GetRecordMinicutIndexList();
		
		for(int i=0; i < infoList.Count; i++)
		{
			// BoyType must exactly match an eCharacterType name and MiniCutNum must be an integer,
			// or parsing throws and stops the build.
			CommonDefine.eCharacterType boyType = (CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), infoList[i].BoyType);
			int minicutNum = Convert.ToInt32(infoList[i].MiniCutNum);
			
			RecordEpiMinicutUnit minicut = GameObject.Instantiate(minicutUnit) as RecordEpiMinicutUnit;
			minicut.gameObject.SetActive(true);
			
			minicut.transform.parent = minicutRoot.transform;

			minicut.transform.localPosition = Vector3.zero;
			minicut.transform.localScale = Vector3.one;
			
			// The opened list is compared against the raw MiniCutNum text, not the parsed int. A
			// null list makes every minicut show as locked.
			bool _isOpenedMinicut = (_bundleIndexList != null && _bundleIndexList.Contains(infoList[i].MiniCutNum));
			
			minicut.SetMiniCutObj(boyType, minicutNum, _isOpenedMinicut);
		}
		
		// Asks the grid to lay out the newly added units.
		unitGrid.repositionNow = true;
	}
#endregion
}
