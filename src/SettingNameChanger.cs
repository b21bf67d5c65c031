/*
 * Changes the two-part name stored under GirlFirstlName and GirlLastlName. OnEnable shows the
 * saved name, or localized placeholders when no family name is saved. OnOKBtn fills empty inputs
 * from the saved values and shows an alert if either part is still empty. Otherwise it shows a
 * confirm popup and keeps the pending name in fields. OnNameConfirmOK, called from that popup,
 * saves both parts, pushes to the cloud and reports completion.
 */
using UnityEngine;

public class SettingNameChanger : MonoBehaviour
{
	public UILabel famNameDefalutLabel;
	public UILabel lastNameDefaultLabel;

	/// <summary>
	/// Pending values set by OnOKBtn and read by OnNameConfirmOK; they stay empty until a request
	/// passes validation.
	/// </summary>
	private string userFamName = string.Empty;
	private string userName = string.Empty;

	private void OnEnable()
	{
		string savedFamName = Singleton<GameBase>.Instance.dataManager.GetData ("GirlFirstlName", string.Empty);
		string lastName = Singleton<GameBase>.Instance.dataManager.GetData ("GirlLastlName", string.Empty);
		
		// Only the family name is checked, so a saved family name with an empty given name shows
		// an empty second label.
		if(!string.IsNullOrEmpty(savedFamName))
		{
			famNameDefalutLabel.text = savedFamName;
			lastNameDefaultLabel.text = lastName;
		}
		else
		{
			famNameDefalutLabel.text = Localization.Get("FAMNAME");
			lastNameDefaultLabel.text = Localization.Get("COMMON_NAME_TITLE");
		}
	}

	/// <summary>
	/// OKbtn event method.
	/// </summary>
	/// <param name="_famName">Fam name.</param>
	public void OnOKBtn(string _famName, string _name)
	{
		Debug.LogFormat ("====================={0}_{1}", _famName, _name);
		string savedFamName = Singleton<GameBase>.Instance.dataManager.GetData ("GirlFirstlName", string.Empty);
		string lastName = Singleton<GameBase>.Instance.dataManager.GetData ("GirlLastlName", string.Empty);

		// An empty field keeps the saved part, so entering only a new given name keeps the stored
		// family name.
		if(string.IsNullOrEmpty(_famName))
		{
			Debug.Log ("===========savedFamName : " + savedFamName);
			_famName = savedFamName;
		}

		if(string.IsNullOrEmpty(_name))
		{
			Debug.Log ("===========lastName : " + lastName);
			_name = lastName;
		}

		// Fails only when a part is empty both in the input and in saved data, for example on
		// first use with one field left blank.
		if(string.IsNullOrEmpty(_famName) ||
		   string.IsNullOrEmpty(_name))
		{
			string alertDesc = Localization.Get("ALERT_NAME_NULL");
			Singleton<GameBase>.Instance.popupManager.CreateCommonPopup(this.gameObject, 
				                                                            string.Empty, 
				                                                            string.Empty,
				                                                            "COMMON_ALERT",
				                                                            alertDesc,
				                                                            "COMMON_OK", 
				                                                            string.Empty,
				                                                            false,
				                                                            false);
			return;
		}

		// The confirmation text shows the combined name that will be saved, built from both parts
		// after the fallback above.
		string confirmDesc = string.Format (Localization.Get ("CONFIRM_NAME_DESC"), Global_Base.Name_Localize(_famName, _name));

		Singleton<GameBase>.Instance.popupManager.CreateCommonPopup (this.gameObject, 
			                                                             "OnNameConfirmOK",
			                                                             string.Empty,
			                                                             "CONFIRM_NAME_TITLE",
			                                                             confirmDesc,
			                                                             "COMMON_OK", 
			                                                             "COMMON_CANCEL",
			                                                             true, 
			                                                             true);
		// The pending name is stored after the popup is created; OnNameConfirmOK reads it only
		// when OK is pressed.
		userFamName = _famName;
		userName = _name;
	}

	public void OnNameConfirmOK()
	{
		// 데이터 저장
		Singleton<GameBase>.Instance.dataManager.SaveCurData ("GirlFirstlName", userFamName);
		Singleton<GameBase>.Instance.dataManager.SaveCurData ("GirlLastlName", userName);

		// 클라우드 저장
		Singleton<GameBase>.Instance.dataManager.SaveCloud ();

		// 팝업 띄우기
		Singleton<GameBase>.Instance.popupManager.CreateCommonPopup (this.gameObject, 
			                                                             string.Empty, 
			                                                             string.Empty,
			                                                             Localization.Get ("COMMON_ALERT"),
			                                                             Localization.Get ("CHANGE_NAME_COMPLETE"),
			                                                             Localization.Get ("COMMON_OK"), 
			                                                             string.Empty,
			                                                             false, 
			                                                             false);
	}
}
