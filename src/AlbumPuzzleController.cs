/*
 * Forwards a chapter number to every piece in puzzleUnit, and each piece shows or hides itself for
 * that chapter.
 */
using UnityEngine;

public class AlbumPuzzleController : MonoBehaviour
{
	public AlbumPuzzleUnit[] puzzleUnit;
	public CommonDefine.eAlbumType albumType;

	public void SetPuzzle (int _chapterNum)
	{
		for(int i = 0; i < puzzleUnit.Length; i++)
		{
			puzzleUnit[i].SetPuzzle (_chapterNum);
		}
	}
}
