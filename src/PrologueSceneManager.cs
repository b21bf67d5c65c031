/*
 * Starts the prologue as soon as the object is enabled: it registers the prologue script path and
 * a story info with story type Prologue in the story data, then changes to the story scene. A
 * static Instance resolves the controller lazily, in the same way as the mini story scene manager.
 */
using UnityEngine;

public class PrologueSceneManager : RSceneController {
  //==============Setting Variable=============
    private static PrologueSceneManager _instance;

    //==============Public Method===============
    void OnEnable()
    {
        // Enabling is the only trigger in this class, so each enable registers the data and
        // requests the scene change again.
        GoStoryPage();
    }
    public void GoStoryPage()
    {
        //Script Path
        //Script Package Type
        string _strPath = string.Format("Datas/{0}/PrologueData/PrologueStory", Global_Base.GetLanguageFileString_B());
        // The path and info are stored before the scene change, so the story scene reads prologue
        // data for the current language.
        Singleton<GameBase>.Instance.dataManager.storyData.SetStoryResourceData(CommonDefine.eScriptType.Prologue, _strPath, CommonDefine.eStoryInfoType.SpecialEpisodeStoryInfo, GetCurStoryInfo());

        Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_Story, true);
    }
    private StoryInfo GetCurStoryInfo()
    {
        // Only StoryType is filled in; every other field keeps its default.
        StoryInfo _stInfo = new StoryInfo();
        _stInfo.StoryType = CommonDefine.eScriptType.Prologue.ToString();

        return _stInfo;
    }
    #region SCENE_UTILITY
    /// <summary>
    /// The controller is found in the scene on first use. If none exists, the component is added to
    /// an object named after the type, and that object is created when missing. The result is
    /// cached in _instance.
    /// </summary>
    public static PrologueSceneManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (PrologueSceneManager)FindObjectOfType(typeof(PrologueSceneManager));
                if (_instance == null)
                {
                    string classString = typeof(PrologueSceneManager).ToString();
                    GameObject obj = GameObject.Find(classString);
                    if (obj == null)
                    {
                        obj = new GameObject();
                        obj.name = classString;
                    }
                    _instance = obj.AddComponent<PrologueSceneManager>();
                }
            }
            return _instance;
        }
    }
    #endregion
}
