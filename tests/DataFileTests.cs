/*
 * Reads shipped data three ways and compares exact values: XmlParser rows into bundleInfo,
 * DataManager's JSON lookups, and the MD5Prefs wrapper over PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The readers the jobs rest on: XML rows, JSON data and the encrypted prefs.</summary>
public class DataFileTests : TestWorld
{
    [Fact]
    public void XmlRowsFillTheirClassInFileOrder()
    {
        List<BundleManager.BundleLogic.bundleInfo> rows = XmlParser.Read<BundleManager.BundleLogic.bundleInfo>("AssetbundleData/BundleData", false, false, false);
        // There is one row per BundleName member, and the first row names member 0 at version 1.
        Assert.Equal(System.Enum.GetValues(typeof(BundleManager.BundleName)).Length, rows.Count);
        Assert.Equal(((BundleManager.BundleName)0).ToString(), rows[0].bundleName);
        Assert.Equal(1, rows[0].version);
    }

    [Fact]
    public void JsonDataIsReadByKeyAndByPosition()
    {
        DataManager dm = new GameObject().AddComponent<DataManager>();
        MelviRia.JSONObject json = dm.GetJsonData("JsonDatas/EN/CharacterInfoData");
        Assert.Equal("BOY_NAME_0", json["boy_1"]["NameKey"].str);
        Assert.Equal(100f, json["GirlMaxAttractiveValue"].n);
    }

    [Fact]
    public void EncryptedPrefsRoundTrip()
    {
        SaveDataManager.MD5Prefs.mSetString("gold", "500");
        Assert.Equal("500", SaveDataManager.MD5Prefs.mGetString("gold"));
        // The plain key stays absent, so the wrapper keeps the value under some other key.
        Assert.False(PlayerPrefs.HasKey("gold"));
    }
}
