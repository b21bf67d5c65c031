/*
 * Plays a door's open or close tweens and can recolor every door sprite with one of the doorColor
 * entries, picked by a door type name.
 */
using UnityEngine;
using System;

public class StoryDoorObject : StoryObjectUnit
{
	private enum eDoorColorType
	{
		ClassDoor = 0,
		ClassDoor1 = 1,

		MAXCOUNT = 2,
		Undefine = 3,
	}

	public UITweener[] openTweenArr;
	public UITweener[] closeTweenArr;

	public UI2DSprite[] doorSpriteArr;
	public Color[] doorColor;

	public override void InitObjectUnit(GameObject _callObject, string _callFunc)
	{
		base.InitObjectUnit(_callObject, _callFunc);
	}

	//문 Tweener 재생.
	public void DoPlayAni(bool _isOpen, string _doorColorType = "")
	{
		if (_isOpen)
		{
			ResetAndPlay(openTweenArr);
		}
		else
		{
			ResetAndPlay(closeTweenArr);
		}

		if (!string.IsNullOrEmpty(_doorColorType))
		{
			// "ClassDoor" selects doorColor[0] and "ClassDoor1" selects doorColor[1]; an empty
			// type keeps the current colors, and an unknown name throws.
			eDoorColorType curDoorColorType = (eDoorColorType)Enum.Parse(typeof(eDoorColorType), _doorColorType);

			for (int i = 0; i < doorSpriteArr.Length; i++)
			{
				doorSpriteArr[i].color = doorColor[(int)curDoorColorType];
			}
		}
	}



	private void ResetAndPlay(UITweener[] _tweener)
	{
		for (int i = 0; i < _tweener.Length; i++)
		{
			// Enabling and rewinding each tween first lets it play again from the start, even
			// after it has already finished.
			_tweener[i].enabled = true;
			_tweener[i].ResetToBeginning();
			_tweener[i].PlayForward();
		}
	}
}
