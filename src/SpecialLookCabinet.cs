/*
 * Fills the look cabinet with one GirlSpecialLookGroupUnit per special look group counted by
 * characterData, parenting each clone under unitListRoot at zero position and unit scale and
 * wiring it to the scroll view. The list is built only once; later inits stop after base setup.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialLookCabinet : LookCabinetController {
	#region DefineEnum
	#endregion

	#region EventAction
	#endregion

	#region Constance
	#endregion
	
	#region Serialize Field
	public GirlSpecialLookGroupUnit girlSpecialLookGroupUnit;
	#endregion
	
	#region Field
	private List<GirlSpecialLookGroupUnit> m_GirlSpecialUnitList = new List<GirlSpecialLookGroupUnit>();
	#endregion

	#region Function

	protected override void InitIndivisual () {
		base.InitIndivisual ();
		if (this.m_GirlSpecialUnitList.Count > 0)
			return;

		for (int i=0; i<GameBase.Instance.dataManager.characterData.GetSpecialLookGroupCount(); ++i) {
			GirlSpecialLookGroupUnit specialUnit = Instantiate(this.girlSpecialLookGroupUnit) as GirlSpecialLookGroupUnit;
			specialUnit.transform.parent = this.unitListRoot.transform;
			specialUnit.transform.localPosition = Vector3.zero;
			specialUnit.transform.localScale = Vector3.one;
			specialUnit.InitLookUnit(this.scrollView);
			this.m_GirlSpecialUnitList.Add(specialUnit);}
		// Flags the grid to lay out the new children, which were all placed at the origin.
		this.listGrid.repositionNow = true;
	}
	#endregion
}
