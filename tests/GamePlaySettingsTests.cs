using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Steps;

// GamePlay's controls and links (G8, G13..G17) through the example program, from the menu.
public class GamePlaySettingsTests
{
    // G8: pause holds the wave's countdown and brings it back, 2x runs it twice as fast, the settings stop time; the
    // sound and music choices are saved and kept on the next start; Back opens the menu.
    [Fact]
    public void PauseFasterAndSettingsWhoseSoundAndMusicAreKept()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 2);
        string output = game.Run(Play("2", "tap ButtonWave", "wait 2.5", "show", "tap ButtonPause", "wait 3", "show", "tap ButtonPause",
            "tap ButtonFaster", "wait 1", "show", "tap ButtonFaster", "wait 1", "show", "tap ButtonSetting", "wait 1", "show",
            "tap Sound", "tap Music", "show", "prefs", "tap Back", "wait 2", "show"));
        InOrder(output, "NextWave: Next Wave-6", "NextWave: Next Wave-6", "NextWave: Next Wave-4", "NextWave: Next Wave-3",
            "Sound: Sound On", "Music: Music On", "NextWave: Next Wave-3", "Sound: Sound Off", "Music: Music Off", "SoundNormal=0",
            "SoundTrack=0", "scene Menu");
        string again = game.Run(Play("2", "tap ButtonSetting", "show"));
        InOrder(again, "Sound: Sound Off", "Music: Music Off");
    }

    // G13: the settings' info board: a firecracker's and an enemy's figures, a next level bought with gcoin (saved),
    // too few gcoin opens the shop on its gcoin packs; Escape closes the board and leaves the settings.
    [Fact]
    public void TheInformationBoardShowsFiguresAndBuysLevelsWithGcoin()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 2, "Coin", 7000);
        string output = game.Run(Play("2", "tap ButtonSetting", "tap Info", "show", "tap InforFC4", "tap UpLevel", "show",
            "tap InforEnemy2", "show", "tap InforFC6", "tap UpLevel", "wait 1", "show", "tap OffShop", "wait 1", "key escape", "show",
            "prefs"));
        InOrder(output, "Gcoin: 7000", "UpLevel: Up Level 1000", "InforName: MINIGUN", "Level: 1", "Gcoin: 1000", "UpLevel: Up Level 12000",
            "InforName: ROCKET", "Level: 2", "InforName: MILITARY ROBOT", "Health: 345", "B_ItemGcoin1: 9000 GCOIN", "Gcoin: 1000",
            "UpLevel: Up Level 10000", "InforName: LIGHTNING", "Coin=1000", "FireCrackerrrr4=1.08");
        string last = LastShow(output, "scene GamePlay");
        Assert.DoesNotContain("InforName", last);
        Assert.Contains("Sound: Sound On", last);
    }

    // G14: the screenshot button (shown while paused) flashes, then shares the shot and the game's link.
    [Fact]
    public void TheScreenshotFlashesAndIsShared()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 2);
        string output = game.Run(Play("2", "tap ButtonSetting", "tap ScreenShot", "show", "wait 1.5", "show"));
        InOrder(output, "ScreenShotFlash: FLASH", "startActivity android.content.Intent(android.intent.action.SEND) setType(image/png) "
            + "putExtra(android.intent.extra.TEXT, " + GameData.linkShareAndroid + ") putExtra(android.intent.extra.STREAM, file://");
        Assert.DoesNotContain("ScreenShotFlash", LastShow(output, "scene GamePlay"));
        Assert.True(File.Exists(Path.Combine(game.PrefsFolder, "screenshot.png")));
    }

    // G15: without internet a link shows the popup; with it: rate, more games, the Facebook page after login, invite,
    // share on Facebook, and the leaderboard with the highest map.
    [Fact]
    public void TheLinksOpenWithInternetOrShowThePopup()
    {
        using GameRun offline = new GameRun().Prefs("MapMax", 2);
        string output = offline.Run(Play("2", "tap ButtonSetting", "tap Rate", "show"));
        Assert.Contains("TextInternet: NO INTERNET", output);
        Assert.DoesNotContain("OpenURL", output);
        using GameRun online = new GameRun().Prefs("MapMax", 2).Internet();
        output = online.Run(Play("2", "tap ButtonSetting", "tap Rate", "tap More Games", "tap Facebook", "wait 1", "tap Invite", "wait 1",
            "tap Share", "wait 1", "tap Leaderboard", "wait 1"));
        InOrder(output, "OpenURL " + GameData.linkShareAndroid, "OpenURL https://play.google.com/store/apps/dev?id=", "Logged in with ID",
            "OpenURL https://www.facebook.com/", "AppRequest ", "ShareLink " + GameData.linkShareAndroid,
            "leaderboard CgkI_leaderboard_maps: Local Player 2");
    }

    // G16: paused 8 s without a tap shows the interstitial (a tap while paused holds it back), and so does a win
    // once the time between interstitials has passed again.
    [Fact]
    public void AnInterstitialAfterEightSecondsPausedAndAfterAWin()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 4);
        string output = game.Run(Join(Play("4"), Place(3, -3, 0.4f), Place(3, 0.8f, -0.6f), "wait 16", "tap ButtonPause", "wait 4",
            "press -4.6 2.7", "release", "wait 5", "tap ButtonPause", "tap ButtonPause", "wait 8.5", "tap ButtonPause", "wait 14",
            "tap ButtonWave", "wait 35", "show"));
        InOrder(output, "ShowInterstitial ()", "interstitial shown", "YOU WIN", "ShowInterstitial ()", "interstitial shown", "GcoinWin: 400");
        Assert.Equal(2, Regex.Matches(output, "ShowInterstitial").Count);
    }

    // G17: the map's achievement is reported a second after the level starts.
    [Fact]
    public void TheMapsAchievementIsUnlockedAfterASecond()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 2);
        string output = game.Run(Play("2", "show", "wait 1"));
        InOrder(output, "MapName: MAP 2", "Unlock achievement CgkI_achievement_map2: True");
    }
}

