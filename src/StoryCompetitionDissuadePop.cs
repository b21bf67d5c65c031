/*
 * Shows a popup with a message and the boys involved after the girl fails an attraction check,
 * then sends the player to the losing story or to the style check. StoryCompetitionObject fills
 * the public arrays, the message and competitionObj before it opens the popup. OnOpenPopup then
 * sets the label, raises the character panel's depth and builds the boys. Both buttons call back
 * into competitionObj and then close the popup.
 */
using UnityEngine;
using System;

public class StoryCompetitionDissuadePop : RPopupController
{
	[HideInInspector]
	public string[] boyTypeArr;
	[HideInInspector]
	public string[] poseTypeArr;
	[HideInInspector]
	public string[] emotionTypeArr;
	[HideInInspector]
	public string dissuadeMent;
	[HideInInspector]
	public StoryCompetitionObject competitionObj;

	public UILabel dissuadeMentLabel;

	public GameObject boyRoot;
	public UIGrid boyGrid;
	public Transform[] boyGridTrans;

	public UIPanel characterRootPanel;

	public override void OnOpenPopup()
	{
		base.OnOpenPopup();
		InitObject();
	}

	public void InitObject()
	{
		dissuadeMentLabel.text = dissuadeMent;
		// Keeps the character panel drawn five depth steps above the popup panel, so the boys
		// appear over the popup background.
		characterRootPanel.depth = popupPanel.depth + 5;
		SetBoyObject();
	}

	public void SetBoyObject()
	{
		// With three or more boys, one prebuilt image (allTexture) replaces the individual
		// characters, and the grid placement below is skipped.
		if (boyTypeArr.Length >= 3)
		{
			allTexture.gameObject.SetActive(true);
			return;
		}
		else
		{
			allTexture.gameObject.SetActive(false);
			for (int i = 0; i < boyTypeArr.Length; i++)
			{
				// The three arrays are read by the same index, so entry i of each describes one
				// boy; Enum.Parse throws if a name is not a member of the enum.
				CommonDefine.eCharacterType characterType = (CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), boyTypeArr[i]);
				CommonDefine.eBoyPoseType poseType = (CommonDefine.eBoyPoseType)Enum.Parse(typeof(CommonDefine.eBoyPoseType), poseTypeArr[i]);
				int emotionNum = Convert.ToInt32(emotionTypeArr[i]);
				CreateBoy(characterType, poseType, emotionNum);
			}
		}
		boyGrid.repositionNow = true;
		// The grid's place and scale are chosen by boy count: one boy uses boyGridTrans[0] and two
		// boys use boyGridTrans[1].
		boyGrid.transform.localPosition = boyGridTrans[(boyTypeArr.Length - 1) ].transform.localPosition;
		boyGrid.transform.localScale = boyGridTrans[(boyTypeArr.Length - 1) ].transform.localScale;
	}

	public GameObject allTexture;

	private void CreateBoy(CommonDefine.eCharacterType _boyType, CommonDefine.eBoyPoseType _poseType, int _emotionNum)
	{
		BoyObjectUnit tempBoy = Instantiate(Singleton<GameBase>.Instance.dataManager.characterData.GetBoyObjectUnit(_boyType)) as BoyObjectUnit;
		tempBoy.transform.SetParent(boyRoot.transform);
		tempBoy.transform.localPosition = Vector3.zero;
		tempBoy.transform.localScale = Vector3.one;
		tempBoy.SetPose(_poseType, false);
		tempBoy.SetEmotion(_emotionNum);
	}

	public void OnContinueStoryBtn()
	{
		// The losing story is queued before the popup closes.
		competitionObj.GoLoseStory();
		OnClosePopup();
	}

	public void OnCheckGirlStyle()
	{
		competitionObj.OnCheckMyStyle();
		OnClosePopup();
	}
}
