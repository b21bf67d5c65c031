/*
 * Checks that values saved through one DataManager are read back by a new one started the same
 * way. A further save keeps all entries in the single combined PlayerPrefs string under
 * DataManager.SAVE_DATE.
 */
using UnityEngine;
using Xunit;

public class SaveDataTests : TestWorld
{
    private static DataManager StartDataManager()
    {
        var go = new GameObject("DataManager");
        DataManager dm = go.AddComponent<DataManager>();
        // One frame runs so the new component starts before it saves or reads.
        PlayerLoop.RunFrames(1);
        return dm;
    }

    [Fact]
    public void SavedValuesComeBackAfterARestart()
    {
        DataManager first = StartDataManager();
        first.SaveCurData("CanBuyValue", "300");
        first.SaveCurData("GirlFirstlName", "Kim");
        Object.DestroyImmediate(first.gameObject);

        DataManager second = StartDataManager();
        Assert.Equal("300", second.GetData("CanBuyValue", "0"));
        Assert.Equal("Kim", second.GetData("GirlFirstlName"));

        // The combined string was read back: a new save keeps the old entries beside the new one.
        second.SaveCurData("boyTicketCount", "2");
        Assert.Equal("#CanBuyValue@300#GirlFirstlName@Kim#boyTicketCount@2", PlayerPrefs.GetString(DataManager.SAVE_DATE));
    }
}
