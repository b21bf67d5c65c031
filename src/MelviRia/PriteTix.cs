/*
 * Defines a ScriptableObject asset of switches and keys for offerwall, video and banner ad
 * providers. Each group has a master flag, and each provider has its own flag plus key strings.
 * The key fields start as Korean placeholder prompts that are meant to be replaced in the asset.
 */
using UnityEngine;

namespace MelviRia
{
	public class PriteTix : ScriptableObject
	{
		/// <summary>
		/// These are plain static fields, not const or readonly, so any code can change the names
		/// that getOfferwall returns.
		/// </summary>
		public static string DEFINE_TNK = "Tnk";
		public static string DEFINE_ADPOPCORN = "Adpopcorn";
		public static string DEFINE_NAS = "Nas";
		public static string DEFINE_TAPJOY = "Tapjoy";
		public static string DEFINE_UNITYADS = "UnityAds";
		public static string DEFINE_VUNGLE = "Vungle";

		public bool OfferwallsAPI = true;
		public bool OfferwallTnkAPI = false;
		public string OfferwallTnkKey = "Tnk App ID를 입력하세요.";
		public bool OfferwallAdpopcornAPI = false;
		public bool OfferwallAdpopcornLiveOps = false;
		public string OfferwallAdpopcornAppKey = "Igaworks App Key를 입력하세요.";
		public string OfferwallAdpopcornHashKey = "Igaworks Hash Key를 입력하세요.";
		public bool OfferwallNasAPI = false;
		public string OfferwallNasAppKey = "Nas App Key를 입력하세요.";
		public string OfferwallNasItemId = "Nas ItemId를 입력하세요.";
		public bool OfferwallTapjoyAPI = false;
		public string OfferwallTapjoyPlacementName = "offerwall_unit";

		public bool VideoAPI = true;
		public bool VideoUnityAdsAPI = false;
		public string VideoUnityAdsKey = "App Key를 입력하세요.";
		public bool VideoVungleAPI = false;
		public string VideoVungleAppID = "App ID를 입력하세요.";

		public bool BannerAPI = true;
		public bool BannerAdmobAPI = false;
		public string BannerAdmobKey = "Banner Key를 입력하세요.";
		public bool BannerCaulyAPI = false;
		public string BannerCaulyKey = "Banner Key를 입력하세요.";

		/// <summary>
		/// The first offerwall to show: Tnk when its switch is on, otherwise Adpopcorn.
		/// </summary>
		public string getOfferwall()
		{
			return OfferwallTnkAPI ? DEFINE_TNK : DEFINE_ADPOPCORN;
		}
	}
}
