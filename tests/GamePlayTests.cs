using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Steps;

// GamePlay's jobs (G1..G7) through the example program, from the menu.
public class GamePlayTests
{
    // Waves by the wave button once allowed (20 s after a wave is sent), with no firecracker:
    // map 3's thirty enemies all reach the end.
    static readonly string[] LoseMap3 = { "tap ButtonWave", "wait 30", "tap ButtonWave", "wait 30", "tap ButtonWave", "wait 30", "show" };

    // G1: the level set up: the map, its money (map 2: 200), 30 lives, wave 1 of 2.
    [Fact]
    public void TheLevelStartsWithTheMapsMoneyThirtyLivesAndWaveOne()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 2);
        string output = game.Run(Play("2", "show"));
        InOrder(output, "scene GamePlay", "MapName: MAP 2", "Money: 200", "Lives: 30", "Wave: WAVE 1/2");
    }

    // G2: placed on land and paid; on a tower, off land, from a locked slot or too poor: nothing.
    [Fact]
    public void AFirecrackerDraggedOntoLandIsPlacedAndPaid()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 3);
        string output = game.Run(Join(Play("3"), Place(1, -3.5f, -0.3f), "show", Place(2, -3.5f, -0.3f), Place(2, 0, 2.5f),
            Place(5, 1.5f, 0.6f), Place(6, 1.5f, 0.6f), "show", Place(2, 1.5f, 0.6f), Place(3, -1, 1.3f), Place(4, -1, -1.1f), "show",
            Place(1, -2.8f, -0.3f), "show", "tap FireCreacker4", "wait 1", "show", "tap FireCreacker5"));
        Assert.Equal(new[] { 236, 236, 6, 6, 6 }, Shown(output, "Money"));
        InOrder(output, "NameFireCracker: ROCKET", "no active object FireCreacker5");
    }

    // G3: the first firecracker starts the countdown; enemies leave one by one, the alarm sounds near the
    // end, each enemy at the end costs a life; the wave button calls the next wave, boats take the sea road.
    [Fact]
    public void WavesCountDownWalkTheRoadsAndCostLives()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 3);
        string output = game.Run(Join(Play("3"), Place(1, -1, 1.3f), "show", "wait 9", "show", "wait 7.5", "show", "wait 4", "show",
            "wait 8", "tap ButtonWave", "wait 0.5", "show", "wait 30", "tap ButtonWave", "wait 10", "show"));
        InOrder(output, "NextWave: Next Wave-8", "Wave: WAVE 1/3", "EnemyCount: 9/10", "Alarm: ALARM", "Wave: WAVE 2/3", "EnemyCount: 10/10",
            "Wave: WAVE 3/3");
        int[] lives = Shown(output, "Lives");
        Assert.Equal(30, lives[0]);
        Assert.True(lives[3] < 30);
        Assert.Contains("BoatIcon: BOAT", output);
    }

    // G4 (on the bonus map, which opens every kind): the slow field holds a wave back (no life lost by
    // the time the next wave, without it, has lost one); then each kind alone kills: money rises in its wave.
    [Fact]
    public void EachKindHurtsEnemiesAndKillsPay()
    {
        List<object> commands = new List<object> { Play("MapBonus"), Place(2, 0.8f, -0.6f), "wait 19.1", "show",
            "wait 10", "tap FireCreacker1", "wait 1", "tap ButtonSell", "show", "tap ButtonWave", "wait 11.2", "show", "wait 10" };
        int[] slots = { 1, 3, 4, 5, 6 };
        for (int i = 0; i < slots.Length; i++)
        {
            commands.Add(Place(slots[i], 0.8f, -0.6f));
            commands.AddRange(new[] { "show", "tap ButtonWave", "wait 19", "show", "tap FireCreacker" + (i + 2), "wait 1", "tap ButtonSell" });
        }
        using GameRun game = new GameRun().Prefs("MapMax", 3);
        string output = game.Run(Join(commands.ToArray()));
        int[] lives = Shown(output, "Lives");
        Assert.Equal(30, lives[0]);
        Assert.True(lives[2] < lives[1], string.Join(" ", lives));
        int[] money = Shown(output, "Money");
        for (int i = 0; i < slots.Length; i++)
        {
            Assert.True(money[4 + 2 * i] > money[3 + 2 * i], "slot " + slots[i] + ": " + string.Join(" ", money));
        }
    }

    // G5: the tower's panel; upgrade pays and raises the level after its time; hell fire doubles the damage;
    // a sale refunds the level's price. Hell fire waits for an upgrade to end: the new level's damage stays whole.
    [Fact]
    public void TheTowerPanelUpgradesHellFiresAndSells()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 2);
        string output = game.Run(Join(Play("2"), Place(1, 0.8f, -0.6f), "tap FireCreacker1", "wait 1", "show", "tap ButtonUpgrade",
            "wait 1", "show", "wait 2", "tap FireCreacker1", "wait 1", "show", "wait 5", "tap ButtonHellFire", "wait 0.5", "show",
            "tap ButtonSell", "wait 0.1", "show", "tap FireCreacker1"));
        InOrder(output, "ButtonUpgrade: Up Level 50", "ButtonSell: Sell 25", "NameFireCracker: MINIGUN", "Damage: 12", "Money: 150",
            "Money: 100", "UpLevelPercent: ", "ButtonUpgrade: Up Level 100", "ButtonSell: Sell 50", "Damage: 24",
            "ButtonHellFire: Hell Fire 100%", "Damage: 48", "Money: 150", "no active object FireCreacker1");

        output = game.Run(Join(Play("2"), Place(1, 0.8f, -0.6f), "tap FireCreacker1", "wait 1", "tap ButtonUpgrade", "wait 8",
            "tap FireCreacker1", "wait 1", "tap ButtonUpgrade", "wait 0.1", "tap FireCreacker1", "wait 1", "tap ButtonHellFire", "wait 12",
            "tap FireCreacker1", "wait 1", "show"));
        InOrder(LastShow(output), "ButtonHellFire: Hell Fire 100%", "Damage: 36");
    }

    // G6: no lives left: the lose panel; restart plays the map again, back opens the menu.
    [Fact]
    public void NoLivesLeftLosesThenRestartOrBack()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 3);
        string output = game.Run(Join(Play("3"), LoseMap3, "tap Restart", "wait 2", "show", LoseMap3, "tap Back", "wait 2", "show"));
        InOrder(output, "Restart: Restart\nBack: Back", "Lives: 0", "scene GamePlay\nscene GamePlay", "Lives: 30", "Wave: WAVE 1/3",
            "Restart: Restart\nBack: Back", "Lives: 0", "scene Menu\nscene Menu");
    }

    // G7: the last wave cleared: stars and gcoin, the star and the next map saved, Next Map plays it;
    // winning the last map plays the outro.
    [Fact]
    public void WinningSavesStarsAndGcoinThenTheNextMapThenTheOutro()
    {
        using GameRun game = new GameRun().Prefs("MapMax", 4);
        string[] win = Join(Place(3, -3, 0.4f), Place(3, 0.8f, -0.6f), "wait 30", "tap ButtonWave", "wait 35");
        string output = game.Run(Join(Play("4"), win, "show", "prefs", "tap Next Map", "wait 2", "show", win, "prefs"));
        InOrder(output, "Next Map: Next Map", "GcoinWin: 400", "Lives: 30", "Coin=400", "MapMax=5", "NumberStar4=5",
            "MapName: MAP 5", "scene SceneOutro", "Coin=800", "NumberStar5=5");
    }
}

