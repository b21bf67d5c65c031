/*
 * Shows a gold reward popup that plays a sound on each enable and shows the given amount as plain
 * text and inside a localized sentence.
 */
using UnityEngine;

public class StoryEndGetGoldPop : StoryEndObjectController
{
	public UILabel goldCountLabel;
	public UILabel goldDescLabel;

	void OnEnable()
	{
		AudioController.Play("effect_gold");
	}

	public void SetGetGold(string _getGold)
	{
		goldCountLabel.text = _getGold;
		goldDescLabel.text = string.Format(Localization.Get("GET_GOLD_VALUE_ALERT"), _getGold);
	}
}
