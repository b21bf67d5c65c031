/*
 * Fetches the event list as JSON from GAME_SERVER_URL plus "/events", or from a local address when
 * that variable is unset. CheckEvent runs the request as a coroutine, so listeners hear of events
 * only after it finishes. An event is raised when its start-to-end window holds the local time and
 * its id is missing from a comma-separated saved string. Before it is raised, its id is appended
 * to that string.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;
using MelviRia;

/// <summary>
/// Asks the event server for the time events and raises OnHasEvent for each one running now that
/// this player has not had yet; the ids raised are kept in the save.
/// </summary>
public class TimeEventManager : Singleton<TimeEventManager>
{
    private const string RAISED_EVENTS_KEY = "RaisedTimeEvents";

    public event Action<DataServerEvent> OnHasEvent;

    public void CheckEvent()
    {
        StartCoroutine(GetEvents());
    }

    private IEnumerator GetEvents()
    {
        string serverUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
        if (string.IsNullOrEmpty(serverUrl))
            serverUrl = "http://127.0.0.1:8642/";
        WWW www = new WWW(serverUrl.TrimEnd('/') + "/events");
        yield return www;

        if (www.error != null)
        {
            Debug.LogWarning("TimeEventManager: " + www.error);
            yield break;
        }

        JSONObject eventList = new JSONObject(www.text);
        DateTime now = DateTime.Now;
        DataManager dataManager = Singleton<GameBase>.Instance.dataManager;

        for (int i = 0; i < eventList.list.Count; i++)
        {
            DataServerEvent serverEvent = new DataServerEvent();
            serverEvent.Parse(eventList.list[i]);

            DateTime startTime = DateTime.Parse(serverEvent.evtStartTime, CultureInfo.InvariantCulture);
            DateTime endTime = DateTime.Parse(serverEvent.evtEndTime, CultureInfo.InvariantCulture);

            // The saved string is read again for each event, so an id appended earlier in this
            // loop is seen: "a," becomes "a,b,".
            string raised = dataManager.GetData(RAISED_EVENTS_KEY, string.Empty);
            // With no listener the id is not saved, so the event can still be raised on a later
            // check.
            if (startTime <= now && now <= endTime && OnHasEvent != null
                && Array.IndexOf(raised.Split(','), serverEvent.evtId) < 0)
            {
                dataManager.SaveCurData(RAISED_EVENTS_KEY, raised + serverEvent.evtId + ",");
                OnHasEvent(serverEvent);
            }
        }
    }
}
