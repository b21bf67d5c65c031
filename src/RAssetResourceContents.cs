/*
 * On every enable, optionally loads a sprite from an asset bundle into this object's UI2DSprite.
 * Only the Sprite load type does anything: the Sound and GameObject cases are empty, and other
 * values log an error. The bundle is found by parsing the serialized bundleType string into a
 * BundleManager.BundleName. The asset name gets a language suffix when isLocalize is set.
 */
using System;
using UnityEngine;

public class RAssetResourceContents : MonoBehaviour {

    [SerializeField]
    private CommonDefine.eLoadResourceType loadType;

    [SerializeField]
    private string bundleType;
    [SerializeField]
    private string assetName;

    private string assetName_Origin;

    private GameObject assetObj;

    [SerializeField]
    private bool isLocalize;

    /// <summary>
    /// Loading happens only when this is true. Otherwise enabling just caches the GameObject.
    /// </summary>
    public bool isSettingEnable;

    public bool isUseMakePixelPerfect = true;

#region Implement
    private void OnEnable()
    {
        Init();
    }
#endregion

#region
    private void Init()
    {
        assetObj = gameObject;

        if (isSettingEnable)
        {
            LoadAssetResource();
        }
    }

    private void LoadAssetResource()
    {
        switch (loadType)
        {
            case CommonDefine.eLoadResourceType.Sprite:
                {
                    LoadSpriteAsset();
                }
                break;

            case CommonDefine.eLoadResourceType.Sound:
                {

                }
                break;

            case CommonDefine.eLoadResourceType.GameObject:
                {

                }
                break;

            default:
                {
                    Debug.LogError("Choice type of asset object");
                }
                break;


        }
    }

    private void LoadSpriteAsset()
    {
        // An empty or null bundle type logs a warning and skips loading, which leaves the current
        // sprite in place.
        if (string.IsNullOrEmpty(bundleType))
        {
            Debug.LogWarningFormat("BundleTypeIsNull!!!! [bundleName : {0}]", assetName);
            return;
        }

        if (isLocalize)
        {
            // For example, asset Title becomes Title_ followed by the current language file
            // string.
            assetName_Origin = string.Format("{0}_{1}", assetName, Global_Base.GetLanguageFileString());
        }
        else
        {
            assetName_Origin = assetName;
        }

        // Enum.Parse is case-sensitive here and throws ArgumentException if bundleType names no
        // BundleName member.
        BundleManager.BundleName _bundleType = (BundleManager.BundleName)Enum.Parse(typeof(BundleManager.BundleName), bundleType);
        // GetComponent returns null if this object has no UI2DSprite.
        Singleton<GameBase>.Instance.bundleManager.SetSpriteAsset(assetObj.GetComponent<UI2DSprite>(), assetName_Origin, _bundleType, isUseMakePixelPerfect);
    }

    private void LoadSoundAsset()
    {

    }

    private void LoadGameObjectAsset()
    {

    }
#endregion
}
