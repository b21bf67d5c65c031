using UnityEngine;

/// <summary>
/// A wait-room area tab: shows its selected state while its area is the open one.
/// </summary>
public class TapToggleController : MonoBehaviour
{
    public WaitPlaceManager.eWaitPlaceType waitPlaceType;
    public GameObject selectObj;

    public void OnSetToggleUI(bool _isSelect)
    {
        selectObj.SetActive(_isSelect);
    }
}
