/*
 * Shakes the story camera by restarting a tween, and puts the camera back at its parent's origin
 * afterwards.
 */
using UnityEngine;

public class StoryCameraController : MonoBehaviour {

    public UITweener cameraTweener;

    /// <summary>
    /// Enabling and rewinding before playing lets a shake restart even if the last one has
    /// finished.
    /// </summary>
    public void DoCameraShake()
    {
        cameraTweener.enabled = true;
        cameraTweener.ResetToBeginning();
        cameraTweener.PlayForward();
    }
    /// <summary>
    /// Resets the local position to zero so no offset from the shake remains.
    /// </summary>
    public void OnCameraShkeEnd()
    {
        //Camera Position reset
        gameObject.transform.localPosition = Vector3.zero;
    }

}
