/*
 * Shows one phone screen state, message or call, with its alert text and optional vibration, and
 * blocks the story's next-page tap until OnNextPage enables it again and advances. phoneObjs and
 * alertLabel are indexed by ePhoneStateType, so their order must follow the enum.
 */
using UnityEngine;

public class StoryPhoneUIController : ObjectManager {

	public enum ePhoneStateType
	{
		Message = 0,
		Calling,
		Undefine
	}
	
	public GameObject[] phoneObjs;
	public UILabel[] alertLabel;
		
	public override void InitObj()
	{
		base.InitObj();
	}

	public void SetPhoneState(ePhoneStateType _phoneStateType, string _alertText, bool _isVibration)
	{
		m_ObjRoot.SetActive(true);
		SetPhoneStateActive(false);
		phoneObjs[(int)_phoneStateType].SetActive(true);
		alertLabel[(int)_phoneStateType].text = _alertText;
		if(_isVibration) 
		{
			Singleton<GameBase>.Instance.soundManager.DoVibrate();
		}
		StorySceneManager.Instance.SetNextPageColliderEnable(false);
	}

	public void OnNextPage()
	{
		StorySceneManager.Instance.SetNextPageColliderEnable(true);
		StorySceneManager.Instance.OnNextEpisodePageBtn(false, -1);
	}

	private void SetPhoneStateActive(bool _isVisible) 
	{
		for(int i = 0; i < phoneObjs.Length; ++i)
		{
			phoneObjs[i].SetActive(_isVisible);
		}
	}
}
