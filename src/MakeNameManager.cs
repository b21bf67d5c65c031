/*
 * Runs the name-entry layer for the girl character. It prefills the active language's labels with
 * saved names or localized defaults, checks the entered pair and asks for confirmation through a
 * common popup. On confirmation it saves both names, saves to the cloud and tells the main scene
 * to continue. Entered names wait in userFamName and userName until OnNameConfirmOK runs, and
 * m_SceneManager must be set through InitMakeName before that.
 */
using UnityEngine;
using System;
using static CommonDefine;

public class MakeNameManager : RLayerController {

	[HideInInspector]private MainSceneManager m_SceneManager;

    public UILabel famNameDefalutLabel;
    public UILabel lastNameDefaultLabel;

    public UILabel famNameDefalutLabel_en;
    public UILabel lastNameDefaultLabel_en;

    private UILabel m_famNameDefault;
    private UILabel m_lastNameDefault;

    public GameObject NameGroup_Glo;
    public GameObject NameGroup_En;

    private string userFamName = string.Empty;
    private string userName = string.Empty;

    /// <summary>
    /// English uses its own group and label pair, and every other language uses the global ones.
    /// </summary>
    private void CheckLanguage()
    {
        if (Singleton<GameBase>.Instance.m_Lang == SystemLanguage.English)
        {
            NameGroup_Glo.SetActive(false);
            NameGroup_En.SetActive(true);

            m_famNameDefault = famNameDefalutLabel_en;
            m_lastNameDefault = lastNameDefaultLabel_en;
        }
        else
        {
            NameGroup_Glo.SetActive(true);
            NameGroup_En.SetActive(false);

            m_famNameDefault = famNameDefalutLabel;
            m_lastNameDefault = lastNameDefaultLabel;
        }
    }

	public override void DoEnable()
	{
        // Must run before the labels are written below, since it picks the labels that
        // m_famNameDefault and m_lastNameDefault refer to.
        CheckLanguage();

		base.DoEnable();
        string curFirstName = Singleton<GameBase>.Instance.dataManager.GetData(eLocalSaveKey.GirlFirstlName.ToString(), string.Empty);
        string curLastName = Singleton<GameBase>.Instance.dataManager.GetData(eLocalSaveKey.GirlLastlName.ToString(), string.Empty);
        // Only the first-name key decides whether saved names are shown. When it is set, the last
        // name is shown as saved, even if empty.
        if (!string.IsNullOrEmpty(curFirstName))
        {
            m_famNameDefault.text = curFirstName;
            m_lastNameDefault.text = curLastName;
        }
        else
        {
            m_famNameDefault.text = Localization.Get("FAMNAME");
            m_lastNameDefault.text = Localization.Get("COMMON_NAME_TITLE");
        }

        Singleton<GameBase>.Instance.pageEffectManager.StartEffect(RPageEffectManager.eEffectType.FadeIn);
	}

	public override void DoDisable()
	{
		base.DoDisable();
        // The icon ad comes back only when the layer closes in the main scene, where
        // MainSceneManager hid it before showing this layer.
        if (Singleton<GameBase>.Instance.sceneManager.curScene.curSceneType.Equals(eScene.Scene_Main))
        {
            Singleton<GameBase>.Instance.SDKManager.iconAdView(true);
        }
	}

	public void InitMakeName(MainSceneManager _sceneManager)
	{
		m_SceneManager = _sceneManager;
	}
		
	public void OnOKBtn(string _famName, string _name)
	{
        string curFirstName = Singleton<GameBase>.Instance.dataManager.GetData(eLocalSaveKey.GirlFirstlName.ToString(), string.Empty);
        string curLastName = Singleton<GameBase>.Instance.dataManager.GetData(eLocalSaveKey.GirlLastlName.ToString(), string.Empty);

        // An empty field falls back to the saved value, so a saved pair can be confirmed without
        // typing. For example, _famName "" with a saved "A" becomes "A".
        if (string.IsNullOrEmpty(_famName))
        {
            _famName = curFirstName;
        }

        if (string.IsNullOrEmpty(_name))
        {
            _name = curLastName;
        }

		// Still empty after the fallback, meaning nothing was typed and nothing was saved, the
		// method shows an alert and keeps no pending names.
		if(string.IsNullOrEmpty(_famName) || string.IsNullOrEmpty(_name))
		{
			string curMsg = Localization.Get("ALERT_NAME_NULL");

			Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, string.Empty, string.Empty, "COMMON_ALERT", curMsg, "COMMON_OK", string.Empty, false, false);
		}
		else
		{
            string curMsg = string.Format(Localization.Get("CONFIRM_NAME_DESC"), Global_Base.Name_Localize(_famName, _name));
			// The callback name passed here matches OnNameConfirmOK below, so the two must be kept
			// in step. The pending names are stored for that later callback.
			Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(gameObject, "OnNameConfirmOK", string.Empty, "CONFIRM_NAME_TITLE", curMsg, "COMMON_OK", "COMMON_CANCEL", true, true);

			this.userFamName = _famName;
			this.userName = _name;
		}		
	}

	public void OnNameConfirmOK()
	{
		// The family name goes under the GirlFirstlName key and the given name under
		// GirlLastlName, matching how DoEnable reads them back and how MainSceneManager checks for
		// a made name.
		Singleton<GameBase>.Instance.dataManager.SaveCurData(eLocalSaveKey.GirlFirstlName.ToString(), userFamName);
		Singleton<GameBase>.Instance.dataManager.SaveCurData(eLocalSaveKey.GirlLastlName.ToString(), userName);
        Singleton<GameBase>.Instance.dataManager.SaveCloud();
        Singleton<GameBase>.Instance.SDKManager.iconAdView(false);
        // With the name now saved, OnNextScene passes the name check and continues toward the
        // stored target scene.
        m_SceneManager.OnNextScene();
	}

	public void OnSubmitFamName(string _famName)
	{
		Debug.Log("_famName : " + _famName);
	}

	public void OnSubmitName(string _name)
	{
		Debug.Log("_name : " + _name);
	}
}
