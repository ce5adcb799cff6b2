// Stand-in for the Facebook SDK: a plain stand-in for the social network's sign-in and app requests.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult { string Error { get; } }
    public interface ILoginResult : IResult { }
    public interface IAppRequestResult : IResult { }

    public static class FB
    {
        public static readonly List<string> requests = new List<string>(); // host's part
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        class Result : ILoginResult, IAppRequestResult { public string Error { get; set; } }

        // host's part: not initialised, logged out, no requests.
        public static void Reset()
        {
            IsInitialized = IsLoggedIn = false;
            requests.Clear();
        }

        public static void Init(InitDelegate onInitComplete = null)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            // Logs in at once with no dialog whenever Init has run, and ignores the permissions,
            // whereas the real SDK asks the user, who may cancel.
            IsLoggedIn = IsInitialized;
            if (callback != null) callback(new Result { Error = IsLoggedIn ? null : "FB.Init has not been called" });
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            if (IsLoggedIn)
            {
                requests.Add(message);
                Debug.Log("Facebook app request: " + message);
            }
            if (callback != null) callback(new Result { Error = IsLoggedIn ? null : "Not logged in" });
        }
    }
}
