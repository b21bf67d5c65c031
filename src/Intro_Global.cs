/*
 * Shows exactly one title object matching the game's language on Awake.
 */
using UnityEngine;

public class Intro_Global : MonoBehaviour
{
	public GameObject m_KrTitle;

	public GameObject m_EnTitle;

	public GameObject m_TwTitle;

	private void Awake()
	{
		this.Localize();
	}

	private void Localize()
	{
		// All titles are hidden first, so any language other than Korean, English or Traditional
		// Chinese leaves no title visible.
		this.m_KrTitle.SetActive(false);
		this.m_EnTitle.SetActive(false);
		this.m_TwTitle.SetActive(false);
		SystemLanguage lang = Singleton<GameBase>.Instance.m_Lang;
		switch (lang)
		{
		case SystemLanguage.Korean:
			this.m_KrTitle.SetActive(true);
			break;
		case SystemLanguage.English:
			this.m_EnTitle.SetActive(true);
			break;
		case SystemLanguage.ChineseTraditional:
			this.m_TwTitle.SetActive(true);
			break;
		}
	}
}
