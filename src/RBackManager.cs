/*
 * Turns an Escape key release into one back step. GoBackPage first raises EVENT_ESCAPE, even when
 * isDontUseESC is set. It then closes the current popup if there is one, otherwise goes back one
 * layer, and otherwise goes to the previous scene.
 */
using UnityEngine;

public class RBackManager : MonoBehaviour
{
    /// <summary>
    /// Blocks the back navigation but not the EVENT_ESCAPE notification.
    /// </summary>
    public bool isDontUseESC;

    #region Implement

    #endregion Implement

    private void Update()
    {
        // GetKeyUp fires once per release, so each press backs out a single step. On Android the
        // back button also reports Escape.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GoBackPage();
        }
    }
    #region Override

    #endregion Override

    #region Method

    public void GoBackPage()
    {
        // Listeners are notified before the isDontUseESC check, so they hear every back request.
        if (EventManager.EVENT_ESCAPE != null)
        {
            EventManager.EVENT_ESCAPE();
        }

        if (isDontUseESC)
        {
            return;
        }

        if (Singleton<GameBase>.Instance.popupManager.IsNullList() == true) // 팝업 쪽이 없으면
        {
            if (Singleton<GameBase>.Instance.layerManager.IsNullList() == false) // layer 리스트가 있으면
            {
                Singleton<GameBase>.Instance.layerManager.BackPrevLayer();
            }
            else
            {
                Singleton<GameBase>.Instance.sceneManager.GoPrevScene();
            }


        }
        else
        {
            Singleton<GameBase>.Instance.popupManager.RemoveForceCurPop();
        }
    }

    #endregion Method
}
