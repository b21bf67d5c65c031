/*
 * Boy ticket package that restarts its tweens once on Awake. It can be bought only while at least
 * one character is not yet invited.
 */
using UnityEngine;
using System.Text;

public class PKBoyTicketUnit : ChargePKUnit
{
	public UITweener[] unitTweener;

	void Awake()
	{
		ResetPlayTweener ();
	}

	private void ResetPlayTweener()
	{
		for (int i = 0; i < unitTweener.Length; i++) {
			unitTweener [i].ResetToBeginning ();
			unitTweener [i].PlayForward ();
		}	
	}

	public override void CantBuyPKAlert()
	{
		base.CantBuyPKAlert ();
		GameBase.Instance.popupManager.CreateCommonPopup (this.gameObject, string.Empty, string.Empty,
			Localization.Get("COMMON_ALERT"), Localization.Get("BOY_TICKET_PACK_ALERT"), Localization.Get("COMMON_OK"), string.Empty, false, false);
	}

	public override bool IsCanBuyPK()
	{
		base.IsCanBuyPK ();
		// Checks character types 0 to 5 under keys named "<type>_isInvite", read with a default of
		// false. The first uninvited one allows buying; if all six are invited, the alert popup
		// blocks the purchase.
		for (int i = 0; i < 6; i++) {			
			StringBuilder keyBuilder = new StringBuilder ();
			keyBuilder.Append ((CommonDefine.eCharacterType)i);
			keyBuilder.Append ("_isInvite");
			bool isInvitebool = bool.Parse (GameBase.Instance.dataManager.GetData(keyBuilder.ToString(),"false"));
			if(!isInvitebool){
				return true;
			}
		}
		return false;
	}
}
