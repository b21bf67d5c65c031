/*
 * Shows how far the room decoration score has come and announces the album chapters it unlocks. On
 * enable it reloads the chapter list and totals the maximum score from the interior and item value
 * tables. It then sums the owned score from the saved have-lists, and RefreshValue sets both
 * sliders. RefreshValue finds the first chapter whose required percent the score has not passed,
 * saves progress under NextAlbumOpenIndex, and runs a coroutine that shows one alert popup per
 * newly opened chapter, each waiting until closed; a saved -1 stops further alerts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DecoSlider : MonoBehaviour {

	/// <summary>
	/// Percent scale; sliders run 0–1, so percents are divided by it or scaled by 0.01.
	/// </summary>
	const int MAX_RATE = 100;
	
	public UISlider[] decoSlider;
	public UILabel percentLabel;

	public float maxDecoScore = 0;
	public float curDecoScore = 0;

	[HideInInspector]
	public int nextOpenChapterNum = 0;

	public DecoInfoPop decoInfoPop;

	public GameObject alertRoot;
	public NextAlbumOpenAlertPop nextAlbumOpenAlertPop;
	bool isAlertPopOk = false;

	List<AlbumChapterInfo> albumChapterInfoList = new List<AlbumChapterInfo>();
	
	void OnEnable () {
		InitStaticValue ();

		RefreshValue ();
	}

	void InitStaticValue(){
		albumChapterInfoList = XmlParser.Read<AlbumChapterInfo>(string.Format("Datas/{0}/AlbumChapterInfoData", Global_Base.GetLanguageFileString_B()), false, false, false);

		// Both totals are rebuilt from zero on each enable; without the reset every enable would
		// add the full sums again.
		maxDecoScore = 0;
		curDecoScore = 0;
		SetMaxValue ();
		SetCurDecoValue ();
	}

	void SetMaxValue(){
		// Five designs by five interiors gives 25 table entries; Carpet lies past MAXCOUNT and is
		// not counted.
		for (int designIndex = 0; designIndex < (int)MyRoomDecoManager.eDesignType.MAXCOUNT; designIndex++) {
			for (int interiorIndex = 0; interiorIndex < (int)MyRoomDecoManager.eInteriorType.MAXCOUNT; interiorIndex++) {
				maxDecoScore += GetCurInteriorDecoValue ((MyRoomDecoManager.eDesignType)designIndex, (MyRoomDecoManager.eInteriorType)interiorIndex);
			}
		}

		// The item table is read as an array indexed 0 to 19 in eItemType order.
		for (int itemIndex = 0; itemIndex < (int)MyRoomDecoManager.eItemType.MAXCOUNT; itemIndex++) {
			MelviRia.JSONObject jsonList = Singleton<GameBase>.Instance.dataManager.GetJsonData (string.Format ("JsonDatas/{0}/MyRoomItemDecoValueData", Global_Base.GetLanguageFileString_B ()));
			int curDecoValue = System.Convert.ToInt32 (jsonList [itemIndex].ToString ());
			maxDecoScore += curDecoValue;
		}
	}

	void SetCurDecoValue()
	{
		List<string> allItemlist = GetHaveItemDecoList ("DecoItemHaveList");
		MelviRia.JSONObject jsonList = Singleton<GameBase>.Instance.dataManager.GetJsonData (string.Format ("JsonDatas/{0}/MyRoomItemDecoValueData", Global_Base.GetLanguageFileString_B ()));
		int curDecoValue = 0;
		int itemIndex = 0;
		for (int i = 0; i < allItemlist.Count; i++) {
			// Skips empty entries, such as the one a trailing comma leaves.
			if(string.IsNullOrEmpty (allItemlist [i]))
			{
				continue;
			}
			itemIndex = System.Convert.ToInt32 (allItemlist [i]);
			curDecoValue = System.Convert.ToInt32 (jsonList [itemIndex].ToString ());
			curDecoScore += curDecoValue;
		}

		List<string> interiorAllItemlist = GetHaveItemDecoList ("InteriorHaveItemList");
		for (int i = 0; i < interiorAllItemlist.Count; i++) {
			if(string.IsNullOrEmpty (interiorAllItemlist [i]))
			{
				continue;
			}
			curDecoScore += GetInteriorItemDecoValue (interiorAllItemlist [i]);
		}
	}

	int GetInteriorItemDecoValue(string _deco){
		// Entries look like "Romantic_Desk", a design name, an underscore and an interior name;
		// Enum.Parse throws on any other name.
		string[] splitItemInfo = _deco.Split (new char[]{ '_' });
		MyRoomDecoManager.eDesignType designType = (MyRoomDecoManager.eDesignType)System.Enum.Parse (typeof(MyRoomDecoManager.eDesignType), splitItemInfo [0]);
		MyRoomDecoManager.eInteriorType interiorType = (MyRoomDecoManager.eInteriorType)System.Enum.Parse (typeof(MyRoomDecoManager.eInteriorType), splitItemInfo [1]);

		return GetCurInteriorDecoValue (designType, interiorType);
	}

	List<string> GetHaveItemDecoList(string _key)
	{
		string interiorDecoData = Singleton<GameBase>.Instance.dataManager.GetData (_key, string.Empty);
		List<string> interiorItemList = new List<string> ();
		if(string.IsNullOrEmpty (interiorDecoData) == false){
			string[] overlabData = interiorDecoData.Split (',');

			for (int i = 0; i < overlabData.Length; i++) {
				interiorItemList.Add (overlabData [i]);
			}
		}
		return interiorItemList;
	}

	int GetCurInteriorDecoValue(MyRoomDecoManager.eDesignType _designType, MyRoomDecoManager.eInteriorType _interiorType)
	{

		// The value sits at json[design][interior] and must convert to an integer.
		MelviRia.JSONObject json = Singleton<GameBase>.Instance.dataManager.GetJsonData (string.Format("JsonDatas/{0}/MyRoomInteriorDecoValueData", Global_Base.GetLanguageFileString_B()));
		MelviRia.JSONObject json2 = json [_designType.ToString()];
		MelviRia.JSONObject json3 = json2 [_interiorType.ToString()];
		string result = (json3 ).ToString ();
		return System.Convert.ToInt32 (result);
	}

	public void RefreshValue()
	{
		float sliderValue = 0;
		float recordPercent = 0;
		for (int i = 0; i < albumChapterInfoList.Count; i++) {
			Debug.Log ("==========!@?!@?! linstIndex  : " + i);
			// Each DecoRequire is a required percent. With thresholds 10, 30 and 60, a saved index
			// 0 and a score of 35%, chapter 2 is the first whose threshold is not below the score.
			// The next slider then targets 60, index 2 is saved, and popups show chapters 1 and 2
			// (indices 0 and 1).
			float nextSliderValue = System.Convert.ToInt64 (albumChapterInfoList [i].DecoRequire);
			string nextDecoSaveData = Singleton<GameBase>.Instance.dataManager.GetData ("NextAlbumOpenIndex", "0");

			recordPercent = curDecoScore / maxDecoScore * MAX_RATE;
			
			if(nextDecoSaveData.Equals("-1")==false && recordPercent <= nextSliderValue)
			{
				sliderValue = nextSliderValue;

				// Acts only when the target chapter is at or after the saved index; for an earlier
				// target nothing is saved or shown.
				if(i >= System.Convert.ToInt32(nextDecoSaveData))
				{
					// At 100% the target chapter opens too and -1 is saved; otherwise the chapters
					// from the saved index up to the one before the target open.
					if(recordPercent >= MAX_RATE)
					{
						Singleton<GameBase>.Instance.dataManager.SaveCurData ("NextAlbumOpenIndex", "-1");
						StartCoroutine( OpenNextAlbumAlertPop (System.Convert.ToInt32(nextDecoSaveData), i));	
					}else{
						Singleton<GameBase>.Instance.dataManager.SaveCurData ("NextAlbumOpenIndex", i.ToString());
						// If the target equals the saved index, i-1 is below the start, so no
						// popup or event follows.
						StartCoroutine( OpenNextAlbumAlertPop (System.Convert.ToInt32(nextDecoSaveData), i-1));	
					}
				}
				break;
			}
		}

		double percent = System.Math.Round (recordPercent);
		decoSlider [(int)eSliderType.CurScore].value = curDecoScore / maxDecoScore;
		// Uses the rounded percent, so 99.6% already hides the next-target slider; a target of 60
		// sets that slider to 0.6.
		if(percent < MAX_RATE){
			decoSlider[(int)eSliderType.NextScore].value = sliderValue * 0.01f;
		}else{
			decoSlider[(int)eSliderType.NextScore].gameObject.SetActive(false);
		}
	}

	IEnumerator OpenNextAlbumAlertPop( int _startAlbumIndex, int _lastAlbumIndex )
	{
		// The album story event and the new-story flag fire only when at least one chapter opens.
		if (_lastAlbumIndex - _startAlbumIndex >= 0) {
			if ( EventManager.EVENT_OPEN_ALBUM_STORY != null) {
				EventManager.EVENT_OPEN_ALBUM_STORY ();
			}
			Singleton<GameBase>.Instance.dataManager.UIdata.SaveNewAlbumStory(true);
		}
		string nextDecoSaveData = Singleton<GameBase>.Instance.dataManager.GetData ("NextAlbumOpenIndex", "0");
		bool isLastOpen = nextDecoSaveData.Equals ("-1");
		for (int i = _startAlbumIndex; i <= _lastAlbumIndex; i++) {
			isAlertPopOk = false;
			NextAlbumOpenAlertPop next = (NextAlbumOpenAlertPop)Instantiate(nextAlbumOpenAlertPop );
			next.transform.parent = Singleton<GameBase>.Instance.popupRoot.transform;
			next.transform.localPosition = Vector3.zero;
			next.transform.localScale = Vector3.one;

			// Waits for each popup to close before creating the next; only the last one gets the
			// go-to-album button, and chapter numbers are 1-based.
			yield return StartCoroutine( next.InitObj( i == _lastAlbumIndex, albumChapterInfoList[i], i + 1 ) );
		}
	}

	public void OnOk()
	{
		isAlertPopOk = true;
	}

	double GetPercentByDecoScore(float _value)
	{
		// With a maximum of 150, a score of 45 gives 30; GetScoreValueByPercent reverses this,
		// turning 30 back into 45.
		return System.Math.Round( _value / maxDecoScore * MAX_RATE);
	}

	int GetScoreValueByPercent(double _percent)
	{
		float sliderValue = (float)(_percent / MAX_RATE) * maxDecoScore;
		int result = System.Convert.ToInt32(sliderValue);

		return result;
	}

	void SetSlider(float _curValue, float _nextPercent, double _curPercent)
	{
		decoSlider [(int)eSliderType.CurScore].value = _curValue / maxDecoScore;
		percentLabel.text = string.Format("{0}%", _curPercent.ToString());
	}

	public double GetCurDecoPoint()
	{
		return curDecoScore;
	}

	public double GetCurDecoPercent()
	{
		double percent = curDecoScore / maxDecoScore * 100;
		// NaN comes from 0/0 while both totals are zero, so the totals are rebuilt and the percent
		// is computed again once.
		if (double.IsNaN(percent)) {
			InitStaticValue ();
			percent = curDecoScore / maxDecoScore * 100;
		}

		return percent;
	}

	public void OnDecoInfoBtn()
	{
		Singleton<GameBase>.Instance.popupManager.OpenPopupForce (decoInfoPop, false);
	}

	/// <summary>
	/// Indices into decoSlider: 0 is the current score bar and 1 the next target.
	/// </summary>
	enum eSliderType
	{
		CurScore,
		NextScore,
	}
}
