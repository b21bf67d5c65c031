/*
 * A MonoBehaviour with no fields and empty Start and Update bodies, so attaching it adds no
 * behaviour.
 */
using UnityEngine;

public class Particle : MonoBehaviour {
	#region Enum
	#endregion

	#region EventAction
	#endregion

	#region Event Function
	private void Start () {
	}
   
	private void Update () {
	}
	#endregion

	#region Serialize Field
	#endregion

	#region System
	#endregion

	#region Function
	#region virtual function
	#endregion
	#region Custom function
	#endregion
	#region Support Function
	#endregion
	#endregion
}
