/*
 * Keeps a persistent scene object that starts the Facebook SDK and exposes login, share, invite
 * and score posting to the UI. Login hands SetUpUserCallBack to FBLoginAndGetFriend as the
 * userDisplay hook. That hook reports the user through loginCallBack and posts the score again
 * once the avatar loads. Share and invite results both end in buttonInviteCallBack when a session
 * exists.
 */
using System;
using Facebook.Unity;
using UnityEngine;
using System.Collections.Generic;

public class FBManager : MonoBehaviour
{
    public static FBManager instan;
    public VoidDelegetate loginCallBack;
    public VoidDelegetate buttonInviteCallBack;

    public delegate void VoidDelegetate();

    void Start()
    {
        // The first instance becomes instan; later ones are kept alive too but do not replace it.
        if(instan == null)
            instan = this;
        DontDestroyOnLoad(this.gameObject);
        FBInit.InitFB();
    }


    public void FBLogin()
    {
        FBLoginAndGetFriend.userDisplay = SetUpUserCallBack;
        FBLoginAndGetFriend.LoginFBAndGetFriend();

        // Prints the friend list ten seconds after login starts, on a timer rather than a
        // callback, so friends whose pictures are still loading are left out.
        Invoke("SetUpFriendCallBack", 10);
    }

    public void SetUpFriendCallBack()
    {
        print("Hien thong tin ban be");
        List<ObjFriend> lisInfor = GameState.GetLisObjFriend();
        for(int i = 0; i < lisInfor.Count; i++)
        {
            print("Name: " + lisInfor[i].name + " Score: " + lisInfor[i].score);
        }
    }

    void SetUpUserCallBack()
    {
        print("Hien thong tin User");
        if(loginCallBack != null)
        {
            loginCallBack();
        }
        // This post returns through GetInfomationUser1 and the avatar callback, which has cleared
        // userDisplay by then, so this method is not entered again.
        GameState.SetUserScore(GameState.GetMapMax());
        instan.SubmitScore();
    }
    #region OtherFunction
    /// <summary>
    /// Share to Facebook
    /// </summary>
    public void FBShare1()
    {
        Uri url = new Uri("https://www.facebook.com/");
        FB.ShareLink(url, "", "", null, FBShareCallBack);
    }
    void FBShareCallBack(IShareResult result)
    {
        if (result.Error != null)
        {
            MonoBehaviour.print("Error: " + result.Error);
            return;
        }

        MonoBehaviour.print("Share Thanh Cong");
        if (buttonInviteCallBack != null && FB.IsLoggedIn)
        {
            buttonInviteCallBack();
        }
    }
    public void OnInviteFriendClicked()
    {
        Debug.Log("OnInviteClicked");
        FBRequest.inviteCallBack = InviteCallBack;
        FBRequest.RequestChallenge();
    }

    void InviteCallBack(int numberInvited)
    {
        if (numberInvited > 0)
        {
            MonoBehaviour.print("Da gui loi moi toi: " + numberInvited + " nguoi");
        }
        else
        {
            MonoBehaviour.print("Chon button invite nhung chua an gui loi moi");
        }
        if (buttonInviteCallBack != null && FB.IsLoggedIn)
        {
            buttonInviteCallBack();
        }
    }
    #endregion
    /// <summary>
    /// Post score of user to facebook
    /// </summary>
    public void SubmitScore()
    {
        Dictionary<string, string> submitInfor = new Dictionary<string, string>();
        // Posts whatever was last stored as the user score; the app event below is logged at once,
        // without waiting for the post.
        submitInfor["score"] = GameState.GetUserScore().ToString();
        FB.API("/me/scores", HttpMethod.POST,
            result =>
            {
                Debug.Log("PostScore Result: " + result.RawResult);
                FBLoginAndGetFriend.GetInfomationUser1();
            }
        , submitInfor);
        FBAppEvents.GameComplete(GameState.GetUserScore());
    }
}
