/*
 * Shows and hides the cloth cabinet panel with two tweens indexed by eTween. btnDefenceCollider is
 * turned on when a tween starts and turned off in OnEndTween. m_IsUseTweenSet separates closing
 * (disappear, then deactivate) from an item change (disappear, wait 0.6 seconds, then appear
 * again).
 */
using UnityEngine;
using System.Collections;

public class ClothCabinetManager : RLayerController
{
    private enum eTween
    {
        Disappear = 0,
        Appear = 1,
        Undefine = 2
    }

	private enum eTapTitleColor
	{
		active = 0,
		deactive = 1,
		Undefine = 2
	}

	public GameObject cabinetObj;
	public UITweener[] selectTweener;

	public GameObject btnDefenceCollider;

	private bool m_IsUseTweenSet = false;

    public override void DoEnable()
    {
        base.DoEnable();

        // The cabinet always starts hidden when this layer is enabled.
        cabinetObj.SetActive(false);
    }

    public override void DoDisable()
    {


    }

	public override void GoBackPrevLayer ()
	{
		base.GoBackPrevLayer ();
        
		// Going back closes the cabinet with its disappear tween.
		OnExitBtn();
	}

	void EventSelectBoyLook(CommonDefine.eCharacterType _characterType, CommonDefine.eBoyLookType _boyLookType, int _dataIndex)
	{
		ActionSelectInteriorItem();
	}

	public void ActionSelectItem(CommonDefine.eGirlLookType _lookType, CommonDefine.eCouplePoseType _poseType)
	{
		ActionSelectInteriorItem();
	}
	
	
	/// <summary>
	/// Raising the flag before the tween makes OnDisappearTweenEnd play the appear tween again
	/// instead of hiding the cabinet.
	/// </summary>
	private void ActionSelectInteriorItem()
	{
		m_IsUseTweenSet = true;
		btnDefenceCollider.SetActive(true);
		PlayTweener(eTween.Disappear);
	}

	//옷 갈아입혔을때..
	public void OnSelectItemTween()
	{
		ActionSelectInteriorItem();
	}

	public void OnEndTween()
	{
		btnDefenceCollider.SetActive(false);
	}

	IEnumerator WaitChangeInterior()
	{	
		yield return new WaitForSeconds(0.6f);

		PlayTweener(eTween.Appear);
	}

	/// <summary>
	/// Rewinding before PlayForward makes every call replay the tween from its start.
	/// </summary>
	private void PlayTweener(eTween _tweenType)
	{
		selectTweener[(int)_tweenType].enabled = true;
		selectTweener[(int)_tweenType].ResetToBeginning();
        selectTweener[(int)_tweenType].PlayForward();
    }

    /// <summary>
    /// When the flag is set, the appear tween runs after the delay; when it is clear, the cabinet
    /// object is deactivated.
    /// </summary>
    public void OnDisappearTweenEnd()
    {
		if(m_IsUseTweenSet)
		{
			StartCoroutine(WaitChangeInterior());
		}

		if(!m_IsUseTweenSet)
		{
			cabinetObj.SetActive(false);
		}
    }
	
	public void SetShow(bool _isShow)
	{
		if(_isShow)
		{
			OpenList();
		}
		else
		{
			CloseList();
		}

		btnDefenceCollider.SetActive(true);
	}

	void OpenList()
	{
        cabinetObj.SetActive(true);
		m_IsUseTweenSet = false;
        PlayTweener(eTween.Appear);
        // AddLayer is called only when the cabinet opens.
        AddLayer();
    }
		
	void CloseList()
	{
		m_IsUseTweenSet = false;
        PlayTweener(eTween.Disappear);

	}
	
	public void OnExitBtn()
	{
		SetShow(false);
		btnDefenceCollider.SetActive(true);
	}

}
