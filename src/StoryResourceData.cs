using UnityEngine;
using System;

public class StoryResourceData
{
	/// <summary>
	/// Maps a script type to the resource path and file name to load.
	/// </summary>
	public CommonDefine.eScriptType scriptType 			= CommonDefine.eScriptType.Undefine;	// 해당 스크립트 Type
	public string loadFilePath 							= string.Empty;							// 리소스 파일 경로
	public string fileName 								= string.Empty;							// 리소스 파일 이름
	
	public CommonDefine.eStoryInfoType storyInfoType 	= CommonDefine.eStoryInfoType.Undefine;	// 해당 스토리 제목 Type
	/// <summary>
	/// Created for each record, so storyInfo is never null by default.
	/// </summary>
	public StoryInfo storyInfo							= new StoryInfo();						// 해당 스토리 제목 내부 변수
}
