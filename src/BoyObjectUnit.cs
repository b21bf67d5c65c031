/*
 * Drives one boy character's on-screen look: which pose object is shown, the face sprite for an
 * emotion, clothing read from per-look JSON records, a decoration prefab and accessory toggles. On
 * each enable it sets emotion 0 and the default age group, fills the pose dictionary from
 * boyPoseUnitList the first time only, and subscribes to three EventManager events, which it
 * unsubscribes on disable. SetPose stores the current pose, and every later lookup is keyed by it.
 * SetPose then shows only that pose object and applies the saved look. SetBoyLook clears old
 * decorations, reads the look record, spawns the new decoration and hands the sprite names to the
 * current BoyPoseUnit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MelviRia;

public class BoyObjectUnit : CharacterObjectController
{
    /// <summary>
    /// Filled with the character enum value plus one and the emotion number, so character value 0
    /// with emotion 3 gives "b1_face_3".
    /// </summary>
    const string EMOTION_SPRITE_HEADER = "b{0}_face_{1}";
    /// <summary>
    /// Filled with the character enum's name; the result must name a BundleManager.BundleName
    /// member, or Enum.Parse in SetEmotion throws.
    /// </summary>
    const string CHARACTER_BUNDLE_HEADER = "character_{0}";
    /// <summary>
    /// Same pattern as the base class's DECO_PREFAB_PATH_HEAD, relative to a Resources folder and
    /// filled with the DecoPrefabObj file name from the look record.
    /// </summary>
    const string DECO_PATH = "Prefab/CharacterPrefabs/CharacterDeco/{0}";

    /// <summary>
    /// Parent for decoration clones; all of its children are destroyed on every look change.
    /// </summary>
    public GameObject decoPrefabRoot;

    public CommonDefine.eCouplePoseType couplePoseType;

    /// <summary>
    /// Indexed by the pose type's integer value; a null or missing entry makes SetEmotion do
    /// nothing for that pose.
    /// </summary>
    public UI2DSprite[] faceSprite;
    /// <summary>
    /// Feeds the dictionary, but SetPoseObjVisible walks it and SetScarObject and SetBoyDefaultAcc
    /// index it by (int)pose, so element i is expected to be the unit whose pose type is i.
    /// </summary>
    public BoyPoseUnit[] boyPoseUnitList;

    public CommonDefine.eBoyLookType[] useDefaultAccType;
    /// <summary>
    /// Look types for which the spin-off accessory may be shown; IsUseSpinOffAcc searches this
    /// list.
    /// </summary>
    public CommonDefine.eBoyLookType[] useSpinOffAccType;
    private int m_LookDataIndex;

    /// <summary>
    /// Local X used when SetPose is called with the couple flag; Y and Z are then forced to 0.
    /// </summary>
    [SerializeField]
    private float couplePosition_X;

    /// <summary>
    /// Keyed by each unit's thisPoseType, so two units with the same pose type would make Add
    /// throw.
    /// </summary>
    private Dictionary<CommonDefine.eBoyPoseType, BoyPoseUnit> m_PoseUnitDic =
        new Dictionary<CommonDefine.eBoyPoseType, BoyPoseUnit>();

    /// <summary>
    /// Holds enum value 0 until SetPose is first called.
    /// </summary>
    private CommonDefine.eBoyPoseType m_CurPoseType;
    /// <summary>
    /// One object per eOldType; SetOldGroup keeps only the element whose index equals the enum
    /// value active.
    /// </summary>
    public GameObject[] oldGroupObjArr;
    public BoySchoolUnit boySchoolUnit;
    public EmotionMarkController emotionMarkCtrl;

    /// <summary>
    /// Unity calls this on every activation, so emotion and age group are reset each time, before
    /// the event handlers are attached.
    /// </summary>
    void OnEnable()
    {
        InitObj();

        EventManager.EVENT_SELECT_BOY_LOOK += EventSelectBoyLook;
        EventManager.EVENT_WEAR_SPINOFF_ACC += EventWearSpinOffAcc;
        EventManager.EVENT_SELECT_COUPLE_BOY += EventSelectCoupleBoy;
    }

    void OnDisable()
    {
        EventManager.EVENT_SELECT_BOY_LOOK -= EventSelectBoyLook;
        EventManager.EVENT_WEAR_SPINOFF_ACC -= EventWearSpinOffAcc;
        EventManager.EVENT_SELECT_COUPLE_BOY -= EventSelectCoupleBoy;
    }

    private void InitObj()
    {
        #region Set Emotion sprite

        SetEmotion(0);

        #endregion

        #region Set Boy Look

        SetOldGroup(CommonDefine.eOldType.Default);

        #endregion

        // The dictionary survives disable and enable, so without this guard a second enable would
        // re-add the same keys and throw.
        if (m_PoseUnitDic.Count > 0)
            return;

        for (int i = 0; i < boyPoseUnitList.Length; i++)
        {
            if (boyPoseUnitList[i] != null)
            {
                m_PoseUnitDic.Add(boyPoseUnitList[i].thisPoseType, boyPoseUnitList[i]);

                // Scar and band start hidden for every registered pose.
                boyPoseUnitList[i].SetScar(false, false);
            }
        }
    }

    public void SetHighSchool(CommonDefine.eBoyPoseType _poseType, int _emotionNum)
    {
        // Forwards this object's character type to the school unit.
        boySchoolUnit.InitBoyUnit(thisCharacterType, _poseType, _emotionNum);
    }

    public void SetOldGroup(CommonDefine.eOldType _oldType)
    {
        for(int i = 0; i < oldGroupObjArr.Length; i++)
        {
            // For example, eOldType value 1 activates index 1 and deactivates every other element;
            // a value outside the array hides them all.
            oldGroupObjArr[i].SetActive(((int)_oldType).Equals(i));
        }
    }

    public void SetLookBySaveData()
    {
        // Pose values of 5 and above have no look data; GetBoyLookObjectInfo also returns null for
        // them.
        if ((int)m_CurPoseType >= 5)
            return;

        // The saved look type and index are stored per character in characterData.
        CommonDefine.eBoyLookType _boyLookType = Singleton<GameBase>.Instance.dataManager.characterData.GetSavedBoyLookType(thisCharacterType);
        int _dataIndex = Singleton<GameBase>.Instance.dataManager.characterData.GetSavedBoyLookIndex(thisCharacterType);

        SetBoyLook(thisCharacterType, _boyLookType, _dataIndex);
    }

    public void SetScarObject(bool _isScarOn, bool _isBandOn)
    {
        // Indexes the array directly by pose value rather than going through the dictionary.
        boyPoseUnitList[(int)m_CurPoseType].SetScar(_isScarOn, _isBandOn);
    }

    private void InitBoyPose()
    {
        // An empty dictionary means InitObj has not run yet, so there are no pose units to show or
        // dress.
        if (m_PoseUnitDic.Count <= 0)
            return;

        // Visibility is set first so that the look is applied to the pose object now being shown.
        SetPoseObjVisible();
        SetLookBySaveData();
    }

    private void SetPoseObjVisible()
    {
        for(int i = 0; i < boyPoseUnitList.Length; i++)
        {
            // A pose unit that is being re-enabled hides its scar and band again in its own
            // OnEnable.
            boyPoseUnitList[i].gameObject.SetActive(boyPoseUnitList[i].thisPoseType.Equals(m_CurPoseType));
        }
    }

    public void SetEmotion(int _emotionNum)
    {
        string spriteName = string.Format(EMOTION_SPRITE_HEADER, ((int)thisCharacterType + 1), _emotionNum);
        BundleManager.BundleName bundleName =
            (BundleManager.BundleName)Enum.Parse(typeof(BundleManager.BundleName), string.Format(CHARACTER_BUNDLE_HEADER, thisCharacterType.ToString()));

        // The face sprite and the emotion mark are updated only when the current pose has a
        // non-null face entry.
        if (faceSprite.Length > (int)m_CurPoseType && faceSprite[(int)m_CurPoseType] != null)
        {
            if (faceSprite.Length > (int)m_CurPoseType)
            {
                Singleton<GameBase>.Instance.bundleManager.SetSpriteAsset(faceSprite[(int)m_CurPoseType], spriteName, bundleName);
            }

            if (emotionMarkCtrl != null)
            {
                // The same emotion number is passed to the mark controller.
                emotionMarkCtrl.SetEmotionMark(_emotionNum);
            }
        }
    }

    //커플일 경우에는 포즈가 도달해야할 포지션이 있음.
    public void SetPose(CommonDefine.eBoyPoseType _poseType, bool _isCouple = false)
    {
        // Stored before InitBoyPose so that pose visibility and the look lookup both use the new
        // pose.
        m_CurPoseType = _poseType;

        if(_isCouple)
        {
            // Without the couple flag the local position stays wherever it was left.
            gameObject.transform.localPosition = new Vector3(couplePosition_X, 0f, 0f);
        }

        InitBoyPose();
    }

    void EventSelectCoupleBoy(CommonDefine.eCharacterType _characterType)
    {
        // When a different character is chosen as the couple boy, this character's previous-look
        // flag is set to true.
        if (!_characterType.Equals(thisCharacterType))
        {
            Singleton<GameBase>.Instance.dataManager.characterData
                .SetBoyPrevLook(thisCharacterType, true);
        }
    }

    public void PlayChangeParticle()
    {
    }

    void EventSelectBoyLook(CommonDefine.eCharacterType _characterType, CommonDefine.eBoyLookType _boyLookType, int _dataIndex)
    {
        // Every BoyObjectUnit receives the event; only the matching character applies the look.
        if (_characterType.Equals(thisCharacterType))
        {
            SetBoyLook(_characterType, _boyLookType, _dataIndex);
        }
    }

    void EventWearSpinOffAcc(CommonDefine.eCharacterType _characterType, bool _isWear)
    {
        if (!thisCharacterType.Equals(_characterType))
        {
            return;
        }

        // Throws KeyNotFoundException if the current pose was never registered in the dictionary.
        m_PoseUnitDic[m_CurPoseType].SetSpinOffAcc(_isWear);
    }

    public void SetChangeLookForce(CommonDefine.eCharacterType _characterType, int _LookIndex, bool _isUseDataPose, int _emotion,
        CommonDefine.eBoyPoseType _poseType)
    {
        // The forced-look data sits under a language-specific folder.
        var _jsonData = Singleton<GameBase>.Instance.dataManager.GetJsonData(string.Format("JsonDatas/{0}/PrologueData/BoyForceLookData", Global_Base.GetLanguageFileString_B()));
        // Record chosen by the character's enum name, then by position in its ForceLookInfo array.
        var _boyForceData = _jsonData[_characterType.ToString()]["ForceLookInfo"][_LookIndex];

        // Values arrive as JSON text with quotes, so the quotes are trimmed before parsing; for
        // example "\"3\"" becomes "3".
        string _boyLookTypeString = _boyForceData["boyLookType"].ToString().Trim('\"');
        string _dataIndexString = _boyForceData["ClothIndex"].ToString().Trim('\"');
        string _isWearAcc = _boyForceData["isWearSpinoffAcc"].ToString().Trim('\"');
        string _boyPoseTypeString = _boyForceData["PoseType"].ToString().Trim('\"');
        string _boyEmotionIndex = _boyForceData["EmotionIndex"].ToString().Trim('\"');

        CommonDefine.eBoyLookType _boyLookType =
            (CommonDefine.eBoyLookType)Enum.Parse(typeof(CommonDefine.eBoyLookType), _boyLookTypeString);
        int _dataIndex = int.Parse(_dataIndexString);
        // bool.Parse accepts only "true" or "false" (case-insensitive) and throws FormatException
        // for anything else.
        bool _isWearSpinKart = bool.Parse(_isWearAcc);

        // Chooses whether pose and emotion come from the record or from the arguments.
        if(_isUseDataPose)
        {
            SetPose( (CommonDefine.eBoyPoseType)Enum.Parse(typeof(CommonDefine.eBoyPoseType), _boyPoseTypeString), false);

            SetEmotion(int.Parse(_boyEmotionIndex));
        }
        else
        {
            SetPose(_poseType, false);
            SetEmotion(_emotion);
        }

        // Passing the force flag skips the couple-look bookkeeping at the end of SetBoyLook.
        SetBoyLook(_characterType, _boyLookType, _dataIndex, true);

        // The flag is passed as both arguments, so "true" forces the accessory on regardless of
        // the saved setting, and "false" hides it because the use flag is false.
        m_PoseUnitDic[m_CurPoseType].SetSpinOffAcc(_isWearSpinKart, _isWearSpinKart);
    }

    private void SetBoyLook(CommonDefine.eCharacterType _characterType, CommonDefine.eBoyLookType _boyLookType, int _dataIndex, bool _isForce = false)
    {
        m_LookDataIndex = _dataIndex;

        // Old decorations are cleared before the lookup, so a null record still leaves none
        // behind.
        ResetDecoObject();

        BoyLookObjectInfo _boyLookInfo = GetBoyLookObjectInfo(_characterType, _boyLookType, _dataIndex, m_CurPoseType);
        if (_boyLookInfo == null)
            return;

        if (!string.IsNullOrEmpty(_boyLookInfo.DecoPrefabObj))
        {
            CreateDecoObject(_boyLookInfo.DecoPrefabObj);
        }

        PlayChangeParticle();

        BundleManager.BundleName _resourceBundle =
            (BundleManager.BundleName)Enum.Parse(typeof(BundleManager.BundleName), resourceBundleName);
        // The last argument asks SetDefaultObj for the "on" state of the default accessory.
        m_PoseUnitDic[m_CurPoseType].InitPose(_characterType, _boyLookInfo, _resourceBundle, IsUseSpinOffAcc(_boyLookType), true);
            
        // Applies only to a couple look chosen outside the forced path; if the stored couple-look
        // boy is another character, this one's previous-look flag is set.
        if (_boyLookType.Equals(CommonDefine.eBoyLookType.CoupleLook) && !_isForce)
        {
            CommonDefine.eCharacterType kartBoyCharType =
                Singleton<GameBase>.Instance.dataManager.characterData.GetCoupleLookBoy();

            if (!kartBoyCharType.Equals(thisCharacterType))
            {
                Singleton<GameBase>.Instance.dataManager.characterData
                    .SetBoyPrevLook(thisCharacterType, true);
            }
        }
    }

    public void SetBoyDefaultAcc(bool _isOn)
    {
        // Indexes the array directly by pose value, as SetScarObject does.
        boyPoseUnitList[(int)m_CurPoseType].SetDefaultObj(_isOn);
    }

    private void ResetDecoObject()
    {
        // Destroy takes effect at the end of the frame, so the old children are still present
        // while the new clone is attached.
        foreach (Transform t in decoPrefabRoot.transform)
        {
            Destroy(t.gameObject);
        }
    }

    private void CreateDecoObject(string _decoObjFileName)
    {
        string prefabPath = string.Format(DECO_PATH, _decoObjFileName);

        // Resources.Load returns null for a missing path, and Instantiate then throws.
        GameObject _origin = Resources.Load<GameObject>(prefabPath);
        GameObject _clone = Instantiate(_origin);

        // Setting parent keeps the world transform, so local scale and position are reset
        // afterwards to sit exactly at the root.
        _clone.transform.parent = decoPrefabRoot.transform;
        _clone.transform.localScale = Vector3.one;
        _clone.transform.localPosition = Vector3.zero;
    }

    private BoyLookObjectInfo GetBoyLookObjectInfo(CommonDefine.eCharacterType _characterType, CommonDefine.eBoyLookType _boyLookType,
        int _dataIndex, CommonDefine.eBoyPoseType _boyPoseType)
    {
        if ((int)_boyPoseType >= 5)
            return null;

        BoyLookObjectInfo _result = new BoyLookObjectInfo();

        // Placeholders: {3} is the language folder, {0} and {1} are the look type, {2} is the
        // character; for CoupleLook the path is
        // JsonDatas/<lang>/BoyCoupleLook/CoupleLook_<character>.
        string jsonFileName = string.Format("JsonDatas/{3}/Boy{0}/{1}_{2}", _boyLookType, _boyLookType, _characterType.ToString(), Global_Base.GetLanguageFileString_B());

        var _boyLookData = Singleton<GameBase>.Instance.dataManager.GetJsonData(jsonFileName);
        // The top level is an array indexed by data index, and each entry holds one object per
        // pose name.
        var _data = _boyLookData[_dataIndex][_boyPoseType.ToString()];

        _result.HairSpriteName = _data["HairSpriteName"].ToString().Trim('\"');
        _result.TopSpriteName = _data["TopSpriteName"].ToString().Trim('\"');
        _result.BottomSpriteName = _data["BottomSpriteName"].ToString().Trim('\"');
        // Parsed from the raw text without trimming quotes, so this value must be a bare JSON
        // boolean.
        _result.IsUseEmotionFace = System.Convert.ToBoolean(_data["IsUseEmotionFace"].ToString());
        _result.DecoPrefabObj = _data["DecoPrefabObj"].ToString().Trim('\"');            
        _result.IsUseDefaultAccCloth = bool.Parse(_data["IsUseDefaultAccCloth"].ToString().Trim('\"'));

        return _result;
    }

    private bool IsUseSpinOffAcc(CommonDefine.eBoyLookType _type)
    {
        // Linear search; an empty list means no look type uses the spin-off accessory.
        for (int i = 0; i < useSpinOffAccType.Length; i++)
        {
            if (useSpinOffAccType[i].Equals(_type))
            {
                return true;
            }
        }

        return false;
    }
}
