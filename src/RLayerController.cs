/*
 * Base for screen layers that register with the layer manager while enabled. Enabling runs
 * DoEnable, which plays layerBGM and adds the layer unless isDontUseAutoAddLayer is set. Disabling
 * runs DoDisable, which removes the layer in play mode. GoBackPrevLayer deactivates deactiveObj
 * and activates prevLayerObj, so the previous layer registers again through its own enable.
 */
using _2dxFX;
using com.becomeInteractive.Notice;
using Facebook.Unity;
using GoogleMobileAds.Api;
using LitJson;
using MiniJSON;
using UnityEngine;
using UnityEngine.Advertisements;

public class RLayerController : MonoBehaviour
{
    public string layerBGM;

    public RLayerController prevLayerObj;
    public GameObject deactiveObj;
    /// <summary>
    /// When set, the layer registers only if prevLayerObj is assigned.
    /// </summary>
    public bool isHavePrev;
    /// <summary>
    /// Skips both the BGM and registration on enable. Removal on disable still runs.
    /// </summary>
    public bool isDontUseAutoAddLayer;

    #region Implement

    private void OnEnable()
    {
        DoEnable();
    }

    private void OnDisable()
    {
        DoDisable();
    }

    #endregion Implement

    #region Override
    
    /// <summary>
    /// Overrides call base here to keep the manager's list in step with active layers.
    /// </summary>
    public virtual void DoDisable()
    {
        // Outside play mode, the layer stays in the list.
        if (!Application.isPlaying)
        {
            return;
        }

        // Removing a layer that was never added does nothing.
        Singleton<GameBase>.Instance.layerManager.RemoveLayer(this);
    }

    public virtual void DoEnable()
    {
        if (isDontUseAutoAddLayer)
        {
            return;
        }

        SetLayerBGM();
        AddLayer();
    }

    #endregion Override

    #region Method

    private void SetLayerBGM()
    {
        Singleton<GameBase>.Instance.soundManager.PlayBGM(layerBGM);
    }

    public void AddLayer()
    {
        if (isHavePrev)
        {
            if (prevLayerObj != null)
            {
                Singleton<GameBase>.Instance.layerManager.AddLayer(this);
            }
        }
        else
        {
            Singleton<GameBase>.Instance.layerManager.AddLayer(this);
        }
    }

    public virtual void GoBackPrevLayer()
    {
        // Deactivating deactiveObj runs DoDisable on any layer it holds, which removes that layer
        // from the list.
        if (deactiveObj != null)
        {
            deactiveObj.SetActive(false);
        }

        if (prevLayerObj != null)
        {
            // Activating the previous layer runs its DoEnable, which adds it back as the top
            // entry.
            prevLayerObj.gameObject.SetActive(true);
        }
    }

    #endregion Method
}
