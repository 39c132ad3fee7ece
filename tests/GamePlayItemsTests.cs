using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Steps;

// GamePlay's item tray and items (G9), shop (G10), reward videos (G11), bomb slot and air strike (G12) through the
// example program, from the menu.
public class GamePlayItemsTests
{
    // Drag item n from the tray onto (x, y) of the map.
    static string[] Drop(int item, float x, float y)
    {
        return Drag("ButtonItem" + item, x, y);
    }

    // Each value at these indexes is above the one before it.
    static void Rises(int[] values, params int[] at)
    {
        Assert.All(at, i => Assert.True(values[i] > values[i - 1], "at " + i + ": " + string.Join(" ", values)));
    }

    // G9: a tap on empty space slides the tray in; each item is placed from stock (one each, map 3 adds item2's gift
    // once): item1 hits on contact and item2's blast grows as the first wave comes, item4's bomb goes off, item3 holds
    // the enemies (no life is lost) and item5 destroys them; with no stock left the shop opens. Then item6 shoots on hell
    // fire, item7 loads and fires on a tap, item8's arrow runs through the enemies (each shows its hint first). Item3 also
    // holds them while a firecracker is dragged (slow time).
    [Fact]
    public void TheTrayPlacesEachItemFromStockAndMap3GivesItsGiftOnce()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 3, "item1", 1, "item2", 1, "item3", 1, "item4", 1, "item5", 1, "item6", 1,
            "item7", 1, "item8", 1);
        string output = game.Run(Join(Play("3", "show", "press 0 2.5", "release", "tap ButtonWave", "wait 11"), Drop(1, -3, 0.8f),
            Drop(2, -4, 0.8f), "wait 3", "show", Drop(4, -3, 0.8f), "wait 2", "show", "tap ButtonItem3", "wait 3", "show",
            "tap ButtonItem5", "wait 3", "show", "tap ButtonItem1", "wait 1", "show", "prefs"));
        InOrder(output, "NumberItem2: 3", "GiftItem2: GIFT", "Cham Enemy", "PriceItem1: 300", "item1=0\nitem2=2\nitem3=0\nitem4=0\nitem5=0");
        Rises(Shown(output, "Money"), 1, 2, 4);
        Assert.All(Shown(output, "Lives"), lives => Assert.Equal(30, lives));

        output = game.Run(Join(Play("3", "show", "press 0 2.5", "release"), Drop(8, 1.5f, 0.6f), Drop(6, -3.5f, -0.3f), "tap ButtonWave",
            "wait 12", "show", "tap FireCreacker1", "wait 0.5", "tap ButtonHellFire", "wait 1", "show", Drop(7, -1, 1.3f), "wait 5", "show",
            "tap Item7", "wait 1", "show", "tap item8_Pedestal", "wait 3", "show", "prefs"));
        Assert.DoesNotContain("GiftItem2: GIFT", output);
        InOrder(output, "NumberItem2: 2", "HandItem6: TAP THEN HELL FIRE", "Reload: ", "HandItem7: TAP TO FIRE", "HandItem8: TAP TO SHOOT",
            "item6=0\nitem7=0\nitem8=0");
        Rises(Shown(output, "Money"), 2, 4, 5);

        using GameRun slow = new GameRun().Prefs("MapMax", 2, "item3", 1);
        output = slow.Run(Play("2", "press 0 2.5", "release", "tap ButtonWave", "wait 10", "tap ButtonItem3", "wait 1",
            "press Button_BuyFireCreacker1", "wait 0.1", "move -3 2.5", "wait 20", "show"));
        Assert.Contains("Lives: 30", LastShow(output));
    }

    // G10: the shop from the tray's shop button: the first tap on an item confirms, the second buys it for its gcoin
    // (stock +1); too few gcoin flicker the gcoin tab; a gcoin pack wants internet (else the popup), then the store
    // answers unpaid; the video pack (videos are ready 100 s into a level) pays 200 gcoin after the video.
    [Fact]
    public void TheShopSellsItemsForGcoinAndGcoinForAVideo()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 2, "Coin", 800);
        string output = game.Run(Play("2", "tap ButtonItemShop", "wait 1", "tap B_Item1", "show", "tap B_Item1", "wait 1", "show",
            "tap B_Item3", "tap B_Item3", "tap BuyGcoin", "tap B_ItemGcoin1", "show", "prefs"));
        InOrder(output, "Confirm: TAP AGAIN TO BUY", "NumberItem1: 3", "Gcoin: 500", "FlickButtonShopGcoin", "TextInternet: NO INTERNET",
            "Coin=500");

        output = game.Internet().Run(Play("2", "wait 100", "tap ButtonItemShop", "wait 1", "tap BuyGcoin", "tap B_ItemGcoin1",
            "tap B_ItemGcoin3", "show", "tap Yes", "wait 3", "tap OffShop", "wait 1", "show", "prefs"));
        InOrder(output, "purchase 9000gcoin: unpaid", "TextVideo: View This Ad To Receive", "TextVideoGcoin: 200", "video shown",
            "Gcoin: 700", "Coin=700");
    }

    // G11: videos (ready 100 s into a level) through the prompt: under 20 lives the heart button gives 3 lives; the
    // settings' get-money button gives 300 money, once a level; a gift level, restarted or lost, plays again after a video.
    [Fact]
    public void VideosGiveLivesAndMoneyAndRestartAGiftLevel()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 3);
        string output = game.Run(Play("3", "wait 40", "tap ButtonWave", "wait 30", "tap ButtonWave", "wait 32", "show", "tap VideoToGetHeart",
            "show", "tap Yes", "wait 1", "show", "tap ButtonSetting", "tap Get Money", "show", "tap Yes", "wait 2", "show", "tap Get Money",
            "show"));
        InOrder(output, "Lives: 10", "TextVideoHeart: 1", "video shown", "Lives: 13", "TextVideoMoney: 300", "Money: 286", "video shown",
            "Money: 586", "Money: 586");
        Assert.Equal(2, output.Split("video shown").Length - 1);

        output = game.Run("tap btnGift", "wait 1", "tap btnGiftYes", "wait 2", "tap ButtonSetting", "tap Restart", "show", "tap Yes", "wait 3",
            "show", "tap ButtonWave", "wait 215", "tap Restart", "show", "tap Yes", "wait 3", "show");
        InOrder(output, "TextVideo: View This Ad To Play Again", "MapName: GIFT", "video shown", "scene GamePlay\nscene GamePlay", "MapName: GIFT",
            "Lives: 30", "TextVideo: View This Ad To Play Again", "Lives: 0", "video shown", "scene GamePlay\nscene GamePlay", "MapName: GIFT",
            "Lives: 30");
        Assert.DoesNotContain("Exception", output);
    }

    // G12 (the bonus map opens every slot): a bomb charges in 20 s and a drop hurts the enemies around it; the air strike
    // charges to 100 %, a drop sends the plane whose shells hit near the point, and the charge starts again.
    [Fact]
    public void BombsChargeAndHurtAroundTheDropAndTheAirStrikeRecharges()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 3);
        string output = game.Run(Join(Play("MapBonus", "tap ButtonWave", "wait 21", "show", "tap ButtonWave", "wait 19"),
            Place(7, -3.5f, -0.7f), "wait 1.5", "show", "wait 26", "show", Place(8, -3, -0.6f), "wait 5", "show"));
        InOrder(output, "PercentBomb: 6%", "NumberBomb: 1", "NumberBomb: 1", "PercentFly: 100%", "NumberBomb: 2", "PercentFly: 8%");
        Rises(Shown(output, "Money"), 1, 3);
    }
}

