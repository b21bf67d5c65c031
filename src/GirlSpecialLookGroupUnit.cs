/*
 * Fills a scroll list with one girl special-look tile per entry reported by character data.
 * InitLookUnit must run first, because the scroll view it stores is passed on to every tile. A
 * count of zero creates no tiles.
 */
using UnityEngine;

public class GirlSpecialLookGroupUnit : MonoBehaviour 
{
    public UIDragScrollView dragScrollView;

    UIScrollView m_ScrollView;

    int m_CurItemIndex;

    public GirlSpecialLookShopUnit girlSpecialLookShopUnit;
    public GameObject unitRoot;

    public void InitLookUnit( UIScrollView _scrollView )
    {
        m_ScrollView = _scrollView;
        dragScrollView.scrollView = _scrollView;
        CreateShopUnit();
    }

    void CreateShopUnit( )
    {
        //Create Look item Unit 
        int itemCount =  Singleton<GameBase>.Instance.dataManager.characterData.GetGirlSpecialLookCount();

        for ( int i = 0; i < itemCount; i++ )
        {
            GirlSpecialLookShopUnit resultItem = Object.Instantiate( girlSpecialLookShopUnit );
            resultItem.transform.parent = unitRoot.transform;
            resultItem.transform.localScale = Vector3.one;
            resultItem.transform.localPosition = Vector3.zero;
            // Index i becomes the tile's special look type, so the tiles follow enum order.
            resultItem.InitSpecialLookUnit( i, m_ScrollView );
        }
    }
}
