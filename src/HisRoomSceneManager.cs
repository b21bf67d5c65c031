/*
 * Builds the room scene for the character stored as hisRoomCharacter when the scene is enabled. It
 * sets the room name label and the bundle background, places the boy, creates one spin-off item
 * unit per JSON entry, then starts the boy's lines, his music and the spin-off story. Instance
 * returns the scene object if one exists, or attaches a new component to a GameObject found or
 * created under the type's name.
 */
using UnityEngine;
using MelviRia;

public class HisRoomSceneManager : RSceneController {

    private enum eScenePopType
    {
        SelectHisRoomPop,
        Undefine,
    }

    private const string BG_FILE_HEADER = "room_p11_{0}";

    private const string BOY_NAME_HEADER = "FRIENDLY_NAME_{0}";

    private const string BOY_SPRITE_HEADER = "sel_p11_{0}";

    private static HisRoomSceneManager _instance;
    
    public UI2DSprite roomBG;

    public RPopupController[] curScenePopArr;

    public UILabel roomNameLabel;

    public GameObject boyRoot;

    /// <summary>
    /// Read from character data in InitObject. Every later step uses it for names, paths and music.
    /// </summary>
    private CommonDefine.eCharacterType m_CurCharacterType;

    public SpinOffItemUnit itemUnit;

    public GameObject spinOffUnitRoot;

    public UIGrid spinOffUnitGrid;

    public HisRoomBoyMentManager boyMentMng;

    public SpinOffStoryManager storyMng;

    public static HisRoomSceneManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // The lookup first searches loaded objects for this component. It only falls back
                // to a named GameObject when none is found.
                _instance = (HisRoomSceneManager)GameObject.FindObjectOfType(typeof(HisRoomSceneManager));
                if (_instance == null)
                {
                    string goName = typeof(HisRoomSceneManager).ToString();
                    GameObject go = GameObject.Find(goName);
                    if (go == null)
                    {
                        go = new GameObject();
                        go.name = goName;
                    }
                    _instance = go.AddComponent<HisRoomSceneManager>();
                }
            }

            return _instance;
        }
    }


    public override void SceneEnable()
    {
        base.SceneEnable();
        InitObject();
    }

    
    private void InitObject()
    {
        AudioController.Play("wooddoor");
        m_CurCharacterType = Singleton<GameBase>.Instance.dataManager.characterData.hisRoomCharacter;
        
        string boyName = Localization.Get(string.Format(BOY_NAME_HEADER, m_CurCharacterType.ToString()));
        string hisRoomName = string.Format(Localization.Get("HIS_ROOM_NAME"), boyName);

        roomNameLabel.text = hisRoomName;
        
        // The background number is the enum value plus one. For example, value 0 gives
        // "room_p11_1".
        string bgName = string.Format(BG_FILE_HEADER, (int)m_CurCharacterType + 1);
        Singleton<GameBase>.Instance.bundleManager.SetSpriteAsset(roomBG, bgName, BundleManager.BundleName.bg, true);

        // The boy must be created before SetItemUnit and SetBoyMent, because both receive this
        // instance.
        BoyObjectUnit curBoy = SetBoyObject();

        SetItemUnit(curBoy);

        boyMentMng.SetBoyMent(m_CurCharacterType, curBoy);

        SetHisBGM();

        storyMng.SetSpinOffStory();
    }

    public void ShowStoryOpenToast()
    {
        storyMng.ShowToast();
    }

    private void SetHisBGM()
    {
        AudioController.PlayMusic(Singleton<GameBase>.Instance.dataManager.characterData.GetBoyBGM(m_CurCharacterType));
    }

    public void OnChangeOtherRoomBtn()
    {
        // Opens the room-selection popup stored at array index 0 (SelectHisRoomPop).
        Singleton<GameBase>.Instance.popupManager.OpenPopupForce(curScenePopArr[(int)eScenePopType.SelectHisRoomPop],false);
    }

    private void SetItemUnit(BoyObjectUnit _curBoyUnit)
    {
        // This has the same path shape as the special-look data, but with SpinOffLook. It gives
        // "JsonDatas/<lang>/BoySpinOffLook/SpinOffLook_<boyType>".
        string spinItemJson = string.Format("JsonDatas/{3}/Boy{0}/{1}_{2}", CommonDefine.eBoyLookType.SpinOffLook, CommonDefine.eBoyLookType.SpinOffLook, m_CurCharacterType, Global_Base.GetLanguageFileString_B());

        JSONObject curItemJsonObj = Singleton<GameBase>.Instance.dataManager.GetJsonData(spinItemJson);

        for (int i = 0; i < curItemJsonObj.Count; i++)
        {
            SpinOffItemUnit curItem = Instantiate(itemUnit) as SpinOffItemUnit;
            // Each unit is parented under spinOffUnitRoot with position and scale reset, so the
            // grid can lay it out.
            curItem.transform.parent = spinOffUnitRoot.transform;
            curItem.transform.localPosition = Vector3.zero;
            curItem.transform.localScale = Vector3.one;

            // These JSON values are passed on with their surrounding quotes, unlike elsewhere
            // where they are trimmed.
            string spinOffState = curItemJsonObj[i]["Shop_Info"]["IconSpriteName"].ToString();
            string spinOffCost = curItemJsonObj[i]["Shop_Info"]["BuyValue"].ToString();

            string spinOffPageImageName = string.Empty;
            curItem.SetItem(m_CurCharacterType, i, spinOffState, spinOffCost, _curBoyUnit, spinOffPageImageName);
        }

        // The grid repositions its children once all units have been added.
        spinOffUnitGrid.repositionNow = true;
    }


    private BoyObjectUnit SetBoyObject()
    {
        BoyObjectUnit curBoy = Instantiate(Singleton<GameBase>.Instance.dataManager.characterData.GetBoyObjectUnit(m_CurCharacterType)) as BoyObjectUnit;
        curBoy.transform.parent = boyRoot.transform;
        curBoy.transform.localScale = Vector3.one;
        curBoy.transform.localPosition = Vector3.zero;

        // The new boy starts in Pose_0. HisRoomBoyMentManager later changes it.
        curBoy.SetPose(CommonDefine.eBoyPoseType.Pose_0, false);

        return curBoy;
    }
}
