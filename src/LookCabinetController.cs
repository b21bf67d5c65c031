/*
 * On Start, builds one ShopLookGroupUnit for each character type from 0 to 5 under unitListRoot,
 * links each to the scroll view and repositions the grid. It then calls InitIndivisual, an empty
 * hook that subclasses can override.
 */
using UnityEngine;
using System.Collections.Generic;

public class LookCabinetController : MonoBehaviour 
{
	public GameObject unitListRoot;
	public UIGrid listGrid;
	public UIScrollView scrollView;
	public ShopLookGroupUnit lookGroupUnit;

	private List<ShopLookGroupUnit> unitList = new List<ShopLookGroupUnit>();

	void Start () 
	{
		InitObj();
	}

	private void InitObj()
	{
		// Skips the build if units already exist.
		if(unitList.Count > 0)
		{
			return;
		}

		for(int i = 0; i < 6; i++)
		{
			ShopLookGroupUnit boyUnit = GameObject.Instantiate(lookGroupUnit) as ShopLookGroupUnit;	
			boyUnit.transform.parent = unitListRoot.transform;
			boyUnit.transform.localPosition = Vector3.zero;
			boyUnit.transform.localScale = Vector3.one;
			boyUnit.InitBoyLookUnit((CommonDefine.eCharacterType)i, scrollView);
		}

		listGrid.repositionNow = true;
	
		InitIndivisual();
	}

	protected virtual void InitIndivisual()
	{}
}
