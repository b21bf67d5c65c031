/*
 * Keeps the wait-room girl and the currently invited boy on screen in step with the saved invite
 * choice. On enable it subscribes to the invite events, builds or refreshes the girl, and spawns
 * the saved boy under the boy root. The invite popup writes its pick into selectBoyByInvitePop;
 * when the popup closes, EVENT_INVITEBOY makes EventInviteBoy compare that pick with the saved
 * type. It then saves, respawns or clears the boy, and moves the girl. The saved invite type in
 * characterData is the shared state that every step reads back, so it must be saved before the boy
 * is rebuilt.
 */
using UnityEngine;
using System.Collections;

public class InviteBoyManager : MonoBehaviour
{
    [SerializeField]
    GameObject m_BoyPrefabRoot;

    [SerializeField]
    GameObject m_GirlPrefabRoot;

    [HideInInspector]
    public CommonDefine.eCharacterType selectBoyByInvitePop;
    private const float ALPHASPEED = 0.03f;

    private enum eGirlPosType
    {
        Alone,
        InviteBoy,
        MAXCOUNT,
        Undefine,
    }

    /// <summary>
    /// Indexed by eGirlPosType, so it needs at least two entries: index 0 for the girl alone and
    /// index 1 for the girl beside a boy.
    /// </summary>
    public float[] girlPosX;

    private enum eTweenType
    {
        Disappear,
        Appear,
        Undefine,
    }

    public GirlObjectUnit girlUnit;

    bool m_isEndDisappear;

    BoyObjectUnit m_CurInviteBoyUnit;
    GirlObjectUnit m_CurGirlUnit;

    void OnEnable()
    {
        // The handlers are added before Init, so EVENT_CHANGE_GIRL_POSE already has this object's
        // handler when Init raises it.
        EventManager.EVENT_INVITEBOY += EventInviteBoy;
        EventManager.EVENT_CHANGE_INVITEBOY += EventChangeBoy;
        EventManager.EVENT_CHANGE_GIRL_POSE += EventChangeGirlPose;
        Init();
    }

    void OnDisable()
    {
        EventManager.EVENT_INVITEBOY -= EventInviteBoy;
        EventManager.EVENT_CHANGE_INVITEBOY -= EventChangeBoy;
        EventManager.EVENT_CHANGE_GIRL_POSE -= EventChangeGirlPose;
    }

    /// <summary>
    /// Resets the girl's emotion to 0 through the scene manager's outside-contents manager whenever
    /// the invited boy changes.
    /// </summary>
    void EventChangeBoy(bool _isChange)
    {
            WaitRoomSceneManager.Instance.outSideContents.inviteBoyMngr.SetGirlEmotion(0);
    }

    void Init()
    {
        CreateGrilObj();
        // Seeding the pick with the saved type means closing the popup without choosing finds cur
        // and select equal, so EventInviteBoy changes nothing but the girl's position and the
        // cloud save.
        selectBoyByInvitePop = Singleton<GameBase>.Instance.dataManager.characterData.GetCurInviteBoyType();
        CreateInviteBoy(Singleton<GameBase>.Instance.dataManager.characterData.GetCurInviteBoyType(), true);
    }

    void CreateGrilObj()
    {
        // On the first enable no girl exists and the else branch instantiates one; on later
        // enables the existing girl is reused and only her pose, emotion and position are
        // refreshed.
        if (m_CurGirlUnit != null)
        {
            // Any real boy type takes the pose from that boy's prefab; Undefine and girl both fall
            // back to the normal pose.
            if (!Singleton<GameBase>.Instance.dataManager.characterData.GetCurInviteBoyType().Equals(CommonDefine.eCharacterType.Undefine) &&
                !Singleton<GameBase>.Instance.dataManager.characterData.GetCurInviteBoyType().Equals(CommonDefine.eCharacterType.girl))
            {
                CommonDefine.eCharacterType inviteBoyType = Singleton<GameBase>.Instance.dataManager.characterData.GetCurInviteBoyType();
                BoyObjectUnit boyObject = Singleton<GameBase>.Instance.dataManager.characterData.GetBoyObjectUnit(inviteBoyType);
                EventManager.EVENT_CHANGE_GIRL_POSE(CommonDefine.eGirlLookType.NowLook, boyObject.couplePoseType);
            }
            else
            {
                m_CurGirlUnit.SetChangeGirlPose(CommonDefine.eGirlLookType.NowLook, CommonDefine.eCouplePoseType.Normal, CommonDefine.eOldType.Default);
            }
            m_CurGirlUnit.SetEmotion(0);
            SetGirlPositionX();
        }
        else
        {
            m_CurGirlUnit = Instantiate(girlUnit);
            m_CurGirlUnit.transform.parent = m_GirlPrefabRoot.transform;
            m_CurGirlUnit.transform.localScale = Vector3.one;
            m_CurGirlUnit.transform.localPosition = Vector3.zero;
            m_CurGirlUnit.SetChangeGirlPose(CommonDefine.eGirlLookType.NowLook, CommonDefine.eCouplePoseType.Normal, CommonDefine.eOldType.Default);
            m_CurGirlUnit.SetEmotion(0);
            SetGirlPositionX();
        }
    }

    void SetGirlPositionX()
    {
        Vector3 localPos = m_GirlPrefabRoot.transform.localPosition;
        CommonDefine.eCharacterType type = Singleton<GameBase>.Instance.dataManager.characterData.GetCurInviteBoyType();
        bool isSelectBoy = !type.Equals(CommonDefine.eCharacterType.Undefine);
        
        
        // 소녀로 잘못설정되어있을때는 예외처리
        if (type.Equals(CommonDefine.eCharacterType.girl))
        {
            isSelectBoy = false;
        }
        
        // Worked cases: Undefine gives index 0, girl gives index 0 through the check above, and
        // any other type gives index 1.
        float posX = isSelectBoy == false ? girlPosX[(int)eGirlPosType.Alone] :
                                            girlPosX[(int)eGirlPosType.InviteBoy];
        m_GirlPrefabRoot.transform.localPosition = new Vector3(posX, localPos.y, localPos.z);
    }
    
