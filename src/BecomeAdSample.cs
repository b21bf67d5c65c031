/*
 * Drives a test screen for the ad plugin and cloud saves. Start initialises BecomeAdPlugin and
 * asks for permission only when checkPermission reports it missing. OnEnable and OnDisable pair
 * every static event subscription, and OnGUI draws one full-width button per action. Cloud results
 * come back later through CloudSaveManager's static events and are only logged here.
 */
using UnityEngine;
using MelviRia;

public class BecomeAdSample : MonoBehaviour
{
	void Start()
	{
		BecomeAdPlugin.Instance.initAd(BecomeAdPlugin.DOMAIN_7DAY, SystemLanguage.Korean);
		if (BecomeAdPlugin.Instance.checkPermission() == false)
			BecomeAdPlugin.Instance.requestPermission();
	}

	void Update()
	{

	}

	/// <summary>
	/// Static events hold a reference to this component, so each += here has a matching -= in
	/// OnDisable. Without it, a disabled or destroyed sample would still receive callbacks.
	/// </summary>
	void OnEnable()
	{
		BecomeAdPlugin.InitAdComplete += initAdComplete;
		CloudSaveManager.ActionLogin += OnCloudLoin;
		CloudSaveManager.ActionGameLoadSuccess += OnCloudDataLoadSuccess;
		CloudSaveManager.ActionGameLoadFail += OnCloudDataLoadFail;
	}

	void OnDisable()
	{
		BecomeAdPlugin.InitAdComplete -= initAdComplete;
		CloudSaveManager.ActionLogin -= OnCloudLoin;
		CloudSaveManager.ActionGameLoadSuccess -= OnCloudDataLoadSuccess;
		CloudSaveManager.ActionGameLoadFail -= OnCloudDataLoadFail;
	}

	/// <summary>
	/// Raised from CloudSaveManager's connection result and receives its IsSuccess flag.
	/// </summary>
	void OnCloudLoin(bool isSuccess)
	{
		Debug.Log ("OnCloudLoin : " + isSuccess);
	}

	/// <summary>
	/// data is the snapshot's string data, date is its meta Description and time is its
	/// LastModifiedTimestamp, as forwarded by CloudSaveManager.
	/// </summary>
	void OnCloudDataLoadSuccess(string data, string date, long time)
	{
		Debug.Log ("OnCloudDataLoadSuccess");
		Debug.Log (data);
		Debug.Log (date);
	}

	void OnCloudDataLoadFail ()
	{
		Debug.Log ("OnCloudDataLoadFail");

	}

	void initAdComplete(bool flag)
	{
		Debug.Log("initAdComplete : " + flag);
	}

	/// <summary>
	/// OnGUI may run several times per frame, but GUILayout.Button returns true only in the pass
	/// that handles the click, so each action fires once per press. The area stops 50 pixels short
	/// of the bottom of the screen.
	/// </summary>
	void OnGUI()
	{
		GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height - 50));

		if (GUILayout.Button ("Login", GUILayout.Height(100))) {
			CloudSaveManager.Instance.Login();
		}

		if (GUILayout.Button ("Logout", GUILayout.Height(100))) {
			CloudSaveManager.Instance.Logout();
		}

		// Builds a JSONObject from three strings and hands its text to Save, which only logs
		// unless the player is connected.
		if (GUILayout.Button ("SaveGame", GUILayout.Height(100))) {
			MelviRia.JSONObject saveData = new MelviRia.JSONObject();
			saveData.Add ("data1");
			saveData.Add ("data2");
			saveData.Add ("data3");
			CloudSaveManager.Instance.Save(saveData.ToString());
		}

		if (GUILayout.Button ("LoadGame", GUILayout.Height(100))) {
			CloudSaveManager.Instance.Load();
		}

		if (GUILayout.Button ("getAlertData", GUILayout.Height(100))) {
			Debug.Log ("aaa : " + BecomeAdPlugin.Instance.getAlertData());
		}

		if (GUILayout.Button ("getCPMData", GUILayout.Height(100))) {
			Debug.Log ("aaa : " + BecomeAdPlugin.Instance.getCPMData());
		}

		if (GUILayout.Button ("getLiveCPMData", GUILayout.Height(100))) {
			Debug.Log ("aaa : " + BecomeAdPlugin.Instance.getLiveCPMData());
		}

		if (GUILayout.Button ("getAppsData", GUILayout.Height(100))) {
			Debug.Log ("aaa : " + BecomeAdPlugin.Instance.getAppsData());
		}

		if (GUILayout.Button ("getOfferwall", GUILayout.Height(100))) {
			Debug.Log ("aaa : " + BecomeAdPlugin.Instance.getOfferwall());
		}

		if (GUILayout.Button ("getOfferwallVersion", GUILayout.Height(100))) {
			Debug.Log ("aaa : " + BecomeAdPlugin.Instance.getOfferwallVersion());
		}

		if (GUILayout.Button ("showBannerMain", GUILayout.Height(100))) {
			BecomeAdPlugin.Instance.showBannerMain(true, false);
		}

		if (GUILayout.Button ("showBannerInGame", GUILayout.Height(100))) {
			BecomeAdPlugin.Instance.showBannerInGame(true, false);
		}

		if (GUILayout.Button ("hideBanner", GUILayout.Height(100))) {
			BecomeAdPlugin.Instance.hideBanner();
		}
		GUILayout.EndArea();
	}
}
