// Stand-in for the Igaworks SDK: Adbrix analytics (logged) and the Adpopcorn offerwall wrapper AdpopcornHandler.
using UnityEngine;

namespace IgaworksUnityAOS
{
    public static class IgaworksUnityPluginAOS
    {
        public static class Adbrix
        {
            /// <summary>
            /// Each Adbrix call here only writes to the log, unlike the real SDK, which sends the
            /// event to its analytics service.
            /// </summary>
            public static void firstTimeExperience(string name)
            {
                Debug.Log("Adbrix.firstTimeExperience: " + name);
            }

            public static void firstTimeExperience(string name, string param)
            {
                Debug.Log("Adbrix.firstTimeExperience: " + name + " " + param);
            }

            public static void retention(string name)
            {
                Debug.Log("Adbrix.retention: " + name);
            }

            public static void retention(string name, string param)
            {
                Debug.Log("Adbrix.retention: " + name + " " + param);
            }

            public static void buy(string name)
            {
                Debug.Log("Adbrix.buy: " + name);
            }

            public static void buy(string name, string param)
            {
                Debug.Log("Adbrix.buy: " + name + " " + param);
            }

            /// <summary>
            /// The orderId, productId and category arguments are not logged here.
            /// </summary>
            public static void purchase(string orderId, string productId, string productName, double price, int quantity, string currency, string category)
            {
                Debug.Log(string.Format("Adbrix.purchase: {0} {1} x{2} {3}", productName, price, quantity, currency));
            }
        }
    }
}

/// <summary>
/// The Adpopcorn offerwall and popups for one user: the offerwall opens and closes with no offer
/// completed, so no points are given.
/// </summary>
public class AdpopcornHandler : MonoBehaviour
{
    private string m_UserId;

    public void InitOfferwall(string userId)
    {
        m_UserId = userId;
        Debug.Log("Adpopcorn: offerwall ready for " + userId);
    }

    public void ShowOfferwall()
    {
        if (string.IsNullOrEmpty(m_UserId))
        {
            Debug.Log("Adpopcorn: offerwall not initialized");
            return;
        }
        Debug.Log("Adpopcorn: offerwall opened and closed for " + m_UserId);
    }

    public void ShowPopup(string popupKey)
    {
        Debug.Log("Adpopcorn: popup " + popupKey + " opened and closed");
    }
}
