/*
 * Sets the popup sprite to its language-specific variant each time the object is enabled.
 */
using UnityEngine;

public class ChargeIntro_Global : MonoBehaviour
{
	public UISprite m_Sprite;

	private void OnEnable()
	{
		this.m_Sprite.spriteName = string.Format("popup_p26_1_{0}", Global_Base.GetLanguageFileString());
	}
}