// Tests that run the game's code in this process share the engine's statics: they run alone.
[CollectionDefinition("In process", DisableParallelization = true)]
public class InProcessCollection
{
}

// The rules the jobs rest on, run in this process on the game's own classes (no frame loop).
[Collection("In process")]
public class GamePlayRuleTests
{
    public GamePlayRuleTests()
    {
        FreshPrefs();
    }

    // Stars by lives left of 30 (30 lives, five stars, is the win's test), and the gcoin each star pays.
    [Fact]
    public void StarsFollowTheLivesLeftAndEachPaysItsGcoin()
    {
        GameController game = Inactive().AddComponent<GameController>().Set("helthDefault", 30);
        int[] lives = { 29, 28, 27, 22, 21, 16, 15, 1 };
        int[] stars = { 4, 4, 3, 3, 2, 2, 1, 1 };
        for (int i = 0; i < lives.Length; i++)
        {
            game.Set("helth", lives[i]);
            Assert.Equal(stars[i], (int)Call(game, "GetStarMap"));
        }
        GameData.xGcoin = 2;
        GameData.levelGcoin = 3;
        Assert.Equal(new[] { 240, 300, 360, 600, 900 }, Enumerable.Range(1, 5).Select(n => (int)Call(game, "GetGcoinNumberStar", n)));
        GameData.xGcoin = 1;
        GameData.levelGcoin = 1;
    }

