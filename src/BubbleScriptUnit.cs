/*
 * Shows one speech bubble: picks the sprite from the bubble type's enum name, scales it equally in
 * X and Y, and sets the label text and font size.
 */
using UnityEngine;

public class BubbleScriptUnit : MonoBehaviour 
{
	private const string BUBBLE_NAME 	= "prologue_txtbox_{0}";

	public UILabel 		scriptLabel;
	public UISprite 	bubbleSprite;
	public UITweener[] 	tweenerArr;

	public void SetBubble(string _script, StoryBubbleScript.eBubbleType _bubbleType, float _bubbleScale, int _fontSize)
	{
		// Type White gives the sprite name "prologue_txtbox_White".
		bubbleSprite.spriteName = string.Format(BUBBLE_NAME, _bubbleType.ToString());
		bubbleSprite.transform.localScale = new Vector3(_bubbleScale,_bubbleScale,1f);
		scriptLabel.text = _script;
		scriptLabel.fontSize = _fontSize;
	}
}
