/*
 * Shows one boy's profile sprite and point value; an Undefine boy falls back to the current story
 * boy, whose enum name fills "profile_p15_{0}".
 */
using UnityEngine;

public class LikePointUpUnit : MonoBehaviour 
{
	private const string PROFILE_SPRITE_HEADER = "profile_p15_{0}";

	public UISprite 	boySprite;
	public UILabel  	pointLabel;

	public void SetUnit(CommonDefine.eCharacterType _boyType, int _pointValue)
	{
		if (_boyType.Equals(CommonDefine.eCharacterType.Undefine))
			_boyType = Singleton<GameBase>.Instance.dataManager.storyData.curStoryBoy;

		boySprite.spriteName = string.Format(PROFILE_SPRITE_HEADER, _boyType);
		pointLabel.text = _pointValue.ToString();
	}
}
