// Stand-in for Stan's Android Native plugin (Google Play saved games): GP_Snapshot, GP_SnapshotMeta, GP_SpanshotLoadResult, GP_SnapshotConflict.
public class GP_SnapshotMeta
{
    public GP_SnapshotMeta(string title, string description, long lastModifiedTimestamp)
    {
        Title = title;
        Description = description;
        LastModifiedTimestamp = lastModifiedTimestamp;
    }

    public string Title { get; private set; }

    public string Description { get; private set; }

    /// <summary>
    /// Milliseconds since 1970-01-01 UTC.
    /// </summary>
    public long LastModifiedTimestamp { get; private set; }
}

public class GP_Snapshot
{
    public GP_Snapshot(GP_SnapshotMeta meta, string stringData)
    {
        this.meta = meta;
        this.stringData = stringData;
    }

    public GP_SnapshotMeta meta { get; private set; }

    public string stringData { get; private set; }
}

public class GP_SpanshotLoadResult
{
    public GP_SpanshotLoadResult(bool isSucceeded, string message, GP_Snapshot snapshot)
    {
        IsSucceeded = isSucceeded;
        Message = message;
        Snapshot = snapshot;
    }

    public bool IsSucceeded { get; private set; }

    public string Message { get; private set; }

    public GP_Snapshot Snapshot { get; private set; }
}

/// <summary>
/// Two versions of one snapshot; Resolve keeps the chosen one in the store.
/// </summary>
public class GP_SnapshotConflict
{
    public GP_SnapshotConflict(GP_Snapshot snapshot, GP_Snapshot conflictingSnapshot)
    {
        Snapshot = snapshot;
        ConflictingSnapshot = conflictingSnapshot;
    }

    public GP_Snapshot Snapshot { get; private set; }

    public GP_Snapshot ConflictingSnapshot { get; private set; }

    public void Resolve(GP_Snapshot snapshot)
    {
        GooglePlaySavedGamesManager.Instance.Write(snapshot);
    }
}
