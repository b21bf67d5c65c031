/*
 * Each time it is enabled, hides both login buttons and then shows only the Google one.
 */
using UnityEngine;

public class GuestLoginPop : MonoBehaviour 
{
	public GameObject m_GoogleButton;
	public GameObject m_iCloudButton;

	void OnEnable ()
	{
		m_GoogleButton.SetActive(false);
		m_iCloudButton.SetActive(false);

		m_GoogleButton.SetActive(true);
	}
}
