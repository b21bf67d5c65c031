/*
 * A layer for one wait place. Enabling it asks the room manager to set up its placeType, and going
 * back clears the remembered last wait room type.
 */
using UnityEngine;

public class WaitPlaceController : RLayerController {
    public bool isDefaultTap;
    public WaitPlaceManager.eWaitPlaceType placeType;

    public override void DoEnable() {
        base.DoEnable();
        this.DoStart();
    }

    public override void DoDisable() {
    }

    public virtual void DoStart() {
        WaitRoomSceneManager.Instance.waitRoomManager.InitWaitPlace(placeType);
    }

    public override void GoBackPrevLayer() {
        base.GoBackPrevLayer();
        Singleton<GameBase>.Instance.dataManager.UIdata.lastWaitRoomType = WaitPlaceManager.eWaitPlaceType.Undefine;
    }
}
