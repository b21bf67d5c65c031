/*
 * Unity component whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class AlbumSceneData : MonoBehaviour {
		
	void Start () {
	
	}
	
	void Update () {
	
	}
	
}
