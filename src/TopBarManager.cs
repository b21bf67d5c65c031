/*
 * Controls the shared top bar. Scenes toggle the bar, goods and free charge groups through it, and
 * it hides the in-app label in Scene_Record after each scene load. Its buttons forward to the back
 * manager, the offer walls and the charge popups.
 */
using UnityEngine;
using SA.Common.Pattern;

public class TopBarManager : MonoBehaviour
{
    /// <summary>
    /// Values are sent as ints 0 to 3 to SDKManager.FreeCharge, so reordering changes the number
    /// each button sends.
    /// </summary>
    private enum eOfferWallType
    {
        TNK = 0,      //TNK
        ADPop,              //ADPop
        NAS,                //NAS
        TAPJoy,             //TapJoy
        Undefine
    }
	
    [SerializeField]
    private GameObject m_TopBarObj;

    public GameObject goodsObj;
    public GameObject freeChargeObj;
    public UILabel m_Inapp_Label;

    void OnEnable()
	{
		// CheckScene then runs on every level load through RSceneManager.ChangeSceneAction.
		GameBase.Instance.sceneManager.ChangeSceneAction += CheckScene;		
	}

	private void CheckScene()
	{
		string sceneName = Application.loadedLevelName;
		Debug.Log ("Current SceneName :" + sceneName);
        // Without an in-app label there is nothing to toggle.
        if (null == m_Inapp_Label)
        {
            return;
        }
        if (sceneName == "Scene_Record") {

            this.m_Inapp_Label.gameObject.SetActive(false);
		}else{

            this.m_Inapp_Label.gameObject.SetActive(true);
		}
	}

    public void SetFreeChargeGroup(bool _isVisible)
    {
        // When the ad plugin reports it is not in use, the free charge group stays hidden whatever
        // the caller asks.
        if (!Singleton<BecomeAdPlugin>.Instance.isUseBecomeAd()){
            _isVisible = false;
        }
        freeChargeObj.SetActive(_isVisible);
    }

    public void SetTopBarGroup(bool _isVisible, bool _isUseGoodsObj = true)
    {
        m_TopBarObj.SetActive(_isVisible);
        goodsObj.SetActive(_isUseGoodsObj);
    }

    public void OnBackPage()
    {
        GameBase.Instance.backManager.GoBackPage();
    }

    public void OnTNK()
    {
        GameBase.Instance.SDKManager.FreeCharge((int)eOfferWallType.TNK);
    }

    public void OnAdPop()
    {
        GameBase.Instance.SDKManager.FreeCharge((int)eOfferWallType.ADPop);
    }

    public void OnNAS()
    {
        GameBase.Instance.SDKManager.FreeCharge((int)eOfferWallType.NAS);
    }

    public void OnTapJoy()
    {
        GameBase.Instance.SDKManager.FreeCharge((int)eOfferWallType.TAPJoy);
    }

    public void OnGoldChargeBtn()
    {
        // Both charge buttons open the same goods screen, differing only in the charge type
        // passed.
        GameBase.Instance.goodsManager.OpenChargeGoods(CommonDefine.eChargeType.package);
    }

    public void OnGotyaChargeBtn()
    {
        GameBase.Instance.goodsManager.OpenChargeGoods(CommonDefine.eChargeType.gotya);
    }

}
