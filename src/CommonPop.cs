/*
 * A popup that shows a localized title, a message and up to two buttons, and reports the player's
 * choice by sending a method name to a target object. Create must run first. It stores the target
 * and the OK and cancel method names. OnOK, OnCancel and OnClosePopupForce later deliver those
 * names with SendMessage. A forced close also sends the cancel message, after the base close has
 * run.
 */
using DG.Tweening;
using UnityEngine;
using System.Text;

public class CommonPop : RPopupController
{
    public enum eBtnType
    {
        YES,
        NO,
        NONE
    }

    /// <summary>
    /// NGUI color tag put in front of the message; the "[-]" appended in Create ends it.
    /// </summary>
    const string Default_LABEL_COLOR = "[3e3e3e]";

    [HideInInspector]
    public string m_OkMethod;
    [HideInInspector]
    public string m_CancelMethod;
    [HideInInspector]
    public GameObject m_targetObj;

    public UILabel titleLabel;

    public UILabel mentLabel;

    public UILabel okLabel;

    public UILabel cancelLabel;

    public GameObject[] btns;

    public GameObject closeBtn;

    public UIGrid btnGrid;


    public void Create(GameObject _targetObj, string _okMethod, string _cancelMethod, string _title,
        string _ment, string _okBtnKey, string _cancelBtnKey, bool _isUseCloseBtn, bool _isCustomStringColor)
    {
        this.m_OkMethod = _okMethod;
        this.m_CancelMethod = _cancelMethod;
        
        this.m_targetObj = _targetObj;

        // Unless the caller styled the text itself, the message is wrapped in the default color,
        // so "Hi" becomes "[3e3e3e]Hi[-]".
        if (!_isCustomStringColor )
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append(Default_LABEL_COLOR);
            stringBuilder.Append(_ment);
            stringBuilder.Append("[-]");

            _ment = stringBuilder.ToString();
        }

        titleLabel.gameObject.SetActive(null != _title); titleLabel.text = Localization.Get(_title);
        mentLabel.gameObject.SetActive(null != _ment); mentLabel.text = _ment;

        // Each button is hidden when its key is null or empty; the YES and NO enum values index
        // the btns array.
        btns[(int)eBtnType.YES].SetActive(!string.IsNullOrEmpty(_okBtnKey)); okLabel.text = Localization.Get(_okBtnKey);
        btns[(int)eBtnType.NO].SetActive(!string.IsNullOrEmpty(_cancelBtnKey)); cancelLabel.text = Localization.Get(_cancelBtnKey);

        this.closeBtn.SetActive(_isUseCloseBtn);

        // Asks the grid to lay out the buttons again, since hiding one changes which children it
        // arranges.
        this.btnGrid.repositionNow = true;
    }

    public override void OnOpenPopup()
    {
        base.OnOpenPopup();
    }

    public void OnOK()
    {
        // Sends nothing when no method name or target was set, but the popup closes in every case.
        if (!string.IsNullOrEmpty(m_OkMethod) && m_targetObj != null)
        {
            this.m_targetObj.SendMessage(m_OkMethod);
        }

        OnClosePopup();
    }
    public void OnCancel()
    {
        if (!string.IsNullOrEmpty(m_CancelMethod))
        {
            this.m_targetObj.SendMessage(m_CancelMethod);
        }

        OnClosePopup();
    }

    /// <summary>
    /// btn컨트롤러로 연결하기 위해 다른 이름 사용
    /// </summary>
    public void OnClose()
    {
        OnClosePopup();
    }

    public override void OnClosePopupForce()
    {
        base.OnClosePopupForce();
        
        if (!string.IsNullOrEmpty(m_CancelMethod))
        {
            this.m_targetObj.SendMessage(m_CancelMethod);
        }
    }
}
