/*
 * Opens the app-request invite dialog and reports how many friends were invited through the static
 * inviteCallBack hook, which the caller sets before RequestChallenge.
 */
using UnityEngine;

using System.Collections.Generic;
using Facebook.Unity;

public static class FBRequest
{
    public delegate void InviteDelegate(int numberInvited);
    public static InviteDelegate inviteCallBack;

    /// <summary>
    /// Script invite Friend play our game
    /// </summary>
    public static void RequestChallenge()
    {
        List<string> suggested = null;
        string message;
        string title;

        string objectId = string.Empty;
        Debug.Log("Invitate Friend ");

        // invitation message
        title = "Play Defense Legend 2 with me!";
        message = "Defense Legend 2 is smashing! Check it out.";
        FB.AppRequest(
                message,
                suggested,
                null,
                null,
                null,
                objectId,
                title,
                AppRequestCallback
        );
    }
    /// <summary>
    /// Create call back here
    /// </summary>
    /// <param name="result"></param>
    static void AppRequestCallback(IAppRequestResult result)
    {
        Debug.Log("AppRequestCallback");
        if (result.Error != null)
        {
            Debug.LogError(result.Error);
            return;
        }
        Debug.Log("result.RawResult: " + result.RawResult + " Result: " + result);

        string str = result.RawResult;
        Debug.Log("RawResult: " + str);
        // The count comes from the raw reply text: it is split on double quotes, and the fourth
        // piece is split on commas. For raw text starting {"to":"11,22" the fourth piece is 11,22,
        // giving 2. The log line below reads up to subStr[4], so the reply must hold at least four
        // double quotes.
        string[] subStr = str.Split('"');
        Debug.Log("Str0: " + subStr[0] + " Str1: " + subStr[1] + " Str2: " + subStr[2]
            + " Str3: " + subStr[3] + " Str4: " + subStr[4]);
        string[] subStr1 = subStr[3].Split(',');
        Debug.Log("NumberFriendInvited: " + subStr1.Length);
        int numberFriendInvited = subStr1.Length;

        object obj;
        // A cancelled reply reports no friend invited; a sent one reports the count.
        if (result.ResultDictionary.TryGetValue("cancelled", out obj))
        {
            Debug.Log("Request cancelled");
            if(inviteCallBack != null)
            {
                inviteCallBack(0);

            }
        }
        else if (result.ResultDictionary.TryGetValue("request", out obj))
        {
            Debug.Log("Request sent");
            if (inviteCallBack != null)
            {
                inviteCallBack(numberFriendInvited);
            }
        }


    }

}
