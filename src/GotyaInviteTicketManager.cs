/*
 * Manages invite-ticket draws, one per boy character type, and the saved "<type>_isInvite" flag
 * behind each. SetInviteManager rebuilds the eligible list from types 0 to 5, leaving out types
 * already flagged and types already drawn but not yet saved. Each draw adds its type to
 * compGotyaInviteBoyTypeList. EventSaveGotyaItem writes "true" for those pending types,
 * EventRemoveResultItem writes "false" for them, and both removal and reset clear the pending
 * list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class GotyaInviteTicketManager : GotyaItemController 
{
    private const string TICKET_SPRITE_NAME = "ticket_{0}";

    private List<CommonDefine.eCharacterType> inviteBoyTypeList = new List<CommonDefine.eCharacterType>();

    private GotyaItemInfo itemInfo = new GotyaItemInfo();

    /// <summary>
    /// Types drawn since the last reset or removal. SetInviteManager skips these, so a type appears
    /// here at most once.
    /// </summary>
    private List<CommonDefine.eCharacterType> compGotyaInviteBoyTypeList = new List<CommonDefine.eCharacterType>();


    protected override void EventSaveGotyaItem()
    {
        base.EventSaveGotyaItem();

        Debug.Log("==========================compGotyaInviteBoyTypeList Count : " + compGotyaInviteBoyTypeList.Count);

        // A type whose flag already reads active is skipped. Otherwise its key, such as
        // "T_isInvite" for a type named T, is saved as "true".
        for (int i = 0; i < compGotyaInviteBoyTypeList.Count; i++)
        {
            CommonDefine.eCharacterType curType = compGotyaInviteBoyTypeList[i];

            bool isInviteActive = Singleton<GameBase>.Instance.dataManager.GetBooleanByKey("false", new string[] { curType.ToString(), "_isInvite" });
            if (isInviteActive)
            {
                continue;
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(compGotyaInviteBoyTypeList[i]);
                sb.Append("_isInvite");
                Singleton<GameBase>.Instance.dataManager.SaveCurData(sb.ToString(), "true");
            }
        }
    }


    protected override void EventResetSaveGotyaItem()
    {
        base.EventResetSaveGotyaItem();

        compGotyaInviteBoyTypeList.Clear();
    }


    protected override void EventRemoveResultItem()
    {
        base.EventRemoveResultItem();

        RemovePrevItems();
    }


    private void RemovePrevItems()
    {
        // Reverses the pending draws by saving "false" under each type's key, then empties the
        // pending list.
        if (compGotyaInviteBoyTypeList.Count > 0)
        {
            for (int i = 0; i < compGotyaInviteBoyTypeList.Count; i++)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(compGotyaInviteBoyTypeList[i]);
                sb.Append("_isInvite");
                Singleton<GameBase>.Instance.dataManager.SaveCurData(sb.ToString(), "false");
            }

            compGotyaInviteBoyTypeList.Clear(); 
        }
    }


    /// <summary>
    /// Returns true when no type is left to draw, counting pending draws as held.
    /// </summary>
    public override bool CheckHaveAllItem()
    {
        base.CheckHaveAllItem();
        
        SetInviteManager();

        if (inviteBoyTypeList.Count <= 0)
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// Needs at least one eligible type. CheckHaveAllItem returns false exactly when one exists.
    /// The same itemInfo object is filled and returned on every call, so each draw overwrites the
    /// previous result.
    /// </summary>
    public GotyaItemInfo DoInviteTicketGotya()
    {
        SetInviteManager();

        // Random.Range with int arguments excludes the upper bound, so the index is always a valid
        // position in the list.
        int randTicketIndex = UnityEngine.Random.Range(0, inviteBoyTypeList.Count);

        // The sprite uses the type's numeric value. For example, value 3 gives "ticket_3".
        itemInfo.iconSpriteName = string.Format(TICKET_SPRITE_NAME, (int)inviteBoyTypeList[randTicketIndex]);
        itemInfo.itemName = string.Format(Localization.Get("INVITE_TICKET_NAME"), Singleton<GameBase>.Instance.dataManager.characterData.GetBoyName(inviteBoyTypeList[randTicketIndex]));

        itemInfo.typeName = Localization.Get("ITEM_TYPE_1");

        Debug.Log("=============!!!!!!!!!!!!!!!!!!!!!!!!! randTicketIndex : " + randTicketIndex);

        compGotyaInviteBoyTypeList.Add(inviteBoyTypeList[randTicketIndex]);

        return itemInfo;
    }


    private void SetInviteManager()
    {
        inviteBoyTypeList.Clear();

        // Only enum values 0 to 5 are considered, and each is cast straight to a character type.
        for (int i = 0; i < 6; i++)
        {
            CommonDefine.eCharacterType curBoyType = (CommonDefine.eCharacterType)i;

            bool isInviteActive = Singleton<GameBase>.Instance.dataManager.GetBooleanByKey("false", new string[] { curBoyType.ToString(), "_isInvite" });
            if (!isInviteActive && !compGotyaInviteBoyTypeList.Contains(curBoyType))
            {
                inviteBoyTypeList.Add((CommonDefine.eCharacterType)i);
            }
        }

    }
}
