using UnityEngine;

/// <summary>
///  쿠폰관련 정보
/// </summary>
public class CanGetDataInfo
{
    /// <summary>
    /// Every field defaults to an empty string, never null.
    /// </summary>
    public string ItemIndex = string.Empty;                 // 아이템 인덱스 번호 :  example 1
    public string CanGetType = string.Empty;                // 획득 타입             :  example Door
    public string IconName = string.Empty;                  // 아이콘 스프라이트 이름 :  example Icon_Door
    public string StringKey = string.Empty;                 // 지급 문구 Key         :  example ITEM_REWARD_DESC_1
    public string SaveKeyAndValue = string.Empty;           // save Key 및 Value     :  example GetPresent_Item = 1
    public string AddKeyAndValue = string.Empty;            // Add 할 것 Key 및 Value :  example BoyLook_Key = 1
    public string CheckHaveValue = string.Empty;            // 대체값                 :  example GetPresent_Item:Item_Key(1)
    public string CheckWaitRoomKey = string.Empty;          // WaitRoomKey           :  example PresentItem/PresentItem
    public string LookBoyType = string.Empty;               // 소년 관련             :  example Boy
    public string BoyLookType = string.Empty;               // 소년 입히기 관련       :  example BoyLook_Key
    public string LookIndex = string.Empty;                 // 소년 입히기 관련       :  example 1
}
