/*
 * Wraps AudioController for music and effects. On Start it applies the BGM and SFX volumes saved
 * in the shared UI data, and each volume change is written back there. The vibrate flag in the
 * same data gates DoVibrate.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
	void Start () {
		InitSound();
	}

	// 사운드 초기화
	private void InitSound()
	{
		AudioController.SetCategoryVolume("Music", Singleton<GameBase>.Instance.dataManager.UIdata.BgmVolume);
		AudioController.SetCategoryVolume("SFX", Singleton<GameBase>.Instance.dataManager.UIdata.SfxVolume);
	}

	// BGM 재생
	public void PlayBGM(string _BGMName)
	{
		if(string.IsNullOrEmpty(_BGMName))
		{
			return;
		}
		
		// Music starts only when nothing is playing or a different audioID is playing, so
		// requesting the current track does not restart it.
		if(AudioController.GetCurrentMusic() != null)
		{
			if(!AudioController.GetCurrentMusic().audioID.Equals(_BGMName))
			{
				AudioController.PlayMusic(_BGMName, 1f, 0f, 0f);
			}
		}
		else
		{
			AudioController.PlayMusic(_BGMName, 1f, 0f, 0f);
		}
	}

	// SFX 재생
	public void PlaySFX(string _effectName)
	{
		AudioController.Play(_effectName);
	}

	// BGM 볼륨 조절
	public void SetBGMVolume( float _volume )
	{
		// Uses the same "Music" category name as InitSound, so saved and live volumes stay in
		// step.
		AudioController.SetCategoryVolume("Music", _volume);
		Singleton<GameBase>.Instance.dataManager.UIdata.BgmVolume = _volume;
	}

	// SFX 볼륨 조절
	public void SetSFXVolume( float _volume )
	{
		AudioController.SetCategoryVolume("SFX", _volume);
		Singleton<GameBase>.Instance.dataManager.UIdata.SfxVolume = _volume;
	}

	// 진동 셋팅
	public void SetVibrate( bool _isOn )
	{
		Singleton<GameBase>.Instance.dataManager.UIdata.vibrateState = _isOn;
	}

	// 진동 발생
	public void DoVibrate()
	{
		if(!Singleton<GameBase>.Instance.dataManager.UIdata.vibrateState)
		{
			return;
		}

		Handheld.Vibrate();
	}
}
