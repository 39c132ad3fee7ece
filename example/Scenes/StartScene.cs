using UnityEngine;
using static SceneKit;

// The Start scene: the services that live through every scene; AdMobClass opens the Menu.
public static class StartScene
{
    public static void Build()
    {
        GameObject adMob = Obj("AdMobClass");
        adMob.Add<AdMobClass>("leaderBoardID", "CgkI_leaderboard_maps");
        GameObject video = Obj("AdColonyControllerB");
        // BoardShowVideo's prompt, seen by its own camera far from the scenes' objects.
        Camera camera2D = Camera("Camera2D", 100, 100, 2.4f, 1 << Layers.UI, 5);
        camera2D.transform.SetParent(video.transform, true);
        GameObject board = Obj("BoardShowVideo", video, 100, 100);
        GameObject prompt = Obj("PromptVideo", board);
        // Low on the screen, clear of the GamePlay buttons under the same screen points (a tap reaches them too).
        GameObject yes = Obj("Yes", prompt, -0.8f, -1.6f);
        GameObject no = Obj("No", prompt, 0.8f, -1.6f);
        foreach (GameObject button in new[] { yes, no })
        {
            button.layer = Layers.UI;
            button.Box(1.2f, 0.6f);
        }
        board.Add<BoardShowVideo>("camview", camera2D, "objBtnYes", yes, "objBtnNo", no, "objParent", prompt,
            "texContent", Text("TextVideo", prompt.transform, "", 0, 1),
            "texGcoin", Text("TextVideoGcoin", prompt.transform, "", -1, 0), "texMoney", Text("TextVideoMoney", prompt.transform, "", 0, 0),
            "texHeart", Text("TextVideoHeart", prompt.transform, "", 1, 0));
        prompt.SetActive(false);
        video.Add<AdColonyControllerB>("boardShowVideo", board.GetComponent<BoardShowVideo>(),
            "androidGameId", "app_video_android", "iosGameId", "app_video_ios", "enableTestMode", true);
        Obj("FBManager").Add<FBManager>();
        Obj("InAppSettingGcoin").Add<InAppSettingGcoin>();
        Obj("Purchaser").Add<Purchaser>();
        // Kept with AdMobClass through the scene loads: its Update counts the time between interstitials.
        Obj("GoogleAds", adMob).Add<GoogleAds>("androidIdInterstitial", "ca-app-interstitial", "timeShowAds", 15f);
        Obj("GoogleServices").Add<GoogleServices>("HIGHSCORES_LEADERBOARD_ID_ENDLESS", "CgkI_leaderboard_maps");
        Obj("SetInformation").Add<SetInformation>();
        Activate();
    }
}
