/*
 * On scene enable, runs the base setup, then initializes the date story info controller.
 */
using UnityEngine;

public class SelectDateSceneManager : RSceneController {

	public DateStoryInfoController storyInfoCtrl;
    public override void SceneEnable()
    {
        base.SceneEnable();
		storyInfoCtrl.InitObject();
    }

    public void OnShowPreviewBtn()
    {
    }
}
