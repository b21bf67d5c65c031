using System;

public static class CommonDefine
{
    public static string curServerTime
    {
        get
        {
            string serverUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            if (string.IsNullOrEmpty(serverUrl))
                serverUrl = "http://127.0.0.1:8642/";
            return serverUrl.TrimEnd('/') + "/time";
        }
    }

    public enum eScene
    {
        Scene_Intro,
        Scene_Main,
        Scene_ResourceDown,
        Scene_Prologue,
        Scene_WaitRoom,
        Scene_Story,
        Scene_SelectDate,
        Scene_HisRoom,
        Scene_Gotya,
        Scene_Album,
        Scene_Record,
        Scene_MiniStory,
        Scene_BrandCover,
        Undefine
    }

    // boy_1..boy_6 are 0..5 (the code loops over the boys as 0..5), then girl; the rest are NPCs.
    public enum eCharacterType
    {
        boy_1,
        boy_2,
        boy_3,
        boy_4,
        boy_5,
        boy_6,
        girl,
        npc,
        Undefine
    }

    public enum eActorType { boy, girl, npc, Undefine }

    // The first four are the currencies (GoodsData.isGoods: value < 4).
    public enum eGoodsType
    {
        Gold,
        GotyaTicket,
        AlbumKey,
        BoyTicket,
        LikePoint,
        Item,
        GOODS_MAXCOUNT
    }

    public enum eChargeType { gold, gotya, package, eventPage }

    public enum eCondition { AttendanceCount, ShowCount, Day, OpenCount, CurScene }

    public enum eFinalSaveData { FinalDate }

    public enum eLocalSaveKey { LoginType, GirlFirstlName, GirlLastlName }

    public enum eLoginType { Guest, CloudLogin, Undefine }

    public enum eLoadResourceType { Sprite, Sound, GameObject }

    public enum eAlbumType { Album_Nineteen, Album_Twenty, Undefine }

    public enum eBoyEmotionType { Emotion_01 = 1 }

    public enum eBoyLookType { DefaultLook, CoupleLook, SpecialLook, SpinOffLook }

    // Poses below 5 have look data in the boy look files.
    public enum eBoyPoseType { Pose_0, Pose_WholeBody, Pose_Couple, CoupleLook, Maintain, Undefine }

    public enum eCouplePoseType { Normal, ShoulderCouple, NowPose, Undefine }

    public enum eOldType { Default, SchoolLook }

    public enum eGirlLookType { NormalLook, CoupleLook, SpecialLook, NowLook }

    // Seven types: the loops count 0..6, and Basic (0) is the default wear.
    public enum eGirlNormalLookType { Basic, Premium, Casual, Lovely, Chic, Sporty, Event }

    // Set is slot 0 of the wear list, the pieces are 1..4.
    public enum eNormalLookParts { Set, Hair, Top, Bottom, Acc }

    public enum eGirlSpecialLookType { Special_1, Special_2, Special_3, Special_4 }

    // "<boy>_<couple look index>", in boy order: the value is saved as an int and indexes the couple look rows.
    public enum eGirlCoupleLookType
    {
        boy_1_0, boy_1_1,
        boy_2_0, boy_2_1,
        boy_3_0, boy_3_1,
        boy_4_0, boy_4_1,
        boy_5_0, boy_5_1,
        boy_6_0, boy_6_1,
        Undefine
    }

    // 0 and 1 are the normal dates, above 1 the special dates ("Name_N" wears couple look N-1).
    public enum eDateType { NormalDate_1, NormalDate_2, SpecialDate_1, SpecialDate_2, Undefine }

    public enum eScriptType
    {
        Prologue,
        Episode,
        Competition,
        NormalDate_1,
        NormalDate_2,
        SpecialDate_1,
        SpecialDate_2,
        SpinOffStory,
        Album_Nineteen,
        Album_Twenty,
        Ending,
        HappyEnding,
        NormalEnding,
        Undefine
    }

    // The six boys' endings first, in boy order, then Normal (rows of SelectEndingStoryInfo).
    public enum eEndingType { boy_1, boy_2, boy_3, boy_4, boy_5, boy_6, Normal, Undefine }

    public enum eEpisodeConcept { Spring, Summer, Autumn, Winter }

    public enum eStoryInfoType { EpisodeStoryInfo, SpecialEpisodeStoryInfo, Undefine }

    public enum eSpecialRewardType { MovAds, OfferWall, Gotya, BoyLook, GirlLook, ChargePopMovAds, Undefine }

    public enum eGotyaItemType { AlbumKey, DecoItem, InviteTicket, SpecialCloth, DecoInterior, Undefine }

    public enum eStoryObjectType
    {
        Normal,
        Message_Me,
        Message_Friend,
        Message_Image_Me,
        Message_Image_Friend,
        Message_Ring_Receive,
        Message_Ring_Send,
        Message_Script,
        Calling_Ring,
        Call,
        StoryObjectCut,
        MiniCut,
        Selection,
        Selection_Date,
        Answer,
        ElevatorOpen,
        ElevatorClose,
        ClassDoorOpen,
        ClassDoorClose,
        Memory,
        Camera,
        Illust,
        Illust_End,
        Illust_NoScript,
        Shake,
        Focus,
        Ah,
        Scar,
        Band,
        Competition,
        Prologue,
        Prologue_Nineteen,
        PrologueEndObj,
        MentBox,
        HeartScreenEffect,
        BoySchoolLookWholeBody,
        BoyIntroduceObj,
        StoryBubbleScript,
        ForceChangeLookWholeBody
    }
}
