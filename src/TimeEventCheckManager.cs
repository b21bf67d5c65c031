/*
 * Listens to the time-event manager while enabled and turns each reward of a received event into
 * goods and a popup. Reward index 0 gives gold, 1 gives Gotya tickets and 2 gives album keys. Each
 * grant clones the template reward popup under the same parent, fills it and queues it with the
 * popup manager.
 */
using UnityEngine;

public class TimeEventCheckManager : MonoBehaviour
{
	private const int EVENT_GOLD = 0;
	private const int EVENT_GOTYA = 1;
	private const int EVENT_ALBUM_KEY = 2;

	public GetEventItemRewardPop rewardPop;

	/// <summary>
	/// Subscribing in OnEnable and unsubscribing in OnDisable keeps the handler attached only while
	/// this object is active.
	/// </summary>
	private void OnEnable()
	{
		Singleton<TimeEventManager>.Instance.OnHasEvent += OnHasEvent;
	}

	private void OnDisable()
	{
		Singleton<TimeEventManager>.Instance.OnHasEvent -= OnHasEvent;
	}

	private void OnHasEvent(DataServerEvent _data)
	{
		string eventName = _data.evtName;
		for(int i = 0; i < _data.compList.Length; i++)
		{
			// 컨트롤러 로직에 따라 보상을 지급해준다
			GetTImeEventReward(_data.compList[i], eventName);
		}


	}

	void GetTImeEventReward(DataServerEvent.Reward _reward, string _eventName)
	{
		int _rewardIdx = _reward.compIdx;
		int _rewardCount = _reward.compCnt;
		string _rewardDesc = _reward.compDesc;

		// 각각의 컨트롤러 로직에 따른 보상을 처리해준다.
		switch (_rewardIdx)
		{
		case EVENT_GOLD :
			{
				GetGold(_rewardCount, _rewardDesc);
				break;
			}
		case EVENT_GOTYA :
			{
				GetGotya(_rewardCount, _rewardDesc);
				break;
			}
		case EVENT_ALBUM_KEY:
			{
				GetAlbumKey(_rewardCount, _rewardDesc);
				break;
			}
		}
		// The cloud save runs once per reward, including rewards whose index matches no case.
		Singleton<GameBase>.Instance.dataManager.SaveCloud ();
	}

	private void GetGold(int _count, string _desc)
	{
		Singleton<GameBase>.Instance.goodsManager.SetGoodsValue (CommonDefine.eGoodsType.Gold, _count.ToString());

		OpenRewardPop ("image_gold_2", _desc, "GOLD_GET_COUNT", _count, "effect_gold");

	}

	private void GetGotya(int _count, string _desc)
	{
		Singleton<GameBase>.Instance.goodsManager.SetGoodsValue (CommonDefine.eGoodsType.GotyaTicket, _count.ToString());

		OpenRewardPop ("ticket_0", _desc, "TICKET_GET_COUNT", _count, "effect_openmarble");
	}

	private void GetAlbumKey(int _count, string _desc)
	{
		Singleton<GameBase>.Instance.goodsManager.SetGoodsValue (CommonDefine.eGoodsType.AlbumKey, _count.ToString());

		OpenRewardPop ("image_key_1", _desc, "ALBUM_GET_COUNT", _count);
	}

	private void OpenRewardPop(string _spriteName, string _desc, string _itemKeyHeader, int _count, string _audio = "")
	{
		GetEventItemRewardPop pop = Instantiate(rewardPop, rewardPop.transform.parent);
		pop.iconSpriteName = _spriteName;
		pop.itemDesc = _desc;
		// The count is formatted into the localized text, so GOLD_GET_COUNT with a count of 100
		// gets 100 in its first placeholder.
		pop.getItemInfo = string.Format(Localization.Get(_itemKeyHeader), _count);
		pop.audioSound = _audio;
		Singleton<GameBase>.Instance.popupManager.AddPopup (pop, false);
	}

}
