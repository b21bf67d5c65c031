// Stand-in for Stan's Android Native plugin (Google Play games): GooglePlayConnection signs in a local player.
using System;
using System.Collections;
using UnityEngine;

public enum GPConnectionState
{
    STATE_DISCONNECTED,
    STATE_CONNECTING,
    STATE_CONNECTED
}

public class GooglePlayConnectionResult
{
    public GooglePlayConnectionResult(bool isSuccess, string code)
    {
        IsSuccess = isSuccess;
        this.code = code;
    }

    public bool IsSuccess { get; private set; }

    public string code { get; private set; }
}

public class GooglePlayResult
{
    public GooglePlayResult(bool isSucceeded)
    {
        IsSucceeded = isSucceeded;
    }

    public bool IsSucceeded { get; private set; }
}

/// <summary>
/// Connecting always succeeds as the local player; like on a device the result arrives on a later
/// frame, through ActionConnectionResultReceived and ActionPlayerConnected.
/// </summary>
public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
    public static event Action ActionPlayerConnected;
    public static event Action ActionPlayerDisconnected;

    public static GPConnectionState State { get; private set; }

    public void Connect()
    {
        if (State == GPConnectionState.STATE_CONNECTED)
        {
            return;
        }
        // A connect still pending is started again, in case its object was destroyed meanwhile.
        StopAllCoroutines();
        State = GPConnectionState.STATE_CONNECTING;
        StartCoroutine(FinishConnect());
    }

    public void Disconnect()
    {
        if (State == GPConnectionState.STATE_DISCONNECTED)
        {
            return;
        }
        StopAllCoroutines();
        State = GPConnectionState.STATE_DISCONNECTED;
        if (ActionPlayerDisconnected != null)
        {
            ActionPlayerDisconnected();
        }
    }

    private IEnumerator FinishConnect()
    {
        yield return null;
        State = GPConnectionState.STATE_CONNECTED;
        Debug.Log("GooglePlayConnection: connected as the local player");
        if (ActionConnectionResultReceived != null)
        {
            ActionConnectionResultReceived(new GooglePlayConnectionResult(true, "SUCCESS"));
        }
        if (ActionPlayerConnected != null)
        {
            ActionPlayerConnected();
        }
    }
}
