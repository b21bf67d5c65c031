/*
 * Hides the limited gold pack slot once its product is bought or its limited period has passed. It
 * checks on enable, then again on each in-app purchase completion while enabled.
 */
using UnityEngine;

public class ChargePopLimitedGoldPack : MonoBehaviour
{
	public GameObject transPos;
	public GameObject limitedObj;
	public string INAPP_KEY = string.Empty;

	void OnEnable()
	{
		SetCheckEnable ();
		EventManager.EVENT_INAPP_BUY_COMPLETE += InAppSuccess;
	}

	void OnDisable()
	{
		EventManager.EVENT_INAPP_BUY_COMPLETE -= InAppSuccess;
	}

	private void InAppSuccess(string _itemKey)
	{
		// Compares against the data key for INAPP_KEY, the same key the enable check uses.
		if (_itemKey.Equals (GameBase.Instance.SDKManager.inAppManager.GetDataKeyByInAppKey (INAPP_KEY))) {
			SetShowItemEvent (false);
		}
	}

	private void SetCheckEnable()
	{
		string prodKey = GameBase.Instance.SDKManager.inAppManager.GetDataKeyByInAppKey (INAPP_KEY);
		bool isBuyCompleteItem = GameBase.Instance.SDKManager.inAppManager.GetIsBuyCompleteItem (prodKey);
		if (isBuyCompleteItem || IsPastLimitedDay (prodKey)) {
			SetShowItemEvent (false);
		}
	}

	private void SetShowItemEvent(bool _isShow)
	{
		if (!_isShow) {
			limitedObj.SetActive (false);
			// Hiding also moves transPos to y 160; passing true changes nothing.
			transPos.transform.localPosition = new Vector3(0f, 160f, 0f);
		}
	}

	private bool IsPastLimitedDay(string _itemKey)
	{
		return GameBase.Instance.timeCheckManager.IsPastLimitedDay (_itemKey, false);
	}
}
