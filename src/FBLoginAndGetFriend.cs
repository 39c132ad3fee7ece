/*
 * Runs the Facebook login chain and builds a friend leaderboard from it. A read-permission login
 * leads to a publish-permission login. That login stores the highest unlocked map as the user
 * score and posts it through FBManager. Once the post returns, the user's name and avatar are
 * fetched, and then the app's score list. Each score entry either updates a known friend or
 * fetches that friend's picture and adds them to GameState. Results reach the UI through the
 * static userDisplay and userFriend hooks, and pictures are cached by user id in dic_FriendImages.
 */
using System;
using Facebook.Unity;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class FBLoginAndGetFriend : MonoBehaviour
{
    public delegate void useDelegate();
    /// <summary>
    /// Called once after the avatar arrives and then cleared, so it fires a single time per
    /// assignment.
    /// </summary>
    public static useDelegate userDisplay;
    /// <summary>
    /// Called after every scores pass, but only while the active scene is Menu; it is never
    /// cleared.
    /// </summary>
    public static useDelegate userFriend;



    /// <summary>
    /// Keyed by user id for the whole run; a present key means the friend was already handled, so
    /// later score passes update the score instead of fetching the picture again.
    /// </summary>
    public static Dictionary<string, Texture> dic_FriendImages = new Dictionary<string, Texture>();

    /// <summary>
    /// Asked for in the first login; publish permissions are requested separately afterwards in
    /// PromptForPublish.
    /// </summary>
    static readonly List<string> readPermissions = new List<string>() { "public_profile", "user_friends" };
    static readonly List<string> publishPermissions = new List<string>() { "publish_actions" };

    #region Public functions
    /// <summary>
    /// Login for Score and Leaderboard function.
    /// </summary>
    public static void LoginFBAndGetFriend()
    {
        PromptForLogin(null);
    }
    #endregion
    /// <summary>
    /// Login Facebook
    /// </summary>
    /// <param name="callback"></param>
    public static void PromptForLogin(Action callback = null)
    {
        // The lambda runs after the login dialog closes, and callback is invoked whether or not
        // login succeeded.
        FB.LogInWithReadPermissions(readPermissions, result =>
        {
            Debug.Log("LoginCallback");
            if (FB.IsLoggedIn)
            {
                // Chains straight into the publish-permission login, which leads on to the score
                // submission.
                LoginComplit();

                Debug.Log("Logged in with ID: " + AccessToken.CurrentAccessToken.UserId + "\nGranted Permissions: " + Utilities.ToCommaSeparateList(AccessToken.CurrentAccessToken.Permissions));
                GameState.SetUserID(AccessToken.CurrentAccessToken.UserId.ToString());
            }
            else
            {
                if (result.Error != null)
                {
                    Debug.LogError(result.Error);
                }
                Debug.Log("Not Logged In");
            }

            if (callback != null)
                callback();
        });
    }
    public static void PromptForPublish(Action callback = null)
    {
        FB.LogInWithPublishPermissions(publishPermissions, result =>
        {
            Debug.Log("LoginCallback Public action");
            if (FB.IsLoggedIn)
            {
                Debug.Log("Logged in with ID: " + AccessToken.CurrentAccessToken.UserId + "\nGranted Permissions: " + Utilities.ToCommaSeparateList(AccessToken.CurrentAccessToken.Permissions));
                // Posting the score drives the rest of the chain, because FBManager.SubmitScore
                // fetches the user info when its post returns.
                SubmitScoreFacee();
            }
            else
            {
                if (result.Error != null)
                {
                    Debug.LogError("Public Action " + result.Error);
                }
                Debug.Log("Not Logged In Public Action");
            }

            if (callback != null)
                callback();
        });
    }

    static void LoginComplit()
    {
        MonoBehaviour.print("LoginComplit");
        PromptForPublish();
    }

    static void SubmitScoreFacee()
    {
        MonoBehaviour.print("Submit face: " + GameState.GetMapMax());
        // The score sent is the highest unlocked map for the current levelGcoin; e.g. GetMapMax
        // returning 7 posts 7.
        GameState.SetUserScore(GameState.GetMapMax());
        FBManager.instan.SubmitScore();
    }

    public static void GetInfomationUser1()
    {
        FB.API("/me", HttpMethod.GET, GetUserInfoCallback);
    }

    static void GetUserInfoCallback(IGraphResult result)
    {
        if (result.Error != null)
        {
            MonoBehaviour.print(result.Error);
            return;
        }

        // The stored name already carries the greeting prefix, so readers should show it as is.
        GameState.SetUserName(string.Format("Hi, {0}", result.ResultDictionary["name"]));
        FB.API("/me/picture?type=square&height=128&&width=128", HttpMethod.GET, GetAvatarCallBack);
    }

    static void GetAvatarCallBack(IGraphResult result)
    {
        if (result.Error != null)
        {
            MonoBehaviour.print(result.Error);
            return;
        }

        // The sprite rect is fixed at 128 by 128, matching the size asked for in the query, so the
        // returned texture must be at least that large.
        GameState.SetUserSprite(Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f)));
        if (userDisplay != null)
        {
            userDisplay();
            // Cleared after the call. The score post made by SetUpUserCallBack comes back through
            // this same method, so clearing it sends that second pass straight on to GetScores
            // instead of posting again.
            userDisplay = null;
        }

        GetScores();
    }

    public static void GetScores()
    {
        FB.API("/app/scores?fields=score,user.limit(20)", HttpMethod.GET, GetScoresCallback);
    }

    public static int GetScoreFromEntry(object obj)
    {
        var entry = (Dictionary<string, object>)obj;
        // Convert.ToInt32 accepts the parsed number whatever numeric type it was boxed as.
        return Convert.ToInt32(entry["score"]);
    }

    static void GetScoresCallback(IGraphResult result)
    {
        Debug.Log("GetScoresCallback");
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            return;
        }

        Debug.Log(result.RawResult);
        var lst = new List<object>();
        object getDataObj;
        // A reply without a data key leaves the list empty, so HandleScoresData adds nobody but
        // still runs the userFriend check.
        if (result.ResultDictionary.TryGetValue("data", out getDataObj))
        {
            lst = (List<object>)getDataObj;
        }
        HandleScoresData(lst);
    }
    /// <summary>
    /// Lower Level - Updates our internal data with the latest scores from the Platform
    /// </summary>
    /// <param name="scoresResponse"></param>
    static void HandleScoresData(List<object> scoresResponse)
    {
        List<object> scoreboardList = new List<object>();
        foreach (var item in scoresResponse)
        {
            // Each entry must hold a user object with an id; the name is read only when the
            // picture arrives.
            var entry = (Dictionary<string, object>)item;
            var user = (Dictionary<string, object>)entry["user"];
            var userId = (string)user["id"];

            scoreboardList.Add(entry);

            if (!dic_FriendImages.ContainsKey(userId))
            {
                // The picture request completes in a later callback, so the friend is added only
                // then, possibly after userFriend below has already fired.
                LoadFriendImgFromID(userId, (pictureTexture) =>
                {
                    // A fetch made before this picture arrived may have asked for it too; the
                    // later arrival only updates the score.
                    if (dic_FriendImages.ContainsKey(userId))
                    {
                        GameState.SetFriendNewScore(userId, GetScoreFromEntry(entry));
                    }
                    else if (pictureTexture != null)
                    {
                        dic_FriendImages.Add(userId, pictureTexture);
                        MonoBehaviour.print("Lay duoc thong tin friend: " + userId);
                        GameState.AddFriend((string)user["name"], userId, GetScoreFromEntry(entry), Sprite.Create((Texture2D)pictureTexture, new Rect(0, 0, 128, 128), new Vector2(0.5f, 0.5f)));
                    }
                });
            }
            else
            {
                // A known friend only has its score changed; the picture is not requested again.
                GameState.SetFriendNewScore(userId, GetScoreFromEntry(entry));
            }
        }
        if(userFriend != null)
        {
            // Outside the Menu scene the data is still stored, but no display hook is called.
            if(SceneManager.GetActiveScene().name == "Menu")
            {
                userFriend();
            }
        }
    }

    static void LoadFriendImgFromID(string userID, Action<Texture> callback)
    {
        // On an error or a missing texture the callback is skipped, so the friend stays uncached
        // and is tried again on the next scores pass.
        FB.API(GetPictureQuery(userID, 128, 128), HttpMethod.GET, result =>
        {
            if (result.Error != null)
            {
                Debug.LogError(result.Error + ": for friend " + userID);
                return;
            }

            if (result.Texture == null)
            {
                Debug.Log("LoadFriendImg: No Texture returned");
                return;
            }

            callback(result.Texture);
        });
    }

    static string GetPictureQuery(string facebookID, int? width = null, int? height = null, string type = null, bool onlyURL = false)
    {
        // Each optional argument that is set adds one &name=value pair. With width and height 128
        // and nothing else, trailingArgs is "&width=128&height=128"; with none set, the bare path
        // is returned.
        string query = string.Format("/{0}/picture", facebookID);
        // We could break if the url requires a ? in the future but works for now
        string trailingArgs = width != null ? "&width=" + width.ToString() : string.Empty;
        trailingArgs += height != null ? "&height=" + height.ToString() : string.Empty;
        trailingArgs += type != null ? "&type=" + type : string.Empty;
        trailingArgs += onlyURL ? "&redirect=false" : string.Empty;
        if (trailingArgs != string.Empty)
            query += "?g" + trailingArgs;
        return query;
    }
}
