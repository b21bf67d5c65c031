// Stand-in for the asset-bundle download helper: loads each bundle through the engine's cache
// (WWW.LoadFromCacheOrDownload, no network here), reports progress and failures, and keeps the loaded bundles.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class AssetBundleManager
{
    private static readonly Dictionary<string, AssetBundle> s_Bundles = new Dictionary<string, AssetBundle>();

    public static Action<float> OnDLProgress;
    public static Action<string> OnDLFailed;

    private static string Key(string url, int version)
    {
        return url + "@" + version;
    }

    /// <summary>The bundle loaded for this URL and version, or null.</summary>
    public static AssetBundle getAssetBundle(string url, int version)
    {
        s_Bundles.TryGetValue(Key(url, version), out AssetBundle bundle);
        return bundle;
    }

    public static IEnumerator downloadAssetBundle(string url, int version, uint crc)
    {
        string key = Key(url, version);
        if (s_Bundles.ContainsKey(key))
        {
            yield break;
        }
        using (WWW www = WWW.LoadFromCacheOrDownload(url, version, crc))
        {
            // A download starts at 0 and ends at 1.
            OnDLProgress?.Invoke(0f);
            yield return www;
            if (www.error != null)
            {
                OnDLFailed?.Invoke(www.error);
                yield break;
            }
            s_Bundles[key] = www.assetBundle;
            OnDLProgress?.Invoke(1f);
        }
    }
}
