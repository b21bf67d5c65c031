/*
 * Drives the chain of popups shown after a story episode ends. CheckAndCreateLastObject decides
 * which end objects apply to the current story and queues the names of their creator methods in
 * m_EndObjCallFuncList. OpenEndObjByList empties endObjRoot and calls the name at the front
 * through SendMessage. Each creator then instantiates a prefab from endObjArr and fills it from
 * story data. The close event EVENT_STORY_END_OBJECT_CLOSE brings control back to
 * EventCloseEndObject, which opens the next queued object, switches to a requested scene, or
 * finishes the story through StorySceneManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class StoryEndObjectManager : MonoBehaviour
{
	/// <summary>
	/// Prefabs are indexed by eEndObj value, so the element order must be spinOff 0, date 1,
	/// likePointObj 2, getGotyaTicket 3, getGoldObj 4, ReviewObj 5.
	/// </summary>
	public StoryEndObjectController[] endObjArr;
	/// <summary>
	/// Parent of the end object currently shown; ResetRoot empties it before each new one is
	/// created.
	/// </summary>
	public GameObject endObjRoot;

	enum eEndObj
	{
		spinOff = 0,
		date,
		likePointObj,
		getGotyaTicket,
		getGoldObj,
		ReviewObj,
		MAXCOUNT,
        Undefine,
	}
	
	/// <summary>
	/// Queue of Create* method names, consumed from the front by OpenEndObjByList through
	/// SendMessage; each name must match a method on this component.
	/// </summary>
	List<string> m_EndObjCallFuncList = new List<string>();
	const int COUPLE_LOOK_COUNT = 2;
	
	void OnEnable()
	{
		// Close events are handled only while this component is enabled.
		EventManager.EVENT_STORY_END_OBJECT_CLOSE += this.EventCloseEndObject;
	}
	
	void OnDisable()
	{
        EventManager.EVENT_STORY_END_OBJECT_CLOSE -= this.EventCloseEndObject;
	}
	
	/// <summary>
	/// A concrete scene means the closing object wants to leave the story; the spin-off object
	/// sends Scene_HisRoom. The story point is updated and the next story prepared before the scene
	/// change, and objects still queued are not shown. Undefine means go on to the next queued
	/// object or finish the story.
	/// </summary>
	void EventCloseEndObject (CommonDefine.eScene _changeScene)
	{
		if( !_changeScene.Equals(CommonDefine.eScene.Undefine) )
        {
			StorySceneManager.Instance.DoUpdateStoryPoint ();
            StorySceneManager.Instance.InitForNexStory();
			Singleton<GameBase>.Instance.sceneManager.OnChangeScene( _changeScene, true );
            return;
        }
		
		if( m_EndObjCallFuncList.Count > 0 )
		{
			OpenEndObjByList();
		}
		else
		{
			StorySceneManager.Instance.DoUpdateStoryPoint();
			StorySceneManager.Instance.InitForNexStory ();
			StorySceneManager.Instance.EndStory(true);
		}
	}
	
	/// <summary>
	/// Shows the front queued object; with an empty queue it runs the same story-finishing steps as
	/// EventCloseEndObject.
	/// </summary>
	void OpenEndObjByList ()
	{
		if( m_EndObjCallFuncList.Count <= 0 )
		{
			StorySceneManager.Instance.DoUpdateStoryPoint();
			StorySceneManager.Instance.InitForNexStory ();
			StorySceneManager.Instance.EndStory(true);
			return;
		}
		
		ResetRoot();
		
		// send message에 parameter를 보내지 못하여..
		gameObject.SendMessage( m_EndObjCallFuncList [0] );
		m_EndObjCallFuncList.RemoveAt(0);
	}
	
	/// <summary>
	/// Entry point when the story ends. Unless storyData.isShowEndingStoryForce is set, it queues
	/// each end object whose check passes, in the fixed order like point, gold, gotya ticket,
	/// spin-off, date, review. It then applies the album prompt data and shows the first object;
	/// with nothing queued the story finishes at once.
	/// </summary>
	public void CheckAndCreateLastObject ()
	{
        if (!Singleton<GameBase>.Instance.dataManager.storyData.isShowEndingStoryForce)
        {
			if( IsOpenLikePointObj() ){	m_EndObjCallFuncList.Add("CreateLikePointObj");	}
			if( IsOpenGetGoldObj() ){	m_EndObjCallFuncList.Add("CreateGoldObj");	}
			if( IsOpenGetGotyaObj() ){ m_EndObjCallFuncList.Add("CreateGotyaObj");	}
			if( IsOpenSpinOffObject() ){ m_EndObjCallFuncList.Add("CreateSpinOffObj");	}
			if( IsOpenDateObject() ){ m_EndObjCallFuncList.Add("CreateDateobj");	}
			if( IsOpenReviewObject() ){ m_EndObjCallFuncList.Add("CreateReviewObj");	}
		}
		// Runs even in forced-ending mode, since it sits outside the check above.
		IsOpenAlbumInducePop();
		OpenEndObjByList();
	}
	
	bool IsOpenGetGoldObj ()
	{
		string scriptGold = Singleton<GameBase>.Instance.dataManager.storyData.GetScriptGold(
			Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData.scriptType, 
			StorySceneManager.Instance.storyDataMng.CurStoryInfo.StoryKey );
		
		// The script value is a string: "0" gives false and "150" gives true, while non-numeric
		// text makes Convert.ToInt32 throw FormatException.
		return Convert.ToInt32(scriptGold) > 0;
	}
	
	bool IsOpenGetGotyaObj ()
	{
		bool isAlreadyGetGotya = 
			Singleton<GameBase>.Instance.dataManager.storyData.IsAlreadyGetRewardItem(
			Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData.scriptType, 
			StorySceneManager.Instance.storyDataMng.CurStoryInfo.StoryKey, CommonDefine.eGoodsType.GotyaTicket );
		
		// CreateGotyaObj marks this reward as received for the story, so a later ending of the
		// same story does not queue the ticket again.
		if( isAlreadyGetGotya ) return false;
		
		string scriptGotyaCount = Singleton<GameBase>.Instance.dataManager.storyData.GetScriptGotyaTicket(
			Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData.scriptType, 
			StorySceneManager.Instance.storyDataMng.CurStoryInfo.StoryKey );
		
		return Convert.ToInt32(scriptGotyaCount) > 0;
	}
	
	bool isOpenEndObj ()
	{
		bool isOpenLastObject = IsOpenSpinOffObject();
		bool isExistFinaleStoryAfter = IsOpenDateObject();
		
		return ( isOpenLastObject && isExistFinaleStoryAfter );
	}
	
	void CreateLikePointObj()
	{
		// like point obj
		LikePointUpObject obj = GetCreateStoryEndObj( eEndObj.likePointObj ) as LikePointUpObject;
		obj.InitObj();
	}
	
	void CreateGoldObj ()
	{
		StoryEndGetGoldPop obj = GetCreateStoryEndObj( eEndObj.getGoldObj ) as StoryEndGetGoldPop;
		obj.SetGetGold(Singleton<GameBase>.Instance.dataManager.storyData.GetScriptGold(
			Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData.scriptType, 
			StorySceneManager.Instance.storyDataMng.CurStoryInfo.StoryKey ));
	}
	
	void CreateGotyaObj()
	{
		CommonDefine.eScriptType scriptType = Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData.scriptType;
		StoryEndGotyaTicketPop obj = GetCreateStoryEndObj( eEndObj.getGotyaTicket ) as StoryEndGotyaTicketPop;
		
		// The reward flag is set before the popup is filled; it is the flag IsOpenGetGotyaObj
		// checks on later runs.
		Singleton<GameBase>.Instance.dataManager.storyData.SetStoryRewardItem(
			Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData.scriptType, 
			StorySceneManager.Instance.storyDataMng.CurStoryInfo.StoryKey, CommonDefine.eGoodsType.GotyaTicket, true );
		obj.SetTicketPop(Singleton<GameBase>.Instance.dataManager.storyData.GetScriptGotyaTicket(
			scriptType, 
			StorySceneManager.Instance.storyDataMng.CurStoryInfo.StoryKey ), scriptType);
	}
	
	void CreateSpinOffObj ()
	{
		StorySpinOffObject obj = GetCreateStoryEndObj( eEndObj.spinOff ) as StorySpinOffObject;
		obj.SetSpinOffObj( StringToCharacterType(StorySceneManager.Instance.storyDataMng.CurStoryInfo.SpinOffBoy),
		                  Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData.scriptType );
	}
	
	void CreateReviewObj ()
	{
		StoryReviewObject obj = GetCreateStoryEndObj( eEndObj.ReviewObj ) as StoryReviewObject;        
        obj.SetReviewObj( StringToCharacterType(StorySceneManager.Instance.storyDataMng.CurStoryInfo.ReviewBoy) );
    }
	
	void CreateDateobj ()
	{
		StoryDateObject obj = GetCreateStoryEndObj( eEndObj.date ) as StoryDateObject;
		obj.SetDateObj( StringToCharacterType(StorySceneManager.Instance.storyDataMng.CurStoryInfo.DateBoy) );
	}
	
	StoryEndObjectController GetCreateStoryEndObj ( eEndObj _objType )
	{
		// The enum is cast to an index into endObjArr, e.g. eEndObj.date is 1. The clone is
		// reparented to endObjRoot with zero local position and unit scale.
		StoryEndObjectController tempObj = Instantiate( endObjArr[(int)_objType] ) as StoryEndObjectController;
		tempObj.transform.parent = endObjRoot.transform;
		tempObj.transform.localPosition = Vector3.zero;
		tempObj.transform.localScale = Vector3.one;
		
		return tempObj;
	}
	
	bool IsOpenLikePointObj ()
	{
		List<LikePointInfo> tempList = Singleton<GameBase>.Instance.dataManager.storyData.GetStoryLikePointList (
			Singleton<GameBase>.Instance.dataManager.storyData.storyResourceData.scriptType, 
			StorySceneManager.Instance.storyDataMng.CurStoryInfo.StoryKey );
		return ( tempList.Count > 0 );
	}
	
	CommonDefine.eCharacterType StringToCharacterType ( string _CharacterString )
	{
		// Null or empty gives Undefine; any other text must exactly match an eCharacterType name,
		// or Enum.Parse throws ArgumentException.
		if( string.IsNullOrEmpty(_CharacterString) ) return CommonDefine.eCharacterType.Undefine;
		return (CommonDefine.eCharacterType)System.Enum.Parse( typeof(CommonDefine.eCharacterType), _CharacterString );
	}
	
	bool IsOpenSpinOffObject ()
	{
		string spinBoy = StorySceneManager.Instance.storyDataMng.CurStoryInfo.SpinOffBoy;
		if( !string.IsNullOrEmpty(spinBoy) )
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns nothing but sets UI data. When the story has an AlbumInduceIndex, the last wait room
	/// type becomes MyRoom and the index is parsed with int.Parse, which throws on non-numeric
	/// text.
	/// </summary>
	private void IsOpenAlbumInducePop()
	{
		string indexString = StorySceneManager.Instance.storyDataMng.CurStoryInfo.AlbumInduceIndex;
		
		if( !string.IsNullOrEmpty(indexString) )
		{
			Singleton<GameBase>.Instance.dataManager.UIdata.lastWaitRoomType = WaitPlaceManager.eWaitPlaceType.MyRoom;
            Singleton<GameBase>.Instance.dataManager.UIdata.albumInduceIndex = int.Parse(indexString);
		}
	}
	
	bool IsOpenReviewObject ()
	{
		string reviewBoy = StorySceneManager.Instance.storyDataMng.CurStoryInfo.ReviewBoy;
		// Shown only when the story names a ReviewBoy and GetIsDoingReview is false;
		// StoryReviewObject calls SaveDoingReview(true) when the player follows its link.
		if( !string.IsNullOrEmpty(reviewBoy) && !Singleton<GameBase>.Instance.dataManager.UIdata.GetIsDoingReview() )
		{
			return true;
		}
		return false;
	}
	
	bool IsOpenDateObject ()
	{
		string lastBoy = StorySceneManager.Instance.storyDataMng.CurStoryInfo.DateBoy;
        // The date object appears only if DateBoy is set and that boy still lacks at least one
        // couple look.
        if (!string.IsNullOrEmpty(lastBoy) && !IsHaveAllCoupleLook(StringToCharacterType(lastBoy)))
        {
            return true;
        }

        return false;
	}
	
	/// <summary>
	/// Reads the saved keys HaveBoyLook_{boy}_CoupleLook_0 and _1, treating missing keys as
	/// "false". It returns false at the first look not owned, so both must be "true", and each
	/// stored value must parse with Convert.ToBoolean.
	/// </summary>
	bool IsHaveAllCoupleLook ( CommonDefine.eCharacterType _boyType )
	{
		string useKey = string.Empty;
		string curData = string.Empty;
        for (int i = 0; i < COUPLE_LOOK_COUNT; i++)
        {
            useKey = string.Format("HaveBoyLook_{0}_{1}_{2}", _boyType, CommonDefine.eBoyLookType.CoupleLook, i);
            curData = Singleton<GameBase>.Instance.dataManager.GetData(useKey, "false");
            if (!Convert.ToBoolean(curData))
			{
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Destroys every child under endObjRoot so that only the next end object remains; Unity
	/// completes the destruction at the end of the frame.
	/// </summary>
	void ResetRoot ()
	{
		foreach( Transform child in endObjRoot.transform )
		{
			GameObject.Destroy(child.gameObject);
		}	
	}
}
