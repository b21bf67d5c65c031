/*
 * Appends the language suffix to the sprite's inspector name once on Awake, optionally resizing it
 * to the new sprite.
 */
using UnityEngine;

public class UISpriteLocalize : MonoBehaviour
{
	private UISprite m_UISprite;

	[SerializeField]
	private bool isMakePixelPerfect;

	private void Awake()
	{
		this.m_UISprite = base.GetComponent<UISprite>();
		this.LocalizeSprite();
	}

	private void LocalizeSprite()
	{
		if (null == this.m_UISprite)
		{
			Debug.LogError("UISpriteLocalize: m_UISprite is null!");
			return;
		}
		// Builds on the current name, for example "btn" becomes "btn_" plus the language string;
		// each instance runs this once.
		this.m_UISprite.spriteName = string.Format("{0}_{1}", this.m_UISprite.spriteName, Global_Base.GetLanguageFileString());
		if (this.isMakePixelPerfect)
		{
			this.m_UISprite.MakePixelPerfect();
		}
	}
}
