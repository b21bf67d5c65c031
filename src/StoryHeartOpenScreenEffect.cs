/*
 * When enabled, opens a masked screen effect by growing the panel's clip range from 1 by 1 toward
 * the size in maskInitVector, then hides itself and moves the story to its next page.
 */
using UnityEngine;
using System.Collections;

public class StoryHeartOpenScreenEffect : StoryObjectUnit 
{
	public UIPanel maskPanel;
	public Vector4 maskInitVector;
	public float delayTime;
	public float scaleSpeed = 1f;
	
	void OnEnable ()
	{
		StartHeartEffect();
	}
	
	IEnumerator SetPanelSize ()
	{
		Vector4 changingVector = new Vector4(maskInitVector.x, maskInitVector.y, 1, 1);
		
		// Both sides grow by 10 × scaleSpeed per step until each reaches its target. Going from 1
		// to a target of 960 takes 96 steps of at least 0.01 s each, and a side can overshoot by
		// up to one step.
		while( changingVector.z < maskInitVector.z || changingVector.w < maskInitVector.w )
		{
			changingVector.z += (10 * scaleSpeed);
			changingVector.w += (10 * scaleSpeed);
			maskPanel.clipRange = changingVector;
			
			yield return new WaitForSeconds( 0.01f );
		}
		
		gameObject.SetActive( false );

        StorySceneManager.Instance.OnNextEpisodePageBtn(false, -1);
	}
	
	public void StartHeartEffect ()
	{
		StartCoroutine( DelayTimer () );
		StartCoroutine( SetPanelSize() );
	}
	
	IEnumerator DelayTimer ()
	{
		float timer = 0;
		while( delayTime > timer )
		{
			yield return new WaitForSeconds( delayTime );
		}
	}
}
