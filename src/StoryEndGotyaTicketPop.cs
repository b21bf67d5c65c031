/*
 * Shows a ticket reward popup with the count after a plus sign and a localized description. It
 * hides the scene-change button for script types listed in notUseSceneBtnScriptType and asks for
 * Scene_Gotya when that button is pressed.
 */
using UnityEngine;
using System;

public class StoryEndGotyaTicketPop : StoryEndObjectController
{
	public UILabel ticketCountLabel;
	public UILabel ticketInfoLabel;
	public CommonDefine.eScriptType[] notUseSceneBtnScriptType;
	public UIGrid btnGrid;
	public GameObject changeSceneBtn;

	void Start()
	{
		AudioController.Play("effect_openmarble");
	}

	public void SetTicketPop(string _ticketCount, CommonDefine.eScriptType _scriptType)
	{
		ticketCountLabel.text = string.Format("+{0}", _ticketCount);
		ticketInfoLabel.text = string.Format(Localization.Get("GET_GOTYA_TICKET_DESC"), _ticketCount);
		changeSceneBtn.SetActive(isUseChangeSceneBtn(_scriptType));
		// The grid is laid out again after the button's visibility changes.
		btnGrid.repositionNow = true;
	}

	public void OnGoToGotyaPage()
	{
		EventManager.EVENT_STORY_END_OBJECT_CLOSE.Invoke(CommonDefine.eScene.Scene_Gotya);
	}

	private bool isUseChangeSceneBtn(CommonDefine.eScriptType _scriptType)
	{
		for (int i = 0; i < notUseSceneBtnScriptType.Length; i++)
		{
			// Any match in the list hides the button; an empty list keeps it visible for every
			// script type.
			if (_scriptType.Equals(notUseSceneBtnScriptType[i]))
			{
				return false;
			}
		}

		return true;
	}
}
