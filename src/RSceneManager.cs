/*
 * Tracks the current scene and a back list of visited scenes, and performs scene changes.
 * OnChangeScene optionally unloads the current scene, then loads the target asynchronously behind
 * a loading indicator. GoPrevScene lets the current scene cancel the move, then walks the back
 * list to the latest scene of a different type. ChangeSceneAction is raised after each level load.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using SA.Common.Pattern;

public class RSceneManager : MonoBehaviour
{
    [HideInInspector]
    public RSceneController curScene;

    /// <summary>
    /// Used as a stack: the last entry is the most recent scene.
    /// </summary>
    private List<RSceneController> backSceneList = new List<RSceneController>();
    private CommonDefine.eScene m_NextScene = CommonDefine.eScene.Undefine;
    public System.Action ChangeSceneAction = () => { };
    public bool isBackOK = true;

    private bool isChange;
    void OnEnable()
    {
    }

    public void SetNextScene(CommonDefine.eScene _nextScene)
    {
        m_NextScene = _nextScene;
    }

    public CommonDefine.eScene GetNextScene()
    {
        return m_NextScene;
    }

    public void AddBackScene(RSceneController _curScene)
    {
        // Consecutive duplicates are skipped, so re-enabling the same scene type does not push it
        // twice.
        if (0 < backSceneList.Count
            && backSceneList[backSceneList.Count - 1].curSceneType.Equals(_curScene.curSceneType))
        {
            return;
        }
        backSceneList.Add(_curScene);
    }

    public void GoPrevScene()
    {
        isBackOK = true;
        StartCoroutine(CheckSceneBack());
    }

    private IEnumerator CheckSceneBack()
    {
        // Waits for the current scene's back coroutine, which may set isBackOK to false to stop
        // here.
        yield return StartCoroutine(curScene.DoMenuallyBack());

        if (isBackOK)
        {
            if (backSceneList.Count <= 0)
            {
                Debug.LogWarning("==============prev IS NULL!!1111111");
                backSceneList.Clear();
                // With nothing to go back to, the list is re-seeded with the current scene and no
                // scene change happens.
                AddBackScene(curScene);

                BC21ADLib.ReqADEnd();
            }
            else if (backSceneList[backSceneList.Count - 1].curSceneType.Equals(curScene.curSceneType))
            {
                Debug.LogWarning("//////////////////////////////////////// curscene : " + curScene.curSceneType);
                // The top entry is the current scene itself, so it is popped and the check runs
                // again. For example, [Main, Shop] while in Shop pops Shop, then loads Main and
                // pops it; Main re-adds itself when enabled.
                backSceneList.RemoveAt(backSceneList.Count - 1);
                StartCoroutine(CheckSceneBack());
            }
            else
            {
                // Scenes reached by going back are loaded without unloading the current scene
                // first.
                OnChangeScene(backSceneList[backSceneList.Count - 1].curSceneType, false);
                backSceneList.RemoveAt(backSceneList.Count - 1);
            }
        }
    }

    public void OnChangeScene(CommonDefine.eScene _sceneType, bool _isDestroyPrevScene = false)
	{
		// Requests made while a change is in progress are dropped.
		if (isChange) {
            return;
        }
        StartCoroutine(DoChangeScene(_sceneType, _isDestroyPrevScene));
        Resources.UnloadUnusedAssets();
	}

	private IEnumerator DoChangeScene(CommonDefine.eScene _sceneType, bool _isDestroyPrevScene = false)
	{
        // Without _isDestroyPrevScene this coroutine finishes within the calling frame. So
        // isChange spans frames only while the unload is awaited, and the load itself continues in
        // its own coroutine.
        isChange = true;
        GameBase.Instance.layerManager.ClearLayer();
		if (_isDestroyPrevScene) {
			yield return StartCoroutine (DestroyCurScene ());
		}
		StartCoroutine (ChangeSceneAsync (_sceneType.ToString()));
        isChange = false;
	}

	/// <summary>
	/// 이전 씬을 삭제합니다.
	/// </summary>
	/// <returns>The previous scene.</returns>
	private IEnumerator DestroyCurScene()
	{
		// Scene names must match the eScene enum names.
		SceneManager.UnloadScene (curScene.curSceneType.ToString());
        Resources.UnloadUnusedAssets();
        if (curScene != null)
		{
			do
			{
				yield return new WaitForEndOfFrame ();
			}while (GameObject.Find (curScene.curSceneType.ToString())!=null);
		}
	}

	/// <summary>
	/// 다음 씬을 로딩합니다.
	/// </summary>
	/// <returns>The scene async.</returns>
	private IEnumerator ChangeSceneAsync(string _sceneName)
	{
		AsyncOperation operation;
        operation = SceneManager.LoadSceneAsync(_sceneName, LoadSceneMode.Single);

        // Icon ads are hidden for every scene except Scene_Main.
        if (!_sceneName.Equals(CommonDefine.eScene.Scene_Main.ToString())) {
            GameBase.Instance.SDKManager.iconAdView(false);
        }
        // LoadSceneMode.Single replaces all loaded scenes, and the loading indicator stays up
        // until the operation reports done.
        GameBase.Instance.loadingObj.SetLoading(true);
		while (true) {
			if (!operation.isDone) {
				yield return new WaitForEndOfFrame ();
			} else {
				break;
			}
		}
        GameBase.Instance.loadingObj.SetLoading(false);

	}

	/// <summary>
	/// Unity calls this after a level loads. ChangeSceneAction starts as an empty delegate, so
	/// invoking it with no subscribers is fine.
	/// </summary>
	private void OnLevelWasLoaded(int level)
	{
        ChangeSceneAction();
	}
}
