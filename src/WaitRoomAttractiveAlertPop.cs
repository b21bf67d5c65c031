using UnityEngine;

public class WaitRoomAttractiveAlertPop : MonoBehaviour 
{
	public UISlider progressBar;
	public UILabel attractionPercent;
	public UILabel alertValueLabel;

	public UITweener showTween;
	public GameObject objRoot;

	/// <summary>
	/// The popup starts hidden and only appears through InitObj.
	/// </summary>
	void OnEnable()
	{
		objRoot.SetActive(false);
	}
	
	//호감도 bar 변환 에니메이션
	public void InitObj( string _changeValue, float _progressBarRate, string _attractionPercent )
	{
		attractionPercent.text = _attractionPercent;
		alertValueLabel.text = string.Format(Localization.Get( "ATTRACTION_ALERT" ), _changeValue);
		progressBar.value = _progressBarRate;

		ShowTween();
	}

	void ShowTween()
	{
		objRoot.SetActive(true);

		// Restarting from the start replays the tween even if it is already showing.
		showTween.ResetToBeginning();
		showTween.PlayForward();
	}

	/// <summary>
	/// Meant as the showTween finish callback, and hides the popup again.
	/// </summary>
	public void OnEndShowTween()
	{
		objRoot.SetActive(false);
	}
}
