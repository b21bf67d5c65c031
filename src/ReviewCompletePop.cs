/*
 * Plays a change-look particle when shown; OK re-enables the escape key, closes the popup and
 * raises the story-end close event.
 */
using UnityEngine;

public class ReviewCompletePop : RPopupController 
{
	void Start()
	{
		Singleton<GameBase>.Instance.commonParticleManager.PlaySystemParticle(CommonParticleManager.eCommonParticle.DateSceneChangeLook);
	}

	public void OnOk()
	{
        Singleton<GameBase>.Instance.backManager.isDontUseESC = false;
		OnClosePopup();
		EventManager.EVENT_STORY_END_OBJECT_CLOSE(CommonDefine.eScene.Undefine);
	}
}
