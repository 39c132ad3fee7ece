using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Steps;

// The map-1 tutorial (T1) and the hint machine (T2) through the example program.
public class TutorialTests
{
    // Each `show` in GamePlay, in order.
    static string[] Shows(string output)
    {
        return output.Split("scene GamePlay\n").Where(b => b.Contains("MapName: ")).ToArray();
    }

    // An item from the tray dragged onto the road, ahead of the enemies.
    static string[] Drag(string item)
    {
        return Steps.Drag(item, -3.8f, 0.8f);
    }

    // T1: the hand asks for a minigun (again after a drop off land); placed, the game stops with the hand on it;
    // each tap it asks for (the tower, upgrade, hell fire once three strong enemies are in range, the tower and
    // weakest target once a weak one is) moves on; then the tray opens to item 1 (item 2 refused), later item 2,
    // each from ten; last the air strike.
    [Fact]
    public void MapOneWalksTheTutorialStepByStep()
    {
        using GameRun game = new GameRun();
        string output = game.Run(Join(Play("1", "wait 1", "show"), Place(1, 0, 2.5f), "show", Place(1, -3, -0.4f), "wait 2", "show",
            "tap FireCreacker1", "wait 1", "show", "tap ButtonUpgrade", "wait 0.1", "show", "wait 12", "show",
            "tap FireCreacker1", "wait 1", "tap ButtonHellFire", "wait 0.1", "show", "wait 2", "show",
            "tap FireCreacker1", "wait 1", "tap ButtonTargetWeakest", "wait 0.1", "show", "wait 2", "show",
            "press -2 -1.5", "release", "wait 1", "show", Drag("ButtonItem2"), Drag("ButtonItem1"), "show",
            "wait 30", "show", "press -2 -1.5", "release", "wait 2", Drag("ButtonItem2"), "show",
            "wait 2", "show", Place(8, -3.8f, 0.8f), "wait 1", "show"));
        string[] shows = Shows(output);
        Assert.Equal(new[] { false, false, true, true, false, true, false, true, false, true, true, false, true, false, true, false },
            shows.Select(s => s.Contains("TutorialHand: TAP")).ToArray());
        Assert.Equal(new[] { true, true, false }, shows.Take(3).Select(s => s.Contains("PutHand: PUT A MINIGUN")).ToArray());
        InOrder(string.Join("", shows), "NextWave: Next Wave-8", "NameFireCracker: MINIGUN", "Money: 50", "EnemyCount: 2/6",
            "Damage: 48", "NumberItem1: 9", "NumberItem2: 9", "PercentFly: 100%");
        Assert.Contains("NumberItem2: 10", shows[11]);
        Assert.DoesNotContain("PercentFly: 100%", shows.Last());
    }

    // T2: with internet and no Facebook login, the settings closed before a video is ready show the Facebook hint
    // (the panel's Facebook logs in and ends it); with a video ready a tap shows the settings hint and closing the
    // settings the get-money hint; the shop's taps then show the gcoin tab's hint and its video's, which pays 200 gcoin.
    // Offline, the get-money hint's tap asks for its video once.
    [Fact]
    public void TheHintsLeadToFacebookTheMoneyVideoAndTheShopsGcoinVideo()
    {
        using GameRun game = new GameRun().Internet().Prefs("MapMax", 2);
        string output = game.Run(Play("2", "tap ButtonSetting", "tap ButtonSetting", "show", "tap ButtonSetting", "tap Facebook", "wait 1",
            "tap ButtonSetting", "show", "wait 100", "press -2 -1.5", "release", "show", "tap ButtonSetting", "tap ButtonSetting", "show",
            "tap ButtonItemShop", "wait 1", "show", "tap BuyGcoin", "show", "tap B_ItemGcoin3", "tap Yes", "wait 3", "show", "prefs"));
        Assert.Equal(new[] { "HintFacebook", "", "HintSetting", "HintGetMoney", "HintShopGcoin", "HintGetGcoin", "" },
            Shows(output).Select(s => string.Concat(s.Split('\n').Where(l => l.StartsWith("Hint")).Select(l => l.Split(':')[0]))));
        InOrder(output, "Gcoin: 0", "Gcoin: 200", "Coin=200");

        using GameRun offline = new GameRun().Prefs("MapMax", 2);
        output = offline.Run(Play("2", "wait 100", "tap ButtonSetting", "tap ButtonSetting", "tap ButtonSetting", "tap Get Money", "tap Yes",
            "wait 2", "show"));
        InOrder(output, "State1", "State2", "video shown", "Money: 500");
        Assert.Equal(1, output.Split("State2").Length - 1);
    }

