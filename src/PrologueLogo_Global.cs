/*
 * Sets the logo sprite to its language variant on every enable.
 */
using UnityEngine;

public class PrologueLogo_Global : MonoBehaviour
{
	public UISprite m_Sprite;

	public void OnEnable()
	{
		this.m_Sprite.spriteName = string.Format("logo_{0}", Global_Base.GetLanguageFileString());
	}
}
