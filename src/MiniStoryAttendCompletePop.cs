/*
 * Popup button handler that changes to the mini story scene and then closes this popup.
 */
using UnityEngine;

public class MiniStoryAttendCompletePop : RPopupController {

    #region BUTTON_FUNC
    public void OnGoToMiniStoryBtn()
    {
        Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_MiniStory, false);
        OnClosePopup();
    }
    #endregion
}
