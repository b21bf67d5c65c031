using System.Collections.Generic;
using MelviRia;

public class DataServerEvent {
	public string evtId;		//Checked 이벤트 IDX 
	public string evtName;		//Checked 이벤트 명 
	public string evtStartTime;	//Checked 이벤트 시작일시
	public string evtEndTime;	//Checked 이벤트 종료일시
	public string appId;		//Checked APP ID
	public Reward[] compList;	//Checked 보상조건 리스트

	/// <summary>
	/// Reads fixed JSON keys. compList must be present as an array, because its list count sizes
	/// the compList array.
	/// </summary>
	public void Parse(JSONObject json) {
		evtId = json["evtId"].str;
		evtName = json["evtName"].str;
		evtStartTime = json["evtStartTime"].str;
		evtEndTime = json["evtEndTime"].str;
		appId = json["appId"].str;

		List<JSONObject> rewardList = json["compList"].list;
		compList = new Reward[rewardList.Count];
		for(int i = 0;i < rewardList.Count;i++){
			compList[i] = new Reward();
			compList[i].Parse(rewardList[i]);
		}
	}

	public class Reward{
		public int compIdx;		//Checked 보상조건 IDX
		public int compCnt;		//Checked 보상조건 횟수

		public string compDesc;
		public void Parse(JSONObject json) {
			// Numbers arrive as floats and the int cast truncates toward zero, e.g. 2.9 becomes 2.
			compIdx = (int)json["compIdx"].n;
			compCnt = (int)json["compCnt"].n;
			compDesc = json["compDesc"].str;
		}
	}
}
