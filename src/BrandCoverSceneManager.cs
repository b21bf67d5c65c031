/*
 * Moves on to the next scene when OnChangeScene is called, passing true to OnNextScene.
 */
using UnityEngine;

public class BrandCoverSceneManager : RSceneController
{
	public void OnChangeScene()
	{
		OnNextScene(true);
	}
}
