/*
 * Plain data record for one story entry. Every field is a string defaulting to empty, except
 * WaitRoomType, which defaults to "OutSide", and IsShowMidAD, which holds "false" as text rather
 * than a bool.
 */
using UnityEngine;

public class StoryInfo
{
	public string IllustFileName = string.Empty;
	public string StoryType = string.Empty;
	public string StoryNum = string.Empty;
	public string StoryKey = string.Empty;
	public string Title = string.Empty;
	public string ShowCharacterType = string.Empty;
	
	public string SpinOffBoy = string.Empty;
	public string ReviewBoy = string.Empty;
	public string DateBoy = string.Empty;
	public string AlbumBoy = string.Empty;
	
	public string StoryConcept = string.Empty;
	
	public string WaitRoomType = "OutSide";
	public string AdjustKey = string.Empty; // 리뷰캠페인 시 사용

	// 일반 중간광고 노출 여부
	public string IsShowMidAD = "false";
	
	public string selectGoldAdjust = string.Empty;
	public string AlbumInduceIndex = string.Empty;
}
