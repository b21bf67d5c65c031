/*
 * Sets the speed of one named clip on this object's Animation component once, in Awake.
 */
using UnityEngine;

public class AmimationSpeed : MonoBehaviour
{

    private Animation mAnim;

    public string animationName;
    public float speed;


	// Use this for initialization
	private void Awake()
    {
        mAnim = GetComponent<Animation>();
        mAnim[animationName].speed = speed;
	}
	
}
