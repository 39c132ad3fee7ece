/*
 * Builds the Menu scene in code: a camera, the map list with its 20 map boxes, bonus map and
 * difficulty buttons, the title's buttons, the quit popup and gift board, then the gift timer,
 * mission popup, friends list and offers. Objects are made first and then handed to the scripts
 * that use them, as pairs of a field name and its value. Activate runs last, once every script has
 * been given its references.
 */
using UnityEngine;
using static SceneKit;

// The Menu scene: the title's buttons, the map list (maps 1..20 and the bonus map), the difficulty
// buttons, the gift board, the quit popup, the offers, the mission text and the friends.
public static class MenuScene
{
    public static void Build()
    {
        Camera camera = Camera("Main Camera", 0, 0, 2.4f, -1, 0, "MainCamera");
        Obj("SoundSceneBegin").AddComponent<AudioSource>().gameObject.Add<SoundSceneBegin>();
        Obj("GeneralSharing").Add<GeneralSharing>();

        // The map list: open while its Animator's isSelectMap is set; its close clip ends in LoadNextScene.
        GameObject list = Obj("SelectMap", (Transform)null, 0.5f, 0.3f);
        list.Box(7, 2.6f);
        list.AddComponent<Animator>().HostAddEvent("isClose", true, 0.5f, "LoadNextScene");
        list.Add<SetAnimationNextScene>();
        for (int map = 1; map <= 20; map++)
        {
            // Five maps per row, 0.8 apart, and rows 0.6 apart going down; map 7 gives column 1
            // and row 1, so x = -2.1 and y = 0.3, and map 20 ends the fourth row at x = 0.3, y =
            // -0.9.
            Obj(map.ToString(), list, -2.9f + 0.8f * ((map - 1) % 5), 0.9f - 0.6f * ((map - 1) / 5), -1).Box(0.6f, 0.45f);
        }
        Obj("MapBonus", list, 1.3f, 0, -1).Box(0.8f, 0.8f);
        GameObject normal = Obj("BtnNormal", list, 2.9f, 0.6f, -1), hard = Obj("BtnHard", list, 2.9f, 0, -1);
        GameObject veryHard = Obj("BtnVeryHard", list, 2.9f, -0.6f, -1);
        foreach (GameObject button in new[] { normal, hard, veryHard })
        {
            button.AddComponent<SpriteRenderer>();
            // Hard and very hard start locked: the code turns their colliders on.
            button.Box(1, 0.45f).enabled = button == normal;
        }
        // The LevelChoosing marker starts at the normal button's position (2.9, 0.6), the one
        // difficulty whose collider starts enabled.
        BtnChooseLevelMap levels = new BtnChooseLevelMap().Set("objBtnNormal", normal, "objBtnHard", hard, "objBtnVeryHard", veryHard,
            "objBtnLeveChoosing", Obj("LevelChoosing", list, 2.9f, 0.6f, -1), "spr_BtnNormal", Sprite(),
            "spr_BtnHard", Sprite(), "spr_BtnVeryHard", Sprite(), "spr_BtnChooseNormal", Sprite(), "spr_BtnChooseHard", Sprite(),
            "spr_BtnChooseVeryHard", Sprite());
        GameObject target = Obj("target", list, 0, 0, -1);
        target.AddComponent<Animator>();

        // The title's buttons along the bottom; popups come in at posAppearPobUp and hide at posEnablePobUp.
        Obj("ButtonPlay", (Transform)null, 0.3f, -1.8f).Box(1.4f, 0.5f);
        foreach ((string name, float x) in new[] { ("btnGift", -3.6f), ("btnInvite", -2.5f), ("btnScreenShot", -1.4f) })
        {
            Obj(name, (Transform)null, x, -1.8f).Box(0.9f, 0.5f);
        }
        GameObject icon = Obj("IconOtherGame", (Transform)null, 3.6f, -1.8f);
        icon.Box(0.9f, 0.5f);
        GameObject appear = Obj("PosAppearPobUp", (Transform)null, 0, 0, -3), hidden = Obj("PosEnablePobUp", (Transform)null, 0, 10, -3);
        // The quit popup and the gift board start at y = 10, the same point as PosEnablePobUp, so
        // they begin out of view.
        GameObject quit = Obj("PobupQuit", (Transform)null, 0, 10, -3);
        foreach ((string name, float x) in new[] { ("Yes", -1.2f), ("Moregame", 0f), ("No", 1.2f) })
        {
            Obj(name, quit, x, -0.5f).Box(1, 0.5f);
        }
        GameObject board = Obj("BoardGift", (Transform)null, 0, 10, -3);
        Obj("btnGiftYes", board, -0.8f, -0.6f).Box(1, 0.5f);
        Obj("btnGiftNo", board, 0.8f, -0.6f).Box(1, 0.5f);
        // The board's texts: the code shows one of them when the board opens.
        GameObject[] texts = { Text("TextGift", board.transform, "FREE GIFT MAP: X5 GCOIN! PLAY?", 0, 0.5f).gameObject,
            Text("TextGiftEven", board.transform, "GIFT MAP READY. PLAY?", 0, 0.5f).gameObject,
            Text("TextGiftWait", board.transform, "THE NEXT GIFT IS NOT READY YET", 0, 0.5f).gameObject };
        foreach (GameObject text in texts)
        {
            text.SetActive(false);
        }
        // The warning is a child of the ButtonSceneBegin object, starts inactive and is handed
        // over as objHack.
        GameObject menu = Obj("ButtonSceneBegin"), warning = Obj("Warning", menu, 0, 0, -4);
        Obj("BtnOffWarning", warning, 0, -0.5f).Box(1, 0.5f);
        warning.SetActive(false);
        // The texts array's order decides the wiring: index 0 is textGift, 1 is textGiftEven and
        // 2, the wait message, is textDegreaseTime.
        menu.Add<ButtonSceneBegin>("pobUp", quit, "objIconIlienWar", icon, "boardGift", board,
            "textGift", texts[0], "textGiftEven", texts[1], "textDegreaseTime", texts[2],
            "objHack", warning, "posAppearPobUp", appear.transform, "posEnablePobUp", hidden.transform,
            "clipButton", Clip("button", 0.2f), "SelectMap", list, "target", target, "cameraView", camera, "btnChooseLevelMap", levels);

        // Gift's wait, the missions and the internet popup, the friends, the week's offer.
        Obj("Gift").Add<Gift>("texTimeRemain", Text("TimeRemain", null, "", -3.6f, -2.2f));
        // The internet popup is a child of the Pobup object and starts inactive;
        // DisplayPobupInternet shows it for timeDisplayPobup real seconds.
        GameObject pobup = Obj("Pobup"), internet = Obj("PobupInternet", pobup, 0, 1.5f, -3);
        Text("TextInternet", internet.transform, "NO INTERNET CONNECTION");
        internet.SetActive(false);
        // The Mission text is its own root object, not the Pobup object, because FlickerText
        // switches the text's object off and on.
        pobup.Add<Pobup>("objPobupInternet", internet, "texMission", Text("Mission", null, "", 0, 2.1f));
        // SetFriend loops over texFriends.Length and indexes sprFriends with the same index, so
        // both arrays need the same length, here two slots.
        Obj("ControllerSeneBegin").Add<ControllerSeneBegin>("texUserName", Text("UserName", null, "", -3, 2.1f),
            "sprUser", Obj("UserPicture", (Transform)null, -3.9f, 2.1f).AddComponent<SpriteRenderer>(),
            "texFriends", new object[] { Text("Friend1", null, "", 3, 2.1f), Text("Friend2", null, "", 3, 1.8f) },
            "sprFriends", new object[] { Obj("FriendPicture1", (Transform)null, 2.2f, 2.1f).AddComponent<SpriteRenderer>(),
                Obj("FriendPicture2", (Transform)null, 2.2f, 1.8f).AddComponent<SpriteRenderer>() });
        // Both offer buttons are placed at the same position and size.
        GameObject offer1 = Obj("btnofferinapp1", (Transform)null, 2.2f, -1.8f), offer2 = Obj("btnofferinapp2", (Transform)null, 2.2f, -1.8f);
        offer1.Box(1.2f, 0.5f);
        offer2.Box(1.2f, 0.5f);
        Text("Offer", offer1.transform, "GCOIN OFFER");
        Text("SundayOffer", offer2.transform, "SUNDAY OFFER");
        // CountTime takes the TextMesh from its own object when counting starts, so it is added to
        // the TimeOffer text's object and not to a separate one.
        Obj("BtnScaleSceneBegin").Add<BtnScaleSceneBegin>("objScale1", offer1, "objScale2", offer2,
            "countTime", Text("TimeOffer", offer2.transform, "", 0, -0.4f).gameObject.AddComponent<CountTime>());
        Activate();
    }
}
