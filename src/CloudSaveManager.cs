/*
 * Wraps the Google Play connection and saved-games API behind Login, Logout, Save and Load, each
 * of which acts only in STATE_CONNECTED and otherwise just logs the state. Results arrive
 * asynchronously: the connection result becomes ActionLogin, a loaded snapshot becomes
 * ActionGameLoadSuccess or ActionGameLoadFail, and an empty save list becomes ActionGameLoadEmpty.
 * Save and Load register one-shot handlers that remove themselves when they run. The load-result
 * and conflict handlers stay registered from OnEnable until OnDisable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using MelviRia;
using SA.Common.Pattern;

public class CloudSaveManager : SA.Common.Pattern.Singleton<CloudSaveManager> {

	private const string DATA_NAME = "Day7GamesSaveFile";
	private const string DATE_TIME = "DateTime";
	private const string CURRENT_TICKS = "CurrentTicks";
	private const string DATA = "Data";
	private const bool LOG = true;

	public Texture2D TextureIcon;

	bool _isInit = false;

	/// <summary>
	/// Each event starts with an empty delegate, so Invoke never meets a null list even when nobody
	/// has subscribed.
	/// </summary>
	public static event Action<bool> ActionLogin = delegate {};
	public static event Action<string, string, long> ActionGameLoadSuccess = delegate {};
	public static event Action ActionGameLoadFail = delegate {};
	public static event Action ActionGameLoadEmpty = delegate {};

	public bool IsLogin()
	{
		Debug.Log("IsLogin");

		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
			return true;
		
		return false;
	}

	public void Login()
	{
		Debug.Log ("// Login");

		if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED) {
			GooglePlayConnection.Instance.Connect();
		} else {
			Debug.Log ("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());			
		}
	}

	public void Logout()
	{
		Debug.Log ("Logout");

		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			GooglePlayConnection.Instance.Disconnect();
		} else {
			Debug.Log ("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());
		}
	}

	/// <summary>
	/// The snapshot is written from a coroutine rather than directly, so the write happens at the
	/// end of the current frame.
	/// </summary>
	public void Save(string saveData)
	{
		Debug.Log ("Save DataLength : " + saveData.Length);
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			StartCoroutine (MakeScreenshotAndSaveGameData(saveData));
		} else {
			Debug.Log ("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());
		}
	}

	/// <summary>
	/// Subscribes before requesting the list so a handler is attached when the reply comes. The
	/// handler removes itself when it runs, so each Load adds one subscription that its reply
	/// consumes.
	/// </summary>
	public void Load()
	{
		Debug.Log ("Loading saved games..");
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded += ActionAvailableGameSavesLoaded;
			GooglePlaySavedGamesManager.Instance.LoadAvailableSavedGames();
		} else {
			Debug.Log ("GooglePlayConnection.State : " + GooglePlayConnection.State.ToString());
		}
	}

	void OnEnable()
	{
		GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived += OnConnectionResult;

		GooglePlaySavedGamesManager.ActionGameSaveLoaded += ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionConflict += ActionConflict;
	}

	void OnDisable()
	{
		GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
		GooglePlayConnection.ActionConnectionResultReceived -= OnConnectionResult;

		GooglePlaySavedGamesManager.ActionGameSaveLoaded -= ActionGameSaveLoaded;
		GooglePlaySavedGamesManager.ActionConflict -= ActionConflict;
	}

	void OnPlayerDisconnected ()
	{
		Debug.Log ("OnPlayerDisconnected");
	}

	void OnPlayerConnected ()
	{
		Debug.Log ("OnPlayerConnected");
	}

	/// <summary>
	/// Forwards only the success flag; result.code is just logged.
	/// </summary>
	void OnConnectionResult (GooglePlayConnectionResult result) 
	{
		ActionLogin.Invoke (result.IsSuccess);
		Debug.Log ("ConnectionResul:  " + result.code);
	}

	/// <summary>
	/// One-shot handler added by the save coroutine. It removes itself first so that repeated saves
	/// do not stack handlers, and it only logs the message.
	/// </summary>
	void ActionGameSaveResult(GP_SpanshotLoadResult result) {
		GooglePlaySavedGamesManager.ActionGameSaveResult -= ActionGameSaveResult;
		
		Debug.Log("ActionGameSaveResult: " + result.Message);
	}

	/// <summary>
	/// Stays subscribed from OnEnable, so it also receives the snapshot requested by
	/// LoadSpanshotByName. On success it passes the string data, the meta Description and the
	/// LastModifiedTimestamp to listeners.
	/// </summary>
	void ActionGameSaveLoaded(GP_SpanshotLoadResult result) {
		if(result.IsSucceeded)
			ActionGameLoadSuccess.Invoke (result.Snapshot.stringData, result.Snapshot.meta.Description, result.Snapshot.meta.LastModifiedTimestamp);
		else
			ActionGameLoadFail.Invoke();
		Debug.Log("ActionGameSaveLoaded: " + result.Message);
	}

	/// <summary>
	/// Only index 0 of AvailableGameSaves is loaded, by its Title, and its data arrives later in
	/// ActionGameSaveLoaded. An empty list raises ActionGameLoadEmpty rather than
	/// ActionGameLoadFail.
	/// </summary>
	void ActionAvailableGameSavesLoaded(GooglePlayResult res) {
		GooglePlaySavedGamesManager.ActionAvailableGameSavesLoaded -= ActionAvailableGameSavesLoaded;
		
		if(res.IsSucceeded) {
			if(GooglePlaySavedGamesManager.Instance.AvailableGameSaves.Count > 0) {
				GP_SnapshotMeta meta = GooglePlaySavedGamesManager.Instance.AvailableGameSaves[0];
				GooglePlaySavedGamesManager.Instance.LoadSpanshotByName(meta.Title);
			}
			else {
				ActionGameLoadEmpty.Invoke ();
			}
		}
		else {
			ActionGameLoadFail.Invoke ();
		}
	}

	/// <summary>
	/// Keeps whichever snapshot has the later LastModifiedTimestamp. For example, 1000 against 2000
	/// keeps the conflicting snapshot. On a tie result.Snapshot wins, because the comparison is
	/// strict.
	/// </summary>
	private void ActionConflict(GP_SnapshotConflict result) {
		Debug.Log("Conflict Detected: ");
		
		GP_Snapshot original = result.Snapshot;
		GP_Snapshot unmerged = result.ConflictingSnapshot;
		
		GP_Snapshot mergedSnaphot = original;
		
		if(original.meta.LastModifiedTimestamp < unmerged.meta.LastModifiedTimestamp) {
			mergedSnaphot = unmerged;
		} 
		
		result.Resolve(mergedSnaphot);
	}

	/// <summary>
	/// Waits for WaitForEndOfFrame, so the snapshot is created only after the current frame has
	/// rendered.
	/// </summary>
	IEnumerator MakeScreenshotAndSaveGameData(string saveData)
	{
		yield return new WaitForEndOfFrame();

		DateTime daytime = DateTime.Now;
		// In a custom format '/' becomes the current culture's date separator, and H is a 24-hour
		// value without padding.
		string dateTime = daytime.ToString("MM/dd/yyyy H:mm:ss");
		long currentTime = DateTime.Now.Ticks;

		// Subscribes before creating the snapshot so the result handler is in place for the reply;
		// it unsubscribes itself on arrival.
		GooglePlaySavedGamesManager.ActionGameSaveResult += ActionGameSaveResult;
		GooglePlaySavedGamesManager.Instance.CreateNewSnapshot (DATA_NAME, dateTime, TextureIcon, saveData, currentTime);
	}
}
