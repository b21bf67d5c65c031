/*
 * Stretches the attached sprite to the label width plus AddLineSize and hides it whenever the
 * label text is empty.
 */
using UnityEngine;

public class Dynamic_Line : MonoBehaviour
{
	public UILabel m_Label;

	private UISprite m_Sprite;

	[SerializeField]
	private int AddLineSize;

	private void OnEnable()
	{
		this.m_Sprite = base.GetComponent<UISprite>();
		this.Check_LineSize();
	}

	public void Check_LineSize()
	{
		// Re-enabled first so a line hidden earlier shows again once the label has text.
		this.m_Sprite.enabled = true;
		this.m_Sprite.width = this.m_Label.width + this.AddLineSize;
		if (this.m_Label.text == string.Empty)
		{
			this.m_Sprite.enabled = false;
		}
	}
}
