/*
 * Runs the intro scene: it shows a random illustration, starts the login flow in Start, and lets
 * the player advance only after the login-complete event has fired. SceneEnable and SceneDisable
 * pair the subscription, so the handler is attached only while the scene is active.
 * m_IsLoginComplete carries the result to OnGoNextScene.
 */
using UnityEngine;
using System.Collections;
using System;
using static CommonDefine;

public class IntroSceneManager : RSceneController {

    public float changeSceneTimer = 0f;
    public UI2DSprite illustSprite;
    public UI2DSprite[] originSpriteArr;
    private bool m_IsLoginComplete = false;
    public LoginManager loginManager;

    public Collider2D nextSceneCollider;

	public override void SceneEnable()
	{
        base.SceneEnable();
        EventManager.EVENT_LOGIN_COMPLETE += EventCloudLoginComplete;
        SetRandomIllust();
	}

	public override void SceneDisable()
	{
        base.SceneDisable();
        EventManager.EVENT_LOGIN_COMPLETE -= EventCloudLoginComplete;
	}

	// Use this for initialization
	void Start () {
        SetRandomIllust();
        loginManager.DoOpenLogin();
	}

    private void EventCloudLoginComplete()
    {
        m_IsLoginComplete = true;

        if (Camera.current == null)
        {
            return;
        }
    }

    private void SetRandomIllust()
    {
        // Random.Range with int arguments excludes the upper bound, so rand is a valid index from
        // 0 to Length-1. An empty array makes the lookup fail.
        int rand = UnityEngine.Random.Range(0, originSpriteArr.Length);
        illustSprite.sprite2D = originSpriteArr[rand].sprite2D;
    }

    IEnumerator CheckChangeSceneTime()
    {
        yield return StartCoroutine(StartTimer());
    }

    IEnumerator StartTimer()
    {
        float timer = changeSceneTimer;
        // Counts down in whole seconds: a changeSceneTimer of 2.5 passes through 2.5, 1.5 and 0.5,
        // waiting about three seconds.
        while (timer > 0f)
        {
            timer--;
            yield return new WaitForSeconds(1f);
        }
    }

    public void OnGoNextScene()
    {
        if (!m_IsLoginComplete)
        {
            return;
        }
        // The collider is disabled before the change so that further taps cannot start a second
        // scene change.
        nextSceneCollider.enabled = false;
        Singleton<GameBase>.Instance.sceneManager.OnChangeScene(nextSceneType, false);
    }

}
