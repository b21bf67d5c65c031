/*
 * Scene controller for the mini stories. Enabling the scene shows the waiting-room page. A story
 * button then switches to the story page and tells the story page controller which story to start.
 * Visibility is controlled by comparing each page controller's pageType with the requested page.
 * Other scripts reach the controller through the lazily resolved static Instance.
 */
using UnityEngine;

public class MiniStorySceneManager : RSceneController {
    /// <summary>
    /// These values are compared with MiniStoryPageController.pageType to decide which page objects
    /// are active.
    /// </summary>
    public enum ePageType
    {
        WaitRoom = 0,
        MiniStory,
        Undefine,
    }

    /// <summary>
    /// Member names are what MiniStoryPageController parses from a row's ScriptType text.
    /// </summary>
    public enum eScriptType
    {
        Talk = 0,
        Narration,
        Undefine,
    }

    //==============Setting Variable=============
    private static MiniStorySceneManager _instance;

    //-----------Object Variable-----------------
    public MiniStoryPageController[] pageGroupArr;      //0 : WaitRoom, 1 : MiniStory
    public MiniStoryPageController miniStoryPageCtrl;

    #region SCENE_UTILITY
    /// <summary>
    /// The controller is found in the scene on first use. If none exists, the component is added to
    /// an object named after the type, and that object is created when missing. The result is
    /// cached in _instance.
    /// </summary>
    public static MiniStorySceneManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (MiniStorySceneManager)FindObjectOfType(typeof(MiniStorySceneManager));
                if (_instance == null)
                {
                    string classString = typeof(MiniStorySceneManager).ToString();
                    GameObject obj = GameObject.Find(classString);
                    if (obj == null)
                    {
                        obj = new GameObject();
                        obj.name = classString;
                    }
                    _instance = obj.AddComponent<MiniStorySceneManager>();
                }
            }
            return _instance;
        }
    }
    #endregion


    /// <summary>
    /// Every scene enable returns to the waiting room, whatever page was open before.
    /// </summary>
    public override void SceneEnable()
    {
        base.SceneEnable();
        InitPageObj();
    }
    //==============Public Method===============
    private void InitPageObj()
    {
        SetPageVisible(ePageType.WaitRoom);
    }
    public void OnStoryBtn(int _storyNum)
    {
        //Open Page
        SetPageVisible(ePageType.MiniStory);

        // The story page is activated before the story is started.
        miniStoryPageCtrl.InitStoryObject(_storyNum);
    }

    public void SetPageVisible(ePageType _openPageType)
    {
        // Each page controller is active only if its pageType equals the requested one; two pages
        // with the same type would both show.
        for (int i = 0; i < pageGroupArr.Length; i++)
        {
            pageGroupArr[i].gameObject.SetActive(pageGroupArr[i].pageType.Equals(_openPageType));
        }
    }

    #region BTN_FUNC
    public void OnBackPage()
    {
        // Back navigation is delegated to the shared back manager.
        Singleton<GameBase>.Instance.backManager.GoBackPage();
    }
    #endregion
}
