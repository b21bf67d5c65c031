/*
 * Holds a signed-in session (numeric id, user name and auth token) and converts it to and from a
 * JSON object with MiniJSON. The JSON keys are id, user_name and auth_token, with the token object
 * holding token and secret. ApiError reads an error object with code and message in the same way.
 * Both Deserialize methods return null for null or empty input.
 */
using System;
using System.Collections.Generic;
using TwitterKit.ThirdParty.MiniJSON;

namespace TwitterKit.Unity
{
    public class TwitterSession
    {
        internal TwitterSession(long id, string userName, AuthToken authToken)
        {
            this.id = id;
            this.userName = userName;
            this.authToken = authToken;
        }

        public long id { get; private set; }

        public string userName { get; private set; }

        public AuthToken authToken { get; private set; }

        internal Dictionary<string, object> ToDictionary()
        {
            var dictionary = new Dictionary<string, object>();
            dictionary.Add("id", id);
            dictionary.Add("user_name", userName);
            // authToken.ToDictionary is called directly, so a null token throws here.
            dictionary.Add("auth_token", authToken.ToDictionary());
            return dictionary;
        }

        internal static string Serialize(TwitterSession session)
        {
            return Json.Serialize(session.ToDictionary());
        }

        internal static TwitterSession Deserialize(string session)
        {
            if (session == null || session.Length == 0) {
                return null;
            }
            // If the JSON is not an object, the as cast yields null and the indexing below throws;
            // a missing key throws KeyNotFoundException.
            var sessionAsDict = Json.Deserialize(session) as Dictionary<string, object>;
            var idAsUInt64 = (long)Convert.ToInt64(sessionAsDict["id"]);
            var userName = sessionAsDict["user_name"] as string;
            var authTokenAsDict = sessionAsDict["auth_token"] as Dictionary<string, object>;
            var token = authTokenAsDict["token"] as string;
            var secret = authTokenAsDict["secret"] as string;
            return new TwitterSession(idAsUInt64, userName, new AuthToken(token, secret));
        }
    }

    public class ApiError
    {

        internal ApiError(int code, string message)
        {
            this.code = code;
            this.message = message;
        }

        public int code { get; private set; }

        public string message { get; private set; }

        internal static ApiError Deserialize(string error)
        {
            if (error == null || error.Length == 0) {
                return null;
            }
            var errorAsDict = Json.Deserialize(error) as Dictionary<string, object>;
            // Convert.ToInt32 accepts the numeric value as MiniJSON parsed it.
            var code = System.Convert.ToInt32(errorAsDict["code"]);
            var message = errorAsDict["message"] as string;
            return new ApiError(code, message);
        }
    }
}
