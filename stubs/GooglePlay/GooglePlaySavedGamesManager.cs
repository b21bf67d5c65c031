// Stand-in for Stan's Android Native plugin (Google Play saved games): GooglePlaySavedGamesManager, snapshots kept in a file beside the PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The local player's saved games: each snapshot (name, description, data, time) is kept in
/// GooglePlaySavedGames.json under Application.persistentDataPath, so a save lasts between runs.
/// One device writes here, so no conflict arises and ActionConflict is never raised.
/// </summary>
public class GooglePlaySavedGamesManager : SA.Common.Pattern.Singleton<GooglePlaySavedGamesManager>
{
    private const string FILE_NAME = "GooglePlaySavedGames.json";

    private class Entry
    {
        public string name { get; set; }
        public string description { get; set; }
        public string data { get; set; }
        public long time { get; set; }
    }

    public static event Action<GooglePlayResult> ActionAvailableGameSavesLoaded;
    public static event Action<GP_SpanshotLoadResult> ActionGameSaveLoaded;
    public static event Action<GP_SpanshotLoadResult> ActionGameSaveResult;
    public static event Action<GP_SnapshotConflict> ActionConflict;

    private List<GP_SnapshotMeta> m_AvailableGameSaves = new List<GP_SnapshotMeta>();

    /// <summary>
    /// The snapshots found by the last LoadAvailableSavedGames, newest first.
    /// </summary>
    public List<GP_SnapshotMeta> AvailableGameSaves
    {
        get { return m_AvailableGameSaves; }
    }

    public void LoadAvailableSavedGames()
    {
        if (!IsConnected())
        {
            Raise(ActionAvailableGameSavesLoaded, new GooglePlayResult(false));
            return;
        }
        m_AvailableGameSaves = ReadAll()
            .OrderByDescending(e => e.time)
            .Select(e => new GP_SnapshotMeta(e.name, e.description, e.time))
            .ToList();
        Raise(ActionAvailableGameSavesLoaded, new GooglePlayResult(true));
    }

    public void LoadSpanshotByName(string name)
    {
        if (!IsConnected())
        {
            Raise(ActionGameSaveLoaded, new GP_SpanshotLoadResult(false, "Not connected", null));
            return;
        }
        Entry entry = ReadAll().FirstOrDefault(e => e.name == name);
        if (entry == null)
        {
            Raise(ActionGameSaveLoaded, new GP_SpanshotLoadResult(false, "No snapshot named " + name, null));
            return;
        }
        Raise(ActionGameSaveLoaded, new GP_SpanshotLoadResult(true, "Snapshot loaded", ToSnapshot(entry)));
    }

    /// <summary>
    /// Saves data under name, replacing the snapshot of that name; its time is the moment of saving.
    /// The cover image and the played time are not kept.
    /// </summary>
    public void CreateNewSnapshot(string name, string description, Texture2D coverImage, string data, long playedTime)
    {
        if (!IsConnected())
        {
            Raise(ActionGameSaveResult, new GP_SpanshotLoadResult(false, "Not connected", null));
            return;
        }
        var meta = new GP_SnapshotMeta(name, description, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
        GP_Snapshot snapshot = new GP_Snapshot(meta, data);
        Write(snapshot);
        Raise(ActionGameSaveResult, new GP_SpanshotLoadResult(true, "Snapshot saved", snapshot));
    }

    internal void Write(GP_Snapshot snapshot)
    {
        List<Entry> entries = ReadAll();
        entries.RemoveAll(e => e.name == snapshot.meta.Title);
        entries.Add(new Entry
        {
            name = snapshot.meta.Title,
            description = snapshot.meta.Description,
            data = snapshot.stringData,
            time = snapshot.meta.LastModifiedTimestamp,
        });
        File.WriteAllText(FilePath, JsonSerializer.Serialize(entries));
    }

    private static GP_Snapshot ToSnapshot(Entry entry)
    {
        return new GP_Snapshot(new GP_SnapshotMeta(entry.name, entry.description, entry.time), entry.data);
    }

    private static List<Entry> ReadAll()
    {
        string path = FilePath;
        if (!File.Exists(path))
        {
            return new List<Entry>();
        }
        return JsonSerializer.Deserialize<List<Entry>>(File.ReadAllText(path)) ?? new List<Entry>();
    }

    private static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, FILE_NAME); }
    }

    private static bool IsConnected()
    {
        return GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED;
    }

    private static void Raise<T>(Action<T> handler, T result)
    {
        if (handler != null)
        {
            handler(result);
        }
    }
}
