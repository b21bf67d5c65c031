/*
 * Forwards the end of an animation to the brand cover scene manager, which then moves to the next
 * scene.
 */
using UnityEngine;

public class BrandAniController : MonoBehaviour
{
	public BrandCoverSceneManager sceneMng;

	public void OnEndAni()
	{
		sceneMng.OnChangeScene();
	}
}
