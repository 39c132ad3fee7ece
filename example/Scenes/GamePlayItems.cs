using UnityEngine;
using static SceneKit;

// The GamePlay scene's item tray (ChoseItem: item1..item8, the shop button, the tray's arrow), one prefab an item,
// and the bomb and air strike prefabs of the last two buy slots.
public static class GamePlayItems
{
    static GameObject bomb;

    // The tray slides in from the left (a tap on empty space or the shop toggles it). Returns item1..item8's
    // buttons, then the arrow that ButtonShop toggles.
    public static ChoseItem[] Tray()
    {
        GameObject root = Obj("ItemTray", (Transform)null, 0, 20);
        Transform on = Obj("ItemsOn", root).transform;
        Transform off = Obj("ItemsOff", root, -2, 0).transform;
        GameObject items = Obj("Items", root, -2, 0);
        Transform end = Obj("ItemSweepEnd", (Transform)null, 7, 0).transform;
        // Item6's first-shot hint moves to the tower panel's hell fire button, where it slides in.
        Obj("posHellfire", (Transform)null, 4.3f, 40.1f);
        bomb = Drop("Bomb", BombItem);
        GameObject[] prefabs =
        {
            Drop("Item1", Contact), Drop("Item2", Blast), Sweep("Item3", "SlowAll", end), bomb, Sweep("Item5", "DesAllEnemy", end), Item6(),
            Place("Item7", Item7), Place("Item8", Item8),
        };
        foreach (GameObject prefab in prefabs)
        {
            // While an item is dragged the camera holds still (items 3 and 5 are not dragged).
            if (prefab.GetComponent<Item3>() == null)
            {
                prefab.tag = "ToBuy";
            }
        }
        ChoseItem[] chosen = new ChoseItem[9];
        AudioClip click = Clip("Click");
        for (int i = 0; i < 9; i++)
        {
            string name = i < 8 ? "ButtonItem" + (i + 1) : "ButtonItemShop";
            GameObject button = Obj(name, items, -4.9f + 0.6f * (i / 5), 1.1f - 0.7f * (i % 5));
            button.layer = Layers.Button;
            button.Box(0.5f, 0.5f);
            ChoseItem chose = button.Add<ChoseItem>("enu_nameItem", (NameItem)i, "clip_Clicked", click);
            if (i < 8)
            {
                chose.Set("obj_item", prefabs[i], "tex_NumberItem", Text("NumberItem" + (i + 1), button.transform, "", 0, -0.2f),
                    "obj_GiftItem", Text("GiftItem" + (i + 1), button.transform, "GIFT", 0, 0.2f).gameObject);
                chosen[i] = chose;
            }
        }
        GameObject arrow = Obj("ItemArrow", root, -5.1f, -2);
        arrow.AddComponent<SpriteRenderer>();
        chosen[8] = arrow.Add<ChoseItem>("enu_nameItem", NameItem.enableItem, "obj_ParentItem", items, "tra_PosEnableItem", on,
            "tra_PosOffItem", off, "speedEnable", 30f, "spriteLeft", Sprite(), "spriteRight", Sprite(), "clip_Clicked", click);
        return chosen;
    }

    // After ButtonGame: the bomb slot's and the air strike's draggers, from their slots.
    public static void Slots(ButtonGame buttons)
    {
        GameObject[] draggers = (GameObject[])Get(buttons, "fireCreackerObjectStart");
        Transform[] at = (Transform[])Get(buttons, "positionBuyFireCreacker");
        GameObject[] slots = (GameObject[])Get(buttons, "objectOpenBuyFireCreaker");
        GameObject[] allDraggers = [.. draggers, bomb, AirStrike()];
        Transform[] allAt = [.. at, slots[6].transform, ((UITexture)Get(buttons, "textureButtonFly")).transform];
        buttons.Set("fireCreackerObjectStart", allDraggers, "positionBuyFireCreacker", allAt);
    }

    // A BombCalledFirst dragger: on release the item is let go where the finger is.
    static GameObject Drop(string name, System.Action<GameObject> make)
    {
        GameObject drag = Prefab("Drag" + name);
        GameObject item = Obj(name, drag);
        make(item);
        item.SetActive(false);
        drag.Add<BombCalledFirst>("objOn", item, "clipPutBomb", Clip("Put"));
        return drag;
    }

    // Item1 hurts the first enemy that walks onto it.
    static void Contact(GameObject item)
    {
        item.Add<Item1>("damage", 100);
        CircleCollider2D area = item.AddComponent<CircleCollider2D>();
        area.radius = 0.3f;
        area.isTrigger = true;
    }

