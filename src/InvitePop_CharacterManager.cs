/*
 * Invite popup that lays out one selectable cell per configured boy and applies the choice when it
 * closes. Each cell is set up from its InviteBoyInfo entry and placed on a grid. Closing raises
 * EVENT_INVITEBOY, which has InviteBoyManager act on the pick the cells left in
 * selectBoyByInvitePop.
 */
using UnityEngine;

public class InvitePop_CharacterManager : RPopupController
{
    [System.Serializable]
    public class InviteBoyInfo
    {
        public CommonDefine.eCharacterType boyType = CommonDefine.eCharacterType.Undefine;
        public string spriteName = string.Empty;
    }

    [SerializeField]
    InviteBoyInfo[] m_InviteBoyInfo;

    [SerializeField]
    GameObject m_CharacterRoot;

    [SerializeField]
    InvitePopupContents m_ContentsPrefab;

    [SerializeField]
    Vector2 m_ContentsGrid;

    [SerializeField]
    int m_LineContentsCount = 3;
    
    private void OnEnable()
    {
        CreateCharacterContents();
    }

    public override void OnClosePopup()
    {
        base.OnClosePopup();
        // Raised after the base close, so every way of closing, including the shop button below,
        // applies the current pick.
        EventManager.EVENT_INVITEBOY();
    }

    void CreateCharacterContents()
    {
        Vector2 contentsPos = new Vector2(0f, 0f);
        int line = 0;
        for (int i = 0; i < m_InviteBoyInfo.Length; i++)
        {
            if (i != 0)
            {
                // Wraps to a new row every m_LineContentsCount cells, so the value must be above
                // zero. With 3 and a grid of (200,150): cell 0 at (0,0), cell 1 at (200,0), cell 2
                // at (400,0), cell 3 at (0,-150).
                if (i % m_LineContentsCount == 0)
                {
                    contentsPos.x = 0f;
                    contentsPos.y -= m_ContentsGrid.y;
                    line++;
                }
                else
                {
                    contentsPos.x += m_ContentsGrid.x;
                }
            }
            InvitePopupContents curContents = Instantiate(m_ContentsPrefab);
            curContents.SetBoyContents(m_InviteBoyInfo[i].boyType, m_InviteBoyInfo[i].spriteName);
            curContents.transform.parent = m_CharacterRoot.transform;
            curContents.transform.localScale = Vector3.one;
            curContents.transform.localPosition = new Vector3(contentsPos.x, contentsPos.y, 0f);
        }
    }

    public void OnGoToGotyaPage()
    {
        OnClosePopup();
        Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_Gotya, true);
    }
}
