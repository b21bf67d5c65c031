/*
 * OK raises the story-end close event with no target scene.
 */
using UnityEngine;

public class StoryEndObjectController : MonoBehaviour 
{
	public void OnOkBtn()
	{
		EventManager.EVENT_STORY_END_OBJECT_CLOSE(CommonDefine.eScene.Undefine);
	}
}
