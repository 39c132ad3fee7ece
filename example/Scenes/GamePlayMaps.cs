using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

// The GamePlay scene's example maps: roads (DrawPath under a RoundController), land to place on, the enemy
// kinds and a boat, and each map's waves (CrateDataMap).
public static class GamePlayMaps
{
    // GameController.objectMap: maps 1 to 5 (4 and 5 on map 2's ground), then the bonus map's entry, so map 5
    // is the last map (objectMap.Length - 1) and a map number past the list (a gift map, the bonus map 50)
    // plays the entry after it, with every buy slot open (slots open by the map's number). That entry's 31 enemies
    // outnumber the 30 lives, so a gift or bonus map played without a tower is lost.
    public static GameObject[] Build()
    {
        GameObject soldier = Enemy("EnemySoldier", 60, 10, false);
        GameObject robot = Enemy("EnemyRobot", 150, 20, false);
        GameObject boat = Enemy("EnemyBoat", 100, 15, true);
        GameObject[] kinds = { soldier, robot };
        // Map 1's tutorial steps wait for strong enemies: tanks.
        GameObject[] tutorialKinds = { soldier, robot, Enemy("EnemyTank", 400, 30, false) };
        // Roads run from off the left edge into the view; the last marker is the end that costs a life.
        Vector2[] road1 = { new Vector2(-5.5f, 0.8f), new Vector2(-2, 0.8f), new Vector2(0, -0.4f), new Vector2(2.8f, -0.4f) };
        Vector2[] road2 = { new Vector2(-5.5f, -0.6f), new Vector2(-1, -0.6f), new Vector2(1, 0.8f), new Vector2(2.8f, 0.8f) };
        Vector2[] sea = { new Vector2(-5.5f, -1.8f), new Vector2(-1.5f, -1.8f), new Vector2(2.8f, -1.8f) };
        Vector2[] lands1 = { new Vector2(-3, -0.4f), new Vector2(1, 0.6f) };
        Vector2[] lands2 = { new Vector2(-3, 0.4f), new Vector2(0.8f, -0.6f) };
        Vector2[] lands3 = { new Vector2(-3.5f, -0.3f), new Vector2(-1, 1.3f), new Vector2(1.5f, 0.6f), new Vector2(-1, -1.1f) };
        return new[]
        {
            Map("Map1", road1, null, lands1, tutorialKinds, boat, false, Wave(3, 3, 1, 3), Wave(2, 3, 3, 3)),
            Map("Map2", road2, null, lands2, kinds, boat, false, Wave(1, 3), Wave(1, 2, 2, 2)),
            Map("Map3", road1, sea, lands3, kinds, boat, false, Wave(1, 10), Wave(1, 10), Wave(2, 10)),
            Map("Map4", road2, null, lands2, kinds, boat, false, Wave(1, 3), Wave(1, 2, 2, 2)),
            Map("Map5", road2, null, lands2, kinds, boat, false, Wave(1, 3), Wave(1, 2, 2, 2)),
            Map("MapBonus", road2, null, lands2, kinds, boat, true, Wave(1, 3), Wave(1, 3), Wave(1, 3), Wave(1, 3), Wave(1, 3), Wave(1, 3), Wave(1, 13)),
        };
    }

    // One wave: pairs of enemy kind (1-based) and number; one enemy leaves every 0.75 s.
    static LisParaInWave Wave(params int[] kindsAndNumbers)
    {
        LisParaInWave wave = new LisParaInWave();
        for (int i = 0; i < kindsAndNumbers.Length; i += 2)
        {
            wave.lisEnemySortInWave.Add(new ParameterSortEnemy
            {
                enemySort = kindsAndNumbers[i], numberEnemy = kindsAndNumbers[i + 1], timeAppearEnemy = 1,
            });
        }
        return wave;
    }

    static GameObject Map(string name, Vector2[] road, Vector2[] sea, Vector2[] lands, GameObject[] kinds, GameObject boat, bool bonus,
        params LisParaInWave[] waves)
    {
        GameObject map = Prefab(name);
        GameObject round = Obj("RoundController", map);
        Road(round, "RoadLand", road, false);
        if (sea != null)
        {
            Road(round, "RoadSea", sea, true);
        }
        round.Add<RoundController>();
        List<GameObject> landObjects = new List<GameObject>();
        foreach (Vector2 land in lands)
        {
            // The land's sign shows while a firecracker is dragged; its collider's parent is the land it stands on
            // (items 7 and 8 go under it, so the land stays active).
            GameObject pad = Obj("Land", map, land.x, land.y);
            GameObject area = Obj("LandArea", pad);
            area.layer = Layers.Land;
            area.AddComponent<BoxCollider2D>().size = new Vector2(1.4f, 0.6f);
            GameObject sign = Obj("LandSign", pad);
            sign.SetActive(false);
            landObjects.Add(sign);
        }
        CrateDataMap data = ScriptableObject.CreateInstance<CrateDataMap>();
        data.parameterMap.AddRange(waves);
        Obj("EnemyMoveController", map).Add<EnemyMoveController>("enemyObjects", Obj("Enemies", map).transform,
            "pointMoveTutorial", Obj("PointMoveTutorial", map), "obj_Sea", new[] { boat, boat }, "landPutFireCracker", landObjects.ToArray(),
            "gameObjectMove", kinds, "dataMap", data, "isTurnAutomatic", true, "isMapBonus", bonus);
        return map;
    }

    // A road's markers are its children; the first one (never moved when the road is copied) is the
    // DrawPath's tranPosInRoundParent.
    static void Road(GameObject round, string name, Vector2[] points, bool isSea)
    {
        GameObject road = Obj(name, round);
        foreach (Vector2 p in points)
        {
            Obj("Point", road, p.x, p.y);
        }
        road.Add<DrawPath>("isSea", isSea, "tranPosInRoundParent", road.transform.GetChild(0));
    }

    static GameObject Enemy(string name, float heart, int money, bool isBoat)
    {
        GameObject enemy = Prefab(name);
        enemy.layer = Layers.Enemy;
        enemy.tag = "Enemy";
        enemy.AddComponent<CircleCollider2D>().radius = 0.2f;
        GameObject[] effects = new GameObject[5];
        string[] names = { "HitStraight", "HitRocket", "HitSlow", "HitBurn", "Die" };
        for (int i = 0; i < effects.Length; i++)
        {
            effects[i] = Obj(names[i], enemy);
            effects[i].SetActive(false);
        }
        enemy.Add<Enemy>("speedMove", 6f, "speedRotation", 5f, "layerEnemy", 1 << Layers.Enemy, "heart", heart, "isBoat", isBoat,
            "getMoney", money, "timeBurn", 3f, "heartObject", Obj("Health", enemy, 0, 0.3f), "clipEnemyDie", new[] { Clip("EnemyDie") },
            "efxCartrigdedStraight", new[] { effects[0] }, "efxCartrigdedRocket", effects[1], "efxCartrigdedSlow", effects[2],
            "efxCartrigdedBurnFire", effects[3], "efxWhenDie", effects[4], "posShadow", new Vector3(0.05f, 0.05f, 0),
            "objectShadow", Obj("Shadow", enemy));
        return enemy;
    }
}
