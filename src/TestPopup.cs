/*
 * Debug popup that only does work in test mode. On enable it loads the episode story list once and
 * shows the current episode, gold and Gotya ticket counts. The next and previous buttons move the
 * current episode number in storyData by one within the list bounds, then point the story index at
 * that list entry. The add and sub buttons change gold by 500 and Gotya tickets by 10 and refresh
 * the labels.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestPopup : MonoBehaviour 
{
	public UILabel episodeInfoLabel;
	public UILabel goldInfoLabel;
	public UILabel gotyaInfoLabel;
	public GameObject testPop;
	public GameObject testBtn;
	private List<StoryInfo> storyInfoList = new List<StoryInfo>();
	void OnEnable()
	{
		// Outside test mode nothing is loaded, and the labels keep whatever text they already had.
		if(!Singleton<GameBase>.Instance.isTestMode)
		{
			return;
		}
		
		InitData();
	}

	void InitData()
	{
		LoadEpiStory();

		// The current episode number is parsed as an int and used directly as a list index, so it
		// must lie between 0 and Count-1.
		SetEpisodeInfoLabel(int.Parse(Singleton<GameBase>.Instance.dataManager.storyData.GetCurEpisodeNum()));

		SetGoldInfoLabel();

		SetGotyaInfoLabel();
	}

	void LoadEpiStory()
	{
		// The list is loaded only once per component; later enables reuse it.
		if (this.storyInfoList.Count > 0)
		{
			return;
		}

		this.storyInfoList = XmlParser.Read<StoryInfo>(string.Format("Datas/{0}/EpisodeStoryInfo", Global_Base.GetLanguageFileString_B()), false, false, false);
	}

	public void GoNextStory()
	{
		int _curStoryIndex = int.Parse(Singleton<GameBase>.Instance.dataManager.storyData.GetCurEpisodeNum());
		// With 20 entries, index 19 stops here, while index 18 advances to 19.
		if(_curStoryIndex >= storyInfoList.Count-1)
		{
			Debug.Log("curStoryIndex >= storyInfoList.Count : true");
			return;
		}

		_curStoryIndex++;

		Singleton<GameBase>.Instance.dataManager.storyData.SetCurEpisodeNum(_curStoryIndex);

		Debug.LogFormat("_index : {0}/_storyType : {1}/_storyNum : {2}/_storyKey : {3}", 
		                0, 
						CommonDefine.eScriptType.Episode.ToString(),
						this.storyInfoList[_curStoryIndex].StoryNum,
						this.storyInfoList[_curStoryIndex].StoryKey);
		// This method passes the Episode name as the story type, whereas GoPrevStory passes the
		// entry's own StoryType.
		Singleton<GameBase>.Instance.dataManager.storyData.SetStoryIndex
			(0, 
			 CommonDefine.eScriptType.Episode.ToString(),
			 this.storyInfoList[_curStoryIndex].StoryNum,
			 this.storyInfoList[_curStoryIndex].StoryKey);

		SetEpisodeInfoLabel(_curStoryIndex);
	}

	public void GoPrevStory()
	{
		int _curStoryIndex = int.Parse(Singleton<GameBase>.Instance.dataManager.storyData.GetCurEpisodeNum());
		// Index 0 is the lowest episode, so going back stops there.
		if(_curStoryIndex < 1)
		{
			Debug.Log("curStoryIndex < 1 : true");
			return;
		}
		
		_curStoryIndex--;

		Singleton<GameBase>.Instance.dataManager.storyData.SetCurEpisodeNum(_curStoryIndex);

		Debug.LogFormat("_index : {0}/_storyType : {1}/_storyNum : {2}/_storyKey : {3}", 
		                0, 
						this.storyInfoList[_curStoryIndex].StoryType,
						this.storyInfoList[_curStoryIndex].StoryNum,
						this.storyInfoList[_curStoryIndex].StoryKey);
		Singleton<GameBase>.Instance.dataManager.storyData.SetStoryIndex
			(0, 
			  this.storyInfoList[_curStoryIndex].StoryType,
			  this.storyInfoList[_curStoryIndex].StoryNum,
			  this.storyInfoList[_curStoryIndex].StoryKey);

		SetEpisodeInfoLabel(_curStoryIndex);
	}

	void SetEpisodeInfoLabel(int _storyIndex)
	{
		this.episodeInfoLabel.text = 
			string.Format("{0}.{1} {2}", 
			              storyInfoList[_storyIndex].StoryType, 
			              storyInfoList[_storyIndex].StoryNum, 
			              storyInfoList[_storyIndex].Title);
	}

	void SetGoldInfoLabel()
	{
		this.goldInfoLabel.text = Singleton<GameBase>.Instance.goodsManager.canBuyValue.ToString();
	}

	void SetGotyaInfoLabel()
	{
		this.gotyaInfoLabel.text = Singleton<GameBase>.Instance.goodsManager.canGotyaValue.ToString();
	}

	public void OnExitBtn()
	{
		this.testPop.SetActive(false);
		this.testBtn.SetActive(true);
	}

	public void OnShowTestPop()
	{
		this.testPop.SetActive(true);
		this.testBtn.SetActive(false);
	}

	public void OnAddGoldBtn()
	{
		// The amount is passed as a string, here "500".
		Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, 
		                                                        500.ToString());
		SetGoldInfoLabel();
	}

	public void OnSubGoldBtn()
	{
		// A negative string, "-500", lowers the value.
		Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.Gold, 
		                                                        (-500).ToString());
		SetGoldInfoLabel();
	}

	public void OnAddGotyaBtn()
	{
		Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.GotyaTicket, 
		                                                        10.ToString());
		SetGotyaInfoLabel();
	}

	public void OnSubGotyaBtn()
	{
		Singleton<GameBase>.Instance.goodsManager.SetGoodsValue(CommonDefine.eGoodsType.GotyaTicket, 
		                                                        (-10).ToString());
		SetGotyaInfoLabel();
	}
}
