/*
 * Runs a story page that compares the girl's current attraction percent with an NPC's value from
 * the competition info table. InitCompetition loads the table row, disables the next-page
 * collider, spawns the NPC and the girl, and fills the labels. OnStoryContinue either records win
 * rewards, queues the win story and re-enables paging, or opens the dissuade popup. That popup
 * calls back GoLoseStory or OnCheckMyStyle. The girl wins only with a strictly greater value.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StoryCompetitionObject : StoryObjectUnit
{
	/// <summary>
	/// Enum values are indexes into labelArr.
	/// </summary>
	private enum eLabel
	{
		girlAttractionValue = 0,
		npcAttractionValue = 1
	}

	public GameObject checkStyleButton;
	public GameObject m_StoryContinueButton;

	public UILabel[] labelArr;

	public GameObject girlRoot;
	public GameObject npcRoot;

	public GameObject attractionAlertObj;

	private int m_GirlCompetitionValue;
	private int m_NPCCompetitionValue;

	private CompetitionInfo m_CurCompetitionInfo;

	private string m_WinStoryFilePath = string.Empty;
	private string m_LoseStoryFilePath = string.Empty;

	public StoryCompetitionDissuadePop competitionDissuadePop;

	public void InitCompetition(string _competitionStoryNum, string _competitionNPC, string _winStoryFilePath, string _loseStoryFilePath)
	{
		m_WinStoryFilePath = _winStoryFilePath;
		m_LoseStoryFilePath = _loseStoryFilePath;

		List<CompetitionInfo> storyWorldData = new List<CompetitionInfo>();
		storyWorldData = XmlParser.Read<CompetitionInfo>(string.Format("Datas/{0}/StoryData/CompetitionInfoData", Global_Base.GetLanguageFileString_B()), false, false, false);

		// Story numbers are one-based, so "1" selects row 0; a non-numeric or out-of-range number
		// throws.
		m_CurCompetitionInfo = storyWorldData[(Convert.ToInt32(_competitionStoryNum) - 1)];

		//타일 다음 페이지 버튼 
		StorySceneManager.Instance.SetNextPageColliderEnable(false);

		// The NPC name string must match a member of eCharacterType, or Enum.Parse throws.
		CreateCharacter((CommonDefine.eCharacterType)(int)Enum.Parse(typeof(CommonDefine.eCharacterType), _competitionNPC));
		InitUI(_competitionStoryNum);
	}

	private void InitUI(string _competitionStoryNum)
	{
		int girlAttraractionValue = Singleton<GameBase>.Instance.dataManager.characterData.GetCurGrilAttractionPercent();
		labelArr[((int)eLabel.npcAttractionValue)].text = string.Format( Localization.Get("ATTRACTION_VALUE"),m_CurCompetitionInfo.npcAttractionValue);
		labelArr[((int)eLabel.girlAttractionValue)].text = string.Format( Localization.Get("ATTRACTION_VALUE"), girlAttraractionValue);
		// The alert shows whenever the girl does not beat the NPC, ties included.
		attractionAlertObj.SetActive(!isWinAttractionValue());

		CheckHudle(_competitionStoryNum, m_CurCompetitionInfo.npcAttractionValue, girlAttraractionValue);
	}

	//_competitionStoryNum < 4 개인 매력도 충족시 공용스토리 제한이 있는 스토리에서 사라짐.
	private void CheckHudle(string _competitionStoryNum, int _iNpcApeal, int _iGirlApeal)
	{
		// Only stories numbered 4 and up can block the continue path; for example, story 3 returns
		// here whatever the values are.
		int competitionNum = Convert.ToInt32(_competitionStoryNum);
		
		if(competitionNum < 4){
			return;
		}

		// With story 5, NPC 50 and girl 50, the continue button is hidden and the style button
		// moves to (0, 36), leaving style checking as the only choice.
		if (_iNpcApeal >= _iGirlApeal)
        {
        	m_StoryContinueButton.SetActive(false);
        	checkStyleButton.transform.localPosition = new Vector3(0f, 36f, 0f);
        }
	}

	private bool isWinAttractionValue()
	{
		int girlAttraractionValue = Singleton<GameBase>.Instance.dataManager.characterData.GetCurGrilAttractionPercent();
		// The comparison is strict, so equal values count as a loss.
		return (m_CurCompetitionInfo.npcAttractionValue < girlAttraractionValue);
	}


	private void CreateCharacter(CommonDefine.eCharacterType _competitionNPC)
	{
		CreateNPC(_competitionNPC);
		CreateGirl();
	}

	private void CreateNPC(CommonDefine.eCharacterType _competitionNPC)
	{
		NPCObjectUnit tempNPC = Instantiate(Singleton<GameBase>.Instance.dataManager.characterData.GetNPCUnit(_competitionNPC)) as NPCObjectUnit;
		tempNPC.transform.parent = npcRoot.transform;
		tempNPC.transform.localScale = Vector3.one;
		tempNPC.transform.localPosition = Vector3.zero;
		// The NPC's emotion comes from the table row, not from a fixed value.
		tempNPC.SetNPC(m_CurCompetitionInfo.npcEmotionNum, CommonDefine.eOldType.Default);
	}

	private void CreateGirl( )
	{
		GirlObjectUnit tempGirl = Instantiate(Singleton<GameBase>.Instance.dataManager.characterData.GetGirlUnit()) as GirlObjectUnit;
		tempGirl.transform.parent = girlRoot.transform;
		tempGirl.transform.localScale = Vector3.one;
		tempGirl.transform.localPosition = Vector3.zero;
		tempGirl.SetEmotion(0);
        tempGirl.SetChangeGirlPose(CommonDefine.eGirlLookType.NowLook, CommonDefine.eCouplePoseType.Normal, CommonDefine.eOldType.Default);
		
	}

	public void OnStoryContinue()
	{
		// Attraction is read again when the button is pressed, so a change made after
		// InitCompetition counts here.
		if (isWinAttractionValue())
		{
			SaveWinPoint();
			StorySceneManager.Instance.SaveConnectingStory(m_WinStoryFilePath);
			StorySceneManager.Instance.SetNextPageColliderEnable(true);
		}
		else
		{
			//비호감도 올려준다.
			Singleton<GameBase>.Instance.dataManager.storyData.isUseBatchLikePoint = false;
			// On a loss, the next-page collider stays disabled; paging resumes only through
			// GoLoseStory.
			CreateDissuadePop();
		}
	}

	//이겼을때 호감도 처리. 한번만 얻게 플레그 체크.
	private void SaveWinPoint()
	{
		CommonDefine.eScriptType curDramaType = Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData.scriptType;

		// Gold is saved only if no gold reward is recorded yet for this script type and story key,
		// so replaying a won competition gives no gold again.
		bool isAlreadyGet = Singleton<GameBase>.Instance.dataManager.storyData.IsAlreadyGetRewardItem(curDramaType, StorySceneManager.Instance.GetCurStoryInfo().StoryKey, CommonDefine.eGoodsType.Gold);
		if (!isAlreadyGet)
		{
			Singleton<GameBase>.Instance.dataManager.storyData.SaveScriptGold(curDramaType, StorySceneManager.Instance.GetCurStoryInfo().StoryKey, m_CurCompetitionInfo.rewardGoldValue);
		}
		
		// actorBoys and actorBoysPoint are parallel comma lists: "A,B" with "3,5" pairs A with 3
		// and B with 5.
		string[] tempActorArr = m_CurCompetitionInfo.actorBoys.Split(',');
		string[] tempMentArr = m_CurCompetitionInfo.actorBoysPoint.Split(',');
		for (int i = 0; i < tempActorArr.Length; i++)
		{
			CommonDefine.eCharacterType tempType = (CommonDefine.eCharacterType)Enum.Parse(typeof(CommonDefine.eCharacterType), tempActorArr[i]); ;
			string likeStoryNum = tempMentArr[i];
			// Like points are saved for every listed actor on each win, without the gold flag
			// check.
			Singleton<GameBase>.Instance.dataManager.storyData.SaveStoryLikePoint(tempType, likeStoryNum, curDramaType, StorySceneManager.Instance.GetCurStoryInfo().StoryKey, false);
		}
	}

	//창을 띄워서 만약 조건이 만족하면 스토리 인서트 
	private void CreateDissuadePop()
	{
		// All popup arrays come from the same row, so index i in each refers to the same boy.
		competitionDissuadePop.boyTypeArr = m_CurCompetitionInfo.actorBoys.Split(',');
		competitionDissuadePop.poseTypeArr = m_CurCompetitionInfo.dissuadeBoyPose.Split(',');
		competitionDissuadePop.emotionTypeArr = m_CurCompetitionInfo.dissuadeBoyEmotion.Split(',');
		competitionDissuadePop.dissuadeMent = m_CurCompetitionInfo.dissuadeMent;
		// The back-reference lets the popup's buttons call GoLoseStory or OnCheckMyStyle on this
		// object.
		competitionDissuadePop.competitionObj = this;
		Singleton<GameBase>.Instance.popupManager.OpenPopupForce(competitionDissuadePop, false);
	}

	public void GoLoseStory()
	{
		// Mirrors the win path in OnStoryContinue, but queues the losing story file.
		StorySceneManager.Instance.SaveConnectingStory(m_LoseStoryFilePath);
		StorySceneManager.Instance.SetNextPageColliderEnable(true);
	}

    public void OnCheckMyStyle()
	{
		// The UI flag is set before the switch to Scene_WaitRoom.
		Singleton<GameBase>.Instance.dataManager.UIdata.isOpenCloth = true;
		Singleton<GameBase>.Instance.sceneManager.OnChangeScene(CommonDefine.eScene.Scene_WaitRoom, true);
	}
}

/// <summary>
/// One row of the competition XML table. actorBoys, actorBoysPoint, dissuadeBoyPose and
/// dissuadeBoyEmotion are parallel comma-separated lists. rewardGoldValue is kept as a string and
/// passed as is to SaveScriptGold.
/// </summary>
public class CompetitionInfo
{
	public string actorBoys = string.Empty;
	public int npcAttractionValue;
	public int npcEmotionNum;
	public string actorBoysPoint = string.Empty;
	public string rewardGoldValue = string.Empty;

	public string dissuadeBoyPose = string.Empty;
	public string dissuadeBoyEmotion = string.Empty;
	public string dissuadeMent = string.Empty;
}
