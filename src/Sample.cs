/*
 * Demonstrates the offerwall flow: on-screen buttons open each provider, and points granted
 * through the static success event are logged.
 */
using UnityEngine;

public class Sample : MonoBehaviour {
	void OnEnable() {
		// Subscribing here and removing the handler in OnDisable keeps the static event from
		// calling a disabled or destroyed component.
		MiriRex.Event_OfferwallSuccess += OfferwallSuccess;
	}
	
	void OnDisable() {
		MiriRex.Event_OfferwallSuccess -= OfferwallSuccess;
	}
	
	void OfferwallSuccess(int point) {
		Debug.Log("Offerwall Recive point : " + point);
	}
	
	void OnGUI() {
		GUILayout.BeginArea(new Rect(0, 0, Screen.width, Screen.height - 50));
		if(GUILayout.Button("Show TNK", GUILayout.Height(100))) {
			MiriRex.Instance.ShowOfferwallTnk();
		}
		if(GUILayout.Button("Show Adpopcorn", GUILayout.Height(100))) {
			MiriRex.Instance.ShowOfferwallAdpopcorn();
		}
		if(GUILayout.Button("Show Nas", GUILayout.Height(100))) {
			MiriRex.Instance.ShowOfferwallNas();
		}
		if(GUILayout.Button("Show Tapjoy", GUILayout.Height(100))) {
			MiriRex.Instance.ShowOfferwallTapjoy();
		}
		GUILayout.EndArea();
	}
}
