/*
 * Loads sprites and textures from asset bundles obtained from BundleManager by bundle type. Each
 * method fetches the bundle into the shared bundleMng field, appends .png to the given name,
 * checks that the asset exists and only then loads it. On failure it logs and returns null or
 * false, or leaves the target unchanged. SetSpriteAsset's boolean result lets callers hide images
 * whose sprite did not load.
 */
using UnityEngine;

public class RBundleResourceLoadManager : MonoBehaviour
{
    //
    // 번들 어셋 불러오는 매니저
    //

    private AssetBundle bundleMng = null;

    public UI2DSprite GetSpriteBundle(string _bundleName, BundleManager.BundleName _bundleType)
    {
        bundleMng = BundleManager.BundleLogic.getAssetBundle(_bundleType);

        // For example, g1_face_2 becomes g1_face_2.png.
        string resName = string.Format("{0}{1}", _bundleName, ".png");
        UI2DSprite resTarget = null;

        if (bundleMng == null) {
            Debug.Log("bundleManager is Null! BundleType : " + _bundleType);
            return null;
        }

        if (bundleMng.LoadAsset<Sprite>(resName) == null) {
            Debug.Log("Bundle Resource is Null!");
            return null;
        }

        // Makes a new GameObject named after the asset name to carry the sprite and hands it to
        // the caller.
        resTarget = new GameObject(_bundleName).AddComponent<UI2DSprite>();
        resTarget.sprite2D = bundleMng.LoadAsset<Sprite>(resName);
        return resTarget;
    }

    //
    // 해당 타입으로 가져온다.
    //

    public void SetResourceBundle<T>(ref T _targetObj, string _bundlename, BundleManager.BundleName _bundleType) where T : MonoBehaviour
    {
        // The loaded asset replaces the caller's reference; on any failure it is left unchanged.
        bundleMng = BundleManager.BundleLogic.getAssetBundle(_bundleType);

        string resName = string.Format("{0}{1}", _bundlename, ".png");
        T resTarget = _targetObj;

        // The target must be non-null even though it gets replaced, and it is checked before the
        // bundle.
        if (resTarget == null) {
            Debug.Log("CurTarget is Null");
            return;
        }


        if (bundleMng == null)
        {
            Debug.Log("bundleManager is Null!!");
            return;
        }

        if (bundleMng.LoadAsset<T>(resName) == null) {
            Debug.Log("Bundle Resource is Null!");
            return;
        }

        _targetObj = bundleMng.LoadAsset<T>(resName);
    }

    public bool SetSpriteAsset(UI2DSprite _targetObj, string _bundlename, BundleManager.BundleName _bundleType, bool _isUseMakePixelPerfect = true)
    {
        bundleMng = BundleManager.BundleLogic.getAssetBundle(_bundleType);

        string resName = string.Format("{0}{1}", _bundlename, ".png");

        if (_targetObj == null)
        {
            Debug.Log("// CurTarget is Null");
            return false;
        }

        if (bundleMng == null)
        {
            Debug.Log("// bundleManager is Null!!");
            return false;
        }

        if (bundleMng.LoadAsset<Sprite>(resName) == null)
        {
            Debug.LogFormat("Bundle Resource is Null! : {0} / {1}", _bundleType, resName);
            return false;
        }

        _targetObj.sprite2D = bundleMng.LoadAsset<Sprite>(resName);
        // On by default; MakePixelPerfect resizes the widget to the sprite's native size.
        if (_isUseMakePixelPerfect)
        {
            _targetObj.MakePixelPerfect();
        }
        return true;
    }

    /// <summary>
    /// Returns the raw texture without a target object, or null on failure.
    /// </summary>
    public Texture2D GetTextureAsset(string _bundleName, BundleManager.BundleName _bundleType)
    {
        bundleMng = BundleManager.BundleLogic.getAssetBundle(_bundleType);

        string resName = string.Format("{0}{1}", _bundleName, ".png");

        if (bundleMng == null)
        {
            Debug.Log("// bundleManager is Null!!");
            return null;
        }

        if (bundleMng.LoadAsset<Texture2D>(resName) == null)
        {
            Debug.LogFormat("Bundle Resource is Null! : {0} / {1}", _bundleType, resName);
            return null;
        }

        return bundleMng.LoadAsset<Texture2D>(resName);
    }
}