// The rules those jobs rest on, on the game's own classes in this process (no frame loop).
[Collection("In process")]
public class GamePlaySettingsRuleTests
{
    // Each toggle flips the saved flag and says the new state: effects off disables their sources, music off mutes it.
    [Fact]
    public void SoundAndMusicTogglesAreSavedAndReadBack()
    {
        FreshPrefs();
        GameObject obj = Inactive();
        AudioSource[] sources = Enumerable.Range(0, 6).Select(i => obj.AddComponent<AudioSource>()).ToArray();
        SoundManager sound = obj.AddComponent<SoundManager>().Set("sourceLoopLaze", sources[0], "sourceLoopSlow", sources[1],
            "sourceLoopBurnFire", sources[2], "sourceLoopLight", sources[3], "musicSource", sources[4], "arrSourceSinger", new[] { sources[5] });
        Assert.False(sound.ControlSoundNormal());
        Assert.Equal(0, PlayerPrefs.GetInt("SoundNormal", 1));
        Assert.True(sound.CheckOffSoundNormal());
        Assert.False(sources[5].enabled);
        Assert.True(sound.ControlSoundNormal());
        Assert.Equal(1, PlayerPrefs.GetInt("SoundNormal"));
        Assert.True(sources[5].enabled);
        Assert.False(sound.ControlSoundTrack());
        Assert.Equal(0, PlayerPrefs.GetInt("SoundTrack", 1));
        Assert.Equal(0, sources[4].volume);
        Assert.True(sound.ControlSoundTrack());
        Assert.Equal(1, sources[4].volume);
    }

    // The next level's gcoin price: the firecracker's row of the table at its saved level (from the saved multiplier,
    // level 4 at most).
    [Fact]
    public void TheNextLevelsPriceFollowsTheSavedLevel()
    {
        FreshPrefs();
        BoardInformation board = Inactive().AddComponent<BoardInformation>();
        SetPriceUpLevelFC table = SetInformation.SetUpFC();
        int[][] rows = { table.lis_GcoinFC1, table.lis_GcoinFC2, table.lis_GcoinFC3, table.lis_GcoinFC4, table.lis_GcoinFC5, table.lis_GcoinFC6 };
        for (int index = 1; index <= 6; index++)
        {
            for (int level = 0; level <= 4; level++)
            {
                Assert.Equal(level, GameData.GetLevelIndex(index));
                Assert.Equal(rows[index - 1][level], board.GetPriceFC(index));
                GameData.AddLevelFC(index);
            }
            Assert.Equal(4, GameData.GetLevelIndex(index));
        }
    }

    // The interstitial shows only once more than timeShowAds has been counted since the last one; the count restarts.
    [Fact]
    public void AnInterstitialNeedsItsTimeSinceTheLastOne()
    {
        System.IO.TextWriter console = Host.Out;
        StringWriter output = new StringWriter();
        Host.Out = output;
        GoogleAds ads = Inactive().AddComponent<GoogleAds>().Set("timeShowAds", 15f);
        ads.RequestInterstitial();
        ads.Set("timeCount", 15f);
        ads.ShowInterstitial();
        ads.Set("timeCount", 15.1f);
        ads.ShowInterstitial();
        ads.ShowInterstitial();
        Host.Out = console;
        Assert.Single(Regex.Matches(output.ToString(), "interstitial shown"));
        Assert.Equal(0f, (float)SceneKit.Get(ads, "timeCount"));
    }
}
