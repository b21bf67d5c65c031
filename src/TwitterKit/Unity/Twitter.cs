// Stand-in for the Twitter Kit: Twitter (log-in as a local user, compose); here beside TwitterSession, which it hands out.
using System;
using System.IO;

namespace TwitterKit.Unity
{
    /// <summary>
    /// Logging in always succeeds as the local user and keeps the session; a composed tweet by a
    /// logged-in user succeeds when its image file exists.
    /// </summary>
    public static class Twitter
    {
        private const long LOCAL_USER_ID = 1;
        private const string LOCAL_USER_NAME = "local_user";

        private static long s_LastTweetId;

        public static TwitterSession Session { get; private set; }

        public static void LogIn(Action<TwitterSession> successCallback, Action<ApiError> failureCallback)
        {
            if (Session == null)
            {
                Session = new TwitterSession(LOCAL_USER_ID, LOCAL_USER_NAME,
                    new AuthToken(Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString("N")));
            }
            if (successCallback != null)
            {
                successCallback(Session);
            }
        }

        public static void Compose(TwitterSession session, string imageUri, string text, string[] hashtags,
            Action<string> successCallback, Action<ApiError> failureCallback, Action cancelCallback)
        {
            ApiError error = null;
            if (session == null || session != Session)
            {
                error = new ApiError(89, "Invalid or expired token");
            }
            else if (!string.IsNullOrEmpty(imageUri) && !File.Exists(imageUri))
            {
                error = new ApiError(324, "Image file not found: " + imageUri);
            }
            if (error != null)
            {
                if (failureCallback != null)
                {
                    failureCallback(error);
                }
                return;
            }
            s_LastTweetId++;
            UnityEngine.Debug.Log("Twitter.Compose: " + text);
            if (successCallback != null)
            {
                successCallback(s_LastTweetId.ToString());
            }
        }
    }
}
