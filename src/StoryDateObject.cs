/*
 * Shows an end-of-story panel that offers a date with a chosen boy. It stores the boy in character
 * data, fills the localized name and message picked by the boy's enum number, and spawns the boy.
 * ESC is disabled while the panel is enabled. OnGoDatePage turns ESC back on, ends the story and
 * asks for Scene_SelectDate.
 */
using UnityEngine;
using System;

public class StoryDateObject : StoryEndObjectController
{
	private enum eLabel
	{
		dateMent = 0,
		Name = 1,

		MAXCOUNT = 2,
		Undefine = 3,
	}

	public UILabel[] labelArr;

	public GameObject boyRoot;

	public UILabel m_NameLabel_En;

	private CommonDefine.eCharacterType m_CurDateBoyType = CommonDefine.eCharacterType.Undefine;

	void OnEnable()
    {
		Singleton<GameBase>.Instance.backManager.isDontUseESC = true;
    }

    //StoryMAnager 에서 호출 받아서 값 넣는다.
    public void SetDateObj(CommonDefine.eCharacterType _boyType)
    {
		Singleton<GameBase>.Instance.dataManager.characterData.selectDateBoy = _boyType;
	
        m_CurDateBoyType = _boyType;

        // Keys use the numeric enum value; for example, a value of 2 gives "DATE_TEXT_BOY_2" and
        // "BOY_NAME_2".
        string dateMentText = String.Format("DATE_TEXT_BOY_{0}", (int)_boyType);
        string boyName = String.Format("BOY_NAME_{0}", (int)_boyType);

        m_NameLabel_En.text = Localization.Get(boyName);

        labelArr[((int)eLabel.Name)].text = Localization.Get(boyName);

        // Both name labels get the same text; only which one is visible depends on the language.
        if( Singleton<GameBase>.Instance.m_Lang == SystemLanguage.English )
        {
            labelArr[( int )eLabel.Name].gameObject.SetActive( false );
            m_NameLabel_En.gameObject.SetActive( true );
        }
        else
        {
            labelArr[( int )eLabel.Name].gameObject.SetActive( true );
            m_NameLabel_En.gameObject.SetActive( false );
        }

        labelArr[(int)eLabel.dateMent].text = Localization.Get(dateMentText);

        CreateBoy(_boyType);
    }

    private void CreateBoy(CommonDefine.eCharacterType _boyType)
    {
        BoyObjectUnit tempBoy = Instantiate( Singleton<GameBase>.Instance.dataManager.characterData.GetBoyObjectUnit(_boyType) ) as BoyObjectUnit;
        tempBoy.transform.parent = boyRoot.transform;
        tempBoy.transform.localScale = Vector3.one;
        tempBoy.transform.localPosition = Vector3.zero;
        // The boy is always shown in the whole-body pose.
        tempBoy.SetPose(CommonDefine.eBoyPoseType.Pose_WholeBody, false);
    }

    public void OnGoDatePage()
    {
		// ESC is turned back on before the story ends and the scene change is requested.
		Singleton<GameBase>.Instance.backManager.isDontUseESC = false;
		StorySceneManager.Instance.EndStory(false);
		EventManager.EVENT_STORY_END_OBJECT_CLOSE.Invoke(CommonDefine.eScene.Scene_SelectDate);
    }
}
