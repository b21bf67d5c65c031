/*
 * Plays a heart sound and shrinks the mask panel's clip region step by step, then tells the group
 * controller to advance while keeping this unit visible.
 */
using UnityEngine;
using System.Collections;

public class HeartScreentEffectObject : PrologueUnit {

	public UIPanel maskPanel;
    public float scaleSpeed = 1.0f;
	public Vector4 maskInitVector;
	public PrologueGroupController groupController;
	// Use this for initialization
	void Start () {
		StartHeartEffect ();
		AudioController.Play("pr_heart");
	}
	
	IEnumerator SetPanelSize()
	{	
		Vector4 changingVector = maskInitVector;

		// z and w are the clip width and height; scaleSpeed must be positive or the loop never
		// ends.
		while (changingVector.z > 100  || changingVector.w > 100 ) {
			changingVector.z -= 10*scaleSpeed;
			changingVector.w -= 10*scaleSpeed;
			maskPanel.clipRange = changingVector;
			yield return new WaitForSeconds (0.01f);
		}

		groupController.SetEndPrologueUnit (true);
	}

	public void StartHeartEffect()
	{
		StartCoroutine (SetPanelSize ());
	}
}
