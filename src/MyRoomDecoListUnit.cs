using UnityEngine;

/// <summary>
/// Shared base for list rows. The InitDecoUnit callers set m_IsHaveItem and m_IsSelectItem before
/// calling it.
/// </summary>
public class MyRoomDecoListUnit : MonoBehaviour
{
	/// <summary>
	/// Formatted as design then interior, for example "Icon_Vintage_0" when enum names are
	/// substituted.
	/// </summary>
	public const string ICON_SPRITE_HEADER = "Icon_{0}_{1}";	//DESIGN_INTERIOR_
	public const string ITEM_NAME_DESIGN_HEADER = "DESIGN_{0}";
	public const string ITEM_NAME_INTERIOR_HEADER = "INTERIOR_{0}";

	enum eColor
	{
		selectName,
		deselectName,
		dontHaveIcon,
		haveIcon,
		Undefine,
	}

	public UIDragScrollView dragScrollView;
	public UILabel itemNameLabel;
	public UISprite itemIconSprite;
	public UILabel itemDecoValueLabel;
	public GameObject curSelectObj;
	/// <summary>
	/// Indexed by eColor, so the array needs at least 4 entries in the inspector.
	/// </summary>
	public Color[] UIColor;
	
	[HideInInspector] public bool m_IsHaveItem;
	[HideInInspector] public bool m_IsSelectItem;

	public void InitDecoUnit(UIScrollView _scrollView, string _itemName, string _iconSpriteName, int _decoValue)
	{
		dragScrollView.scrollView = _scrollView;
		
		itemNameLabel.text = _itemName;
		itemIconSprite.spriteName = _iconSpriteName;
		itemDecoValueLabel.text = _decoValue.ToString();

		// Reads the flags set by the subclass before this call.
		curSelectObj.SetActive( m_IsSelectItem );
		
		SetUIColor();
	}
	
	public void SetSelectThisItem(bool _isSelect)
	{
		m_IsSelectItem = _isSelect;
		
		curSelectObj.SetActive( _isSelect );
		
		SetUIColor();
	}
	
	public void SetSelectItemToggle()
	{
		m_IsSelectItem = !m_IsSelectItem;
		
		curSelectObj.SetActive( m_IsSelectItem );
		
		SetUIColor();
	}
	
	public void SetUIColor()
	{
		itemIconSprite.color = !m_IsHaveItem ? UIColor[(int)eColor.dontHaveIcon] : UIColor[(int)eColor.haveIcon];
		itemNameLabel.color = !m_IsSelectItem ? UIColor[(int)eColor.deselectName] : UIColor[(int)eColor.selectName];
	}
}
