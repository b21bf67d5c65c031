/*
 * Base for the draw category managers: it hooks the three draw events while enabled and forwards
 * them to virtual methods that the subclasses extend. GetGotyaRateInfo reports the category's draw
 * rate. It zeroes that rate while CheckHaveAllItem says everything is owned and restores the saved
 * rate once that is no longer true.
 */
using UnityEngine;

public class GotyaItemController : MonoBehaviour {
	
	//------ Private
	[SerializeField]
	private GotyaRateInfo gotyaRateInfo;
	/// <summary>
	/// Holds the configured rate while it is zeroed; null means the rate is not currently zeroed,
	/// which keeps a second call from saving "0" over it.
	/// </summary>
	private string zeroedGotyaRate;
	
	//------ Public
	public GotyaSceneTestRate gotyaRate;

	//------ enum
	private enum eRateTestType
	{
		Decointerior,
		albumKey,
		inviteticket,
		specialCloth
	} 

	private void OnEnable()
	{
		EventManager.EVENT_DO_SAVE_GOTYA_RESULT += EventSaveGotyaItem;
		EventManager.EVENT_GOTYA_RESULT_END += EventResetSaveGotyaItem;
		EventManager.EVENT_GOTYA_RMOVE_PREV_RESULT += EventRemoveResultItem;
	}
	
	private void OnDisable()
	{
		// Unsubscribing on disable matches the subscriptions in OnEnable, so a disabled manager no
		// longer reacts to draw events.
		EventManager.EVENT_DO_SAVE_GOTYA_RESULT -= EventSaveGotyaItem;
		EventManager.EVENT_GOTYA_RESULT_END -= EventResetSaveGotyaItem;
		EventManager.EVENT_GOTYA_RMOVE_PREV_RESULT -= EventRemoveResultItem;
	}
	
	protected virtual void EventRemoveResultItem()
	{
		Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~CALL EventRemoveResultItem!!!!");	
	}
	
	protected virtual void EventSaveGotyaItem()
	{
	}

	protected virtual void EventResetSaveGotyaItem()
	{
	}
	
	//================ Public Methods
	public GotyaRateInfo GetGotyaRateInfo()
	{
		if(CheckHaveAllItem())
		{
			if(zeroedGotyaRate == null)
				zeroedGotyaRate = gotyaRateInfo.gotyaRate;
			gotyaRateInfo.gotyaRate = 0.ToString();
		}
		else if(zeroedGotyaRate != null)
		{
			// A rollback made the category drawable again, so the rate it had before it was
			// zeroed comes back.
			gotyaRateInfo.gotyaRate = zeroedGotyaRate;
			zeroedGotyaRate = null;
		}
			
		// Test mode overrides the rate, including a zeroed one, but isEnableGotya below still
		// follows ownership.
		if(GotyaSceneManager.Instance.isTestMode)
			gotyaRateInfo.gotyaRate = gotyaRate.rateValue.ToString();
		
		gotyaRateInfo.isEnableGotya = !CheckHaveAllItem();

		return gotyaRateInfo;
	}
	
	public virtual bool CheckHaveAllItem()
	{
		return false;
	}
	
}
