using UnityEngine;

public class OtherAlbumUnit : MonoBehaviour
{
	public CommonDefine.eAlbumType thisAlbumType;

	public void SetThisAlbumVisible()
	{
		// 현재 챕터의 앨범이 이 앨범과 같지 않다면 Active true 시킨다.
		this.gameObject.SetActive (!(Singleton<GameBase>.Instance.dataManager.UIdata.curAlbumType == this.thisAlbumType));
	}
}
