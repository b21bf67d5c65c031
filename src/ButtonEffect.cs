/*
 * Restarts the assigned tween from its beginning each time the object is enabled, replaying the
 * button animation.
 */
using UnityEngine;

public class ButtonEffect : MonoBehaviour 
{
    public UITweener buttonTweener;

    private void OnEnable()
    {
        DoStartTweener();
    }

    private void DoStartTweener()
    {
        this.buttonTweener.enabled = true;
        this.buttonTweener.ResetToBeginning();
        this.buttonTweener.PlayForward();
    }
}
