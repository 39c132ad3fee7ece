/*
 * Runs a tutorial state machine that points the player at rewarded video ads, the shop's coin tab
 * and a Facebook login button. UI code reports each tap as a typeClickVideo to SetStateVideo.
 * SetStateVideo hides every hint, asks GetStateLogicNext for the next state and runs that state's
 * action through CallMethodState. Video states register AddMoney or AddGcoin as the ad callback;
 * AddMoney feeds back into SetStateVideo, while AddGcoin jumps straight to state 7. Ad
 * availability, the bought-once flag, an internet check and Facebook login status decide which
 * branch is taken.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;

public class TutoClickVideo : MonoBehaviour {

    public static TutoClickVideo instan;
    /// <summary>
    /// Starts at 7, an idle state with no hint; 8 is the idle state reached after the money video.
    /// </summary>
    private int state = 7;
    [SerializeField]
    private GameObject btnChildGetGcoin;
    [SerializeField]
    private GameObject tutoButtonSetting;
    [SerializeField]
    private GameObject tutoButtonGetMoney;
    [SerializeField]
    private GameObject tutoButtonShop;
    [SerializeField]
    private GameObject tutoButtonShopGcoin;
    [SerializeField]
    private GameObject tutoButtonGetGcoin;
    [SerializeField]
    private GameObject tutoButtonFace;
    /// <summary>
    /// Armed by money or coin video taps and disarmed once the settings hint is shown or closed, so
    /// the settings hint appears at most once per arming.
    /// </summary>
    bool isClickVIdeo = true;
    /// <summary>
    /// False until the request in CheckInterNet succeeds; the Facebook hint state 13 is only
    /// reached while it is true.
    /// </summary>
    bool isInternet = false;
    void Awake()
    {
        if (instan == null)
            instan = this;
        StartCoroutine(CheckInterNet());
        tutoButtonSetting.SetActive(false);
    }
    void Start()
    {
        try
        {
            // Any exception here, such as from a null ad controller instance, is swallowed so the
            // tutorial still starts.
            AdColonyControllerB.instan.SetTimeLoad(100);
        }
        catch { }
    }
    IEnumerator CheckInterNet()
    {
        WWW www = new WWW("http://www.google.com");
        yield return www;
        if (www.error == null)
        {
            isInternet = true;
        }
        else
        {
            isInternet = false;
        }
    }
    /// <summary>
    /// Every hint is hidden first so only the new state's hint shows. At end of game the method
    /// stops after hiding them, and the state does not change.
    /// </summary>
    public void SetStateVideo(typeClickVideo type)
    {
        btnChildGetGcoin.SetActive(true);
        tutoButtonGetMoney.SetActive(false);
        tutoButtonShop.SetActive(false);
        tutoButtonShopGcoin.SetActive(false);
        tutoButtonGetGcoin.SetActive(false);
        tutoButtonFace.SetActive(false);

        if (GameController.isEndGame)
        {
            return;
        }
        // A get-money tap plays the video right away when one is loaded, before the normal state
        // change; in state 1 the state change itself plays it.
        if (type == typeClickVideo.clickGetMoney && state != 1 && AdColonyControllerB.instan.IsLoadVideoAdcolony())
        {
            State2();
        }
        if (type == typeClickVideo.clickGetMoney || type == typeClickVideo.clickGetGcoin)
        {
            isClickVIdeo = true;
        }
        // Only a visible settings hint can be dismissed here, and only by a clickOffSetting tap.
        if (tutoButtonSetting.activeInHierarchy)
        {
            SetTutoButtonSetting(type);
        }
        // Example: in state 7 with an ad loaded and isBuyOnce false, clickOffSetting gives 1 and
        // State1 shows the money hint. A clickGetMoney tap then gives 2, and State2 requests the
        // video. AddMoney, once called, moves the state to 8.
        state = GetStateLogicNext(type);
        CallMethodState(state);
    }
    /// <summary>
    /// Shows the settings hint only in states 7 or 8 while armed and with an ad loaded; if the ad
    /// check throws, the hint is shown without it.
    /// </summary>
    public void SetOnTutoButtonSetting()
    {
        try
        {
            if (isClickVIdeo && AdColonyControllerB.instan.IsLoadVideoAdcolony())
            {
                if (state == 7 || state == 8)
                {
                    tutoButtonSetting.SetActive(true);
                    isClickVIdeo = false;
                }
            }
        }
        catch
        {
            if (isClickVIdeo)
            {
                if (state == 7 || state == 8)
                {
                    tutoButtonSetting.SetActive(true);
                    isClickVIdeo = false;
                }
            }
        }
    }
    void SetOffTutoGetGcoin()
    {
        tutoButtonGetGcoin.SetActive(false);
        btnChildGetGcoin.SetActive(true);
    }
    void SetTutoButtonSetting(typeClickVideo type)
    {
        if (type == typeClickVideo.clickOffSetting)
        {
            if (tutoButtonSetting.activeInHierarchy)
            {
                tutoButtonSetting.SetActive(false);
                isClickVIdeo = false;
            }
        }

    }
   
    void State1()
    {
        Debug.Log("State1 Hien chu y o getMoney");
        tutoButtonGetMoney.SetActive(true);
    }
    void State2()
    {
        Debug.Log("State2 Hien video + addMoney");
        // AddMoney is registered as the callback before the ad request, and the GiftVideo carries
        // the money amount as its second argument.
        AdColonyControllerB.instan.addDele = AddMoney;
        AdColonyControllerB.instan.ShowAdColony(new GiftVideo(0, SaveItem.moneyWhenSceneVideo, 0), null);
    }
    void AddMoney()
    {
        // The counter animation is given the new and old balances. Then sceenVideo is reported
        // back, which from state 2 advances to 8.
        int moneyOld = GameController.instan.GetMoney();
        GameController.instan.AddMoney(SaveItem.moneyWhenSceneVideo);
        StartCoroutine(GameController.instan.DisplayMoneyToMoney(GameController.instan.GetMoney(), moneyOld));
        SetStateVideo(typeClickVideo.sceenVideo);
    }
    void State3()
    {
        Debug.Log("State3 hien Button Shop");
        tutoButtonShop.SetActive(true);
    }
    void State4()
    {
        Debug.Log("State3 hien Button Shop Gcoin");
        tutoButtonShopGcoin.SetActive(true);
    }
    void State5()
    {
        Debug.Log("State3 hien Get Gcoin");
        tutoButtonGetGcoin.SetActive(true);
        btnChildGetGcoin.SetActive(false);
    }
    void State6()
    {
        Debug.Log("State6 hien Video + addGoin");
        SetOffTutoGetGcoin();
        AdColonyControllerB.instan.addDele = AddGcoin;
        AdColonyControllerB.instan.ShowAdColony(new GiftVideo(SaveItem.gcoinWhenSceneVideo, 0, 0), null);
    }
    void State13()
    {
        tutoButtonFace.SetActive(true);
    }
    /// <summary>
    /// Adds the coin reward, hides the coin hint and sets state 7 directly instead of through
    /// GetStateLogicNext. It then sets the ad controller's load time to 100000 in place of the 100
    /// set in Start.
    /// </summary>
    public void AddGcoin()
    {
        Debug.Log("Add Coin");
        int coinOld = SaveItem.GetCoin();
        SaveItem.AddCoin(SaveItem.gcoinWhenSceneVideo);
        SetOffTutoGetGcoin();
        StartCoroutine(GameController.instan.DisplayGCoinToCoin(SaveItem.GetCoin(), coinOld));
        state = 7;
        CallMethodState(state);
        AdColonyControllerB.instan.SetTimeLoad(100000);
    }
    /// <summary>
    /// States 7 and 8 have no action. 9 and 11 reuse State4's shop-coin hint, and 10 and 12 reuse
    /// State5's get-coin hint, so three shop paths share two hints. Unlisted values such as -1 do
    /// nothing.
    /// </summary>
    void CallMethodState(int stateIndex)
    {
        switch (stateIndex)
        {
            case 1:
                State1();
                break;
            case 2:
                State2();
                break;
            case 3:
                State3();
                break;
            case 4:
                State4();
                break;
            case 5:
                State5();
                break;
            case 6:
                State6();
                break;
            case 9:
                State4();
                break;
            case 10:
                State5();
                break;

            case 11:
                State4();
                break;
            case 12:
                State5();
                break;
            case 13:
                State13();
                break;
        }
    }
    /// <summary>
    /// The shop chains 3 to 4 to 5, 9 to 10, and 11 to 12 advance on clickOnShop or clickShopGcoin,
    /// and end in video state 6 on clickGetGcoin. clickOffShop returns 4 and 5 to 8, 9 and 10 to 1,
    /// and 11 and 12 to 7, and clickShopItem steps back from the coin tab. Unmatched taps keep the
    /// current state; unlisted states give -1.
    /// </summary>
    int GetStateLogicNext(typeClickVideo type)
    {
        switch (state)
        {
            case 1:
                if (type == typeClickVideo.clickOnShop)
                {
                    return 9;
                }
                else if (type == typeClickVideo.clickGetMoney)
                {
                    return 2;
                }
                else if (type == typeClickVideo.clickOffSetting)
                {
                    return 7;
                }
                else
                {
                    return 1;
                }


            // The money video state moves to 8 on any tap.
            case 2:
                if (type == typeClickVideo.sceenVideo)
                {
                    return 8;
                }
                else
                {
                    return 8;
                }

            // With an ad loaded, closing settings leads to the money hint 1, or to the shop hint 3
            // once isBuyOnce is set, and clickShopNow leads to 11. Without an ad, or at end of
            // game, closing settings while online and not logged into Facebook leads to 13. An
            // exception in any check keeps state 7.
            case 7:
                {
                    try
                    {               
                        if (type == typeClickVideo.clickOffSetting && AdColonyControllerB.instan.IsLoadVideoAdcolony() && !ButtonGame.instan.isBuyOnce)
                        {
                            return 1;
                        }
                        else if (type == typeClickVideo.clickOffSetting && AdColonyControllerB.instan.IsLoadVideoAdcolony() && ButtonGame.instan.isBuyOnce)
                        {
                            return 3;
                        }
                        else if (type == typeClickVideo.clickShopNow && AdColonyControllerB.instan.IsLoadVideoAdcolony())
                        {
                            return 11;
                        }
                        else
                        {
                            if (isInternet && !FB.IsLoggedIn)
                            {

                                if ((type == typeClickVideo.clickOffSetting && AdColonyControllerB.instan.IsLoadVideoAdcolony() == false) || (GameController.isEndGame && type == typeClickVideo.clickOffSetting))
                                {
                                    return 13;
                                }
                            }
                        }
                    }
                    catch { }
                    return 7;
                }
            case 9:
                if (type == typeClickVideo.clickShopGcoin)
                {
                    return 10;
                }
                else if (type == typeClickVideo.clickOffShop)
                {
                    return 1;
                }
                else
                {
                    return 9;
                }

            // Like 7 but without the money hint: closing settings with an ad leads to 3, and the
            // Facebook hint needs end of game.
            case 8:
                {
                    try
                    {
                        if (type == typeClickVideo.clickOffSetting && AdColonyControllerB.instan.IsLoadVideoAdcolony())
                        {
                            return 3;
                        }
                        else if (type == typeClickVideo.clickShopNow && AdColonyControllerB.instan.IsLoadVideoAdcolony())
                        {
                            return 11;
                        }
                        else
                        {
                            if (isInternet && !FB.IsLoggedIn)
                            {
                                if (GameController.isEndGame && type == typeClickVideo.clickOffSetting)
                                {
                                    
                                    return 13;
                                }
                            }
                        }
                    }
                    catch { }
                    return 8;
                }
            case 10:
                if (type == typeClickVideo.clickGetGcoin)
                {
                    return 6;
                }
                else if (type == typeClickVideo.clickOffShop)
                {
                    return 1;
                }
                else if (type == typeClickVideo.clickShopItem)
                {
                    return 9;
                }
                else
                {
                    return 10;
                }
            case 3:
                if (type == typeClickVideo.clickOnShop)
                {
                    return 4;
                }
                else
                {
                    if (type == typeClickVideo.clickOffSetting)
                    {
                        return 8;
                    }
                    else
                    {
                        return 3;
                    }
                }
            // The coin video returns to 7 on any tap; AddGcoin also sets 7 itself.
            case 6:
                if (type == typeClickVideo.sceenVideo)
                {
                    return 7;
                }
                else
                {
                    return 7;
                }
            case 4:
                if (type == typeClickVideo.clickShopGcoin)
                {
                    return 5;
                }
                else
                {
                    if (type == typeClickVideo.clickOffShop)
                    {
                        return 8;
                    }
                    else
                    {
                        return 4;
                    }
                }
            case 5:
                if (type == typeClickVideo.clickGetGcoin)
                {
                    return 6;
                }
                else if (type == typeClickVideo.clickOffShop)
                {
                    return 8;
                }
                else if (type == typeClickVideo.clickShopItem)
                {
                    return 4;
                }
                else
                {
                    return 5;
                }
            case 11:
                if (type == typeClickVideo.clickShopGcoin)
                {
                    return 12;
                }
                else if (type == typeClickVideo.clickOffShop)
                {
                    return 7;
                }
                else
                {
                    return 11;
                }
            case 12:
                if (type == typeClickVideo.clickGetGcoin)
                {
                    return 6;
                }
                else if (type == typeClickVideo.clickOffShop)
                {
                    return 7;
                }
                else if (type == typeClickVideo.clickShopItem)
                {
                    return 11;
                }
                else
                {
                    return 12;
                }
            // Leaves the Facebook hint on its button tap or once the player is logged in.
            case 13:
                {
                    if (type == typeClickVideo.clickButtonFace || FB.IsLoggedIn)
                    {
                        return 7;
                    }
                    else
                    {
                        return 13;
                    }
                }
            default:
                return -1;
        }

    }
}
