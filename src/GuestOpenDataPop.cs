/*
 * Each time it is enabled, fills the label with the login manager's last save date, formatted
 * through GUEST_LOGIN_ALERT.
 */
using UnityEngine;

public class GuestOpenDataPop : MonoBehaviour 
{
	public UILabel saveDataInfoLabel;
	public LoginManager loginManager;

	void OnEnable ()
	{
		var saveTime = loginManager.lastSaveDataDate;

		saveDataInfoLabel.text = string.Format(Localization.Get("GUEST_LOGIN_ALERT"), saveTime);
	}
}
