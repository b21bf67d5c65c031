/*
 * Each time it becomes active, fills its label with the localized reinstall alert, inserting the
 * last save description that the login manager kept from the cloud load.
 */
using UnityEngine;

public class OpenSaveDataPop : MonoBehaviour {

    public UILabel saveDataInfoLabel;

    public LoginManager loginManager;

    private void OnEnable()
    {
        string lastSaveDateDate = loginManager.lastSaveDataDate;
        saveDataInfoLabel.text = string.Format(Localization.Get("REINSTALL_ALERT"), lastSaveDateDate);
    }
}
