using UnityEngine;

// 좋아요 포인트 정보 
public class LikePointInfo
{
	/// <summary>
	/// Holds the like count for one character, along with that character's key.
	/// </summary>
	public int likePoint = 0;													// 좋아요 수
	public CommonDefine.eCharacterType characterType = CommonDefine.eCharacterType.Undefine;	// 좋아요 캐릭터 타입
	public string key = string.Empty;											// 캐릭터 키값
}

public class EndingInfo
{
	/// <summary>
	/// The story character is kept as a string, not as eCharacterType.
	/// </summary>
	public string StoryCharacterType = string.Empty;
}
