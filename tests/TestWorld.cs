using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts in an empty world with its own save folder, as a fresh install.</summary>
public abstract class TestWorld : IDisposable
{
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected TestWorld()
    {
        Clear();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", SaveFolder);
    }

    public void Dispose()
    {
        Clear();
        Directory.Delete(SaveFolder, true);
    }

    private static void Clear()
    {
        foreach (GameObject go in Resources.FindObjectsOfTypeAll<GameObject>())
        {
            if (go && go.transform.parent == null)
            {
                Object.DestroyImmediate(go);
            }
        }
    }

    protected static void Frames(int n)
    {
        PlayerLoop.RunFrames(n);
    }
}
