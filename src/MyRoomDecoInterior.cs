/*
 * Keeps the room's chosen design for each interior slot and draws it. The choice is a list of
 * design types indexed by interior type, saved under "MyroomDecoInterior" as comma-separated
 * integers. On start the list is loaded, or filled with five Vintage entries and saved if nothing
 * is stored. A selection event updates one slot and plays that slot's effect, sound and flower
 * animation. It then redraws every slot and the bed decoration, and saves the list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MyRoomDecoInterior : MonoBehaviour {
    private const string INTERIOR_ITEM_NAME = "Furniture_{0}_{1}";

    public UISprite[] interiorSpriteArr;
    public UISprite bedDeco;
    public MyRoomInteriorDecoCabinet interiorCabinet;
    public Transform[] effectPosArr;
    public GameObject effectGroupObj;
    public ParticleSystem activeEffect;

    public Animation effectFlowerAni;
    public GameObject effectFlowerObj;

    /// <summary>
    /// Position i holds the design for interior type i. effectPosArr, interiorSpriteArr and
    /// soundEffectArr are read at that same index.
    /// </summary>
    private List<MyRoomDecoManager.eDesignType> m_CurSelectInteriorList
        = new List<MyRoomDecoManager.eDesignType>();

    public string[] soundEffectArr;

    private void Start() {
        this.CheckSelectItem();
    }

    private void OnEnable() {
        EventManager.EVENT_SELECT_INTERIOR += this.ActionSelectInteriorItem;

        effectFlowerObj.SetActive(false);
    }

    private void OnDisable() {
        EventManager.EVENT_SELECT_INTERIOR -= this.ActionSelectInteriorItem;
    }

    private void CheckSelectItem() {
        string selectIndexList = Singleton<GameBase>.Instance.dataManager.GetData("MyroomDecoInterior",string.Empty);
        if (string.IsNullOrEmpty(selectIndexList)) {
            for (int i = 0; i < 5; ++i) {
                this.m_CurSelectInteriorList.Add((MyRoomDecoManager.eDesignType.Vintage));
            }
            this.SaveDecoInteriorList();
        }
        else {
            this.SetCurSelectList(selectIndexList);
        }
        // The cabinet receives the loaded list before the sprites are drawn.
        interiorCabinet.ReadBasicDecoInfo(m_CurSelectInteriorList);
        this.SetCurSelect();
    }

    private void ActionSelectInteriorItem(MyRoomDecoManager.eDesignType _designType, MyRoomDecoManager.eInteriorType _interiorType) {
        effectGroupObj.transform.localPosition = this.effectPosArr[(int)_interiorType].localPosition;
        activeEffect.Play();
        this.m_CurSelectInteriorList[(int)_interiorType] = _designType;
        this.ChangeInteriorItem(_designType, _interiorType);

        AudioController.Play(this.soundEffectArr[(int)_interiorType]);
        
        effectFlowerObj.SetActive(true);
        effectFlowerAni.Play();

        this.SetCurSelect();
    }

    private void ChangeInteriorItem(MyRoomDecoManager.eDesignType _designType, MyRoomDecoManager.eInteriorType _interiorType) {
        // Enum values format by name, so Vintage with Carpet gives "Furniture_Vintage_Carpet".
        this.interiorSpriteArr[(int)_interiorType].spriteName = string.Format(INTERIOR_ITEM_NAME, _designType, _interiorType);
        this.interiorSpriteArr[(int)_interiorType].MakePixelPerfect();
    }

    private void SetBedDecoItem() {
        // The bed decoration follows slot 4's design, using that design's Carpet sprite name. If
        // the atlas has no such sprite, the decoration is hidden instead of shown blank.
        MyRoomDecoManager.eDesignType bedType = this.m_CurSelectInteriorList[4];
        
        UIAtlas bedAtlas = this.bedDeco.atlas;
        string bedItemName = string.Format(INTERIOR_ITEM_NAME, bedType, MyRoomDecoManager.eInteriorType.Carpet);
        UISpriteData hasBedItem = bedAtlas.GetSprite(bedItemName);
        this.bedDeco.gameObject.SetActive(hasBedItem != null);
        if (hasBedItem != null) {
            bedDeco.spriteName = bedItemName;
        }
    }

    private void SetCurSelect() {
        for (int i = 0; i < this.m_CurSelectInteriorList.Count; ++i) {
            this.ChangeInteriorItem(this.m_CurSelectInteriorList[i], (MyRoomDecoManager.eInteriorType)i);
        }
        this.SetBedDecoItem();
        this.SaveDecoInteriorList();
    }

    private void SetCurSelectList(string _dataList) {
        // Appends to the list, so it relies on running once, on an empty list, at start. A
        // non-numeric entry makes Convert.ToInt32 throw.
        string[] splitArr = _dataList.Split(',');
        foreach (string data in splitArr) {
            int selectIndex = Convert.ToInt32(data);
            this.m_CurSelectInteriorList.Add((MyRoomDecoManager.eDesignType)selectIndex);
        }

    }

    

    private void SaveDecoInteriorList() {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < this.m_CurSelectInteriorList.Count; ++i) {
            sb.Append(((int) this.m_CurSelectInteriorList[i]));
            // Breaking before the last comma gives "0,2,1,0,3" with no trailing separator, the
            // form that SetCurSelectList reads back.
            if (i == this.m_CurSelectInteriorList.Count - 1) {
                break;
            }
            sb.Append(",");
        }

        Singleton<GameBase>.Instance.dataManager.SaveCurData("MyroomDecoInterior", sb.ToString());
        
    }
}
