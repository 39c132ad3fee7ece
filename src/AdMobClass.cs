/*
 * Runs at launch as a persistent object. It restores the saved map level into GameData, starts a
 * background internet check, then loads the Menu scene. Reachability is probed with a single web
 * request whose success or failure sets isInternet, and the probe runs again whenever the app
 * pauses or resumes. Leaderboard and Facebook submissions each make their own request first and
 * submit only when it succeeds; the score sent is the highest completed map. A saved setting
 * decides whether ShowFullBanner shows interstitials.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using Facebook.Unity;

public class AdMobClass : MonoBehaviour
{

    public static AdMobClass instan;
    [SerializeField]
    string leaderBoardID;
    [SerializeField]
    bool isRankSubmit = false;//Co hay khong submit bang xep hang;
    #region show quang cao
    
    bool isBannerJumpingGo = false;
    
    public bool setIsBannerJumpingGo
    {
        set
        {
            isBannerJumpingGo = value;
        }
    }
    public bool getIsBannerJumpingGo
    {
        get
        {
            return isBannerJumpingGo;
        }
    }
    #endregion
    public bool isInternet = false;
    void Start()
    {
        if (instan == null)
        {
            instan = this;
        }
        GameData.isSetSelectLevelMap = false;
        // Called here for its side effect: it sets GameData.levelGcoin from the saved level before
        // any scene reads it.
        GameData.GetLevelMap();
        DontDestroyOnLoad(gameObject);
        StartCoroutine(CheckInternte());
        SceneManager.LoadScene("Menu");

    }

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            CheckInternet();
        }
        else
        {
            CheckInternet();
        }
    }
    float timeShowBannerGoogle = 0;

    public void CheckInternet()
    {
        // Skips the request while a previous check is still running, so only one probe coroutine
        // runs at a time.
        if (isCheckInternetFinish)
        {
            StartCoroutine(CheckInternte());
        }

    }
    bool isCheckInternetFinish = true;
    IEnumerator CheckInternte()
    {
        isCheckInternetFinish = false;
        WWW www = new WWW("http://www.google.com");

        yield return www;
        // Any request error counts as offline until the next check finishes.
        if (www.error == null)
        {
            isInternet = true;
        }
        else
        {
            isInternet = false;
        }
        isCheckInternetFinish = true;
    }

    //Submit Facesocial
    public void SubmitFace()
    {
        StartCoroutine(CheckConnectToRank(typeSubmit.faceSubmit));
    }
    enum typeSubmit
    {
        rankSubmit,
        faceSubmit,
        rankFaceSubmit,
        showLeaderBoard,
    }

    public void SetOffShowPhunBanner()
    {
        // Stores -1, so ShowFullBanner stops showing interstitials from then on, because it shows
        // one only when the value is 1. The default when nothing is saved is 1.
        PlayerPrefs.SetInt("ShowFull", -1);
    }
    public int GetIsShowFullBanner()
    {
        return PlayerPrefs.GetInt("ShowFull", 1);
    }
    public void ShowFullBanner()
    {
        if (GetIsShowFullBanner() == 1)
        {
            OnlineManager.IntertitisalShow();
        }
    }

    public void RankSubmit()
    {
        StartCoroutine(CheckConnectToRank(typeSubmit.rankFaceSubmit));
    }
    public void RankShow()
    {
        StartCoroutine(CheckConnectToRank(typeSubmit.showLeaderBoard));
    }

    IEnumerator CheckConnectToRank(typeSubmit type)
    {
        WWW www = new WWW("http://www.google.com");

        yield return www;
        print("ShowLeaderBoard check internet WWW: " + www.error);
        if (www.error == null)//Ket noi duoc internet
        {
            // Facebook-only submission: the highest completed map becomes the user score before
            // FBManager sends it.
            if (type == typeSubmit.faceSubmit)
            {
                GameState.SetUserScore(GameState.GetMapMax());
                FBManager.instan.SubmitScore();
            }
            else if (type == typeSubmit.rankFaceSubmit)
            {
                // The Facebook part is skipped when not logged in, but the leaderboard submission
                // below still runs.
                if (FB.IsLoggedIn)
                {
                    Debug.Log("SubmitScore");
                    GameState.SetUserScore(GameState.GetMapMax());
                    FBManager.instan.SubmitScore();
                }
                OnlineManager.RankSubmitScore(leaderBoardID, GameState.GetMapMax());
            }
            else if (type == typeSubmit.showLeaderBoard)
            {
                OnlineManager.RankSubmitScore(leaderBoardID, GameState.GetMapMax());
                OnlineManager.RankShow(leaderBoardID);
            }
            else if (type == typeSubmit.rankSubmit)
            {
                OnlineManager.RankSubmitScore(leaderBoardID, GameState.GetMapMax());
            }
        }
        else
        {
            // With no connection nothing is kept for later; the submission is dropped until the
            // player asks again.
            print("Ban can ket noi internet de sbmit bang xep hang");
        }
    }


}
