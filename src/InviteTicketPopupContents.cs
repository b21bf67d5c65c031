/*
 * One cell in the invite-ticket list, showing a boy's picture and a button for its state. Boys the
 * player already owns show NowApply and ignore every broadcast. The others start at
 * UseInviteTicket. Pressing one sends ACTION_SELECT_TICKET_INVITEBOY, so the chosen cell becomes
 * Select and every other unowned cell drops back to UseInviteTicket, leaving at most one unowned
 * cell selected.
 */
using UnityEngine;

public class InviteTicketPopupContents : MonoBehaviour
{
    /// <summary>
    /// Also used as indices into m_Btns, so the buttons must be ordered NowApply, UseInviteTicket,
    /// Select.
    /// </summary>
    public enum eInviteTicketType
    {
        NowApply,
        UseInviteTicket,
        Select,
        Undefine,
    }

    [SerializeField]
    UISprite m_CharacterSprite;

    [SerializeField]
    GameObject[] m_Btns;

    CommonDefine.eCharacterType m_BoyType;
    eInviteTicketType m_CurInviteType;

    GameObject m_CurBoyObject;

    void OnEnable()
    {
        EventManager.ACTION_SELECT_TICKET_INVITEBOY += ActionSelectInviteBoy;
    }

    void OnDisable()
    {
        EventManager.ACTION_SELECT_TICKET_INVITEBOY -= ActionSelectInviteBoy;
    }

    void ActionSelectInviteBoy(CommonDefine.eCharacterType _boyType)
    {

        if (m_CurInviteType.Equals(eInviteTicketType.NowApply))
            return;

        // If cell A is selected and then cell B is pressed, A gets B's type and falls back to
        // UseInviteTicket, while B becomes Select.
        if (_boyType.Equals(m_BoyType))
        {
            SetInviteBtn(eInviteTicketType.Select);
        }
        else
        {
            SetInviteBtn(eInviteTicketType.UseInviteTicket);
        }
    }

    public void SetBoyContents(CommonDefine.eCharacterType _boyType, string _spriteName)
    {
        m_BoyType = _boyType;
        m_CharacterSprite.spriteName = _spriteName;
        // This reads the same stored ownership flag that the invite popup uses.
        bool isInvite = Singleton<GameBase>.Instance.dataManager.GetBooleanByKey("false", _boyType.ToString(), "_isInvite");


        if (isInvite)
        {
            SetInviteBtn(eInviteTicketType.NowApply);
        }
        else
        {
            SetInviteBtn(eInviteTicketType.UseInviteTicket);
        }
    }

    void SetInviteBtn(eInviteTicketType _inviteType)
    {
        m_CurInviteType = _inviteType;

        for (int i = 0; i < m_Btns.Length; i++)
        {
            m_Btns[i].SetActive(i == (int)_inviteType);
        }
    }

    public void OnSelect()
    {
        switch (m_CurInviteType)
        {
            case eInviteTicketType.NowApply:
                break;
            case eInviteTicketType.UseInviteTicket:
                EventManager.ACTION_SELECT_TICKET_INVITEBOY(m_BoyType);
                // Sets Select directly as well as through the broadcast, which this cell also
                // receives while it is enabled.
                SetInviteBtn(eInviteTicketType.Select);
                AudioController.Play("effect_invite");
                break;
            case eInviteTicketType.Select:
                AudioController.Play("effect_invite");
                break;
            default:

                break;
        }
    }
}