// The rules those jobs rest on, on the game's own classes in this process (no frame loop).
[Collection("In process")]
public class GamePlayItemsRuleTests
{
    static GameController Game(int map)
    {
        FreshPrefs();
        GameController game = Inactive().AddComponent<GameController>().Set("labelGcoin", Inactive().AddComponent<TextMesh>());
        game.mapIndex = map;
        GameController.instan = game;
        return game;
    }

    static ChoseItem Tray(NameItem item)
    {
        return Inactive().AddComponent<ChoseItem>().Set("enu_nameItem", item, "obj_GiftItem", Inactive(), "tex_NumberItem",
            Inactive().AddComponent<TextMesh>());
    }

    // Each listed map gives its own item (two, or one of item7 and item8) once, and only at x1 gcoin; a placed item costs
    // one from stock and marks its gift used; with none left nothing is taken and the count shows "+".
    [Fact]
    public void EachListedMapGivesItsItemOnceAndAPlacedItemCostsOne()
    {
        int[] maps = { 2, 3, 5, 8, 12, 15, 18, 21 };
        GameController game = Game(1);
        for (int i = 0; i < maps.Length; i++)
        {
            ChoseItem tray = Tray((NameItem)i);
            GameData.xGcoin = 2;
            game.mapIndex = maps[i];
            Call(tray, "SetAddGift");
            Assert.Equal(0, SaveItem.GetNumberItem((NameItem)i));
            GameData.xGcoin = 1;
            foreach (int map in maps.Concat(maps))
            {
                game.mapIndex = map;
                Call(tray, "SetAddGift");
            }
            Assert.Equal(i < 6 ? 2 : 1, SaveItem.GetNumberItem((NameItem)i));
            Assert.Equal(1, PlayerPrefs.GetInt("GiftItem" + (i + 1)));
            tray.CheckMoveHand();
            Assert.Equal(i < 6 ? 1 : 0, SaveItem.GetNumberItem((NameItem)i));
            Assert.Equal(2, PlayerPrefs.GetInt("GiftItem" + (i + 1)));
        }
        ChoseItem empty = Tray(NameItem.item7);
        empty.CheckMoveHand();
        Assert.Equal(0, SaveItem.GetNumberItem(NameItem.item7));
        empty.DisplayText();
        Assert.Equal("+", ((TextMesh)SceneKit.Get(empty, "tex_NumberItem")).text);
        GameController.instan = null;
    }

