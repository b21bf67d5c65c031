using UnityEngine;
using System;

/// <summary>
/// Room scene objects for the placeable items. itemArr and effectPosArr are indexed by the
/// eItemType number.
/// </summary>
public class MyRoomDecoItem : MonoBehaviour
{
	public Animator catAni;
	public GameObject[] itemArr;
	public Transform[] effectPosArr;
	public GameObject effectGroupObj;
	public ParticleSystem activeEffect;
	public string effectSFX;
	public Animation effectFlowerAni;
	public GameObject effectFlowerObj;

    private void OnEnable()
    {
        EventManager.EVENT_SELECT_ITEM += ActionSelectItem;

        // Everything is hidden first, because SetSelectItem flips activeSelf rather than setting
        // it.
        InitActive();

        SetSelectItem();

    }

    private void OnDisable()
	{
		EventManager.EVENT_SELECT_ITEM -= ActionSelectItem;
	}

	public void InitActive()
	{
		for(int i=0; i<itemArr.Length; i++)
		{
			itemArr[i].SetActive(false);
		}
	}
   
    void SetSelectItem()
    {
        string selectedItem = Singleton<GameBase>.Instance.dataManager.GetData("MyRoomSelectItem", string.Empty);
        
        //선택한 아이템이 없다.
        if(string.IsNullOrEmpty(selectedItem))
        {
            return;
        }
        
        string[] selectedItemArr = selectedItem.Split(',');
        
        for(int i=0; i<selectedItemArr.Length; i++)
        {
			// Each saved index toggles its object. A duplicate index would switch the same object
			// back off, and an index outside itemArr throws.
			itemArr[Convert.ToInt32(selectedItemArr[i])].SetActive(!itemArr[Convert.ToInt32(selectedItemArr[i])].activeSelf);
        }
    }

    public void OnTouchCat()
	{
		catAni.PlayInFixedTime( "MyRoom_Cat_WakeUp" );

		if( !AudioController.IsPlaying( "cat_soft" ) )
			AudioController.Play("cat_soft");
	}

	/// <summary>
	/// Toggles rather than sets, matching the add-or-remove done by
	/// MyRoomItemDecoCabinet.SaveSelectData for the same event.
	/// </summary>
	public void ActionSelectItem(MyRoomDecoManager.eItemType _selectItemType)
	{
		effectFlowerObj.SetActive( true );
		effectFlowerAni.Play();
		effectGroupObj.transform.localPosition = effectPosArr[(int)_selectItemType].localPosition;
		activeEffect.Play();
		AudioController.Play( effectSFX );
		itemArr[(int)_selectItemType].SetActive( !itemArr[(int)_selectItemType].activeSelf );
	}
}
