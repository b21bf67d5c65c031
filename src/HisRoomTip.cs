/*
 * Shows a tip toast when enabled. A pending spin-off message from character data is shown once and
 * then cleared; otherwise the default HIS_ROOM_TIP_2 tip is shown.
 */
using UnityEngine;

public class HisRoomTip : MonoBehaviour 
{
	public UITweener showTweener;
	public GameObject activeRoot;

	public string showTipSound;

	public UILabel tipMentLabel;

	void OnEnable()
	{
		string ment = Singleton<GameBase>.Instance.dataManager.characterData.spinoffMent;
		if ( !string.IsNullOrEmpty(ment) )
		{
			DoShowTipToast(ment);
			Singleton<GameBase>.Instance.dataManager.characterData.spinoffMent = string.Empty;
		}
		else
		{
			DoShowTipToast( Localization.Get("HIS_ROOM_TIP_2"));
		}
	}
	
	public void DoShowTipToast( string _ment )
	{
		activeRoot.SetActive(true);
		// Rewinding before playing restarts the tween, even if an earlier toast is still
		// animating.
		showTweener.ResetToBeginning();
		showTweener.PlayForward();
		tipMentLabel.text = _ment;

		if ( !string.IsNullOrEmpty( showTipSound ) )
		{
			AudioController.Play( showTipSound );
		}
	}

	public void OnCloseToast()
	{
		activeRoot.SetActive(false);
	}
}