    // Each item costs its own price: a tap on it confirms (the marker moves there, even from another item), the next
    // buys it (stock +1), and the marker goes once the next one is too dear; too few gcoin buy nothing.
    [Fact]
    public void ShopItemsSellAtTheirPricesAfterAConfirmingTap()
    {
        Game(2);
        UiGame.instan = Inactive().AddComponent<UiGame>();
        int[] prices = { 300, 500, 800, 1200, 2000, 3000, 10000, 12000 };
        GameObject marker = new GameObject("Confirm");
        ItemDisplayInShop[] shop = new ItemDisplayInShop[8];
        for (int i = 0; i < 8; i++)
        {
            GameObject slot = new GameObject("B_Item" + (i + 1));
            slot.transform.position = new Vector3(1000 + i, 0, 0);
            new GameObject("Bought").transform.SetParent(slot.transform, false);
            shop[i] = slot.AddComponent<ItemDisplayInShop>().Set("enu_NameItem", (NameItem)i, "tra_Target", slot.transform,
                "choseItemScript", Tray((NameItem)i), "objAdd", marker, "flickerButtonShopGcoin", Inactive());
            Call(shop[i], "Start");
        }
        for (int i = 0; i < 8; i++)
        {
            SaveItem.AddCoin(prices[i] * 2 - 1 - SaveItem.GetCoin());
            shop[(i + 1) % 8].BuyItem();
            shop[i].BuyItem();
            Assert.Equal(prices[i] * 2 - 1, SaveItem.GetCoin());
            shop[i].BuyItem();
            Assert.Equal(prices[i] - 1, SaveItem.GetCoin());
            Assert.Equal(1, SaveItem.GetNumberItem((NameItem)i));
            Assert.False(marker.activeSelf);
            shop[i].BuyItem();
            shop[i].BuyItem();
            Assert.Equal(1, SaveItem.GetNumberItem((NameItem)i));
        }
        foreach (ItemDisplayInShop item in shop)
        {
            item.gameObject.SetActive(false);
        }
        marker.SetActive(false);
        UiGame.instan = null;
        GameController.instan = null;
    }

    // The bomb slot: 100 ticks make a bomb (up to five, then the charge holds), a drop takes one; the air strike's
    // charge shows 100 % on the 101st tick, when it is ready, and a drop starts it again from 0.
    [Fact]
    public void BombsChargeUpToFiveAndTheAirStrikeChargesTo100()
    {
        Game(6).Set("colorButtonFireNotMoney", new Color(0.5f, 0.5f, 0.5f));
        GameObject obj = Inactive();
        UILabel Label() => Inactive().AddComponent<UILabel>();
        ButtonGame buttons = obj.AddComponent<ButtonGame>().Set("percentageFireCreacker7", Label(), "percentageFireCreacker8", Label(),
            "textNumberFC7", Label(), "textureButtonBomb", Inactive().AddComponent<UITexture>(),
            "textureButtonFly", Inactive().AddComponent<UITexture>());
        string Text(string label) => ((UILabel)SceneKit.Get(buttons, label)).text;
        for (int tick = 1; tick <= 600; tick++)
        {
            Call(buttons, "CountTimeBomb");
            if (tick >= 99 && tick <= 101)
            {
                Assert.Equal(tick == 99 ? "" : "1", Text("textNumberFC7"));
                Assert.Equal(tick == 101 ? "1%" : tick + "%", Text("percentageFireCreacker7"));
            }
        }
        Assert.Equal("5", Text("textNumberFC7"));
        Assert.Equal("100%", Text("percentageFireCreacker7"));
        Call(buttons, "MinusBomb");
        Assert.Equal("4", Text("textNumberFC7"));
        for (int tick = 1; tick <= 101; tick++)
        {
            Call(buttons, "CountTimeFly");
            Assert.Equal(tick == 101, (bool)SceneKit.Get(buttons, "isFlight"));
        }
        Assert.Equal("100%", Text("percentageFireCreacker8"));
        Call(buttons, "ResetPersendFly");
        Assert.Equal(0, buttons.percentageFireFight);
        Assert.False((bool)SceneKit.Get(buttons, "isFlight"));
        GameController.instan = null;
    }

    // A video pays its reward (addDele) once, to the end, then the callback; a video for a reward waits for the load
    // time, one for a gift level does not.
    [Fact]
    public void AVideoPaysItsRewardOnceAndWaitsForItsLoadTime()
    {
        RewardedVideo.VideoService.Configure("app_video_android", true);
        AdColonyControllerB video = Inactive().AddComponent<AdColonyControllerB>();
        int paid = 0, called = 0;
        video.addDele = () => paid++;
        video.OkShow(() => called++);
        video.OkShow(() => called++);
        Assert.Equal((1, 2), (paid, called));
        video.SetTimeLoad(1000000);
        Assert.False(video.IsLoadVideoAdcolony());
        Assert.True(video.IsLoadVideoAdcolonyForGift());
        video.SetTimeLoad(-1000000);
        Assert.True(video.IsLoadVideoAdcolony());
        video.SetTimeLoad(100);
    }
}
