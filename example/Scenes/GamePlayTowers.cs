using UnityEngine;
using static SceneKit;

// The GamePlay scene's six firecracker prefabs: a FireCreackerCalledFirst dragger holding the tower, which
// has five levels (each its rotator, with a shadow), the range sprite and its cartridges.
public static class GamePlayTowers
{
    // Placing costs the first upgrade price; these are the prices of the six kinds, in slot order.
    public static readonly int[] Prices = { 50, 60, 80, 90, 100, 120 };

    // ButtonGame.fireCreackerObjectStart, in slot order.
    public static GameObject[] Build()
    {
        return new[]
        {
            Dragger<FireCrackerNormal>("FireCrackerNormal", "MINIGUN", Prices[0], (tower, fc) => Bursts(fc, 1f, 3)),
            Dragger<FireCrackerSlow>("FireCrackerSlow", "SLOW", Prices[1], (tower, fc) => Beam(tower, fc, "SlowBeam", "Dan Slow", Layers.Slow, 0)),
            Dragger<FireCrackerLaze>("FireCrackerLaze", "LASER", Prices[2], (tower, fc) => Beam(tower, fc, "Laser", null, 0, 0)),
            Dragger<FireCrackerRocket>("FireCrackerRocket", "ROCKET", Prices[3], Rockets),
            Dragger<FireCrackerBurnFire>("FireCrackerBurnFire", "BURN FIRE", Prices[4],
                (tower, fc) => Beam(tower, fc, "Fire", "Phun Lua1", Layers.Default, 0)),
            Dragger<FireCrackerLightning>("FireCrackerLightning", "LIGHTNING", Prices[5], (tower, fc) => Beam(tower, fc, "Lightning", null, 0, 5)
                .Set("numberCartrigdeLightEachLevel", new[] { 2, 3, 3, 4, 5 }, "sphereCartrideLight", new[] { 1f, 1.2f, 1.4f, 1.6f, 1.8f })),
        };
    }

    public static GameObject Dragger<T>(string kind, string name, int price, System.Action<GameObject, T> cartridges) where T : ParentFireCreacker
    {
        GameObject dragger = Prefab("Drag" + kind);
        GameObject tower = Obj(kind, dragger);
        tower.layer = Layers.FireCreacker;
        tower.Box(0.6f, 0.6f);
        GameObject[] levels = new GameObject[5];
        GameObject[] shadows = new GameObject[5];
        for (int i = 0; i < levels.Length; i++)
        {
            levels[i] = Obj("Level" + (i + 1), tower);
            shadows[i] = Obj("Shadow", levels[i], 0.05f, -0.05f);
            levels[i].SetActive(i == 0);
        }
        GameObject range = Obj("Range", tower);
        range.AddComponent<SpriteRenderer>().sprite = Sprite(400);
        // Spent on a level: the price, then twice, three and four times it; a sale refunds half of it.
        T fc = tower.Add<T>("name", name, "clipFire", Clip(kind), "speedRotation", 720f,
            "priceSellEachLevel", new[] { price / 2, price, price * 2, price * 7 / 2, price * 11 / 2 },
            "moneyUpEachLevel", new[] { price, price * 2, price * 3, price * 4, 0 },
            "damagePerLevel", new float[5], "sphereGunPerLevel", new float[5],
            "timeUpEachLevel", new[] { 2f, 3f, 4f, 5f, 5f }, "timeHellfire", new[] { 5f, 5f, 6f, 7f, 8f },
            "effectUplevel", Inactive("UpLevelEffect", tower), "sphereFire", range,
            "objectPictureHellFire", Inactive("HellFiring", tower), "objHellfire", Inactive("HellFireReady", tower),
            "fireCreackerObject", levels, "fireCreackerRotat", levels, "fireCreackerShadow", shadows,
            "enemyLayerMask", 1 << Layers.Enemy, "textPhanTramUpLevel", Text("UpLevelPercent", tower.transform, "", 0, 0.5f));
        cartridges(tower, fc);
        tower.SetActive(false);
        GameObject sphere = Obj("RangeDrag", dragger);
        sphere.AddComponent<SpriteRenderer>().sprite = Sprite(400);
        dragger.Add<FireCreackerCalledFirst>("clipPut", Clip("Put"), "fireCreackObject", tower, "fireCreackSphere", sphere,
            "radius", 0.3f, "fireCreackEffect", Inactive("PutEffect", dragger), "layerMaskForbid", 1 << Layers.Land);
        return dragger;
    }

    // Shots in bursts: a burst of `shots` every `delay` seconds (less at higher levels).
    static void Bursts(FireStraight fc, float delay, int shots)
    {
        fc.Set("timeDelayTurnGunEachLevel", new[] { delay, delay * 0.9f, delay * 0.8f, delay * 0.65f, delay * 0.5f },
            "timeDelayOneCartrigdeInTurn", new[] { 0.1f, 0.1f, 0.1f, 0.1f, 0.1f },
            "numberCartrigdeOfTurnEachLevel", new float[] { shots, shots, shots + 1, shots + 1, shots + 2 });
    }

    // A pool of rockets beside the tower, each with a trail that lingers where it hits.
    static void Rockets(GameObject tower, FireCrackerRocket fc)
    {
        Bursts(fc, 1.68f, 1);
        GameObject[] rockets = new GameObject[3];
        for (int i = 0; i < rockets.Length; i++)
        {
            rockets[i] = Obj("Rocket", tower);
            Obj("Trail", rockets[i]);
            rockets[i].Add<CartrigdeRocket>("clip", Clip("Rocket"));
            rockets[i].SetActive(false);
        }
        fc.Set("cartrigdeObject", rockets, "speedMoveCartrigde", 3f);
    }

    // The beam under the tower (stretched to the target, or a field `trigger` along it that the enemy
    // reads), or `rays` chained rays.
    static FireLaze Beam(GameObject tower, FireLaze fc, string name, string trigger, int layer, int rays)
    {
        GameObject beam = Obj(name, tower);
        if (trigger != null)
        {
            GameObject field = Obj(trigger, beam);
            field.layer = layer;
            BoxCollider2D box = field.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = new Vector2(0.5f, 1.4f);
            box.offset = new Vector2(0, 0.7f);
        }
        for (int i = 0; i < rays; i++)
        {
            Inactive("Ray", beam);
        }
        beam.SetActive(false);
        return fc.Set("objCartrigde", beam, "heightCartrigde", 1f);
    }
}
