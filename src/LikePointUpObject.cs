/*
 * Shows like-point gains at the end of a story: InitObj clears old units, builds one unit per
 * positive entry in the story's like-point list, then lays out the grid and plays a sound. Closing
 * is ignored until colliderFalseSec seconds after the object is enabled; closing hides the panel
 * and reports the end object as closed.
 */
using UnityEngine;
using System.Collections;

public class LikePointUpObject : StoryEndObjectController 
{
	public GameObject 			activeRoot;

	public LikePointUpUnit 		pointUpUnit;
	public GameObject 			unitRoot;
	public UIGrid   			unitGrid;

	public string 				soundEffectName;
	
	public Collider2D	 		nextCollider;
	private bool 				isColliderEnable;
	/// <summary>
	/// Delay in seconds before closing is allowed, counted from OnEnable.
	/// </summary>
	public float 				colliderFalseSec	= 1.3f;

	void OnEnable()
	{
		StartCoroutine(ColliderTimerCheck());
	}

	public void InitObj()
	{
		nextCollider.enabled = true;

		ResetUnitRoot();
		activeRoot.SetActive(true);

		StoryResourceData resourceData = Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData;
		System.Collections.Generic.List<LikePointInfo> pointInfoList = Singleton<GameBase>.Instance.dataManager.storyData.GetStoryLikePointList(resourceData.scriptType, StorySceneManager.Instance.GetCurStoryInfo().StoryKey);
		for (int i = 0; i < pointInfoList.Count; i++) 
		{
			// Rows with zero or negative points get no unit in the grid.
			int pointValue = pointInfoList[i].likePoint;
			
			if (pointValue <= 0)
			{
				continue;
			}
			
			LikePointUpUnit unit = Instantiate(pointUpUnit);
			unit.transform.parent = unitRoot.transform;
			unit.transform.localPosition = Vector3.zero;
			unit.transform.localScale = Vector3.one;
			unit.gameObject.SetActive(true);
			
			// For NormalDate_1 and NormalDate_2 the shown value is capped at 30 the first time and
			// at 20 once the like-point reward was already taken, so 45 shows as 30, then 20.
			if (resourceData.scriptType.Equals(CommonDefine.eScriptType.NormalDate_1) ||
			    resourceData.scriptType.Equals(CommonDefine.eScriptType.NormalDate_2))
			{
				// 이미 얻은 보상인지 체크
				if(Singleton<GameBase>.Instance.dataManager.storyData.IsAlreadyGetRewardItem(resourceData.scriptType, StorySceneManager.Instance.GetCurStoryInfo().StoryKey, CommonDefine.eGoodsType.LikePoint))
				{
					pointValue = System.Math.Min(pointValue, 20);
				}
				else
				{
					pointValue = System.Math.Min(pointValue, 30);	
				}

			}	
			
			unit.SetUnit(pointInfoList[i].characterType, pointValue);
			
		}
		
		// Repositioning after all units are added lays them out together.
		unitGrid.repositionNow = true;
		
		AudioController.Play(soundEffectName);
	}

	public void OnClosePointUpObj()
	{
		if (!isColliderEnable)
			return;

		nextCollider.enabled = false;
		activeRoot.SetActive(false);
		OnOkBtn();
	}

	IEnumerator ColliderTimerCheck()
	{
		yield return new WaitForSeconds(colliderFalseSec);
		isColliderEnable = true;
	}

	private void ResetUnitRoot()
	{
		// Destroy takes effect at the end of the frame, so removing children while iterating them
		// works.
		foreach (Transform child in unitRoot.transform)
		{
			Destroy(child.gameObject);
		}
	}
}
