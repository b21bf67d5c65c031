using UnityEngine;


/// <summary>
/// 씬에 진입했을때 리스트에 있는 팝업의 조건을 검사하고 오픈하는 클래스.
/// </summary>
public class ScenePopupManager : MonoBehaviour
{
	/// <summary>
	/// Every listed popup is marked auto-open; only those flagged isStartPopup are checked at
	/// Start.
	/// </summary>
	public RPopupController[] m_CurScenePopup;

	// Use this for initialization
	void Start ()
	{

		for (int i = 0; i < m_CurScenePopup.Length; i++)
		{
			m_CurScenePopup [i].isAutoOpen = true;

			if(m_CurScenePopup[i].isStartPopup)
				m_CurScenePopup [i].PopupConditionCheck ();
		}
	}
}
