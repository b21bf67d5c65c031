/*
 * Loads five localized privacy-policy textures from Resources each time the object is enabled.
 */
using UnityEngine;

public class Permission_Global : MonoBehaviour
{
	public UITexture m_MainTex;

	public UITexture m_PopupBGTex;

	public UITexture m_ApplyButtonTex;

	public UITexture m_PersonalButtonTex;

	public UITexture m_TouchTex;

	private string strPath = "Texture/Permission/privacypolicy_txt_";

	private void OnEnable()
	{
		this.Localize();
	}

	private void Localize()
	{
		// Each path is the prefix, the language string, then a two-digit suffix: 01 main, 02
		// touch, 03 popup background, 04 personal button, 05 apply button.
		this.m_MainTex.mainTexture = Resources.Load<Texture>(string.Format("{0}{1}01", this.strPath, Global_Base.GetLanguageFileString()));
		this.m_TouchTex.mainTexture = Resources.Load<Texture>(string.Format("{0}{1}02", this.strPath, Global_Base.GetLanguageFileString()));
		this.m_PopupBGTex.mainTexture = Resources.Load<Texture>(string.Format("{0}{1}03", this.strPath, Global_Base.GetLanguageFileString()));
		this.m_PersonalButtonTex.mainTexture = Resources.Load<Texture>(string.Format("{0}{1}04", this.strPath, Global_Base.GetLanguageFileString()));
		this.m_ApplyButtonTex.mainTexture = Resources.Load<Texture>(string.Format("{0}{1}05", this.strPath, Global_Base.GetLanguageFileString()));
	}
}
