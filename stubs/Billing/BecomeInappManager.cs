// Stand-in for the maker's in-app billing SDK: BecomeInappManager; it answers unpaid, and only a test may approve purchases.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BecomeInappManager
{
    public class Product
    {
        public string product_id;
        public int product_cost;
    }

    private static readonly BecomeInappManager s_Instance = new BecomeInappManager();

    /// <summary>
    /// For tests only: while true, a purchase is paid and succeeds. Nothing in the game or the player
    /// sets it, so there every purchase is refused.
    /// </summary>
    public static bool TestApprovePurchases;

    public static event Action<Product> PurchaseSucceedEvent;

    private readonly Dictionary<string, DateTime> m_Purchases = new Dictionary<string, DateTime>();
    private bool m_IsInit;

    public static BecomeInappManager Instance
    {
        get { return s_Instance; }
    }

    public void Init()
    {
        m_IsInit = true;
        Debug.Log("BecomeInappManager.Init");
    }

    public void InappPurchase(string productId)
    {
        if (!m_IsInit || !TestApprovePurchases)
        {
            Debug.Log("BecomeInappManager: purchase of " + productId + " refused (no payment)");
            return;
        }
        m_Purchases[productId] = DateTime.Now;
        Debug.Log("BecomeInappManager: purchase of " + productId + " approved (test)");
        if (PurchaseSucceedEvent != null)
        {
            PurchaseSucceedEvent(new Product { product_id = productId, product_cost = 0 });
        }
    }

    /// <summary>
    /// Refreshes the list of this account's purchases; the store here is the list kept in memory.
    /// </summary>
    public IEnumerator GetPurchasesList()
    {
        Debug.Log("BecomeInappManager: " + m_Purchases.Count + " purchase(s) on record");
        yield break;
    }

    public bool IsBuyItem(string productId)
    {
        return m_Purchases.ContainsKey(productId);
    }

    /// <summary>
    /// The date of the purchase of productId, or an empty string when it was never bought.
    /// </summary>
    public string GetItemBuyRegDate(string productId)
    {
        DateTime date;
        if (m_Purchases.TryGetValue(productId, out date))
        {
            return date.ToString("yyyy-MM-dd HH:mm:ss");
        }
        return string.Empty;
    }
}
