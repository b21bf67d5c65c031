/*
 * Shows the chosen boy on the record screen in two forms: a small sprite named from the character
 * type and replayed with a tween, and a full-body object instantiated from the character data
 * under characterRoot. SelectRecrodBoy drives both forms, and OnSDTweener replays only the small
 * sprite's tween.
 */
using UnityEngine;

public class RecordCharacterManager : MonoBehaviour
{
	private const string SD_HEADER = "SD_{0}";
	
	public UISprite sdCharacter;
	
	public GameObject characterRoot;

	private CommonDefine.eCharacterType m_CurSelectBoyType;

	public UITweener sdTweener;
	
#region PUBLIC FUNC
	public void SelectRecrodBoy(CommonDefine.eCharacterType _boyType)
	{
		m_CurSelectBoyType = _boyType;
		
		CreateSD(_boyType);

		CreateWholeBodyBoy(_boyType);
	}
	
#endregion
	
#region PRIVATE FUNC
	private void CreateSD(CommonDefine.eCharacterType _boyType)
	{
		// The enum name fills SD_HEADER, so a type named Foo would give the sprite name SD_Foo.
		sdCharacter.spriteName = string.Format(SD_HEADER, _boyType);
		sdCharacter.MakePixelPerfect();

		OnPlaySdTweener();
	}

	private void OnPlaySdTweener()
	{
		sdTweener.enabled = true;
		sdTweener.ResetToBeginning();
		sdTweener.PlayForward();
	}

	public void OnSDTweener()
	{
		OnPlaySdTweener();
	}

	private void CreateWholeBodyBoy(CommonDefine.eCharacterType _boyType)
	{
		// Existing children are destroyed first so that only one full-body boy remains under the
		// root; Unity's Destroy takes effect at the end of the frame.
		ResetCharacterRoot();
		
		BoyObjectUnit _boyObj = GameObject.Instantiate(GameBase.Instance.dataManager.characterData.GetBoyObjectUnit(_boyType)) as BoyObjectUnit;
		_boyObj.transform.parent = characterRoot.transform;
		_boyObj.transform.localScale = Vector3.one;
		_boyObj.transform.localPosition = Vector3.zero;
		
		_boyObj.SetPose(CommonDefine.eBoyPoseType.Pose_WholeBody);
	}
	
	private void ResetCharacterRoot()
	{
		foreach(Transform _child in characterRoot.transform)
		{
			Destroy(_child.gameObject);
		}
	}
#endregion
}
