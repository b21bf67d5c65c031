/*
 * End object that asks the player for a review. It blocks the back key while shown and displays
 * the ReviewBoy with a localized message. It opens the share URL followed by a completion popup,
 * and on close it hands back through OnOkBtn and re-enables the back key.
 */
using UnityEngine;
using System.Collections;

public class StoryReviewObject : StoryEndObjectController
{
    
	public GameObject boyRoot;
	public UILabel mentLabel;

	CommonDefine.eCharacterType m_CurDateBoyType = CommonDefine.eCharacterType.Undefine;

	/// <summary>
	/// Read from the localization key SHARE_URL_AOS when the component is constructed.
	/// </summary>
	private string URL = Localization.Get( "SHARE_URL_AOS" );
	public ReviewCompletePop reviewCompletePop;
	
	void OnEnable ()
	{
		Singleton<GameBase>.Instance.backManager.isDontUseESC = true;
	}
	
	public void SetReviewObj ( CommonDefine.eCharacterType _boyType )
	{
		m_CurDateBoyType = _boyType;
		// The message key is REVIEW_MAIN_ followed by the enum name.
		mentLabel.text = Localization.Get("REVIEW_MAIN_"+_boyType.ToString());
		CreateBoy( _boyType );
	}
	
	void CreateBoy ( CommonDefine.eCharacterType _boyType )
	{
		BoyObjectUnit tempBoy = Instantiate( Singleton<GameBase>.Instance.dataManager.characterData.GetBoyObjectUnit( _boyType ) ) as BoyObjectUnit;
		tempBoy.transform.parent = boyRoot.transform;
		tempBoy.transform.localScale = Vector3.one;
		tempBoy.transform.localPosition = Vector3.zero;
		
		tempBoy.SetPose( CommonDefine.eBoyPoseType.Pose_WholeBody, false );
		tempBoy.SetEmotion( 0 );
	}
	
	public void OnGoPreview ()
	{
		// The review is marked as done before the link opens; the completion popup follows 0.2 s
		// later.
		Singleton<GameBase>.Instance.dataManager.UIdata.SaveDoingReview(true);
		Application.OpenURL( URL );
		StartCoroutine( ShowCompletePop() );
	}
	IEnumerator ShowCompletePop()
	{
		yield return StartCoroutine( WaitTimer() );
		Singleton<GameBase>.Instance.popupManager.OpenPopupForce ( reviewCompletePop, false );
	}

	IEnumerator WaitTimer()
	{
		yield return new WaitForSeconds( 0.2f );
	}
	public void OnCloseReviewPop()
	{
		OnOkBtn();
		Singleton<GameBase>.Instance.backManager.isDontUseESC = false;
	}
}
