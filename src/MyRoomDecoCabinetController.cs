/*
 * Loads the deco info JSON once and caches it. dataFilePath is a format string whose {0} receives
 * the current language's file string.
 */
using MelviRia;
using UnityEngine;

public class MyRoomDecoCabinetController : MonoBehaviour {
    public string dataFilePath = string.Empty;
    public JSONObject decoInfoJson;
    public GameObject unitListRoot;
    public UIGrid listGrid;
    public UIScrollView scrollView;

    public void LoadDecoInfoData() {
        if (this.decoInfoJson != null) {
            return;
        }

        this.decoInfoJson = Singleton<GameBase>.Instance.dataManager.GetJsonData(string.Format(this.dataFilePath, Global_Base.GetLanguageFileString_B()));
    }

}
