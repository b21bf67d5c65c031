/*
 * Decides whether the everyday gold package popup may open automatically.
 */
using UnityEngine;
using System; 
using SA.Common.Pattern;

public class EveryDayGoldPKPop : RPopupController
{
	private const string GET_REWARD_DAY = "pkRewardDay";
	public string inappID = string.Empty;
	public string rewardValue = "5000";

	public override bool CheckMenuallyConditionCheck()
	{
		base.CheckMenuallyConditionCheck ();
		string prodKey = GameBase.Instance.SDKManager.inAppManager.GetDataKeyByInAppKey (inappID);
		bool isBuyCompleteItem = GameBase.Instance.SDKManager.inAppManager.GetIsBuyCompleteItem (prodKey);
		if (isBuyCompleteItem) {
			bool isInapped = GameBase.Instance.timeCheckManager.IsPastLimitedDay (prodKey, true);
            DateTime saveTime = GameBase.Instance.timeCheckManager.GetSaveTime(GET_REWARD_DAY);
			bool isPassedRewardDate = GameBase.Instance.timeCheckManager.IsPastLimitedDay (saveTime, true);

			// The popup opens only when the product is bought, its limited period keyed by prodKey
			// has not passed, and the time saved under pkRewardDay has passed. Every other
			// combination returns false.
			if (isInapped) {
				return false;
			} else {
				if (isPassedRewardDate) {
					return true;
				} else {
					return false;
				}
			}
		}
		return false;
	}
}
