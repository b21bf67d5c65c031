// Stand-in for the Twitter Kit: AuthToken, the OAuth token pair of a session (the Twitter class itself is in src/TwitterKit/Unity, beside TwitterSession).
using System.Collections.Generic;

namespace TwitterKit.Unity
{
    public class AuthToken
    {
        public AuthToken(string token, string secret)
        {
            this.token = token;
            this.secret = secret;
        }

        public string token { get; private set; }

        public string secret { get; private set; }

        public Dictionary<string, object> ToDictionary()
        {
            var dictionary = new Dictionary<string, object>();
            dictionary.Add("token", token);
            dictionary.Add("secret", secret);
            return dictionary;
        }
    }
}
