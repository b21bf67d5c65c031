/*
 * Settings popup. On open it hides the icon ad, loads vibration state and BGM/SFX volumes from
 * UIdata into the toggle and sliders, and sizes itself by login type. The cloud button is hidden
 * when already logged in through cloud, and closing restores the icon ad. Slider callbacks pass
 * each volume to the sound manager and swap the thumb sprite at zero. Other buttons open a privacy
 * link or a notice page chosen by language, or start cloud login and close.
 */
using UnityEngine;
using System;

public class SettingPopup : RPopupController
{
	/// <summary>
	/// BGMVolume and SFXVolume index volumeSlider, so slider 0 is BGM and slider 1 is SFX.
	/// </summary>
	public enum eSliderType
	{
		BGMVolume,
		SFXVolume,
		MAXCOUNT,
		Undefine
	}

	public enum eStateType
	{
		On,
		Off,
		MAXCOUNT,
		Undefine
	}

	private const string ZERO_THUMB = "progressbar_p1_4";
	private const string NORMAL_THUMB = "progressbar_p1_3";

	public UISprite BGMThumb;
	public UISprite SFXThumb;
	public SettingToggleManager viberateToggle;
	public UISlider[] volumeSlider;
	public string personalInfoURL;

	public UISprite popupSprite;
	public GameObject cloudBtn;
	/// <summary>
	/// Indexed by the numeric value of eLoginType, so it needs an entry for Guest and one for
	/// CloudLogin.
	/// </summary>
	public Vector2[] popupSize;

	public GameObject m_ChangeName_Glo;
	public GameObject m_ChangeName_En;

	public GameObject m_GoogleButton;
	public GameObject m_iCloudButton;


	private void OnEnable()
	{
		CheckLanguage();
	}

	void SetCloudButton ()
	{
		m_GoogleButton.SetActive(false);
		m_iCloudButton.SetActive(false);

		m_GoogleButton.SetActive(true);
	}

	/// <summary>
	/// English shows one name-change object and every other language shows the other; this runs on
	/// each enable.
	/// </summary>
	void	CheckLanguage()
	{
		if (Singleton<GameBase>.Instance.m_Lang == SystemLanguage.English)
		{
			m_ChangeName_Glo.SetActive(false);
			m_ChangeName_En.SetActive(true);
		}
		else
		{
			m_ChangeName_En.SetActive(false);
			m_ChangeName_Glo.SetActive(true);
		}
	}


	public override void OnClosePopup()
	{
		base.OnClosePopup();

		Singleton<GameBase>.Instance.SDKManager.iconAdView (true);
	}

	public override void OnOpenPopup()
	{
		Singleton<GameBase>.Instance.SDKManager.iconAdView (false);

		InitVibrateValue (Singleton<GameBase>.Instance.dataManager.UIdata.vibrateState,
		                  Singleton<GameBase>.Instance.dataManager.UIdata.BgmVolume,
		                  Singleton<GameBase>.Instance.dataManager.UIdata.SfxVolume);
		SetCloudBtn ();
	}

	void SetCloudBtn()
	{
		CommonDefine.eLoginType curLoginType = Singleton<GameBase>.Instance.dataManager.GetCurLoginType ();
		// Any login type other than CloudLogin falls back to the Guest size, and the cloud button
		// is only ever hidden here.
		CommonDefine.eLoginType showLoginType = CommonDefine.eLoginType.Guest;

		// 현재 로그인 타입이 이미 클라우드라면 클라우드 버튼 숨김
		if (curLoginType.Equals (CommonDefine.eLoginType.CloudLogin))
		{
			cloudBtn.SetActive (false);

			showLoginType = CommonDefine.eLoginType.CloudLogin;
		}

		Debug.Log("==========curLoginType : " + showLoginType);

		// 팝업 사이즈 조정
		this.popupSprite.width = (int)this.popupSize [(int)showLoginType].x;
		this.popupSprite.height = (int)this.popupSize [(int)showLoginType].y;
	}

	public void OnBGMVolumeChange (float _value)
	{
		Singleton<GameBase>.Instance.soundManager.SetBGMVolume (_value);
		// Values at or below zero switch to the empty thumb, so 0 shows ZERO_THUMB and 0.01 shows
		// NORMAL_THUMB.
		if (_value <= 0)
			BGMThumb.spriteName = ZERO_THUMB;
		else
			BGMThumb.spriteName = NORMAL_THUMB;
	}

	public void OnSFXVolumeChange (float _value)
	{
		Singleton<GameBase>.Instance.soundManager.SetSFXVolume (_value);
		if (_value <= 0)
			SFXThumb.spriteName = ZERO_THUMB;
		else
			SFXThumb.spriteName = NORMAL_THUMB;
	}

	void InitVibrateValue (bool _vibrateValue, float _bgmVolume, float _sfxVolume)
	{
		viberateToggle.SetViberateValue (_vibrateValue);
		volumeSlider [(int)eSliderType.BGMVolume].value = _bgmVolume;
		volumeSlider [(int)eSliderType.SFXVolume].value = _sfxVolume;
	}

	public void OnPersonalInfoLinkBtn ()
	{
		Application.OpenURL (personalInfoURL);
	}

	public void OnGuideButtonClick ()
	{
		string noticeURL = string.Empty;
		SystemLanguage curLang = Singleton<GameBase>.Instance.m_Lang;
		// Traditional Chinese gets its own notice page; all other languages share the default one.
		switch (curLang)
		{
			case SystemLanguage.ChineseTraditional:
				noticeURL = "http://notice.example/api/notice/regView.ctv?appPackage=alsavio&noticeId=b34442304af04631faa2644947a9fd48";
				break;
			default:
				noticeURL = "http://notice.example/api/notice/regView.ctv?appPackage=alsavio&noticeId=d1db671cce96f958b24b613b26577451";
				break;
		}

		Application.OpenURL(noticeURL);
	}

	public void OnGoogleLoginBtn ()
	{
		Debug.Log("====================OnGoogleLoginBtn CALL!!");
		MainSceneManager.Instance.loginManager.OnCloud ();

		this.OnClosePopup ();
	}
}