    // Starting money: the map's entry of the table (or 286 past it) times gift x difficulty x 3 / 2 taken
    // in whole numbers (gift 5: x7), cut to two thirds from 4000.
    [Fact]
    public void StartingMoneyByMapTableGiftAndDifficulty()
    {
        // One map, so the saved map number reads as map 1.
        GameController game = Inactive().AddComponent<GameController>().Set("objectMap", new GameObject[1]);
        (int[] table, int x, int level, int money)[] cases =
        {
            (new[] { 0, 150 }, 1, 1, 150), (new[] { 0, 150 }, 1, 2, 450), (new[] { 0, 150 }, 1, 3, 600),
            (new[] { 0, 150 }, 5, 1, 1050), (new[] { 0 }, 1, 1, 286), (new[] { 0 }, 2, 1, 858), (new[] { 0, 3000 }, 1, 3, 8000),
        };
        foreach (var c in cases)
        {
            GameData.xGcoin = c.x;
            GameData.levelGcoin = c.level;
            game.Set("setMoney", c.table);
            Call(game, "SetMap");
            Assert.Equal(c.money, game.GetMoney());
        }
        GameData.xGcoin = 1;
        GameData.levelGcoin = 1;
    }

    // An enemy's health by map (x1.5 from 12, x2 from 24, x2.5 from 40, none on the bonus map 50) and
    // difficulty (hard x2, or x1.5 from map 24; very hard x3, or x2 from 24), in whole numbers.
    [Fact]
    public void EnemyHealthScalesByMapAndDifficulty()
    {
        GameController game = Inactive().AddComponent<GameController>();
        GameController.instan = game;
        (int map, int level, float heart, float scaled)[] cases =
        {
            (2, 1, 100, 100), (12, 1, 100, 150), (24, 1, 100, 200), (40, 1, 100, 250), (50, 1, 100, 100), (12, 1, 61, 91),
            (2, 2, 100, 200), (30, 2, 100, 300), (50, 2, 100, 150), (2, 3, 100, 300), (24, 3, 100, 400),
        };
        foreach (var c in cases)
        {
            game.mapIndex = c.map;
            GameData.levelGcoin = c.level;
            Enemy enemy = Inactive().AddComponent<Enemy>().Set("heart", c.heart, "heartObject", Inactive());
            Call(enemy, "Start");
            Assert.Equal(c.scaled, enemy.heart);
        }
        GameData.levelGcoin = 1;
        GameController.instan = null;
    }

    // The target choices among enemies in range: nearest, strongest, weakest (the nearest when the weakest
    // is dead); a dead nearest is no target.
    [Fact]
    public void TheTowerAimsAtTheNearestTheStrongestOrTheWeakestInRange()
    {
        GameObject at = Inactive();
        at.transform.position = new Vector3(1000, 0, 0);
        FireCrackerNormal tower = at.AddComponent<FireCrackerNormal>()
            .Set("sphereGunPerLevel", new[] { 2f, 2f, 2f, 2f, 2f }, "enemyLayerMask", 1 << Layers.Enemy);
        float[] distances = { 0.5f, 1, 1.5f, 3 };
        float[] hearts = { 100, 40, 300, 10 };
        Enemy[] enemies = new Enemy[4];
        for (int i = 0; i < enemies.Length; i++)
        {
            enemies[i] = EnemyAt(1000 + distances[i], hearts[i]);
        }
        Assert.Equal(enemies[0].gameObject, tower.ChoseTarget("TargetNearest"));
        Assert.Equal(enemies[2].gameObject, tower.ChoseTarget("TargetStrong"));
        Assert.Equal(enemies[1].gameObject, tower.ChoseTarget("TargetWeak"));
        enemies[1].heart = 0;
        Assert.Equal(enemies[0].gameObject, tower.ChoseTarget("TargetWeak"));
        enemies[0].heart = 0;
        Assert.Null(tower.ChoseTarget("TargetNearest"));
        foreach (Enemy enemy in enemies)
        {
            enemy.gameObject.SetActive(false);
        }
    }