    /// <summary>
    /// Sends the boy away: clears the boy root, saves girl as the invite type, returns the girl to
    /// the normal pose, and then, through ChangeInviteBoy, raises the change event and calls
    /// CreateInviteBoy(girl), which only clears the root and returns.
    /// </summary>
    void EventResetInviteBoy()
    {
        foreach (Transform tform in m_BoyPrefabRoot.transform)
        {
            Destroy(tform.gameObject);
        }
        Singleton<GameBase>.Instance.dataManager.characterData.SaveCurInviteBoyType(CommonDefine.eCharacterType.girl);
        m_CurGirlUnit.SetChangeGirlPose(CommonDefine.eGirlLookType.NowLook, CommonDefine.eCouplePoseType.Normal, CommonDefine.eOldType.Default);
        SetGirlPositionX();        
        ChangeInviteBoy();
    }

    void EventInviteBoy()
    {
        CommonDefine.eCharacterType curBoyType = Singleton<GameBase>.Instance.dataManager.characterData.GetCurInviteBoyType();
        CommonDefine.eCharacterType selectBoyType = selectBoyByInvitePop;
        // Traces: pick girl resets; saved Undefine with pick X saves X and spawns X without a
        // particle; saved Y with pick X plays the invite particle, saves X and rebuilds through
        // ChangeInviteBoy; saved X with pick X only repositions and saves.
        if (selectBoyType.Equals(CommonDefine.eCharacterType.girl))
        {
            EventResetInviteBoy();
        }
        else
        {
            if (curBoyType.Equals(CommonDefine.eCharacterType.Undefine))
            {
                Singleton<GameBase>.Instance.dataManager.characterData.SaveCurInviteBoyType(selectBoyType);
                CreateInviteBoy(selectBoyType, true);
            }
            else if (!curBoyType.ToString().Equals(selectBoyType.ToString()))
            {
                Singleton<GameBase>.Instance.commonParticleManager.PlaySystemParticle(CommonParticleManager.eCommonParticle.InviteBoy);
                Singleton<GameBase>.Instance.dataManager.characterData.SaveCurInviteBoyType(selectBoyType);
                ChangeInviteBoy();
            }
            SetGirlPositionX();
            Singleton<GameBase>.Instance.dataManager.SaveCloud();
        }
    }

    void CreateInviteBoy(CommonDefine.eCharacterType _type, bool _isForceShow = false)
    {
        // Clearing first means only the new boy stays under the root once Unity runs its
        // end-of-frame destroys, and Undefine or girl leave the root empty.
        foreach (Transform tform in m_BoyPrefabRoot.transform)
        {
            Destroy(tform.gameObject);
        }
      
        if (_type.Equals(CommonDefine.eCharacterType.Undefine) ||
            _type.Equals(CommonDefine.eCharacterType.girl))
            return;

        BoyObjectUnit boyObjectUnit = Singleton<GameBase>.Instance.dataManager.characterData.GetBoyObjectUnit(_type);

        BoyObjectUnit curBoy = Instantiate(boyObjectUnit);
        curBoy.transform.parent = m_BoyPrefabRoot.transform;
        curBoy.transform.localScale = Vector3.one;
        curBoy.transform.localPosition = Vector3.zero;
        m_CurInviteBoyUnit = curBoy;

        // The new boy starts in the couple pose at emotion 0, and the girl is told to match that
        // boy's couplePoseType.
        m_CurInviteBoyUnit.SetPose(CommonDefine.eBoyPoseType.Pose_Couple, true);
        curBoy.SetEmotion(0);
        EventManager.EVENT_CHANGE_GIRL_POSE(CommonDefine.eGirlLookType.NowLook, curBoy.couplePoseType);
    }
        
    void EventChangeGirlPose(CommonDefine.eGirlLookType _lookType, CommonDefine.eCouplePoseType _poseType)
    {
    }

    void ShowBoyEffect(float _from, float _to)
    {
        StartCoroutine(SpriteAlphaEffect(null, _from, _to));
    }

    public void SetBoyEmotion(int _emotionNum)
    {
        // No boy is spawned when the saved type is Undefine or girl, so emotion requests from the
        // ment bubbles are ignored then.
        if (m_CurInviteBoyUnit == null)
        {
            return;
        }
        m_CurInviteBoyUnit.SetEmotion(_emotionNum);
    }

    public void SetGirlEmotion(int _emotioNum)
    {
        // Builds the girl on demand so that SetEmotion below always has an instance.
        if (m_CurGirlUnit == null)
        {
            CreateGrilObj();
        }
        m_CurGirlUnit.SetEmotion(_emotioNum);
    }

    IEnumerator SpriteAlphaEffect(UI2DSprite _sprite, float _from, float _to)
    {
        CreateInviteBoy(Singleton<GameBase>.Instance.dataManager.characterData.GetCurInviteBoyType(), true);
        yield return null;
    }

    void ChangeInviteBoy()
    {
        // The event goes out before the boy is rebuilt; its handlers read the type that the
        // callers have already saved.
        EventManager.EVENT_CHANGE_INVITEBOY(true);
        CreateInviteBoy(Singleton<GameBase>.Instance.dataManager.characterData.GetCurInviteBoyType(), true);
    }
}
