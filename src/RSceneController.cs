/*
 * Base component placed in each scene. Enabling it registers the scene as current, optionally
 * pushes it on the back list, starts the fade-in, configures the top bar and starts the scene
 * music. Subclasses hook SceneEnable, SceneDisable and DoMenuallyBack, and RSceneManager waits for
 * DoMenuallyBack before going back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class RSceneController : MonoBehaviour
{
    [SerializeField]
	private string sceneBGM;
	[SerializeField]
	private CommonDefine.eScene m_CurScene;
	[SerializeField]
	private CommonDefine.eScene m_PrevScene;
	[SerializeField]
	private CommonDefine.eScene m_NextScene;

    [SerializeField]
    private bool m_IsSaveBackScene = true;

    [SerializeField]
    private bool m_IsUseTopBar = true;

    [SerializeField]
    private bool m_IsUseFadeEffect = true;

    [SerializeField]
    private bool m_IsUseTopFreeCharge = true;

    public CommonDefine.eScene curSceneType { get { return m_CurScene; } }
    public CommonDefine.eScene prevSceneType { get { return m_PrevScene; } }
    public CommonDefine.eScene nextSceneType { get { return m_NextScene; } }

    void OnEnable()
    {
        SceneEnable();
		SetSceneBGM ();
    }

    bool isQuitting = false;

    void OnApplicationQuit()
    {
        isQuitting = true;
    }

    /// <summary>
    /// SceneDisable is skipped only when the application is shutting down.
    /// </summary>
    void OnDisable()
    {
        if (isQuitting)
        {
            return;
        }
        SceneDisable();
    }

	private void SetSceneBGM()
	{
		// The BGM is restarted only when it is not already playing, so scenes sharing a track keep
		// it running across changes.
		if (!AudioController.IsPlaying (sceneBGM)) {
			GameBase.Instance.soundManager.PlayBGM (sceneBGM);
		}
	}

    /// <summary>
    /// do something when scene is enabled
    /// </summary>
    public virtual void SceneEnable()
    {
        GameBase.Instance.sceneManager.curScene = this;
        if (m_IsSaveBackScene)
        {
            // AddBackScene ignores a scene whose type is already on top of the list.
            GameBase.Instance.sceneManager.AddBackScene(this);
        }

        if (m_IsUseFadeEffect)
        {
            GameBase.Instance.pageEffectManager.StartEffect(RPageEffectManager.eEffectType.FadeIn);
        }

        CheckTopBarEnable();
    }

    /// <summary>
    /// when back button clicked menually
    /// </summary>
    /// <returns></returns>
    public virtual IEnumerator DoMenuallyBack()
    {
        // Subclasses can set isBackOK to false here to cancel the back navigation RSceneManager
        // performs after this coroutine.
        GameBase.Instance.sceneManager.isBackOK = true;
        yield return null;
    }

    /// <summary>
    /// do something when scene is disabled
    /// </summary>
    public virtual void SceneDisable()
    {
    }

    private void CheckTopBarEnable()
    {
        // SetTopBarGroup's default argument also turns the goods object on in every case.
        GameBase.Instance.topBarManager.SetTopBarGroup(m_IsUseTopBar);
        // Free charge buttons show only when the top bar itself is shown and m_IsUseTopFreeCharge
        // is set.
        if (!m_IsUseTopBar)
        {
            GameBase.Instance.topBarManager.SetFreeChargeGroup(false);
        }
        else
        {
            GameBase.Instance.topBarManager.SetFreeChargeGroup(m_IsUseTopFreeCharge);
        }
    }

    public void OnBackButton()
    {
        GameBase.Instance.backManager.GoBackPage();
    }

    public void OnNextScene(bool _isDestroyPrevScene = true)
    {
        // Moves to the scene configured as next, unloading this one first unless false is passed.
        GameBase.Instance.sceneManager.OnChangeScene(nextSceneType, _isDestroyPrevScene);
    }

}
