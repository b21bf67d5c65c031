/*
 * Episode layer that shows activeUIObj while enabled and hides it when disabled; SelectDateBoy
 * leaves the layer by going back to the previous one.
 */
using UnityEngine;

public class RecordEpisodeManager : RLayerController
{
	public GameObject activeUIObj;

	public override void DoEnable ()
	{
		base.DoEnable ();
		
		activeUIObj.SetActive(true);
	}
	
	public override void DoDisable ()
	{
		base.DoDisable ();
		
		activeUIObj.SetActive(false);
	}
	
#region PUBLIC FUNC
	public void SelectDateBoy()
	{
		GoBackPrevLayer();
	}
#endregion
}
