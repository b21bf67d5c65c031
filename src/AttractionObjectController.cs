using UnityEngine;
using MelviRia;
using static CommonDefine;
using DG.Tweening;
using System;

/// <summary>
/// Affection gauge. The rate is the current value divided by the max read from CharacterInfoData.
/// </summary>
public class AttractionObjectController : MonoBehaviour 
{
	public UISlider progressBar;
	public UILabel attractionPercent;
	public WaitRoomAttractiveAlertPop changeAttractionValueAlert;

	public float m_MaxAttractionValue;

	// Use this for initialization
	void OnEnable () 
	{
		EventManager.EVENT_CHANGE_ATTRACTION_VALUE += EventChangeAttractionValue;
		
		InitAttractionObj();
	}
	
	void OnDisable()
	{
		EventManager.EVENT_CHANGE_ATTRACTION_VALUE -= EventChangeAttractionValue;
	}
	
	void EventChangeAttractionValue( string _changeValue, string _totalValue )
	{
		// The max is reloaded before the rate is used for the popup.
		SetAttractionObj();
		OpenAttractionAlertPop( _changeValue );
	}

	void OpenAttractionAlertPop( string _changeValue )
	{
		changeAttractionValueAlert.InitObj( _changeValue, CurRate(), CurPercentText() );
	}
	
	void InitAttractionObj()
	{
		SetAttractionObj();
	}
	
	void SetAttractionObj()
	{
		JSONObject characterProperty = Singleton<GameBase>.Instance.dataManager.GetJsonData( string.Format( "JsonDatas/{0}/CharacterInfoData", Global_Base.GetLanguageFileString_B() ) );
		string girlMaxAttraction = characterProperty["GirlMaxAttractiveValue"].ToString();
		m_MaxAttractionValue = Convert.ToSingle( girlMaxAttraction );

		progressBar.value = CurRate();
		attractionPercent.text = CurPercentText();
	}

	float CurRate()
	{
		// If m_MaxAttractionValue is 0 this gives Infinity or NaN, not an exception. The rate
		// itself is not clamped, so the bar can receive values above 1.
		float girlAttractionRate = Singleton<GameBase>.Instance.dataManager.characterData.GetGirlAttractionValue() / m_MaxAttractionValue;
		return girlAttractionRate;
	}

	string CurPercentText()
	{
		string percentFormat = "{0} %";
		double girlAttractionPercent = System.Math.Round( CurRate() * 100 );
		
		// Only the text is capped. For example 130/100 shows "100 %" while the rate stays 1.3.
		girlAttractionPercent = System.Math.Min( girlAttractionPercent, 100 );
		return string.Format( percentFormat, girlAttractionPercent );
	}
}
