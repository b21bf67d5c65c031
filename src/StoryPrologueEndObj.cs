/*
 * Runs the prologue ending by showing objects from showObjArr starting at m_CurIndex. Finishing
 * through OnEndObject, or by stepping past the last object in EndCurObject, changes scene: to the
 * record scene if the prologue was already complete, otherwise to the wait room. It then marks the
 * prologue complete and prepares the story manager for the next story. OnEndTween enables
 * illustCollider and OnEndObject disables it again.
 */
using UnityEngine;

public class StoryPrologueEndObj : StoryObjectUnit
{
	public GameObject[] showObjArr;
	int m_CurIndex;

	public BoxCollider2D illustCollider;
	bool endPrologue;
	bool isComplete;
	
	public void DoStartPrologueEnd()
	{
		InitObj();
		SetObj();
	}
	
	void InitObj()
	{
		for(int i = 0; i < showObjArr.Length; ++i)
		{
			showObjArr[i].SetActive(false);
		}
	}
	
	void SetObj()
	{
		showObjArr[m_CurIndex].SetActive(true);
	}
	
	public void OnEndTween()
	{
		illustCollider.enabled = true;
	}
	
	
	public void OnEndObject()
	{
		illustCollider.enabled = false;
		
		// Read before the flag is set below, so the first completion goes to the wait room and
		// later ones go to the record scene.
		if(Singleton<GameBase>.Instance.dataManager.storyData.isCompletePrologue)
		{
			Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_Record);
		}
		else
		{
			Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_WaitRoom);
			Debug.Log("SendFirstTimeExperience : 프롤로그");
			MiriRex.Instance.SendFirstTimeExperience("프롤로그");
		}
		
		Singleton<GameBase>.Instance.dataManager.storyData.isCompletePrologue = true;
		
		StorySceneManager.Instance.InitForNexStory();
		StorySceneManager.Instance.SetNextPageColliderEnable(true);
	}
	
	public void EndCurObject()
	{
		m_CurIndex++;
		
		if(m_CurIndex >= showObjArr.Length)
		{
			if(Singleton<GameBase>.Instance.dataManager.storyData.isCompletePrologue)
			{
				Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_Record);
			}
			else
			{
				Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_WaitRoom);
			}
			
			Singleton<GameBase>.Instance.dataManager.storyData.isCompletePrologue = true;
			
			StorySceneManager.Instance.InitForNexStory();
			StorySceneManager.Instance.SetNextPageColliderEnable(true);
		}
		else
		{
			// endPrologue lets SetObj run only on the first call that does not finish; later calls
			// just advance the index.
			if(!endPrologue)
			{
				endPrologue = true;
				SetObj();
			}
		}
	}
}
