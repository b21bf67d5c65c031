/*
 * Fills a chat message object: each label or sprite field may be unassigned and is then skipped,
 * text has name placeholders replaced, the image sprite may get a language suffix, and the profile
 * sprite is named from the character type.
 */
using UnityEngine;

public class MessageObj : MonoBehaviour 
{
	public UILabel 		messageLabel;
	public UILabel 		nameLabel;
	public UISprite		imageMessageSprite;
	public UISprite		profileImageSprite;
	public UILabel anchorLabel;

	/// <summary>
	/// Only these two sprite names get "_" plus the language string appended; others pass through
	/// unchanged.
	/// </summary>
	private string Localize_Sprite(string _SpriteName)
	{
		switch(_SpriteName)
		{
		case "message_photo_5":
		case "message_photo_1":
			return string.Format("{0}_{1}", _SpriteName, Global_Base.GetLanguageFileString());
		}

		return _SpriteName;
	}

	public void SetObj(string _message, string _name, string _spriteName, CommonDefine.eCharacterType _characterType)
	{
		if (anchorLabel != null)
		{
			anchorLabel.text = ScriptTagToUserName(_message);
		}

		if (messageLabel != null)
		{
			messageLabel.text = ScriptTagToUserName(_message);
		}

		if (nameLabel != null)
		{
			nameLabel.text = ScriptTagToUserName(_name);
		}

		if (imageMessageSprite != null)
		{
			imageMessageSprite.spriteName = Localize_Sprite(_spriteName);
			imageMessageSprite.MakePixelPerfect();
		}

		if (profileImageSprite != null)
		{
			profileImageSprite.spriteName = string.Format("profile_p15_{0}", _characterType);
			profileImageSprite.MakePixelPerfect();
		}
	}

	/// <summary>
	/// Each "UserName" becomes the user name and each "FullName" the full name.
	/// </summary>
	private string ScriptTagToUserName(string _scriptTag)
	{
		string resultString = _scriptTag.Replace("UserName", Singleton<GameBase>.Instance.dataManager.characterData.GetUserName()).
			Replace("FullName", Singleton<GameBase>.Instance.dataManager.characterData.GetUserName(true));

		return resultString;
	}
}
