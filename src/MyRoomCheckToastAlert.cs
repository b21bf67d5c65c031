/*
 * Credits pending story gold and shows a toast for it. The stored amount is read as a string. If
 * it is above zero, it is added to gold, a toast clone is placed under toastPopRoot, and the
 * stored amount is reset.
 */
using UnityEngine;

public class MyRoomCheckToastAlert : MonoBehaviour {
    public GameObject toastPopRoot;
    public WaitRoomGoldToastPop goldToastPop;

    public void DoCheckStart() {
        this.CheckOpenWindow();
    }

    private void CheckOpenWindow() {
    }

    private void CheckStoryGoldPop() {
        string isGotGold = Singleton<GameBase>.Instance.dataManager.storyData.GetStoryGold();
        int sendGoldValue = System.Convert.ToInt32(isGotGold);
        
        if (sendGoldValue > 0) {
            this.CreateGetGoldObj(isGotGold);
            // Resetting after crediting keeps the same gold from being paid twice.
            Singleton<GameBase>.Instance.dataManager.storyData.ResetStoryGold();
        }
    }

    private void CreateGetGoldObj(string _goldValue) {
        Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, _goldValue);
        WaitRoomGoldToastPop clone = Instantiate(goldToastPop) as WaitRoomGoldToastPop;
        clone.transform.parent = toastPopRoot.transform;
        clone.transform.localScale = Vector3.one;
        clone.transform.localPosition = Vector3.zero;
    
        clone.SetGoldToast(_goldValue, this.gameObject, "OnEndToast");
    }

    public void OnEndToast() {
        this.ResetToastPopRoot();
    }

    public void ResetToastPopRoot() {
        // Destroys every child of the toast root, clearing all toasts at once.
        foreach (Transform clone in toastPopRoot.transform) {
            Destroy(clone.gameObject);
        }
    }
}
