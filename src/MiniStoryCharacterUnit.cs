/*
 * Waiting-room character whose tween restarts from the beginning on every touch; curCharacterType
 * is the key WaitRoomCharacterController uses to find it.
 */
using UnityEngine;

public class MiniStoryCharacterUnit : MonoBehaviour {
    //==============Public Memnber===========
    public CommonDefine.eCharacterType curCharacterType;
    public UITweener tweener;
    //============Touch Function============
    public void OnTouchCharacter()
    {
        // Enabling, rewinding and then playing forward restarts the tween, even after an earlier
        // touch has left it finished.
        tweener.enabled = true;
        tweener.ResetToBeginning();
        tweener.PlayForward();
    }
}
