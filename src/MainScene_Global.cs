/*
 * Sets the main title sprite to its language variant on every enable.
 */
using UnityEngine;

public class MainScene_Global : MonoBehaviour
{
	public UISprite m_MainTitle;

	private void OnEnable()
	{
		this.m_MainTitle.spriteName = string.Format("main_title_{0}", Global_Base.GetLanguageFileString());
	}
}
