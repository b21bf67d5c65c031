/*
 * Fills the profile panel for a boy: the name comes from the character data, the age is formatted
 * through the COMMON_YEAR localization string, and the introduction is looked up under PROFILE_
 * plus the boy's enum name. SetAlbum only forwards to SetBoyProfile.
 */
using UnityEngine;

public class RecordDateBoyProfile : MonoBehaviour 
{
	private const string PROFILE_HEADER = "PROFILE_{0}";
	
	public UILabel boyNameLabel;
	public UILabel boyAgeLabel;

	public UILabel boyIntroduceLabel;
	
#region PUBLIC FUNC
	public void SetAlbum(CommonDefine.eCharacterType _boyType)
	{
		SetBoyProfile(_boyType);
	}
	
	public void SetBoyProfile(CommonDefine.eCharacterType _boyType)
	{
		boyNameLabel.text = GameBase.Instance.dataManager.characterData.GetBoyName(_boyType);
		
		boyAgeLabel.text = string.Format(Localization.Get("COMMON_YEAR"), GameBase.Instance.dataManager.characterData.GetBoyAge(_boyType));
		boyIntroduceLabel.text = Localization.Get(string.Format(PROFILE_HEADER, _boyType));
	}
	
#endregion	
}
