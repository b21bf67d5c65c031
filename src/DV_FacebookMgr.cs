/*
 * Wraps the Facebook SDK to log a user in, open one of several brand pages and then check whether
 * the user likes that page. ShowFacebookLikePage stores the chosen page id in m_LastPageID and
 * sets m_isShowPage before leaving the app, and on resume OnApplicationPause requests the user's
 * likes. GraphCallback wraps each Graph response for OnUserLikesResult, which merges the likes
 * into m_likes per user and follows paging cursors until the last page. Only then does
 * CheckUserLikesPage raise the like or no-like callback, followed by the likes-loaded event. Login
 * and no-connection outcomes go out through the other events.
 */
using Facebook.Unity;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class DV_FacebookMgr : Singleton<DV_FacebookMgr>
{
	/// <summary>
	/// Set by CheckUserLikesPage: true only when the last check found m_LastPageID among the cached
	/// likes.
	/// </summary>
	private bool m_isUserLikePage;
	/// <summary>
	/// Marks that a page was opened, so the next resume runs one likes check.
	/// </summary>
	private bool m_isShowPage;
	private string m_UserID = string.Empty;
	private string m_LastPageID = string.Empty;
	/// <summary>
	/// Likes cache keyed by user id, then page id; entries persist across loads and are replaced
	/// per id on refresh.
	/// </summary>
	private Dictionary<string, Dictionary<string, DV_FB_LikeInfo>> m_likes = new Dictionary<string, Dictionary<string, DV_FB_LikeInfo>>();
	/// <summary>
	/// Each callback starts as an empty delegate, so it can be invoked without a null check when
	/// nothing has subscribed.
	/// </summary>
	private Action m_LoginCallback = delegate
	{
	};

	private Action<DV_FB_Result> m_OnLikesListLoadedAction = delegate
	{
	};

	private Action m_UserLikePageCallback = delegate
	{
	};

	private Action m_UserNoLikePageCallback = delegate
	{
	};

	private Action m_NoInternetConnectedEvent = delegate
	{
	};

	public event Action LoginCallback
	{
		// These accessors lock on the instance, so concurrent adds and removes don't lose
		// handlers.
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			this.m_LoginCallback += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this.m_LoginCallback -= value;
		}
	}

	public event Action<DV_FB_Result> OnLikesListLoadedAction
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			this.m_OnLikesListLoadedAction += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this.m_OnLikesListLoadedAction -= value;
		}
	}

	public event Action UserLikePageCallback
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			this.m_UserLikePageCallback += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this.m_UserLikePageCallback -= value;
		}
	}

	public event Action User_No_LikePageCallback
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			this.m_UserNoLikePageCallback += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this.m_UserNoLikePageCallback -= value;
		}
	}

	public event Action NoInternetConnectedEvent
	{
		[MethodImpl(MethodImplOptions.Synchronized)]
		add
		{
			this.m_NoInternetConnectedEvent += value;
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		remove
		{
			this.m_NoInternetConnectedEvent -= value;
		}
	}

	private void Awake()
	{
		// Keeps the manager, its cache and its subscribers alive across scene changes.
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	public string UserID
	{
		// Re-reads the id from the current access token on every get; when logged out it returns
		// an empty string and leaves m_UserID as it was.
		get
		{
			if (FB.IsLoggedIn)
			{
				this.m_UserID = AccessToken.CurrentAccessToken.UserId;
			}
			else
			{
				UnityEngine.Debug.Log("유저가 로그인 안함");
				return string.Empty;
			}
			return this.m_UserID;
		}
	}

	public void Facebook_Init()
	{
		// The first call initializes the SDK and activates the app in InitCallback; later calls
		// only log an app activation.
		if (!FB.IsInitialized)
		{
			FB.Init(new InitDelegate(this.InitCallback), new HideUnityDelegate(this.OnHideUnity), null);
		}
		else
		{
			FB.ActivateApp();
		}
	}

	public void LoginWithPublishPermissions()
	{
		// Without a network connection only the no-internet event fires and no login is attempted.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			this.m_NoInternetConnectedEvent();
		}
		else
		{
			List<string> permissions = new List<string>
			{
				"public_profile",
				"user_likes"
			};
			// Asks for read permissions including user_likes, which the likes query needs; the
			// login result arrives later in AuthCallback.
			FB.LogInWithReadPermissions(permissions, new FacebookDelegate<ILoginResult>(this.AuthCallback));
			// Picks up a token already present at call time; the id from a new login is stored in
			// AuthCallback.
			if (AccessToken.CurrentAccessToken != null)
			{
				this.m_UserID = AccessToken.CurrentAccessToken.UserId;
			}
		}
	}

	private void CheckUserLikesPage(string _Page_ID)
	{
		// Reads only the cache, so the answer reflects whatever the latest likes load merged for
		// the current user.
		if (this.m_likes.ContainsKey(this.UserID) && this.m_likes[this.UserID].ContainsKey(_Page_ID))
		{
			this.m_isUserLikePage = true;
			this.m_UserLikePageCallback();
			UnityEngine.Debug.Log("DV_Facebook: 해당 페이지를 좋아합니다");
		}
		else
		{
			this.m_isUserLikePage = false;
			this.m_UserNoLikePageCallback();
			UnityEngine.Debug.Log("DV_Facebook: 좋아요가 없습니다");
		}
	}

	public bool IsLoggedIn()
	{
		return FB.IsLoggedIn;
	}

	public void LoadLikes_WithCheckIsLikePage(string _pageId)
	{
		this.m_LastPageID = _pageId;
		FB.API("/me/likes", HttpMethod.GET, new FacebookDelegate<IGraphResult>(this.GraphCallback), null);
	}

	public void ShowFacebookLikePage(DV_HTTPS _eHttps)
	{
		// Connectivity is checked first, then login; a logged-out user is sent to login and no
		// page opens on this call.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			this.m_NoInternetConnectedEvent();
		}
		else if (!this.IsLoggedIn())
		{
			this.LoginWithPublishPermissions();
		}
		else
		{
			string str = string.Empty;
			DV_HTTPS dv_HTTPS = _eHttps;
			// Each case pairs a page address with its page id; an unmatched value leaves the
			// address empty and the previous page id unchanged.
			switch (dv_HTTPS)
			{
			case DV_HTTPS.HTTP_ALSAVIO:
				str = "https://www.facebook.com/samplestudio/";
				this.m_LastPageID = DV_ALSAVIO_PageIDs.ALSAVIO_PAGE_ID;
				break;
			case DV_HTTPS.HTTP_ALSAVIO_JP:
				str = "https://www.facebook.com/samplestudiojp/";
				this.m_LastPageID = DV_ALSAVIO_PageIDs.ALSAVIO_JP_PAGE_ID;
				break;
			case DV_HTTPS.HTTP_ALSAVIO_TW:
				str = "https://www.facebook.com/samplestudiotw/";
				this.m_LastPageID = DV_ALSAVIO_PageIDs.ALSAVIO_TW_PAGE_ID;
				break;
			case DV_HTTPS.HTTP_ALSAVIO_US:
				str = "https://www.facebook.com/samplestudious/";
				this.m_LastPageID = DV_ALSAVIO_PageIDs.ALSAVIO_US_PAGE_ID;
				break;
			case DV_HTTPS.HTTP_FENRERO:
				str = "https://www.facebook.com/samplelabel/";
				this.m_LastPageID = DV_ALSAVIO_PageIDs._FENRERO_PAGE_ID;
				break;
			case DV_HTTPS.HTTP_FENRERO_JP:
				str = "https://www.facebook.com/samplelabeljp/";
				this.m_LastPageID = DV_ALSAVIO_PageIDs._FENRERO_JP_PAGE_ID;
				break;
			case DV_HTTPS.HTTP_FENRERO_TW:
				str = "https://www.facebook.com/samplelabeltw/";
				this.m_LastPageID = DV_ALSAVIO_PageIDs._FENRERO_TW_PAGE_ID;
				break;
			case DV_HTTPS.HTTP_FENRERO_US:
				str = "https://www.facebook.com/samplelabelus/";
				this.m_LastPageID = DV_ALSAVIO_PageIDs._FENRERO_US_PAGE_ID;
				break;
			}
			UnityEngine.Debug.Log("DV_Facebook: 페이스북 페이지를 활성화합니다");
			// Set before leaving the app so OnApplicationPause knows to check likes on return.
			this.m_isShowPage = true;
			Application.OpenURL(str);
		}
	}

	private void InitCallback()
	{
		if (FB.IsInitialized)
		{
			FB.ActivateApp();
		}
		else
		{
			UnityEngine.Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}

	private void OnHideUnity(bool isGameShown)
	{
		// Freezes game time while the SDK covers the game and restores normal speed when it is
		// shown again.
		if (!isGameShown)
		{
			UnityEngine.Time.timeScale = 0f;
		}
		else
		{
			UnityEngine.Time.timeScale = 1f;
		}
	}

	private void AuthCallback(ILoginResult _result)
	{
		// Success is read from FB.IsLoggedIn rather than from the result; the login event fires
		// after success and cancel alike.
		if (FB.IsLoggedIn)
		{
			AccessToken currentAccessToken = AccessToken.CurrentAccessToken;
			UnityEngine.Debug.Log(currentAccessToken.UserId);
			this.m_UserID = currentAccessToken.UserId;
			foreach (string text in currentAccessToken.Permissions)
			{
				UnityEngine.Debug.Log(text);
			}
		}
		else
		{
			UnityEngine.Debug.Log("User cancelled login");
		}
		this.m_LoginCallback();
	}

	private void GraphCallback(IGraphResult _result)
	{
		UnityEngine.Debug.Log("DV_Facebook : 리저트를 받아옵니다");
		DV_FB_Result obj;
		// Both branches build a result, so every Graph response, even a null one, reaches
		// OnUserLikesResult.
		if (_result == null)
		{
			obj = new DV_FB_Result(string.Empty, "Null Response");
			UnityEngine.Debug.Log("DV_Facebook : 널값들어옴");
		}
		else
		{
			obj = new DV_FB_Result(_result.RawResult, _result.Error);
			UnityEngine.Debug.Log("DV_Facebook : 값 잘들어옴");
		}
		this.OnUserLikesResult(obj);
	}

	private void OnApplicationPause(bool pause)
	{
		// Runs only on the resume after ShowFacebookLikePage; clearing the flag first keeps later
		// resumes from querying again.
		if (!pause && this.m_isShowPage)
		{
			this.m_isShowPage = false;
			this.LoadLikes_WithCheckIsLikePage(this.m_LastPageID);
			UnityEngine.Debug.Log("DV_Facebook: 좋아요가 있는지 체크 합니다");
			UnityEngine.Debug.Log(string.Concat(new string[]
			{
				"DV_Facebook: m_LastpageID: ",
				this.m_LastPageID,
				" UserID :",
				this.UserID
			}));
		}
	}

	private void OnUserLikesResult(DV_FB_Result _result)
	{
		// On failure the cache and like state stay untouched and only the loaded event fires.
		if (_result.IsFailed)
		{
			UnityEngine.Debug.Log("DV_Facebook: 받아오기 실패. 유저 아이디나 엑세스 토큰을 확인 해보십쇼");
			this.m_OnLikesListLoadedAction(_result);
		}
		else
		{
			UnityEngine.Debug.Log("DV_Facebook: 좋아요 리스트를 받아옵니다");
			Dictionary<string, object> dictionary = ANMiniJSON.Json.Deserialize(_result.RawData) as Dictionary<string, object>;
			List<object> list = dictionary["data"] as List<object>;
			Dictionary<string, DV_FB_LikeInfo> dictionary2 = null;
			// Reuses the current user's cache so likes from earlier pages and earlier loads
			// accumulate rather than reset.
			if (this.m_likes.ContainsKey(this.UserID))
			{
				dictionary2 = this.m_likes[this.UserID];
			}
			else
			{
				dictionary2 = new Dictionary<string, DV_FB_LikeInfo>();
				this.m_likes.Add(this.UserID, dictionary2);
			}
			foreach (object current in list)
			{
				Dictionary<string, object> dictionary3 = current as Dictionary<string, object>;
				DV_FB_LikeInfo dV_FB_LikeInfo = new DV_FB_LikeInfo();
				dV_FB_LikeInfo.Id = Convert.ToString(dictionary3["id"]);
				dV_FB_LikeInfo.Name = Convert.ToString(dictionary3["name"]);
				dV_FB_LikeInfo.CreatedTime = Convert.ToString(dictionary3["created_time"]);
				UnityEngine.Debug.Log("DV_Facebook tpl.Name" + dV_FB_LikeInfo.Name);
				UnityEngine.Debug.Log("DV_Facebook tpl.Name" + dV_FB_LikeInfo.Id);
				// A repeated id replaces the stored entry, so each page id appears once per user.
				if (dictionary2.ContainsKey(dV_FB_LikeInfo.Id))
				{
					dictionary2[dV_FB_LikeInfo.Id] = dV_FB_LikeInfo;
				}
				else
				{
					dictionary2.Add(dV_FB_LikeInfo.Id, dV_FB_LikeInfo);
				}
			}
			// While more pages follow, fetch the next one; the check runs after the last page is merged.
			Dictionary<string, object> paging = dictionary.ContainsKey("paging") ? dictionary["paging"] as Dictionary<string, object> : null;
			if (paging != null && paging.ContainsKey("next"))
			{
				Dictionary<string, object> cursors = paging.ContainsKey("cursors") ? paging["cursors"] as Dictionary<string, object> : null;
				if (cursors != null && cursors.ContainsKey("after"))
				{
					// The same callback handles the next page, and returning here defers the check
					// and the loaded event; for example 25 likes with a next link, then 10
					// without, gives one check over up to 35 cached likes and one loaded event
					// carrying the second page's result.
					FB.API("/me/likes?after=" + Uri.EscapeDataString(Convert.ToString(cursors["after"])), HttpMethod.GET, new FacebookDelegate<IGraphResult>(this.GraphCallback), null);
					return;
				}
			}
			// m_LastPageID must still name the page being checked, so another page open or likes
			// load during paging changes what is checked.
			this.CheckUserLikesPage(this.m_LastPageID);
			this.m_OnLikesListLoadedAction(_result);
		}
	}
}
