/*
 * Passes the selected boy to every album unit, so each unit loads its own locked or opened
 * illustration.
 */
using UnityEngine;

public class RecordDateBoyAlbumManager : MonoBehaviour 
{
	public RecordDateBoyAlbumUnit[] albumUnit;
		
#region PUBLIC FUNC
	public void SetAlbum(CommonDefine.eCharacterType _boyType)
	{
		for(int i = 0; i < albumUnit.Length; i++)
		{
			albumUnit[i].SetAlbumUnit(_boyType);
		}
	}
	
#endregion
}