    // The enemy pool holds every enemy of each kind that the waves send, a kind listed twice in a wave too.
    [Fact]
    public void ThePoolHoldsEveryEnemyOfEachKindTheWavesSend()
    {
        CrateDataMap data = ScriptableObject.CreateInstance<CrateDataMap>();
        foreach (int[] wave in new[] { new[] { 1, 2, 2, 1, 1, 2 }, new[] { 1, 1 } })
        {
            LisParaInWave entries = new LisParaInWave();
            for (int i = 0; i < wave.Length; i += 2)
            {
                entries.lisEnemySortInWave.Add(new ParameterSortEnemy { enemySort = wave[i], numberEnemy = wave[i + 1] });
            }
            data.parameterMap.Add(entries);
        }
        EnemyMoveController controller = Inactive().AddComponent<EnemyMoveController>()
            .Set("gameObjectMove", new[] { Inactive(), Inactive() }, "dataMap", data);
        Call(controller, "CreatEnemyWhenStartGame");
        GameObject[,] pool = (GameObject[,])SceneKit.Get(controller, "objEnemy");
        Assert.Equal(new[] { 5, 1 }, new[] { 0, 1 }.Select(kind => Enumerable.Range(0, 500).Count(n => pool[kind, n] != null)));
    }

    // Lightning: a ray to the target, and a chain ray from it to each enemy near it up to the level's count, each its own
    // ray (level 0: one other enemy; level 3: three); with the others gone, only the target's ray stays.
    [Fact]
    public void LightningChainsFromItsTargetToEachEnemyNearIt()
    {
        GameObject beam = new GameObject("Lightning");
        for (int i = 0; i < 5; i++)
        {
            new GameObject("Ray").transform.SetParent(beam.transform);
        }
        GameObject[] rays = Enumerable.Range(0, 5).Select(i => beam.transform.GetChild(i).gameObject).ToArray();
        Array.ForEach(rays, ray => ray.SetActive(false));
        Enemy[] enemies = new Enemy[4];
        for (int i = 0; i < enemies.Length; i++)
        {
            enemies[i] = EnemyAt(5000 + 0.3f * i, 100).Set("heartObject", Inactive());
        }
        FireCrackerLightning tower = Inactive().AddComponent<FireCrackerLightning>().Set("cartridge", beam,
            "numberCartrigdeLightEachLevel", new[] { 2, 3, 3, 4, 5 }, "sphereCartrideLight", new[] { 1f, 1, 1, 1, 1 },
            "damagePerLevel", new[] { 10f, 10, 10, 10, 10 }, "heightCartrigde", 1f, "nameLayerEnemy", 1 << Layers.Enemy,
            "targetToFire", enemies[0].gameObject);
        enemies[2].gameObject.SetActive(false);
        enemies[3].gameObject.SetActive(false);
        Call(tower, "State1");
        Assert.Equal(new[] { 90f, 90 }, enemies.Take(2).Select(e => e.heart));
        enemies[2].gameObject.SetActive(true);
        enemies[3].gameObject.SetActive(true);
        tower.Set("levelIndex", 3);
        Call(tower, "State1");
        Assert.Equal(new[] { 80f, 80, 90, 90 }, enemies.Select(e => e.heart));
        Assert.Equal(4, rays.Count(ray => ray.activeSelf));
        Array.ForEach(enemies.Skip(1).ToArray(), e => e.gameObject.SetActive(false));
        Call(tower, "State1");
        Assert.Equal(new[] { rays[0] }, rays.Where(ray => ray.activeSelf));
        enemies[0].gameObject.SetActive(false);
    }
}

// G2's buy slots, whose colours only the objects show: a level run in this process.
[Collection("In process")]
public class BuySlotColourTests
{
    static readonly Color White = new Color(1, 1, 1);

    static Color Grey => GamePlayScene.Game.colorButtonFireNotMoney;

    static void Coloured(int slot, Color colour)
    {
        Assert.Equal(colour, InProcessLevel.Active("Button_BuyFireCreacker" + slot).GetComponent<UITexture>().color);
        Assert.Equal(colour, InProcessLevel.Active("PriceFireCreacker" + slot).GetComponent<UILabel>().color);
    }

    // Map 2 (200): two laser towers (80 each) leave 40, too little for any slot; a sale (40) makes 80, enough for
    // the first three slots only.
    [Fact]
    public void SlotsTooDearForTheMoneyGreyUntilTheMoneyIsThere()
    {
        using InProcessLevel level = new InProcessLevel(2);
        level.Run(Join("wait 1", Place(3, -3, 0.4f), Place(3, 0.8f, -0.6f)));
        Coloured(1, Grey);
        Coloured(6, Grey);
        level.Run("tap FireCreacker2", "wait 1", "tap ButtonSell", "wait 0.1");
        Coloured(1, White);
        Coloured(3, White);
        Coloured(4, Grey);
    }
}
