// Stand-in for the Facebook SDK for Unity: FB (init, login of the device's one user, Graph API answered from memory, app requests, share, app events).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE,
    }

    public static class FB
    {
        // The one person using this device; logging in signs them in.
        private const string LocalUserId = "100000000000001";
        private const string LocalUserName = "Local Player";
        private const int PictureSize = 128;

        // The server side: names of known users and each user's score for this app.
        private static readonly Dictionary<string, string> userNames = new Dictionary<string, string> { { LocalUserId, LocalUserName } };
        private static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        private static int lastRequestId;
        private static int lastPostId;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        /// <summary>
        /// The onInitComplete callback runs at once, inside this call, with no app id or settings
        /// checked, while the SDK calls it only after its setup finishes.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            // No dialog ever covers the game here, so onHideUnity is never called.
            IsInitialized = true;
            Host.Out.WriteLine("Facebook initialized");
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        // The user accepts; the token (with every permission granted so far) arrives with the answer.
        private static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            List<string> granted = new List<string>();
            if (AccessToken.CurrentAccessToken != null)
            {
                granted.AddRange(AccessToken.CurrentAccessToken.Permissions);
            }
            if (permissions != null)
            {
                foreach (string p in permissions)
                {
                    if (!granted.Contains(p))
                    {
                        granted.Add(p);
                    }
                }
            }
            AccessToken token = new AccessToken(LocalUserId, granted);
            Dictionary<string, object> data = new Dictionary<string, object>
            {
                { "user_id", token.UserId },
                { "granted_permissions", new List<object>(granted) },
            };
            Result result = new Result(data);
            result.AccessToken = token;
            FacebookAnswers.Post(() =>
            {
                AccessToken.CurrentAccessToken = token;
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Result result = Graph(query, method, formData);
            FacebookAnswers.Post(() =>
            {
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null,
            IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "",
            FacebookDelegate<IAppRequestResult> callback = null)
        {
            // Without a `to` list the dialog's friend picker chooses; nobody is there to pick anyone here.
            List<string> recipients = to == null ? new List<string>() : new List<string>(to);
            Host.Out.WriteLine("AppRequest " + title + ": " + message + " to " + recipients.Count);
            Dictionary<string, object> reply = new Dictionary<string, object>
            {
                { "to", string.Join(",", recipients) },
                { "request", (++lastRequestId).ToString() },
            };
            Result result = new Result(reply);
            FacebookAnswers.Post(() =>
            {
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "", Uri photoURL = null,
            FacebookDelegate<IShareResult> callback = null)
        {
            // No share dialog opens, so the callback always gets a post id; in the SDK the user
            // can cancel the dialog, and the result then says so.
            Host.Out.WriteLine("ShareLink " + contentURL);
            string owner = IsLoggedIn ? AccessToken.CurrentAccessToken.UserId : LocalUserId;
            string postId = owner + "_" + (++lastPostId);
            Result result = new Result(new Dictionary<string, object> { { "id", postId } });
            FacebookAnswers.Post(() =>
            {
                if (callback != null)
                {
                    callback(result);
                }
            });
        }

        /// <summary>
        /// The event only becomes a line on Host.Out, while the SDK sends it to Facebook's app
        /// events.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
        {
            string line = "LogAppEvent " + logEvent;
            if (valueToSum != null)
            {
                line += " " + valueToSum.Value.ToString(CultureInfo.InvariantCulture);
            }
            if (parameters != null)
            {
                foreach (KeyValuePair<string, object> p in parameters)
                {
                    line += " " + p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture);
                }
            }
            Host.Out.WriteLine(line);
        }

        // The Graph API: /me (or /{id}), /{id}/picture, POST /me/scores, /app/scores.
        private static Result Graph(string query, HttpMethod method, IDictionary<string, string> formData)
        {
            if (!IsLoggedIn)
            {
                return Result.Failed("An active access token must be used to query information about the current user.");
            }
            string path = query;
            int q = path.IndexOf('?');
            if (q >= 0)
            {
                path = path.Substring(0, q);
            }
            string[] parts = path.Trim('/').Split('/');
            string node = parts[0] == "me" ? AccessToken.CurrentAccessToken.UserId : parts[0];
            string edge = parts.Length > 1 ? parts[1] : null;

            if (parts.Length == 1 && method == HttpMethod.GET && userNames.ContainsKey(node))
            {
                return new Result(new Dictionary<string, object> { { "id", node }, { "name", userNames[node] } });
            }
            if (parts.Length == 2 && edge == "picture" && method == HttpMethod.GET && userNames.ContainsKey(node))
            {
                Result picture = new Result(new Dictionary<string, object>());
                // No picture is downloaded: the result gets a new PictureSize-square texture,
                // while the SDK's answer carries the user's profile image.
                picture.Texture = new Texture2D(PictureSize, PictureSize);
                return picture;
            }
            if (parts.Length == 2 && edge == "scores" && node == AccessToken.CurrentAccessToken.UserId && method == HttpMethod.POST)
            {
                string text;
                long score;
                if (formData == null || !formData.TryGetValue("score", out text) || !long.TryParse(text, out score))
                {
                    return Result.Failed("(#100) The parameter score is required");
                }
                scores[node] = score;
                return new Result(new Dictionary<string, object> { { "success", true } });
            }
            if (parts.Length == 2 && edge == "scores" && node == "app" && method == HttpMethod.GET)
            {
                List<KeyValuePair<string, long>> sorted = new List<KeyValuePair<string, long>>(scores);
                sorted.Sort((a, b) => b.Value.CompareTo(a.Value));
                List<object> list = new List<object>();
                foreach (KeyValuePair<string, long> s in sorted)
                {
                    Dictionary<string, object> user = new Dictionary<string, object> { { "id", s.Key }, { "name", userNames[s.Key] } };
                    list.Add(new Dictionary<string, object> { { "score", s.Value }, { "user", user } });
                }
                return new Result(new Dictionary<string, object> { { "data", list } });
            }
            return Result.Failed("Unsupported " + method.ToString().ToLowerInvariant() + " request: " + path);
        }
    }

    /// <summary>
    /// This token holds only a user id and permissions; the SDK's AccessToken also carries a
    /// TokenString and an ExpirationTime.
    /// </summary>
    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        internal AccessToken(string userId, IEnumerable<string> permissions)
        {
            UserId = userId;
            Permissions = new List<string>(permissions);
        }

        public string UserId { get; private set; }

        public IEnumerable<string> Permissions { get; private set; }
    }

    public static class Utilities
    {
        public static string ToCommaSeparateList(IEnumerable<string> list)
        {
            return list == null ? "" : string.Join(",", list);
        }
    }
}