    // Item2's blast grows after a second, hurting the enemies inside at each step.
    static void Blast(GameObject item)
    {
        item.Add<Item2>("damage", 40f, "radiusMax", 1.6f, "disStep", 0.5f, "timeWaitStep", 0.2f, "minusScale", 0.2f,
            "layerEnemy", 1 << Layers.Enemy, "objEfx", Inactive("Blast", item), "pictureBom", Obj("BombPicture", item), "clipBombEfx", Clip("Blast"));
    }

    // Item4 and the bomb slot's bomb: its clip starts the fuse's sound, then blows up a second later.
    static void BombItem(GameObject item)
    {
        item.Add<Bomb>("radius", 1.2f, "damage", 120f, "layerEnemy", 1 << Layers.Enemy, "objEfx", Inactive("BombBlast", item),
            "clipBombStart", Clip("Fuse"), "clipBombEfx", Clip("Blast"));
        Animator clip = item.AddComponent<Animator>();
        clip.HostAddEvent(null, null, 0, "PlaySoundStartBomb");
        clip.HostAddEvent(null, null, 1, "ActionBomb");
    }

    // Items 3 and 5 cross the map from left to right carrying the field the enemies react to.
    static GameObject Sweep(string name, string field, Transform end)
    {
        GameObject item = Prefab(name);
        item.transform.localPosition = new Vector3(-7, 0, 0);
        item.Add<Item3>("speedMove", 10f, "tra_PosTarget", end);
        BoxCollider2D box = Obj(field, item).AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(0.6f, 6);
        return item;
    }

    // Item6: a firecracker (placed like the others, at no money) whose hell fire button shoots one killing shell,
    // then reloads.
    static GameObject Item6()
    {
        return GamePlayTowers.Dragger<Item6>("Item6", "ITEM 6", 0, (tower, fc) =>
        {
            // Its levels (the first five children) change sprite as it fires.
            for (int i = 0; i < 5; i++)
            {
                tower.transform.GetChild(i).gameObject.AddComponent<SpriteRenderer>();
            }
            GameObject[] shells = { Shell("Item6Shell", tower, 0.6f), Shell("Item6Shell", tower, 0.6f) };
            fc.Set("sphereGunPerLevel", new[] { 2f, 2.2f, 2.4f, 2.6f, 2.8f }, "speedMoveCartrigde", 6f, "lis_CartrigdeItem6", shells,
                "obj_fired", Text("Fired", tower.transform, "FIRE", 0, 0.4f).gameObject, "tex_Fired", Text("Reload", tower.transform, "", 0, -0.4f),
                "spriteFire", Sprite(), "spriteNormal", Sprite(), "obj_HandItem6", Hint("HandItem6", tower, "TAP THEN HELL FIRE"));
        });
    }

    // A CartrigdeFly: flies to a point and hurts the enemies around it.
    static GameObject Shell(string name, GameObject parent, float radius)
    {
        GameObject shell = Obj(name, parent);
        shell.Add<CartrigdeFly>("clipBombRocket", Clip("Blast"), "efxCartrigdeFly", Inactive("ShellBlast", shell), "radius", radius,
            "layerEnemy", 1 << Layers.Enemy);
        shell.SetActive(false);
        return shell;
    }

    static GameObject Hint(string name, GameObject parent, string text)
    {
        GameObject hint = Text(name, parent.transform, text, 0, 0.6f).gameObject;
        hint.SetActive(false);
        return hint;
    }

    // An Item78CallFirst dragger: the item goes onto the land under the finger.
    static GameObject Place(string name, System.Func<GameObject, GameObject> make)
    {
        GameObject drag = Prefab("Drag" + name);
        GameObject item = make(drag);
        item.layer = Layers.FireCreacker;
        item.Box(0.6f, 0.6f);
        item.SetActive(false);
        GameObject show = Obj("Show", drag);
        drag.Add<Item78CallFirst>("layerMaskFireCracker", 1 << Layers.Land, "obj_Item78", item, "obj_Item78Show", show,
            "sr_Put", show.AddComponent<SpriteRenderer>(), "colorRed", new Color(1, 0, 0), "clipPutBomb", Clip("Put"));
        return drag;
    }

