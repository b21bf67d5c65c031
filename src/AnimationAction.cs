/*
 * Exposes public hooks that pass a method name on to callObj through SendMessage, and play the
 * open or result sound by name through AudioController.
 */
using UnityEngine;

public class AnimationAction : MonoBehaviour {

    public GameObject callObj;

    public string openSound;

    public string resultSound;

    public void CallObject(string _func)
    {
        callObj.SendMessage(_func);
    }

    public void PlayOpenSound()
    {
        AudioController.Play(openSound);
    }

    public void PlayResultSound()
    {
        AudioController.Play(resultSound);
    }
}
