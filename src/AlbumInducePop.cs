/*
 * Shows a popup that points the player to the memory album. When it opens, it reads a pending
 * entry index from shared UI data and looks that entry up in a localized XML table. It then spawns
 * the matching boy model under boyRoot in a whole-body pose and shows the entry's localized
 * message. The go button opens the memory album and then closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class AlbumInducePop : RPopupController {
    public GameObject boyRoot;
    public UILabel induceInfoLabel;
    private List<AlbumInduceInfo> induceInfoList = new List<AlbumInduceInfo>();

    public override void OnOpenPopup() {
        base.OnOpenPopup();
        this.SetInduceInfo();
    }

    private void SetInduceInfo() {
        // The caller must set this index before the popup opens, and it must fall inside the
        // loaded list. It is cleared to -1 right after reading, so a later open cannot reuse it.
        int induceIndex = Singleton<GameBase>.Instance.dataManager.UIdata.albumInduceIndex;
        Singleton<GameBase>.Instance.dataManager.UIdata.albumInduceIndex = -1;
        this.induceInfoList
            = XmlParser.Read<AlbumInduceInfo>(string.Format("Datas/{0}/AlbumInduceData", Global_Base.GetLanguageFileString_B()), false, false, false);

        string showCharacter = induceInfoList[induceIndex].ShowCharacterType;
        string mentKey = induceInfoList[induceIndex].MentKey;

        // ShowCharacterType must hold an enum member name exactly, or Enum.Parse throws.
        CommonDefine.eCharacterType showCharacterType
            = (CommonDefine.eCharacterType)System.Enum.Parse(typeof(CommonDefine.eCharacterType), showCharacter);

        BoyObjectUnit boy
            = Instantiate(Singleton<GameBase>.Instance.dataManager.characterData.GetBoyObjectUnit(showCharacterType))
                as BoyObjectUnit;

        boy.transform.parent      = this.boyRoot.transform;
        boy.transform.localPosition = Vector3.zero;
        boy.transform.localScale    = Vector3.one;
        boy.SetPose(CommonDefine.eBoyPoseType.Pose_WholeBody, false);

        this.induceInfoLabel.text = Localization.Get(mentKey);
    }

    public void OnGoAlbum() {
        WaitRoomSceneManager.Instance.myRoomContents.OnMemoryAlbum();

        this.OnClosePopup();
    }

}

public class AlbumInduceInfo {
    public string InduceIndex    = string.Empty;
    public string ShowCharacterType     = string.Empty;
    public string MentKey  = string.Empty;
}
