/*
 * On each enable, reads the MyLookItemData JSON for the current language folder through
 * dataManager and then discards the result.
 */
using UnityEngine;
using MelviRia;

public class DataTest : MonoBehaviour 
{
	private const string DATE_TITLE_FILEPATH = "JsonDatas/{0}/MyLookItemData";
	void OnEnable()
	{
		JSONObject _lookList = Singleton<GameBase>.Instance.dataManager.GetJsonData(string.Format(DATE_TITLE_FILEPATH,Global_Base.GetLanguageFileString_B()));
	}
}
