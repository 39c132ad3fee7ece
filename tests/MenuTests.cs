using System;
using System.Text.RegularExpressions;
using Xunit;
using static Steps;

// The Menu's jobs (M2..M11) through the example program, and the rules they rest on.
public class MenuTests
{
    // M2: an unlocked map starts GamePlay on it; a locked map and a name that is no number do nothing.
    [Fact]
    public void PlayThenAnUnlockedMapStartsItAndOthersDoNothing()
    {
        using GameRun game = new GameRun();
        string output = game.Run("tap ButtonPlay", "tap 2", "tap SelectMap", "wait 1", "show", "prefs", "tap 1", "prefs", "wait 1", "show");
        Assert.Equal("Map=1", Regex.Match(output, "(?m)^Map=.*$").Value);
        Assert.True(output.LastIndexOf("scene Menu") < output.IndexOf("Map=1"));
        Assert.StartsWith("scene GamePlay", LastShow(output));
    }

    // M3: two taps on an unlocked difficulty save it and reopen the menu on its mission, the map list open.
    [Fact]
    public void TwoTapsOnHardChooseItAndReopenTheMapList()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 11);
        string output = game.Run("tap BtnHard", "show", "tap BtnHard", "wait 1", "show", "tap 2", "prefs");
        Assert.True(output.IndexOf("MISSION: WIN MAP 11") < output.IndexOf("MISSION: WIN MAP 2"));
        Assert.Contains("LevelMap=hard", output);
        Assert.Contains("\nMap=2\n", output);

        // Started again on the same prefs: still hard, its mission and its money.
        output = game.Run("show", "tap ButtonPlay", "tap 2", "wait 1", "show");
        Assert.Contains("Mission: MISSION: WIN MAP 2", output);
        Assert.Contains("Money: 600", LastShow(output));
    }

    // Hard opens after more than 10 maps won in normal; very hard after more than 10 in hard.
    [Fact]
    public void EachDifficultyOpensAfterMoreThanTenMapsOfTheOneBefore()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 10, "MapMax_2", 11);
        string output = game.Run("tap BtnHard", "tap BtnHard", "wait 1", "show", "tap BtnVeryHard", "tap BtnVeryHard", "wait 1", "prefs");
        Assert.Contains("MISSION: WIN MAP 10", output);
        Assert.DoesNotContain("MISSION: WIN MAP 11", output);
        Assert.Contains("LevelMap=veryHard", output);
    }

    // M4: the gift board, yes plays a gift map; the next time it shows the wait and the time left, and no sends it away.
    [Fact]
    public void TheGiftPlaysAGiftMapThenWaits()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 2);
        string output = game.Run("tap btnGift", "wait 1", "show", "tap btnGiftYes", "prefs", "wait 1", "show");
        Assert.Contains("TextGift: FREE GIFT MAP: X5 GCOIN! PLAY?", output);
        Assert.InRange(int.Parse(Regex.Match(output, "(?m)^Map=(\\d+)$").Groups[1].Value), 2, 19);
        Assert.StartsWith("scene GamePlay", LastShow(output));

        output = game.Run("tap btnGift", "wait 1", "show", "tap btnGiftNo", "wait 1", "tap ButtonPlay", "tap 1", "prefs");
        Assert.Contains("TextGiftWait: THE NEXT GIFT IS NOT READY YET", output);
        Assert.Matches("TimeRemain: (04:00:00|03:59:\\d\\d)", output);
        Assert.Contains("\nMap=1\n", output);
    }

    // A gift whose wait is over is offered again at x5, with no time left shown.
    [Fact]
    public void AGiftWhoseWaitIsOverIsOfferedAgain()
    {
        long past = new DateTime(2026, 12, 14, 11, 59, 59).Ticks / TimeSpan.TicksPerSecond;
        using GameRun game = new GameRun().Prefs("MapMax", 2, "idTimeTargetGift", past.ToString()).Clock("2026-12-14 12:00:00");
        string output = game.Run("tap btnGift", "wait 1", "show");
        Assert.Contains("TextGift: FREE GIFT MAP: X5 GCOIN! PLAY?", output);
        Assert.Contains("TimeRemain: \n", output);
    }

    // The gift's 4-hour wait is added second by second, carried into hours and the next day.
    [Fact]
    public void TimePlusCarriesIntoTheNextDay()
    {
        IntityTime time = TimeInGame.GetTimePlus(new IntityTime(739600, 22, 30, 30), new IntityTime(0, 0, 0, 4 * 3600));
        Assert.Equal((739601, 2, 30, 30), (time.day, time.hour, time.minute, time.second));
    }

    // M5: the bonus map.
    [Fact]
    public void TheBonusMapStartsMapFifty()
    {
        using GameRun game = new GameRun();
        string output = game.Run("tap MapBonus", "prefs", "wait 1", "show");
        Assert.Contains("\nMap=50\n", output);
        Assert.StartsWith("scene GamePlay", LastShow(output));
    }

    // M6: Escape brings the quit popup: Moregame opens the store page, another button closes it, Yes quits.
    [Fact]
    public void EscapeBringsTheQuitPopup()
    {
        using GameRun game = new GameRun();
        string output = game.Run("key escape", "wait 1", "tap Moregame", "tap No", "wait 1", "key escape", "wait 1", "tap Yes", "show");
        Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=0000000000000000000", output);
        Assert.Single(Regex.Matches(output, "scene Menu"));
    }

    // M7: the week's offer and the Sunday offer go to the store, which answers unpaid.
    [Fact]
    public void OffersAreAnsweredUnpaid()
    {
        using GameRun game = new GameRun().Prefs("Coin", 500).Clock("2026-12-14 12:00:00");
        string output = game.Run("tap btnofferinapp1", "wait 1", "prefs");
        output += game.Clock("2026-12-13 12:00:00").Run("tap btnofferinapp2", "wait 1", "prefs");
        Assert.Contains("purchase gcoinultrahdscale: unpaid", output);
        Assert.Contains("purchase gcoinultrahdscale2: unpaid", output);
        Assert.Equal(2, Regex.Matches(output, "\nCoin=500\n").Count);
    }

    // M8: the leaderboard needs the internet; with it the best map is reported and the board shown.
    [Fact]
    public void LeaderboardReportsTheBestMapWhenOnline()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 7);
        string output = game.Run("tap btnScreenShot", "wait 1");
        Assert.Contains("Ban can ket noi internet de sbmit bang xep hang", output);
        Assert.DoesNotContain("leaderboard", output);
        output = game.Internet().Run("tap btnScreenShot", "wait 1");
        Assert.Contains("leaderboard CgkI_leaderboard_maps: Local Player 7", output);
    }

    // M9: the invite: offline the internet popup; online the login, the invite, the score and the friends.
    [Fact]
    public void InviteLogsInInvitesAndShowsTheFriends()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 7);
        Assert.Contains("TextInternet: NO INTERNET CONNECTION", game.Run("tap btnInvite", "wait 0.5", "show"));
        string output = game.Internet().Run("tap btnInvite", "wait 2", "show");
        Assert.Contains("Logged in with ID", output);
        Assert.Contains("Da gui loi moi toi: 1 nguoi", output);
        Assert.Contains("PostScore Result: {\"success\":true}", output);
        Assert.Contains("UserName: Hi, Local Player", output);
        Assert.Contains("Friend1: Local Player: MAP 7", output);
    }

    // M10: on a Sunday the second offer counts down to midnight, then the first comes back; other days the first.
    [Fact]
    public void TheSundayOfferCountsDownToMidnight()
    {
        using GameRun game = new GameRun().Clock("2026-12-13 23:58:10");
        string output = game.Run("show", "wait 125", "show");
        string sunday = output.Substring(0, output.LastIndexOf("scene Menu"));
        Assert.Contains("SundayOffer: SUNDAY OFFER", sunday);
        Assert.Matches("TimeOffer: 00:0[01]:\\d\\d", sunday);
        Assert.DoesNotContain("\nOffer:", sunday);
        Assert.Contains("\nOffer: GCOIN OFFER", LastShow(output));
        Assert.DoesNotContain("SundayOffer", LastShow(output));
        Assert.DoesNotContain("SundayOffer", game.Clock("2026-12-14 09:00:00").Run("show"));
    }

    // M11: a tap on empty space flickers the mission text.
    [Fact]
    public void ATapOnEmptySpaceFlickersTheMission()
    {
        using GameRun game = new GameRun();
        string output = game.Run("press -3.8 0.5", "release", "show", "wait 1", "show");
        Assert.DoesNotContain("Mission:", output.Substring(0, output.LastIndexOf("scene Menu")));
        Assert.Contains("Mission: MISSION: WIN MAP 1", LastShow(output));
    }
}
