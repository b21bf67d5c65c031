using System;

/// <summary>
/// These are static delegate fields rather than events: any code can raise one or replace it, and a
/// plain = drops every handler already added. A field with no handler is null, so it is raised with
/// a null check. Being static, a handler outlives the scene that added it and is still called after
/// its object is destroyed unless it is removed.
/// </summary>
public static class EventManager
{
    public static Action ACTION_OPEN_CLOTH;
    public static Action<CommonDefine.eCharacterType> ACTION_SELECT_INVITEBOY;
    public static Action<CommonDefine.eCharacterType> ACTION_SELECT_TICKET_INVITEBOY;

    public static Action<CommonDefine.eCharacterType, CommonDefine.eBoyLookType, int> EVENT_BUY_BOY_LOOK;
    public static Action<CommonDefine.eCharacterType> EVENT_BUY_SPINOFF_ACC;
    public static Action<bool> EVENT_BUYHINT;
    public static Action<string, string> EVENT_CANBUYVALUE;
    public static Action<string, string> EVENT_CANGOTYAVALUE;
    public static Action<string, string> EVENT_CANOPENKEYVALUE;
    public static Action<string, string> EVENT_CHANGE_ATTRACTION_VALUE;
    public static Action<CommonDefine.eGirlLookType, CommonDefine.eCouplePoseType> EVENT_CHANGE_GIRL_POSE;
    public static Action<bool> EVENT_CHANGE_INVITEBOY;
    public static Action<string[]> EVENT_CHANGE_OBJTYPE;
    public static Action EVENT_CLOSE_CURPOP;
    public static Action EVENT_DO_CHECK_DAILY_MISSION;
    public static Action EVENT_DO_CHECK_SPECIAL_MISSION;
    public static Action EVENT_DO_SAVE_GOTYA_RESULT;
    public static Action EVENT_DOING_IN_CHARGE_POP;
    public static Action EVENT_ESCAPE;
    public static Action EVENT_EVRY_GOLD_EVENT_START;
    public static Action EVENT_GIRL_WEAR_ITEM;
    public static Action EVENT_GOTYA_EFFECT_END;
    public static Action EVENT_GOTYA_RESULT_END;
    public static Action EVENT_GOTYA_RMOVE_PREV_RESULT;
    public static Action<string> EVENT_INAPP_BUY_COMPLETE;
    public static Action EVENT_INAPP_REWARD_COMPLETE;
    public static Action EVENT_INVITEBOY;
    public static Action EVENT_LOGIN_COMPLETE;
    public static Action EVENT_MINISTORY_NEXT_BTN;
    public static Action EVENT_MINISTORY_RESET_CHARACTER;
    public static Action<int, CommonDefine.eCharacterType> EVENT_MINISTORY_SHOW_CHARACTER;
    public static Action<CommonDefine.eCharacterType, string> EVENT_MINISTORY_SPEECH_CHARACTER;
    public static Action EVENT_OPEN_ALBUM_STORY;
    public static Action<CommonDefine.eCharacterType> EVENT_OPEN_PUZZLE;
    public static Action<CommonDefine.eCharacterType, CommonDefine.eBoyLookType, int> EVENT_SELECT_BOY_LOOK;
    public static Action<CommonDefine.eCharacterType> EVENT_SELECT_COUPLE_BOY;
    public static Action<CommonDefine.eCharacterType> EVENT_SELECT_DATE_BOY;
    public static Action<CommonDefine.eDateType> EVENT_SELECT_DATE_TYPE;
    public static Action<CommonDefine.eCharacterType> EVENT_SELECT_HIS_ROOM;
    public static Action<MyRoomDecoManager.eDesignType, MyRoomDecoManager.eInteriorType> EVENT_SELECT_INTERIOR;
    public static Action<MyRoomDecoManager.eItemType> EVENT_SELECT_ITEM;
    public static Action<CommonDefine.eGirlNormalLookType, CommonDefine.eNormalLookParts, bool> EVENT_SELECT_MY_LOOK_ITEM;
    public static Action<int, bool, int> EVENT_SELECTION_PICK;
    public static Action<CommonDefine.eScene> EVENT_STORY_END_OBJECT_CLOSE;
    public static Action<bool> EVENT_WAITROOM_COLLIDER_ENABLE;
    public static Action<CommonDefine.eCharacterType, bool> EVENT_WEAR_SPINOFF_ACC;
}
