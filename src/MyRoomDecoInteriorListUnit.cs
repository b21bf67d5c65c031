using UnityEngine;
using static CommonDefine;

/// <summary>
/// Interior row. Within one interior slot, exactly one design is meant to be selected at a time.
/// </summary>
public class MyRoomDecoInteriorListUnit : MyRoomDecoListUnit
{
	MyRoomDecoManager.eDesignType m_DesignType;
	MyRoomDecoManager.eInteriorType m_InteriorType;

	/// <summary>
	/// Subscribes only while enabled, so inactive rows do not react to selections.
	/// </summary>
	private void OnEnable()
	{
		EventManager.EVENT_SELECT_INTERIOR += ActionSelectItem;
	}

	private void OnDisable()
	{
		EventManager.EVENT_SELECT_INTERIOR -= ActionSelectItem;
	}

	public void InitInteriorUnit(UIScrollView _scrollView, MyRoomDecoManager.eDesignType _designType , MyRoomDecoManager.eInteriorType _interiorType, int _decoValue, bool _isSelectItem, bool _isHaveItem)
	{
		m_DesignType = _designType;
		m_InteriorType = _interiorType;
		m_IsSelectItem = _isSelectItem;
		m_IsHaveItem = _isHaveItem;

		string designName = Localization.Get( string.Format( ITEM_NAME_DESIGN_HEADER, _designType) );
		string interiorName = Localization.Get( string.Format( ITEM_NAME_INTERIOR_HEADER, _interiorType ) );

		string itemName = string.Format("{0} {1}", designName, interiorName);
		string iconSprite = string.Format( ICON_SPRITE_HEADER, _designType, _interiorType );

		InitDecoUnit( _scrollView, itemName, iconSprite, _decoValue );
	}

	// 클릭 이벤트
	public void OnSelectInteriorItem()
	{
		// Unowned pieces only offer the prize draw, and OnGoGotya is called back by name from the
		// popup's OK button.
		if( !m_IsHaveItem )
		{
			Singleton<GameBase>.Instance.popupManager.CreateCommonPopup( gameObject, "OnGoGotya", string.Empty, Localization.Get( "COMMON_OK" ), Localization.Get( "GOTYA_DECO_ALERT" ), Localization.Get( "COMMON_OK" ), Localization.Get( "COMMON_CANCEL" ) );
			return;
		}

		// Tapping the selected Vintage piece does nothing, because Vintage is the fallback and
		// cannot be turned off.
		if( m_IsSelectItem && m_DesignType.Equals( MyRoomDecoManager.eDesignType.Vintage ) )
		{
			return;
		}

		EventManager.EVENT_SELECT_INTERIOR( m_DesignType, m_InteriorType );
	}

	public void OnGoGotya()
	{
		Singleton<GameBase>.Instance.sceneManager.OnChangeScene( eScene.Scene_Gotya, true );
	}

	void ActionSelectItem(MyRoomDecoManager.eDesignType _designType, MyRoomDecoManager.eInteriorType _interiorType)
	{
		if( m_DesignType.Equals( _designType ) && m_InteriorType.Equals( _interiorType ) )
		{
			// Tapping an already selected non-Vintage piece re-raises the event for Vintage in the
			// same slot, so every row in that slot switches back to Vintage.
			if( m_IsSelectItem && m_DesignType != MyRoomDecoManager.eDesignType.Vintage )
			{
				EventManager.EVENT_SELECT_INTERIOR( MyRoomDecoManager.eDesignType.Vintage, m_InteriorType );
			}
			else
			{
				SetSelectThisItem(true);
			}
		}
		else if( m_DesignType.Equals( _designType ) == false && m_InteriorType.Equals( _interiorType ) )
		{
			SetSelectThisItem(false);
		}
	}
}
