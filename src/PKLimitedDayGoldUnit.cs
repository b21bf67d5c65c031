/*
 * Limited-day gold package whose tweens restart from the beginning each time it is enabled.
 */
using UnityEngine;

public class PKLimitedDayGoldUnit : ChargePKUnit
{
	public UITweener[] unitTweener;
	public UILabel limitedTime;
	void OnEnable()
	{
		ResetPlayTweener ();
	}
	


	private void ResetPlayTweener()
	{
		for (int i = 0; i < unitTweener.Length; i++) {
			unitTweener [i].ResetToBeginning ();
			unitTweener [i].PlayForward ();
		}	
	}
}
