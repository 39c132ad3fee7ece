using System.Linq;
using UnityEngine;
using static SceneKit;

// The maps' moving parts: direction arrows running along the roads and the night fading out on every map; on the
// bonus map, lands that float along a river (LandMove on RoundControllerFireCracker's road copies, with a Shadow),
// sway or ferry to and fro (LandMoveNewS), a plane that crosses a road once (ObjMove, ShadowFly) and the sprite-mask
// example movers; the towers' placing effect (TimeDestroy) and upgrade text (LayerTextMesh), the slot labels kept
// in front (FixPosButton), and the sound of the overlay that closes a level (SoundWellComeScenePlay).
public static class GamePlayMoving
{
    public static void Build(GameObject[] maps, ButtonGame buttons)
    {
        GameObject arrow = Prefab("RoadArrow");
        arrow.AddComponent<SpriteRenderer>();
        foreach (GameObject map in maps)
        {
            // RoadDirection copies itself, three arrows a road, each running along it.
            Obj("RoadDirection", map).Add<RoadDirection>("obj_RoadDirection", arrow);
            GameObject night = Obj("Night", map);
            night.AddComponent<SpriteRenderer>().color = Color.black;
            night.Add<ControlDarkNight>("speedColor", 0.05f);
            night.Add<AnchorPoints>("typeAnchor", TypeAnchor.OutlineImange, "disCameraView", 0f);
        }
        Bonus(maps[^1]);
        GameObject[] draggers = (GameObject[])Get(buttons, "fireCreackerObjectStart");
        foreach (GameObject dragger in draggers.Take(GamePlayTowers.Prices.Length))
        {
            FireCreackerCalledFirst drag = dragger.GetComponent<FireCreackerCalledFirst>();
            ((GameObject)Get(drag, "fireCreackEffect")).Add<TimeDestroy>("timeDesTroy", 1f, "stypeDes", StypeDes.Destroy);
            GameObject text = ((GameObject)Get(drag, "fireCreackObject")).transform.Find("UpLevelPercent").gameObject;
            text.AddComponent<MeshRenderer>();
            text.Add<LayerTextMesh>("SortLayer", 20);
        }
        Obj("FixPosButton", buttons.gameObject).Add<FixPosButton>("button", new[] { "percentageFireCreacker7", "percentageFireCreacker8",
            "textNumberFC7" }.Select(label => ((UILabel)Get(buttons, label)).transform).ToArray());
        GameObject close = (GameObject)Get(buttons, "wellcomClose");
        close.Add<SoundWellComeScenePlay>("clipCloseWellCome", Clip("CloseWellCome", 1.7f), "clipOpenWellCome", Clip("OpenWellCome"));
        close.AddComponent<Animator>().HostAddEvent(null, null, 0, "SoundCloseWellCome");
    }

    static void Bonus(GameObject map)
    {
        GameObject river = Obj("RiverController", map);
        GameObject road = Obj("River", river);
        foreach (float x in new[] { -4.5f, 0, 4.5f })
        {
            Obj("Point", road, x, 2.2f);
        }
        road.Add<DrawPath>("tranPosInRoundParent", road.transform.GetChild(0));
        river.Add<RoundControllerFireCracker>();

        GameObject floating = Land(map, "LandFloat", -4.5f, 2.2f);
        floating.Add<LandMove>("isMove", true, "speedMove", 2f, "speedRotate", 0.3f);
        GameObject shadow = Obj("LandFloatShadow", map);
        shadow.Add<Shadow>("parent", floating.transform, "shadow", shadow.transform, "posShadow", new Vector3(-0.08f, 0.08f, 0));
        GameObject sway = Land(map, "LandSway", 3.5f, -1.7f);
        sway.Add<LandMove>("rotateLand", new RotateLand { angleMax = 6, speedRotate = 0.1f, timeWaitVelocity0 = 0.5f,
            pos_Shadow1 = Obj("ShadowPoint", sway, 0.08f, -0.08f).transform, objShadow1 = Obj("LandSwayShadow", map) });
        Land(map, "LandFerry", -3.5f, -1.7f).Add<LandMoveNewS>("timeDelayWhenStart", 0.5f, "timeStop", 1f, "speedMove", 0.02f,
            "pos1", Obj("FerryEnd", map, 1, -1.7f).transform, "pos2", Obj("FerryStart", map, -3.5f, -1.7f).transform);

        GameObject plane = Obj("Plane", map, -6, 0);
        plane.Add<ObjMove>("speedMove", 4f, "speedRotate", 5f);
        plane.Add<ShadowFly>("parent", plane.transform, "shadow", Obj("PlaneShadow", plane).transform, "posShadow", new Vector3(0.3f, 0.3f, 0));

        GameObject mill = Obj("Windmill", map, 4.5f, 2.4f);
        mill.Add<SpriteMaskExample06Rotator>("clockwise", new[] { Obj("Blades", mill).transform }, "counterclockwise", new Transform[0]);
        GameObject water = Obj("Water", map, 0, -2.4f);
        water.Add<SpriteMaskExample06Scaller>("target", water.transform);
        GameObject cloud = Obj("Cloud", map, 0, 2.7f);
        cloud.Add<SpriteMaskExample06Translator>("target", cloud.transform, "min", new Vector2(-1, 0), "max", new Vector2(1, 0));
    }

    // A land that towers stand on (the bonus map's towers follow it): its collider and the sign shown while dragging.
    static GameObject Land(GameObject map, string name, float x, float y)
    {
        GameObject land = Obj(name, map, x, y);
        GameObject area = Obj("LandArea", land);
        area.layer = Layers.Land;
        area.AddComponent<BoxCollider2D>().size = new Vector2(1.4f, 0.6f);
        GameObject sign = Obj("LandSign", land);
        sign.SetActive(false);
        EnemyMoveController lands = map.transform.Find("EnemyMoveController").GetComponent<EnemyMoveController>();
        lands.Set("landPutFireCracker", lands.landPutFireCracker.Append(sign).ToArray());
        return land;
    }
}
