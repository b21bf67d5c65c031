/*
 * Drives the girl character's on-screen outfit and pose from saved data. Enabling the component
 * subscribes it to the pose, couple-boy and wear events and reads the saved look type.
 * SetChangeGirlPose is the central path: it resets the pose roots, records the requested look and
 * pose, then builds either a set-item outfit or a normal outfit (hair, top, bottom, accessory)
 * from bundle sprites and deco prefabs. Arm sprites and couple objects follow the current pose.
 * Look and pose live in m_CurLookType and m_CurCouplePoseType, which the wear methods read, so
 * both must be updated before wearing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class GirlObjectUnit : CharacterObjectController
{
    /// <summary>
    /// Each value's position indexes girlPartArr, so the inspector array must follow this order;
    /// Undefine means no slot and is skipped by SetGirlParts.
    /// </summary>
    enum eGirlParts { NormalArm, NormalArm_Cloth, CoupleArm, SetLook, MainHair, BackHair, Top, TopPart, Bottom, BottomPart, Acc, Face, Highschool_Face, Undefine };
    /// <summary>
    /// Position indexes lookGroupArr: NormalItemGroup is 0 and SetItemGroup is 1.
    /// </summary>
    public enum eLookGroupType { NormalItemGroup, SetItemGroup, Undefine }
    public enum eItemType { SetItem, NormalItem, Undefine }
    /// <summary>
    /// Indexes partsPoseType for the two arm roots toggled by SetActiveArm.
    /// </summary>
    public enum eIndividualPartsObjType { NormalPoseArm, CouplePoseArm, Undefine }
    /// <summary>
    /// Members are matched by name to couple poses in SetCurPose; MAXCOUNT bounds the loop in
    /// InitCoupleObj, so only the members before it are treated as objects.
    /// </summary>
    public enum eCoupleObj { ShoulderCouple, MAXCOUNT, Undefine }

    //
    // Object
    //

    public GameObject[] oldTypeObjectArr;
    /// <summary>
    /// Poses that count as couple poses when choosing couple cloth, deco and arm sprites; checked
    /// by IsCouplePose.
    /// </summary>
    public CommonDefine.eCouplePoseType[] couplePoseTypeArr;
    /// <summary>
    /// Look types worn as a single set outfit instead of separate normal items; checked by
    /// IsSetItem.
    /// </summary>
    public CommonDefine.eGirlLookType[] setItemTypeArr;
    public UI2DSprite[] girlPartArr;
    public GameObject[] lookGroupArr;
    public GameObject[] partsPoseType;
    /// <summary>
    /// Parent for the per-part deco clones tracked in decoObjList.
    /// </summary>
    public GameObject normalPartsDecoRoot;
    /// <summary>
    /// Parent for set-item deco clones; all of its children are destroyed before each set deco is
    /// made.
    /// </summary>
    public GameObject setDecoRoot;    
    /// <summary>
    /// Indexed by eCoupleObj, so it needs at least MAXCOUNT entries.
    /// </summary>
    public GameObject[] coupleObject;

    /// <summary>
    /// Holds at most one deco clone per part, keyed by the main sprite part; InitDecoRoot removes
    /// the old entry before Add, which would otherwise throw on a duplicate key.
    /// </summary>
    private Dictionary<eGirlParts, GameObject> decoObjList = new Dictionary<eGirlParts, GameObject>();
    /// <summary>
    /// Saved normal-look item indices in string form, indexed by eNormalLookParts.
    /// </summary>
    private string[] m_CurGirlWearData;
    private CommonDefine.eGirlLookType m_CurLookType;
    /// <summary>
    /// Last pose other than NowPose; a NowPose request keeps it, so wearing reuses the previous
    /// pose.
    /// </summary>
    private CommonDefine.eCouplePoseType m_CurCouplePoseType;
    public List<CommonDefine.eCouplePoseType> defaultPoseType = new List<CommonDefine.eCouplePoseType>();
    /// <summary>
    /// Poses that also show a couple object; SetCurPose parses the pose name into eCoupleObj.
    /// </summary>
    public List<CommonDefine.eCouplePoseType> objectPose = new List<CommonDefine.eCouplePoseType>();
    /// <summary>
    /// Poses that show the couple arm root instead of the normal one.
    /// </summary>
    public List<CommonDefine.eCouplePoseType> coupleArmPose = new List<CommonDefine.eCouplePoseType>();

    public EmotionMarkController emotionMarkCtrl;

    private bool isNormalLookWear = false;

    //
    // Event
    //

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means only enabled instances react, with
        // one handler per event for each enable.
        EventManager.EVENT_CHANGE_GIRL_POSE += EventChangeGirlPose;
        EventManager.EVENT_SELECT_COUPLE_BOY += EventSelectCoupleBoy;
        EventManager.EVENT_GIRL_WEAR_ITEM += EventGirlWearItem;

        // Loads the saved look type before any event arrives, because EventSelectCoupleBoy and the
        // wear path both read m_CurLookType.
        InitObject();
    }

    private void OnDisable()
    {
        EventManager.EVENT_CHANGE_GIRL_POSE -= EventChangeGirlPose;
        EventManager.EVENT_SELECT_COUPLE_BOY -= EventSelectCoupleBoy;
        EventManager.EVENT_GIRL_WEAR_ITEM -= EventGirlWearItem;
    }


    //
    // EventFunction
    //
    private void EventGirlWearItem()
    {
        Debug.Log("???????EventGirlWearItem CALL!!");

        GirlChangeEffect();
    }


    //
    // Private
    //

    // 저장데이터에 기본장착캐릭터 등록
    private void InitObject()
    {
        m_CurLookType = GameBase.Instance.dataManager.characterData.GetSavedGirlLookType();
    }

    /// <summary>
    /// Acts only when the couple boy is cleared while a couple look is worn: it restores the
    /// previous saved look, clears the saved couple look and rewears as NormalLook with the current
    /// pose. The nested SetChangeGirlPose raises this event again, but by then m_CurLookType is
    /// NormalLook, so that call does nothing and the chain stops.
    /// </summary>
    private void EventSelectCoupleBoy(CommonDefine.eCharacterType _coupleBoyType)
    {
        if (_coupleBoyType.Equals(CommonDefine.eCharacterType.Undefine) && m_CurLookType.Equals(CommonDefine.eGirlLookType.CoupleLook))
        {
            GameBase.Instance.dataManager.characterData.SetGirlPrevLook();
            GameBase.Instance.dataManager.characterData.SaveGirlCoupleLook(CommonDefine.eGirlCoupleLookType.Undefine);
            SetChangeGirlPose(CommonDefine.eGirlLookType.NormalLook, CommonDefine.eCouplePoseType.NowPose, CommonDefine.eOldType.Default);
        }
    }

    /// <summary>
    /// Loads face sprite g1_face_{n} from the girl_face bundle, e.g. 4 gives g1_face_4; the result
    /// is ignored, so a failed load leaves the old face showing.
    /// </summary>
    public void SetEmotion(int _emotionNum)
    {
        string resName = string.Format("g1_face_{0}", _emotionNum);
        GameBase.Instance.bundleManager.SetSpriteAsset(girlPartArr[(int)eGirlParts.Face], resName, BundleManager.BundleName.girl_face);

        // The mark controller is optional; without it only the face changes.
        if (emotionMarkCtrl != null)
        {
            emotionMarkCtrl.SetEmotionMark(_emotionNum);
        }
    }

    /// <summary>
    /// Updates the current look and pose from a request, where NowLook and NowPose mean keep what
    /// is current.
    /// </summary>
    private void SaveNowLook(CommonDefine.eGirlLookType _girlLookType, CommonDefine.eCouplePoseType _girlPoseType)
    {
        // 일반룩이 아닌 룩일경우 저장하고
        if (!_girlLookType.Equals(CommonDefine.eGirlLookType.NowLook))
        {
            m_CurLookType = _girlLookType;
            GameBase.Instance.dataManager.characterData.SaveGirlLookType(_girlLookType);
        }
        // 그렇지 않을 시 저장된 이전룩으로 지정한다
        else
        {
            // With no couple boy saved, a leftover couple look is undone first; this can run a
            // whole nested SetChangeGirlPose before the next line reloads the saved look type.
            if (GameBase.Instance.dataManager.characterData.GetCoupleLookBoy().Equals(CommonDefine.eCharacterType.Undefine))
            {
                EventSelectCoupleBoy(CommonDefine.eCharacterType.Undefine);
            }
            m_CurLookType = GameBase.Instance.dataManager.characterData.GetSavedGirlLookType();
        }

        // 마찬가지로 일반 포즈가 아닌경우도 저장해준다. 
        if (!_girlPoseType.Equals(CommonDefine.eCouplePoseType.NowPose))
        {
            m_CurCouplePoseType = _girlPoseType;
        }
    }

    //
    // WEAR Normal Item
    //

    private void SetNoramlItemLook()
    {
        // Hair, top, bottom and accessory are worn in that order; each replaces only its own
        // sprites and deco, and the top also sets the arm sprite for the current pose.
        m_CurGirlWearData = GameBase.Instance.dataManager.characterData.GetGirlNormalLookWearDataArr();
        SetHair(m_CurGirlWearData[(int)CommonDefine.eNormalLookParts.Hair]);
        SetTop(m_CurGirlWearData[(int)CommonDefine.eNormalLookParts.Top]);
        SetBottom(m_CurGirlWearData[(int)CommonDefine.eNormalLookParts.Bottom]);
        SetAcc(m_CurGirlWearData[(int)CommonDefine.eNormalLookParts.Acc]);
    }

    //
    // WEAR Set Item
    //

    private void SetSetItemLook()
    {
        string dataHeader = "Datas/{1}/ItemData/Girl{0}Data";
        string resName = string.Format(dataHeader, m_CurLookType.ToString(), Global_Base.GetLanguageFileString_B());

        GirlSetLookInfo setLookData = new GirlSetLookInfo();

        // Only CoupleLook and SpecialLook fetch data; any other set look type keeps the fresh
        // instance whose fields are all empty, giving no deco, hidden arm sprites and a failed
        // cloth sprite load.
        switch (m_CurLookType)
        {
            case CommonDefine.eGirlLookType.CoupleLook:
                CommonDefine.eGirlCoupleLookType coupleLookType = GameBase.Instance.dataManager.characterData.GetSavedGirlCoupleLookType();
                setLookData = GameBase.Instance.dataManager.characterData.GetGirlCoupleLookData(coupleLookType);
                break;
            case CommonDefine.eGirlLookType.SpecialLook:
                CommonDefine.eGirlSpecialLookType specialLookType = GameBase.Instance.dataManager.characterData.GetSavedSpecialLookType();
                setLookData = GameBase.Instance.dataManager.characterData.GetGirlSpecialLookData(specialLookType);
                break;
        }

        string spriteName = string.Empty;

        //
        // 포즈에따라 Deco가 다름
        // 우선 Couple Pose가 아니라면 Cloth, Deco 우선사용
        //

        if (IsCouplePose(m_CurCouplePoseType)) // Couple포즈의 경우
        {
            // Sprite부분
            spriteName = setLookData.CoupleClothSprite;
            // A set without a couple cloth sprite falls back to its normal set cloth in couple
            // poses.
            if (string.IsNullOrEmpty(spriteName))
                spriteName = setLookData.SetClothSprite;

            // Deco부분
            SetSetItemDeco(setLookData.CoupleDeco);
        }
        else // Normal포즈의 경우
        {
            // Sprite부분
            spriteName = setLookData.SetClothSprite;

            // Deco부분
            SetSetItemDeco(setLookData.BasicDeco);
        }

        // The return value is ignored, so if the load fails the set-look slot keeps its previous
        // sprite.
        GameBase.Instance.bundleManager.SetSpriteAsset(girlPartArr[(int)eGirlParts.SetLook], spriteName, BundleManager.BundleName.girl_set);

        // 팔
        SetCoupleIndividualParts(setLookData.BasicArm, setLookData.CoupleArm);
    }

    //
    // SetItem Deco
    //

    private void SetSetItemDeco(string _prefabName)
    {
        // Deco
        InitSetItemDecoRoot();

        // Check Null
        if (string.IsNullOrEmpty(_prefabName))
            return;

        // PrefabModel created
        GameObject prefabModel = GetDecoObj(_prefabName, setDecoRoot);
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so old children still exist while the
    /// new deco is created in the same call.
    /// </summary>
    private void InitSetItemDecoRoot()
    {
        foreach (Transform child in setDecoRoot.transform)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Loads the prefab from Resources at DECO_PREFAB_PATH_HEAD formatted with the name, clones it
    /// and parents it under the root. Setting transform.parent keeps the world transform, so local
    /// scale and position are reset afterwards to put the clone at the root's origin at unit scale.
    /// </summary>
    private GameObject GetDecoObj(string _prefabName, GameObject _rootObj)
    {
        GameObject decoPrefab = Resources.Load<GameObject>(string.Format(DECO_PREFAB_PATH_HEAD, _prefabName));
        GameObject cloneObj = (GameObject)Instantiate(decoPrefab);
        cloneObj.transform.parent = _rootObj.transform;
        cloneObj.transform.localScale = Vector3.one;
        cloneObj.transform.localPosition = Vector3.zero;
        return cloneObj;
    }

    private bool IsSetItem(CommonDefine.eGirlLookType _compareLookType) // setItem(Look the Couple, special) ? True : False
    {
        for (int i = 0; i < setItemTypeArr.Length; i++)
        {
            if (setItemTypeArr[i].Equals(_compareLookType))
            {
                return true;
            }
        }

        return false;
    }

    //
    // Public
    //

    public void SetHischoolPose(int _emotionNum)
    {
        // Hides every age root and shows only the Default one without rebuilding the outfit; the
        // face image stays visible only if its sprite loads from the highschool_girl bundle.
        ResetOldTypeObject();
        oldTypeObjectArr[(int)CommonDefine.eOldType.Default].SetActive(true);

        string resName = string.Format("g1_face_{0}", _emotionNum);
        girlPartArr[(int)eGirlParts.Highschool_Face].gameObject.SetActive(GameBase.Instance.bundleManager.SetSpriteAsset(girlPartArr[(int)eGirlParts.Highschool_Face], resName, BundleManager.BundleName.highschool_girl));
    }

    //
    // 캐릭터 룩, 포즈 변경
    //

    public void SetChangeGirlPose(CommonDefine.eGirlLookType _girlLookType, CommonDefine.eCouplePoseType _girlPoseType, CommonDefine.eOldType _oldType = CommonDefine.eOldType.Default)
    {
        // Clears the couple objects and all age roots, so afterwards only the root for _oldType is
        // active.
        InitCoupleObj();
        oldTypeObjectArr[(int)_oldType].SetActive(true);

        // Only the Default age rebuilds the outfit; other ages just show their root.
        if (_oldType.Equals(CommonDefine.eOldType.Default))
        {
            // Provisional arm choice; SetCurPose below sets the arm roots again from
            // coupleArmPose, and that later call decides the final state.
            SetActiveArm(!_girlPoseType.Equals(CommonDefine.eCouplePoseType.Normal));

            // Must run before IsSetItem and the wear methods, which read the look and pose it
            // updates.
            SaveNowLook(_girlLookType, _girlPoseType);

            // SetItemGroup 오브젝트를 활성화 하냐 NormalItemGroup오브젝트를 활성화하냐 체크
            if (IsSetItem(m_CurLookType))
            {
                SetSetItemLook();
                SetLookGroupActive(eLookGroupType.SetItemGroup);
            }
            else
            {
                SetNoramlItemLook();
                SetLookGroupActive(eLookGroupType.NormalItemGroup);
            }

            // Uses the stored pose, so a NowPose request reapplies the previous pose's arms and
            // couple object.
            SetCurPose(m_CurCouplePoseType);

            // wear한 look이 커플장착 데이터가 아닐 시 커플룩데이터 변경
            if (!m_CurLookType.Equals(CommonDefine.eGirlLookType.CoupleLook))
            {
                // Raises the event on all subscribers, this instance included; its own handler
                // does nothing here because the current look is not CoupleLook.
                EventManager.EVENT_SELECT_COUPLE_BOY(CommonDefine.eCharacterType.Undefine);
            }
        }
    }

    public void GirlChangeEffect()
    {
    }

    //
    // Event
    //

    private void EventChangeGirlPose(CommonDefine.eGirlLookType _girlLookType, CommonDefine.eCouplePoseType _girlPoseType)
    {
        SetChangeGirlPose(_girlLookType, _girlPoseType, CommonDefine.eOldType.Default);
    }

    //
    // Look Group Controll
    //
    private void SetLookGroupActive(eLookGroupType _lookGroupType)
    {
        // Shows only the group whose index equals the enum value and hides the rest.
        for (int i = 0; i < lookGroupArr.Length; i++)
        {
            lookGroupArr[i].SetActive(i.Equals((int)_lookGroupType));
        }
    }

    //
    // 공용
    //

    private void InitCoupleObj()
    {
        // 커플오브젝트
        for (int i = 0; i < (int)eCoupleObj.MAXCOUNT; i++)
        {
            coupleObject[i].SetActive(false);
        }

        // 포즈타입
        ResetOldTypeObject();
    }

    //
    // 최상단 Root의 자식 Object을 활성화 하고 나머지 Object들 비활성화
    //

    private void ResetOldTypeObject()
    {
        for (int i = 0; i < oldTypeObjectArr.Length; i++)
        {
            oldTypeObjectArr[i].SetActive(false);
        }
    }

    //
    // Wear 함수
    //

    //
    // Wear_공용     _mainSpriteType : 마스터Sprite ,  _partSpriteType : 마스터Sprite 아래층 Sprite
    //

    private void SetGirlParts(string _mainSprite, string _partSprite, string _deco, eGirlParts _mainSpriteType, eGirlParts _partSpriteType, BundleManager.BundleName _bundleName)
    {
        // 파츠스프라이트
        if (!_partSpriteType.Equals(eGirlParts.Undefine))
        {
            // Each slot is hidden when its sprite name is empty and loaded otherwise; a failed
            // load leaves the slot shown with its previous sprite.
            girlPartArr[(int)_partSpriteType].gameObject.SetActive(!string.IsNullOrEmpty(_partSprite));

            if (!string.IsNullOrEmpty(_partSprite))
            {
                GameBase.Instance.bundleManager.SetSpriteAsset(girlPartArr[(int)_partSpriteType], _partSprite, _bundleName);
            }
        }

        // 메인스프라이트
        if (!_mainSpriteType.Equals(eGirlParts.Undefine))
        {
            // The main part type also keys the deco entry, so an item with no layer sprite, such
            // as the accessory, still replaces its own deco.
            girlPartArr[(int)_mainSpriteType].gameObject.SetActive(!string.IsNullOrEmpty(_mainSprite));

            if (!string.IsNullOrEmpty(_mainSprite))
            {
                GameBase.Instance.bundleManager.SetSpriteAsset(girlPartArr[(int)_mainSpriteType], _mainSprite, _bundleName);
            }
        }

        // 데코
        SetDecoPrefab(_deco, _mainSpriteType);
    }

    //
    // Normal_Hair Wear
    //

    private void SetHair(string _saveDataIndex)
    {
        // The saved value is an index in string form; Convert.ToInt32 throws FormatException for
        // empty or non-numeric text, which is why SetAcc tests for empty first.
        GirlNormalLookInfo girlLookData = GameBase.Instance.dataManager.characterData.GetGirlNormalLookData(Convert.ToInt32(_saveDataIndex));
        // Hair uses MainHair as the main sprite and BackHair as the layer beneath it.
        SetGirlParts(girlLookData.HairSprite, girlLookData.HairPartSprite, girlLookData.HairDeco, eGirlParts.MainHair, eGirlParts.BackHair, BundleManager.BundleName.girl_hair);
    }

    //
    // Normal_Top Wear
    //

    private void SetTop(string _saveDataIndex)
    {
        GirlNormalLookInfo girlLookData = GameBase.Instance.dataManager.characterData.GetGirlNormalLookData(Convert.ToInt32(_saveDataIndex));
        // In a normal look only the top also supplies arm sprites.
        SetGirlParts(girlLookData.TopSprite, girlLookData.TopPartSprite, girlLookData.TopDeco, eGirlParts.Top, eGirlParts.TopPart, BundleManager.BundleName.girl_top);

        // 팔
        SetCoupleIndividualParts(girlLookData.BasicArm, girlLookData.CoupleArm);
    }

    //
    // 팔 관련 Setting
    //     

    private void SetCoupleIndividualParts(string _normalArmSpriteName, string _coupleArmSptieName)
    {
        // 커플포즈일 시 커플용 팔 착장
        // 일반포즈일 시 일반팔 + 일반 의상 팔(토시 등등) 착장

        if (IsCouplePose(m_CurCouplePoseType))
            SetArmPose(_coupleArmSptieName, eGirlParts.CoupleArm);
        else
            SetArmPose(_normalArmSpriteName, eGirlParts.NormalArm_Cloth);
    }

    /// <summary>
    /// Keeps exactly one of the two arm roots active.
    /// </summary>
    private void SetActiveArm(bool _isCoupleArm)
    {
        partsPoseType[(int)eIndividualPartsObjType.CouplePoseArm].SetActive(_isCoupleArm);
        partsPoseType[(int)eIndividualPartsObjType.NormalPoseArm].SetActive(!_isCoupleArm);
    }

    private void SetArmPose(string _armSprite, eGirlParts _armClothType)
    {
        // 커플 액세서리 팔부분
        girlPartArr[(int)_armClothType].gameObject.SetActive(!string.IsNullOrEmpty(_armSprite));

        if (!string.IsNullOrEmpty(_armSprite))
        {
            GameBase.Instance.bundleManager.SetSpriteAsset(girlPartArr[(int)_armClothType], _armSprite, BundleManager.BundleName.girl_arm);
        }
    }

    //
    // Normal_Bottom Wear
    //

    private void SetBottom(string _saveDataIndex)
    {
        GirlNormalLookInfo girlLookData = GameBase.Instance.dataManager.characterData.GetGirlNormalLookData(Convert.ToInt32(_saveDataIndex));
        SetGirlParts(girlLookData.BottomSprite, girlLookData.BottomPartSprite, girlLookData.BottomDeco, eGirlParts.Bottom, eGirlParts.BottomPart, BundleManager.BundleName.girl_bottom);
    }

    //
    // Normal_Acc Wear
    //

    private void SetAcc(string _saveDataIndex)
    {
        // girlAcc을 활성화 먼저 시킴.
        girlPartArr[(int)eGirlParts.Acc].gameObject.SetActive(!string.IsNullOrEmpty(_saveDataIndex));

        // check
        if (string.IsNullOrEmpty(_saveDataIndex))
        {
            // An empty accessory index means none is worn: the sprite was just hidden, and its
            // deco is removed here.
            InitDecoRoot(eGirlParts.Acc);
            return;
        }

        // 변경
        GirlNormalLookInfo girlLookData = GameBase.Instance.dataManager.characterData.GetGirlNormalLookData(Convert.ToInt32(_saveDataIndex));
        // Acc인 경우 PartSprite가 없으므로 빈 문자열을 넘겨줌
        SetGirlParts(girlLookData.AccSprite, string.Empty, girlLookData.AccDeco, eGirlParts.Acc, eGirlParts.Undefine, BundleManager.BundleName.girl_acc);
    }

    //
    // Normal_Deco Prefab
    //

    private void SetDecoPrefab(string _prefabName, eGirlParts _partType)
    {
        // Removes the part's old deco first, so an empty name clears it and a new clone never
        // collides in decoObjList.
        InitDecoRoot(_partType);

        if (string.IsNullOrEmpty(_prefabName))
            return;

        // Prefab생성 AttachPoint에 Child
        GameObject prefab = GetDecoObj(_prefabName, normalPartsDecoRoot);

        // 추가
        decoObjList.Add(_partType, prefab);
    }

    /// <summary>
    /// Destroys and forgets the tracked deco for a part; a part without one is left as is.
    /// </summary>
    private void InitDecoRoot(eGirlParts _partType)
    {
        if (decoObjList.ContainsKey(_partType))
        {
            Destroy(decoObjList[_partType]);
            decoObjList.Remove(_partType);
        }
    }

    //
    // Pose에 맞게 Object활성화
    //

    private void SetCurPose(CommonDefine.eCouplePoseType _poseType)
    {
        // The arm root follows coupleArmPose, which is separate from the couplePoseTypeArr check
        // used for arm sprites.
        SetActiveArm(IsCoupleArmPose(_poseType));

        if (objectPose.Contains(_poseType))
        {
            // The pose's enum name must also be an eCoupleObj member name, or Enum.Parse throws
            // ArgumentException; e.g. a pose named ShoulderCouple maps to index 0.
            string eCoupleObjStr = _poseType.ToString();
            eCoupleObj eCoupleObjStr_B = (eCoupleObj)((int)System.Enum.Parse(typeof(eCoupleObj), eCoupleObjStr));

            coupleObject[(int)eCoupleObjStr_B].SetActive(true);
        }
    }

    //
    // Cloth, Pose 계산
    //

    // 커플포즈체크 함수
    private bool IsCouplePose(CommonDefine.eCouplePoseType _poseType)
    {
        for (int i = 0; i < couplePoseTypeArr.Length; i++)
        {
            if (couplePoseTypeArr[i].Equals(_poseType))
            {
                return true;
            }
        }

        return false;
    }

    // 팔 인디비 포즈체크
    private bool IsCoupleArmPose(CommonDefine.eCouplePoseType _poseType) // coupleArmPose contains Pose ? True : False
    {
        return coupleArmPose.Contains(_poseType);
    }
}

/// <summary>
/// Data for one normal-look item: sprite, layer-sprite and deco names per body part, plus arm
/// sprites for normal and couple poses; every field defaults to empty.
/// </summary>
public class GirlNormalLookInfo
{
    public string ItemType = string.Empty;
    public string HairSprite = string.Empty;
    public string HairPartSprite = string.Empty;
    public string HairDeco = string.Empty;
    public string CoupleHairDeco = string.Empty;
    public string TopSprite = string.Empty;
    public string TopPartSprite = string.Empty;
    public string TopDeco = string.Empty;
    public string CoupleTopDeco = string.Empty;
    public string BasicArm = string.Empty;
    public string CoupleArm = string.Empty;
    public string BottomSprite = string.Empty;
    public string BottomPartSprite = string.Empty;
    public string BottomDeco = string.Empty;
    public string CoupleBottomDeco = string.Empty;
    public string AccSprite = string.Empty;
    public string AccDeco = string.Empty;
    public string AccCoupleDeco = string.Empty;
}

/// <summary>
/// Data for one set outfit: the cloth sprite, an optional couple-pose cloth sprite that falls back
/// to it, and arm sprites and deco prefab names for normal and couple poses.
/// </summary>
public class GirlSetLookInfo
{
    public string ItemType = string.Empty;
    public string SetClothSprite = string.Empty;
    public string CoupleClothSprite = string.Empty;
    public string BasicArm = string.Empty;
    public string CoupleArm = string.Empty;
    public string BasicDeco = string.Empty;
    public string CoupleDeco = string.Empty;
}
