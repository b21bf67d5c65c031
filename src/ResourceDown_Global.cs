/*
 * Builds the language folder path from GLOBAL_PATH and GetLanguageFileString_B once on Awake, then
 * assigns illustrations loaded from that folder.
 */
using UnityEngine;

public class ResourceDown_Global : MonoBehaviour
{
	public UI2DSprite m_Illust1;

	public UI2DSprite m_Illust2;

	public UI2DSprite m_Illust3;

	public UI2DSprite m_Illust4;

	private string m_strPath = string.Empty;

	private void Awake()
	{
		this.m_strPath = string.Format("{0}/{1}/ResourceDown/", Global_Base.GLOBAL_PATH, Global_Base.GetLanguageFileString_B());
		this.m_Illust1.sprite2D = Resources.Load<Sprite>(this.m_strPath + "resource_1");
		this.m_Illust2.sprite2D = Resources.Load<Sprite>(this.m_strPath + "resource_2");
		this.m_Illust3.sprite2D = Resources.Load<Sprite>(this.m_strPath + "resource_3");
		this.m_Illust4.sprite2D = Resources.Load<Sprite>(this.m_strPath + "resource_1");
	}
}
