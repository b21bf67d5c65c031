using UnityEngine;
using static CommonDefine;

/// <summary>
/// Item row. Selection is a free toggle per item, not one choice per slot.
/// </summary>
public class MyRoomDecoItemListUnit : MyRoomDecoListUnit 
{
	MyRoomDecoManager.eItemType m_ItemType;

	private void OnEnable()
	{
		EventManager.EVENT_SELECT_ITEM += ActionSelectItem;
	}

	private void OnDisable()
	{
		EventManager.EVENT_SELECT_ITEM -= ActionSelectItem;
	}

	public void InitItemUnit(
		UIScrollView _scrollView,
		string _itemName,
		string _iconSpriteName,
		int _decoValue,
		MyRoomDecoManager.eItemType _itemType,
		bool _isHaveItem,
		bool _isSelectItem)
	{
		m_ItemType = _itemType;
		m_IsHaveItem = _isHaveItem;
		m_IsSelectItem = _isSelectItem;
		
		InitDecoUnit(_scrollView, _itemName, _iconSpriteName, _decoValue);
	}
	
	// 클릭 이벤트
	public void OnSelectItem()
	{
		// Same prize-draw prompt as the interior row. The popup calls OnGoGotya by name.
		if( !m_IsHaveItem )
		{
			Singleton<GameBase>.Instance.popupManager.CreateCommonPopup( gameObject, "OnGoGotya", string.Empty, Localization.Get( "COMMON_OK" ), Localization.Get( "GOTYA_DECO_ALERT" ), Localization.Get( "COMMON_OK" ), Localization.Get( "COMMON_CANCEL" ) );
			return;
		}

		EventManager.EVENT_SELECT_ITEM( m_ItemType );
	}

	public void OnGoGotya()
	{
		Singleton<GameBase>.Instance.sceneManager.OnChangeScene( eScene.Scene_Gotya, true );
	}
	
	public void ActionSelectItem(MyRoomDecoManager.eItemType _selectItemType)
	{
		if(m_ItemType.Equals(_selectItemType))
		{
			// Flips local state on every event for this type, so it must stay in step with the
			// saved list, which also flips.
			SetSelectItemToggle();
		}
	}
}
