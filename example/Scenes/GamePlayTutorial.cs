using UnityEngine;
using static SceneKit;

// The GamePlay scene's map-1 tutorial (Tutorial, its hand and the points it shows) and the hint machine
// (TutoClickVideo and its hints).
public static class GamePlayTutorial
{
    static Transform points;
    static Tutorial tutorial;

    // In Services' place (the code reads both from the first frames); `tray`: item1..item8's buttons, then the arrow
    // that opens the tray.
    public static void Services(ChoseItem[] tray)
    {
        // Enemies near the tutorial's own place (the road's end), with money to spare, ask for one more firecracker.
        GameObject root = Obj("Tutorial", (Transform)null, 2.2f, -0.4f);
        GameObject hand = Obj("TutorialHand", root);
        points = Obj("TutorialPoints").transform;
        hand.AddComponent<Animator>();
        hand.AddComponent<TextMesh>().text = "TAP";
        hand.SetActive(false);
        // Where enemies are watched for the items and the air strike (all three the road's start), and where the hand
        // drags each (ahead of them).
        Transform watch = Point("Watch", -5, 0.8f), drop = Point("Drop", -3.8f, 0.8f);
        // The tower panel's buttons where it slides in (GamePlayUi.TowerPanel), the items', a spot of empty space.
        tutorial = root.Add<Tutorial>("layerMaskEnemy", 1 << Layers.Enemy, "obj_Hand", hand,
            "tra_PosUpdate", Point("AtUpgrade", 4.3f, 41.2f), "tra_PosHellfire", Point("AtHellFire", 4.3f, 40.1f),
            "tra_TargetWeakest", Point("AtTargetWeakest", 4.3f, 38.45f), "tra_Item1", tray[0].transform, "tra_Item2", tray[1].transform,
            "tra_ChoseOnItem", Point("AtOpenItems", -2, -1.5f), "choseItemScript", tray[8], "tra_FlyMove", drop,
            "lis_TraCheckEnemy", new[] { watch, watch, watch }, "lis_TraMoveHand", new[] { drop, drop, drop },
            "radiusCheckEnemy", 1f, "speedMoveHand", 10f);
        GameObject hints = Obj("TutoClickVideo");
        hints.Add<TutoClickVideo>("btnChildGetGcoin", Obj("GetGcoinCaption", hints),
            "tutoButtonSetting", Hint(hints, "HintSetting", "TAP SETTINGS"),
            "tutoButtonGetMoney", Hint(hints, "HintGetMoney", "WATCH A VIDEO FOR MONEY"),
            "tutoButtonShop", Hint(hints, "HintShop", "OPEN THE SHOP"), "tutoButtonShopGcoin", Hint(hints, "HintShopGcoin", "TAP GCOIN"),
            "tutoButtonGetGcoin", Hint(hints, "HintGetGcoin", "WATCH A VIDEO FOR GCOIN"),
            "tutoButtonFace", Hint(hints, "HintFacebook", "LOG IN WITH FACEBOOK"));
    }

    static Transform Point(string name, float x, float y)
    {
        return Obj(name, points, x, y).transform;
    }

    static GameObject Hint(GameObject hints, string name, string text)
    {
        GameObject hint = Obj(name, hints);
        hint.AddComponent<TextMesh>().text = text;
        hint.SetActive(false);
        return hint;
    }

    // After the controller: where the hand asks for the first firecracker (map 1's lands); the air strike's slot.
    public static void Build()
    {
        tutorial.Set("tra_Fly", ((UITexture)Get(GamePlayScene.Buttons, "textureButtonFly")).transform);
        GameObject hand = (GameObject)Get(GamePlayScene.Game, "objHand");
        Text("PutHand", hand.transform, "PUT A MINIGUN");
        GamePlayScene.Game.Set("lis_PosTutorialPut", new[] { Point("PutHere1", -3, -0.4f), Point("PutHere2", 1, 0.6f) });
    }
}