    // Selling the only firecracker on map 1 stops the game and the hand asks for another; placed, the tutorial starts
    // again on it.
    [Fact]
    public void SellingTheOnlyMinigunAsksForAnotherAndStartsOver()
    {
        using GameRun game = new GameRun();
        string output = game.Run(Join(Play("1"), Place(1, -3, -0.4f), "tap FireCreacker1", "wait 1", "tap ButtonUpgrade", "wait 0.5",
            "tap FireCreacker1", "wait 1", "tap ButtonSell", "wait 0.1", "show", "wait 2", "show", Place(1, 1, 0.6f), "wait 1", "show"));
        string[] shows = Shows(output);
        Assert.Equal(new[] { "PutHand", "PutHand", "TutorialHand" },
            shows.Select(s => s.Contains("PutHand: ") ? "PutHand" : s.Contains("TutorialHand: ") ? "TutorialHand" : ""));
        Assert.All(shows.Take(2), s => Assert.Contains("NextWave: Next Wave-7", s));
    }
}

// The branches of the tutorial and the hint machine that the walks don't take, on the game's own classes.
[Collection("In process")]
public class TutorialRuleTests
{
    public TutorialRuleTests()
    {
        FreshPrefs();
    }

    static GameObject At(float x, string name = "Test")
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = new Vector3(x, 0, 0);
        return obj;
    }

    // One more firecracker is asked for when three enemies near the tutorial are above a health that rises with the
    // firecrackers placed (0, 10, 68, 258, 300; never from five on).
    [Fact]
    public void OneMoreFirecrackerNeedsThreeEnemiesAboveTheThreshold()
    {
        GameObject at = At(2000);
        at.SetActive(false);
        Tutorial tutorial = at.AddComponent<Tutorial>().Set("layerMaskEnemy", (LayerMask)(1 << Layers.Enemy));
        int[] thresholds = { 0, 10, 68, 258, 300, Tutorial.hellNull };
        for (int placed = 0; placed < thresholds.Length; placed++)
        {
            ParentFireCreacker.numberFireCrackerCurrent = placed;
            Assert.Equal(thresholds[placed], (int)Call(tutorial, "GetHellMin"));
        }
        ParentFireCreacker.numberFireCrackerCurrent = 0;
        List<GameObject> enemies = new List<GameObject>();
        foreach (float heart in new[] { 100f, 100, 50 })
        {
            enemies.Add(EnemyAt(2000.5f, heart).gameObject);
        }
        Assert.True((bool)Call(tutorial, "IsTargetWithHeltMin", 10));
        Assert.False((bool)Call(tutorial, "IsTargetWithHeltMin", 68));
        enemies.ForEach(e => e.SetActive(false));
    }

    // The item step's scan goes through the check points and stops on the one where two enemies stand, so the hand
    // drags to that point's target (the tutorial marked finished: the match moves no hand here).
    [Fact]
    public void TheItemScanStopsOnTheCheckPointWithTwoEnemies()
    {
        GameObject at = At(3000);
        at.SetActive(false);
        Tutorial tutorial = at.AddComponent<Tutorial>().Set("layerMaskEnemy", (LayerMask)(1 << Layers.Enemy), "radiusCheckEnemy", 1f,
            "lis_TraCheckEnemy", new[] { At(3000), At(3010), At(3020) }, "isTutorialFinish", true, "OnItemIndex", 0);
        Enemy[] enemies = { EnemyAt(3010, 100), EnemyAt(3010.2f, 100) };
        Call(tutorial, "CheckEnemyForItem");
        Call(tutorial, "CheckEnemyForItem");
        Assert.Equal(1, (int)SceneKit.Get(tutorial, "checkPointIndex"));
        Array.ForEach(enemies, e => e.gameObject.SetActive(false));
    }

    // The hint machine's next state for each report, in typeClickVideo's order (get money, get gcoin, Facebook, setting
    // on, off, shop on, off, shop item, shop gcoin, shop now, video seen); idle 7 and 8 ask the video service (the
    // walk's). Each state's hint: 1 get money, 3 shop, 4 9 11 the gcoin tab, 5 10 12 its video, 13 Facebook.
    [Fact]
    public void TheHintMachineMovesByEachReportAndShowsItsStatesHint()
    {
        Dictionary<int, int[]> next = new Dictionary<int, int[]>
        {
            [1] = new[] { 2, 1, 1, 1, 7, 9, 1, 1, 1, 1, 1 }, [2] = new[] { 8, 8, 8, 8, 8, 8, 8, 8, 8, 8, 8 },
            [3] = new[] { 3, 3, 3, 3, 8, 4, 3, 3, 3, 3, 3 }, [4] = new[] { 4, 4, 4, 4, 4, 4, 8, 4, 5, 4, 4 },
            [5] = new[] { 5, 6, 5, 5, 5, 5, 8, 4, 5, 5, 5 }, [6] = new[] { 7, 7, 7, 7, 7, 7, 7, 7, 7, 7, 7 },
            [9] = new[] { 9, 9, 9, 9, 9, 9, 1, 9, 10, 9, 9 }, [10] = new[] { 10, 6, 10, 10, 10, 10, 1, 9, 10, 10, 10 },
            [11] = new[] { 11, 11, 11, 11, 11, 11, 7, 11, 12, 11, 11 }, [12] = new[] { 12, 6, 12, 12, 12, 12, 7, 11, 12, 12, 12 },
            [13] = new[] { 13, 13, 7, 13, 13, 13, 13, 13, 13, 13, 13 }, [0] = Enumerable.Repeat(-1, 11).ToArray(),
        };
        GameObject at = At(0);
        at.SetActive(false);
        string[] fields = { "btnChildGetGcoin", "tutoButtonSetting", "tutoButtonGetMoney", "tutoButtonShop", "tutoButtonShopGcoin",
            "tutoButtonGetGcoin", "tutoButtonFace" };
        TutoClickVideo hints = at.AddComponent<TutoClickVideo>();
        foreach (string field in fields)
        {
            hints.Set(field, At(0, field));
        }
        foreach (KeyValuePair<int, int[]> state in next)
        {
            hints.Set("state", state.Key);
            Assert.Equal(state.Value, Enumerable.Range(0, 11).Select(t => (int)Call(hints, "GetStateLogicNext", (typeClickVideo)t)));
        }
        (int state, string hint)[] shown = { (1, "tutoButtonGetMoney"), (3, "tutoButtonShop"), (4, "tutoButtonShopGcoin"),
            (9, "tutoButtonShopGcoin"), (11, "tutoButtonShopGcoin"), (5, "tutoButtonGetGcoin"), (10, "tutoButtonGetGcoin"),
            (12, "tutoButtonGetGcoin"), (13, "tutoButtonFace") };
        foreach ((int state, string hint) in shown)
        {
            foreach (string field in fields.Skip(1))
            {
                ((GameObject)SceneKit.Get(hints, field)).SetActive(false);
            }
            Call(hints, "CallMethodState", state);
            Assert.Equal(new[] { hint }, fields.Skip(1).Where(f => ((GameObject)SceneKit.Get(hints, f)).activeSelf));
        }
    }
}
