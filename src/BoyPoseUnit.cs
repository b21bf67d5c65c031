/*
 * Holds one pose's sprite slots for a boy: hair, top, bottom, face, accessory, scar and band.
 * BoyObjectUnit calls InitPose with a look record, which loads the three clothing sprites from a
 * bundle and stores whether the look uses default accessory cloth. InitPose then applies
 * default-accessory visibility, spin-off accessory visibility and the common group. SetDefaultObj
 * depends on the cloth flag stored by the last InitPose, so any call before that sees false and
 * hides every default accessory.
 */
using UnityEngine;
using System;

public class BoyPoseUnit : MonoBehaviour
{
    public CommonDefine.eBoyPoseType thisPoseType;

    public UI2DSprite hairSprite;
    public UI2DSprite topPoseSprite;
    public UI2DSprite faceSprite;
    public UI2DSprite accSprite;
    public UI2DSprite bottomSprite;
    public UI2DSprite scarSprite;
    public UI2DSprite bandSprite;

    public GameObject commonGroup;

    public UI2DSprite[] defaultAccObjs;
    public UI2DSprite[] hideObjsByDefaultAcc;

    private CommonDefine.eCharacterType m_ThisBoyType;

    /// <summary>
    /// Chooses which state of the default accessory counts as "on"; SetDefaultObj inverts it for
    /// "off".
    /// </summary>
    public bool isActiveOnDefaultAccDefaultState;
    private bool m_IsUseDefaultAccCloth;

    public bool isUseCommonGroup = true;

    void OnEnable()
    {
        // Runs on every activation, so scar and band are hidden whenever the pose object is shown
        // again.
        SetScar(false, false);
    }

    public void InitPose(CommonDefine.eCharacterType _characterType, BoyLookObjectInfo _boyLookInfo, 
        BundleManager.BundleName _resourceBundle, bool _isUseSpinOffAcc, bool _isUseDefaultAcc)
    {
        m_ThisBoyType = _characterType;
        
        SetSprite(_resourceBundle, topPoseSprite, _boyLookInfo.TopSpriteName);
        SetSprite(_resourceBundle, hairSprite, _boyLookInfo.HairSpriteName);
        SetSprite(_resourceBundle, bottomSprite, _boyLookInfo.BottomSpriteName);

        m_IsUseDefaultAccCloth = _boyLookInfo.IsUseDefaultAccCloth;

        SetDefaultObj(_isUseDefaultAcc);
        SetSpinOffAcc(_isUseSpinOffAcc);

        if (commonGroup != null)
        {
            commonGroup.SetActive(isUseCommonGroup);
        }   
    }

    public void SetDefaultObj(bool _isOn)
    {
        bool _isActive = false;

        // If the look does not use default accessory cloth, the accessories stay hidden;
        // otherwise, with the state flag true, on gives active and off gives inactive.
        if(m_IsUseDefaultAccCloth)
        {
            if(_isOn)
            {
                _isActive = isActiveOnDefaultAccDefaultState;
            }
            else
            {
                _isActive = !isActiveOnDefaultAccDefaultState;
            }
        }

        for (int i = 0; i < defaultAccObjs.Length; i++)
        {
            defaultAccObjs[i].gameObject.SetActive(_isActive);
        }

        // These objects always take the opposite state to the default accessories.
        for (int i = 0; i < hideObjsByDefaultAcc.Length; i++)
        {
            hideObjsByDefaultAcc[i].gameObject.SetActive(!_isActive);
        }
    }

    private bool IsWearSpinOffACC()
    {
        // The key is per character, and the value defaults to "false" when nothing is saved.
        string dataKey = string.Format("WearSpinOffAcc_{0}", m_ThisBoyType);

        string data = Singleton<GameBase>.Instance.dataManager.GetData(dataKey, "false");
        bool _isWear = Convert.ToBoolean(data);

        return _isWear;
    }

    public void SetSpinOffAcc(bool _isUseSpinOffAcc, bool _isForce=false)
    {
        if (accSprite != null)
        {
            // Forcing shows the accessory even when the look does not allow it or the saved
            // setting is off.
            if (_isForce)
            {
                accSprite.gameObject.SetActive(true);
            }
            else
            {
                accSprite.gameObject.SetActive(_isUseSpinOffAcc && IsWearSpinOffACC());
            }
        }
    }

    private void SetSprite(BundleManager.BundleName _bundleName, UI2DSprite _sprite, string _spriteName)
    {
        // A null slot or an empty name leaves the current sprite unchanged.
        if (_sprite == null || string.IsNullOrEmpty(_spriteName))
            return;

        Singleton<GameBase>.Instance.bundleManager.SetSpriteAsset(_sprite, _spriteName.Trim('\"'), _bundleName);
    }

    public void SetScar(bool _isScarOn, bool _isBandOn)
    {
        if (scarSprite != null)
        {
            scarSprite.gameObject.SetActive(_isScarOn);
        }

        if (bandSprite != null)
        {
            bandSprite.gameObject.SetActive(_isBandOn);
        }
    }
}
