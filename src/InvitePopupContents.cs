/*
 * One cell in the invite popup, showing a boy's picture and one of three buttons for its state.
 * The cells talk to one another through the ACTION_SELECT_INVITEBOY broadcast. Pressing a cell's
 * invite button tells every cell which boy is chosen: the matching cell becomes NowApply and
 * records the pick on the scene's InviteBoyManager, while the other owned cells switch back to
 * CanInvite. Boys the player does not own stay DontHave and ignore the broadcast.
 */
using UnityEngine;


public class InvitePopupContents : MonoBehaviour
{
    /// <summary>
    /// The values double as indices into m_Btns, so the buttons must be ordered NowApply, DontHave,
    /// CanInvite; Undefine matches no button and hides them all.
    /// </summary>
    public enum eInviteType
    {
        NowApply,
        DontHave,
        CanInvite,
        Undefine,
    }

    [SerializeField]
    UISprite m_CharacterSprite;

    [SerializeField]
    GameObject[] m_Btns;

    CommonDefine.eCharacterType m_BoyType;
    eInviteType m_CurInviteType;

    GameObject m_CurBoyObject;

    void OnEnable()
    {
        EventManager.ACTION_SELECT_INVITEBOY += ActionSelectInviteBoy;
    }

    void OnDisable()
    {
        EventManager.ACTION_SELECT_INVITEBOY -= ActionSelectInviteBoy;
    }

    void ActionSelectInviteBoy(CommonDefine.eCharacterType _boyType)
    {

        // A boy the player does not own never reacts to a selection, so its locked button stays
        // up.
        if (m_CurInviteType.Equals(eInviteType.DontHave))
            return;

        if (_boyType.Equals(m_BoyType))
        {
            SetInviteBtn(eInviteType.NowApply);
            WaitRoomSceneManager.Instance.inviteBoyMng.selectBoyByInvitePop = _boyType;
        }
        else if (_boyType.Equals(CommonDefine.eCharacterType.girl)) // 키우던 친구에게 돌려보낼때는 소녀 타입 
        {
            WaitRoomSceneManager.Instance.inviteBoyMng.selectBoyByInvitePop = CommonDefine.eCharacterType.girl;
        }
        else
        {
            SetInviteBtn(eInviteType.CanInvite);            
        }
    }

    public void SetBoyContents(CommonDefine.eCharacterType _boyType, string _spriteName)
    {
        m_BoyType = _boyType;
        m_CharacterSprite.spriteName = _spriteName;
        // Ownership is a stored boolean keyed by this boy type, with "false" as its default; an
        // owned boy shows NowApply only if it is also the saved invite type.
        bool isInvite = Singleton<GameBase>.Instance.dataManager.GetBooleanByKey("false", _boyType.ToString() ,"_isInvite");
        CommonDefine.eCharacterType CurInviteType = Singleton<GameBase>.Instance.dataManager.characterData.GetCurInviteBoyType();

        if (isInvite)
        {
            if (CurInviteType.Equals(m_BoyType))
            {
                SetInviteBtn(eInviteType.NowApply);
            }
            else
            {
                SetInviteBtn(eInviteType.CanInvite);
            }
        }
        else
        {
            SetInviteBtn(eInviteType.DontHave);
        }
    }

    void SetInviteBtn(eInviteType _inviteType)
    {
        m_CurInviteType = _inviteType;

        for (int i = 0; i < m_Btns.Length; i++)
        {
            // Turns on the one button whose index equals the state and turns off all the others.
            m_Btns[i].SetActive(i == (int)_inviteType);
        }
    }

    public void OnInviteBtn()
    {
        switch (m_CurInviteType)
        {
            case eInviteType.CanInvite:
                EventManager.ACTION_SELECT_INVITEBOY(m_BoyType);
                AudioController.Play("effect_invite");
                break;
            case eInviteType.DontHave:
                break;
            case eInviteType.NowApply:
                AudioController.Play("effect_invite");                      
                EventManager.ACTION_SELECT_INVITEBOY(CommonDefine.eCharacterType.girl);
                SetInviteBtn(eInviteType.CanInvite);
                break;
            default:

                break;
        }

        // Prints the saved type, which stays the same until the popup closes and EventInviteBoy
        // saves the pick.
        Debug.Log("===================inviteBoyType : " + Singleton<GameBase>.Instance.dataManager.characterData.GetCurInviteBoyType());
    }

    public void DestroyCurChild()
    {
       
    }
}
