/*
 * Spawns the given boy's prefab under boyRoot at local origin and unit scale, then forces look
 * number _index on it with no particular pose.
 */
using UnityEngine;

public class StoryForceLookBoyObject : StoryObjectUnit
{
	public GameObject boyRoot;
	
	public void SetBoyLookForce ( CommonDefine.eCharacterType _boyType, int _index )
	{
		BoyObjectUnit tempBoy = Instantiate( Singleton<GameBase>.Instance.dataManager.characterData.GetBoyObjectUnit( _boyType ) ) as BoyObjectUnit;
		tempBoy.transform.parent = boyRoot.transform;
		tempBoy.transform.localPosition = Vector3.zero;
		tempBoy.transform.localScale = Vector3.one;
		
		tempBoy.SetChangeLookForce ( _boyType, _index, true, 0, CommonDefine.eBoyPoseType.Undefine );
	}
}
