// Stand-in for the Tapjoy SDK: Tapjoy (currency balance) and TJPlacement (offerwall placements); the offerwall opens and closes, and nothing is earned.
using System;
using UnityEngine;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        private const string CURRENCY_NAME = "points";

        private static int s_Balance;

        public static event Action OnConnectSuccess;
        public static event Action<string, int> OnGetCurrencyBalanceResponse;

        /// <summary>
        /// Answers at once with the local balance, which nothing here raises; the Tapjoy SDK asks
        /// its server and answers later through the same event.
        /// </summary>
        public static void GetCurrencyBalance()
        {
            if (OnGetCurrencyBalanceResponse != null)
            {
                OnGetCurrencyBalanceResponse(CURRENCY_NAME, s_Balance);
            }
        }

        public static void SpendCurrency(int amount)
        {
            s_Balance = Math.Max(0, s_Balance - amount);
            Debug.Log("Tapjoy.SpendCurrency: " + amount + ", balance " + s_Balance);
        }
    }

    public class TJPlacement
    {
        private readonly string m_Name;
        private bool m_IsContentAvailable;

        public static event Action<TJPlacement> OnRequestSuccess;
        public static event Action<TJPlacement> OnContentDismiss;

        private TJPlacement(string name)
        {
            m_Name = name;
        }

        public static TJPlacement CreatePlacement(string name)
        {
            return new TJPlacement(name);
        }

        public string GetName()
        {
            return m_Name;
        }

        public bool IsContentAvailable()
        {
            return m_IsContentAvailable;
        }

        /// <summary>
        /// Content is ready at once and no request is sent, unlike the Tapjoy SDK.
        /// </summary>
        public void RequestContent()
        {
            m_IsContentAvailable = true;
            if (OnRequestSuccess != null)
            {
                OnRequestSuccess(this);
            }
        }

        /// <summary>
        /// The offerwall opens and the player leaves it at once, having completed no offer.
        /// </summary>
        public void ShowContent()
        {
            if (!m_IsContentAvailable)
            {
                return;
            }
            m_IsContentAvailable = false;
            Debug.Log("Tapjoy: offerwall " + m_Name + " opened and closed");
            if (OnContentDismiss != null)
            {
                OnContentDismiss(this);
            }
        }
    }
}
