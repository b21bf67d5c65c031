/*
 * Shows a scrollable preview of a date's script for one boy and date type. InitObject first
 * destroys the previous lines and resets the scroll view. It then reads the preview XML for the
 * date type, boy and language into DatePreviewInfo entries and creates one DateScriptUnit per
 * entry under the grid. The top bar's first group is hidden while the layer is enabled and shown
 * again when going back.
 */
using UnityEngine;
using System.Collections.Generic;

public class DatePreviewInfo {
	public string Name = string.Empty;
	public string Script = string.Empty;
}

public class DatePreviewController : RLayerController {
	/// <summary>
	/// Arguments are date type, boy type and language file string, in that order, e.g.
	/// DatePreview_&lt;dateType&gt;_&lt;boyType&gt; under
	/// Datas/&lt;language&gt;/DateData/DatePreview.
	/// </summary>
	const string DATE_PREVIEW_SCRIPT_PATH_HEADER = "Datas/{2}/DateData/DatePreview/DatePreview_{0}_{1}";

	public UI2DSprite illustSprite;
	public UILabel storyTitle;
	public GameObject ScriptRoot;
	public DateScriptUnit dateScriptUnit;

	public UIGrid scriptGrid;

	public UIScrollView scriptScrollView;

	CommonDefine.eDateType m_CurDateType = CommonDefine.eDateType.Undefine;
	CommonDefine.eCharacterType m_CurBoyType = CommonDefine.eCharacterType.Undefine;
	List<DatePreviewInfo> m_PreviewScriptList = new List<DatePreviewInfo>();

	public override void DoEnable() {
		base.DoEnable();

		Singleton<GameBase>.Instance.topBarManager.SetTopBarGroup(false, true);
	}

	public override void DoDisable() {
		base.DoDisable();
	}

	public void InitObject(CommonDefine.eCharacterType _boyType, CommonDefine.eDateType _dateType, UI2DSprite _illust, string _storyTitle) {
		// Runs before loading so the lines of a previous preview are removed; Destroy is deferred
		// to the end of the frame.
		ResetScript();

		m_CurDateType = _dateType;
		m_CurBoyType = _boyType;
	
		// Only the sprite is copied from the given UI2DSprite, not the object itself.
		illustSprite.sprite2D = _illust.sprite2D;
	
		storyTitle.text = _storyTitle;

		LoadPreviewScript(_boyType, _dateType);
		CreateScriptUnit();
	}

	void LoadPreviewScript(CommonDefine.eCharacterType _boyType, CommonDefine.eDateType _dateType) {
		string filePath = string.Format(DATE_PREVIEW_SCRIPT_PATH_HEADER, _dateType.ToString(), _boyType.ToString(), Global_Base.GetLanguageFileString_B());
		m_PreviewScriptList = XmlParser.Read<DatePreviewInfo>(filePath, false, false, false);
	}

	void CreateScriptUnit() {
		for(int i=0; i<m_PreviewScriptList.Count; ++i) {
			DateScriptUnit scriptUnit = Instantiate(dateScriptUnit) as DateScriptUnit;
			scriptUnit.transform.parent = ScriptRoot.transform;
			scriptUnit.transform.localScale = Vector3.one;
			scriptUnit.transform.localPosition = Vector3.zero;

			scriptUnit.InitScriptUnit(m_PreviewScriptList[i], scriptScrollView);
		}

		// Grid layout happens on its next update; ResetPosition then returns the view to its
		// starting scroll position.
		scriptGrid.repositionNow = true;

		scriptScrollView.ResetPosition();
	}

	public void OnCloseLayer() {
		GoBackPrevLayer();
	}

	void ResetScript() {
		scriptScrollView.ResetPosition();
		foreach(Transform child in ScriptRoot.transform) {
			GameObject.Destroy(child.gameObject);
		}
	}

	public override void GoBackPrevLayer ()
	{
		base.GoBackPrevLayer ();

		Singleton<GameBase>.Instance.topBarManager.SetTopBarGroup(true, true);
	}
}
