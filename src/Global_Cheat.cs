/*
 * Debug actions that parse canBuyValue, add or subtract 3000 and store it back, for example "1200"
 * becomes "4200"; GoodsContents is told the amount 3000 and the new total. ClearCache empties
 * Unity's asset cache.
 */
using UnityEngine;

public class Global_Cheat : MonoBehaviour
{
	public GoodsContents m_GoodsContents;

	public void AddCoin()
	{
		int num = 0;
		num = int.Parse(Singleton<GameBase>.Instance.goodsManager.canBuyValue);
		num += 3000;
		Singleton<GameBase>.Instance.goodsManager.canBuyValue = num.ToString();
		this.m_GoodsContents.OnEventSetGold(3000.ToString(), num.ToString());
	}

	public void RemoveCoin()
	{
		int num = 0;
		num = int.Parse(Singleton<GameBase>.Instance.goodsManager.canBuyValue);
		num -= 3000;
		Singleton<GameBase>.Instance.goodsManager.canBuyValue = num.ToString();
		this.m_GoodsContents.OnEventSetGold(3000.ToString(), num.ToString());
	}

	public void ClearCache()
	{
		Caching.CleanCache();
	}
}
