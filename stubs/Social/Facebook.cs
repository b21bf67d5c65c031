// Stand-in for the Facebook SDK: FB (init, login as a local user, Graph API), AccessToken and the result and delegate types.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET
    }

    public interface IResult
    {
        string Error { get; }

        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    internal class Result : ILoginResult, IGraphResult
    {
        public Result(string rawResult, string error)
        {
            RawResult = rawResult;
            Error = error;
        }

        public string Error { get; private set; }

        public string RawResult { get; private set; }
    }

    public class AccessToken
    {
        internal AccessToken(string userId, IEnumerable<string> permissions)
        {
            UserId = userId;
            Permissions = new List<string>(permissions);
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; private set; }

        public IEnumerable<string> Permissions { get; private set; }
    }

    public static class FB
    {
        /// <summary>
        /// The one user of this device.
        /// </summary>
        private const string LOCAL_USER_ID = "local_user";

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            // Init completes at once, calling onInitComplete before it returns and ignoring
            // onHideUnity and authResponse, unlike the Facebook SDK, which initializes
            // asynchronously.
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void ActivateApp()
        {
            // This stub only writes to the log, while the Facebook SDK sends an app activation
            // event.
            Debug.Log("FB.ActivateApp");
        }

        /// <summary>
        /// Logs the local user in at once with the permissions asked for.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (!IsInitialized)
            {
                if (callback != null)
                {
                    callback(new Result(string.Empty, "Facebook SDK is not initialized"));
                }
                return;
            }
            AccessToken.CurrentAccessToken = new AccessToken(LOCAL_USER_ID, permissions ?? new string[0]);
            if (callback != null)
            {
                callback(new Result("{\"user_id\":\"" + LOCAL_USER_ID + "\"}", null));
            }
        }

        /// <summary>
        /// A Graph request about the local user: every edge (likes, friends ...) is an empty list.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
        {
            Result result;
            if (!IsLoggedIn)
            {
                result = new Result(string.Empty, "No access token");
            }
            else
            {
                // The query is not read, so a request for a single field or object also gets an
                // empty data list in this stub.
                result = new Result("{\"data\":[]}", null);
            }
            Debug.Log("FB.API " + method + " " + query);
            if (callback != null)
            {
                callback(result);
            }
        }
    }
}