    // Item7 loads (one sprite a second), then a tap fires: the fire clip shows the beam that kills what it
    // touches ("item7Gun"), shakes the camera, and ends the shot.
    static GameObject Item7(GameObject drag)
    {
        GameObject gun = Obj("Item7", drag);
        GameObject load = Obj("Load", gun);
        GameObject fire = Obj("Gun", gun);
        Animator clip = fire.AddComponent<Animator>();
        clip.enabled = false;
        GameObject beam = Obj("item7Gun", fire);
        BoxCollider2D box = beam.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(6, 2);
        beam.SetActive(false);
        gun.Add<Item7>("objHandTutorial", Hint("HandItem7", gun, "TAP TO FIRE"), "sr_LoadObj", load.AddComponent<SpriteRenderer>(),
            "animator_This", clip, "lis_SprLoad", new[] { Sprite(), Sprite(), Sprite() });
        fire.Add<Item7FinishGun>("clipItem7", Clip("Item7"), "item7Script", gun);
        fire.Add<ClipExtra>("shown", beam);
        string[] events = { "CallSoundPlaySingle", "Show", "Vibrate", "Hide", "FinishGun" };
        float[] times = { 0, 0.2f, 0.2f, 0.7f, 0.8f };
        for (int i = 0; i < events.Length; i++)
        {
            clip.HostAddEvent("isFire", true, times[i], events[i]);
        }
        return gun;
    }

    // Item8: a pedestal whose arrow, once ready, a tap sends through every walking enemy and back.
    static GameObject Item8(GameObject drag)
    {
        GameObject pedestal = Obj("item8_Pedestal", drag);
        pedestal.AddComponent<AudioSource>().clip = Clip("Arrow", 3);
        // The wait's clip ends by calling CheckForGun.
        pedestal.AddComponent<Animator>().HostAddEvent("isWaitFinish", true, 0.5f, "CheckForGun");
        GameObject arc = Obj("ArrowArc", pedestal);
        GameObject arrow = Obj("Arrow", pedestal);
        Item8Pedestal item = pedestal.AddComponent<Item8Pedestal>();
        // The ready arrow's looping clip calls CheckForGun each loop.
        arrow.Add<ClipExtra>("loopMethod", "CheckForGun");
        arrow.Add<Item8Gun>("item8PesdestalScript", item, "damage", 200f, "speedMove", 0.15f);
        arrow.SetActive(false);
        return item.Set("objHandTutorial", Hint("HandItem8", pedestal, "TAP TO SHOOT"), "timeWaitForGun", 1f,
            "rdEfx", 0.2f, "tra_Arrow", arrow.transform, "obj_WaitForGun", Inactive("WaitForGun", pedestal),
            "lis_Efx", new[] { Inactive("Spark", pedestal), Inactive("Spark", pedestal) }, "speedRotate", 5f, "speedMove", 0.05f,
            "objArrowParent", arc).gameObject;
    }

    // The eighth slot's air strike: the plane comes from the far side and drops its shells around the point.
    static GameObject AirStrike()
    {
        GameObject drag = Prefab("DragAirStrike");
        GameObject plane = Obj("PhaoMayBay", drag);
        GameObject[] shells = new GameObject[4];
        for (int i = 0; i < shells.Length; i++)
        {
            shells[i] = Shell("AirShell", plane, 0.8f);
        }
        plane.Add<Fly>("clipFlyFly", Clip("Plane"), "speedMoveFlight", 3f, "sphereFireFlight", 1.5f, "speedMoveCartrigdeFlight", 4f,
            "damageCartrigdeFlight", 100f, "timePluseCartrige", 0.25f, "cartrigdeFlightObject", shells);
        plane.SetActive(false);
        GameObject range = Obj("RangeAirStrike", drag);
        range.AddComponent<SpriteRenderer>();
        drag.Add<FlyCallFirst>("clipPut", Clip("Put"), "fireCreackObject", plane, "fireCreackSphere", range, "radius", 0.3f,
            "fireCreackEffect", Inactive("PutEffect", drag), "layerMaskForbid", 1 << Layers.Land);
        return drag;
    }
}

// What the stand-in's Animator leaves to the scene: a clip that shows an object (Show/Hide, sent as events), and
// a looping clip's event (`loopMethod`, sent every second while the object is active).
public class ClipExtra : MonoBehaviour
{
    public GameObject shown;
    public string loopMethod;

    void OnEnable()
    {
        if (!string.IsNullOrEmpty(loopMethod))
        {
            InvokeRepeating(nameof(Loop), 1, 1);
        }
    }

    void OnDisable()
    {
        CancelInvoke(nameof(Loop));
    }

    void Loop()
    {
        SendMessage(loopMethod);
    }

    void Show()
    {
        shown.SetActive(true);
    }

    void Hide()
    {
        shown.SetActive(false);
    }
}
