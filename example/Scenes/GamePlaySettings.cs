using UnityEngine;
using static SceneKit;

// The GamePlay scene's settings links (info, share, leaderboard), the screenshot's button, flash and sharing, the
// information board with its list of firecracker and enemy icons, and the maps' achievements.
public static class GamePlaySettings
{
    public static void Build()
    {
        // The settings' buttons sit on the panel's board beside Sound and Music (ButtonGame matches them by name).
        GameObject youLose = (GameObject)Get(GamePlayScene.Game, "youLose");
        GameObject settings = youLose.transform.GetChild(0).GetChild(1).gameObject;
        BoardInformation board = Board();
        Tappable(Obj("Info", settings, -1.6f, -1.1f), 1.4f).AddComponent<Btn_ShowBoardInformation>().Set("boardInformation", board);
        Tappable(Obj("Share", settings, 0, -1.1f), 1.4f);
        Tappable(Obj("Leaderboard", settings, 1.6f, -1.1f), 1.4f);

        // The screenshot button shows while paused; its overlay flashes, then the shot is shared.
        Tappable((GameObject)Get(GamePlayScene.Buttons, "obj_BtnScreenShot"), 0.8f);
        GameObject flash = Obj("WhenScreenShot", GamePlayScene.Buttons.gameObject);
        flash.AddComponent<SpriteRenderer>();
        Text("ScreenShotFlash", flash.transform, "FLASH");
        flash.SetActive(false);
        GamePlayScene.Buttons.Set("obj_WhenScreenShot", flash, "clipTakeScreenShot", Clip("ScreenShot"));
        Obj("GeneralSharing").Add<GeneralSharing>();

        // One achievement a map (the bonus entry has none), reported a second after the level starts.
        GamePlayScene.Game.Set("idAchievement", new[] { "CgkI_achievement_map1", "CgkI_achievement_map2", "CgkI_achievement_map3",
            "CgkI_achievement_map4", "CgkI_achievement_map5" });
    }

    // A panel button: a collider on layer UI, its name as caption, and a first child that flashes when tapped.
    static GameObject Tappable(GameObject button, float width)
    {
        button.layer = Layers.UI;
        button.Box(width, 0.5f);
        Obj("Flash", button).AddComponent<SpriteRenderer>();
        button.AddComponent<TextMesh>().text = button.name;
        return button;
    }

    // The information board over the settings (nearer the panel camera): the icons' list (SwipeScrollBar's; it fits
    // the board, so it rests in place and a drag of more than 0.1 is held back), the figures, and the button that
    // buys a firecracker's next level.
    static BoardInformation Board()
    {
        GameObject root = Obj("BoardInformation", (Transform)null, 0, 40, -1);
        Transform t = root.transform;
        GameObject list = Obj("IconList", root, 0, 2.2f);
        list.AddComponent<Rigidbody2D>();
        for (int i = 1; i <= 6; i++)
        {
            Icon("InforFC" + i, list, -3.2f + 0.8f * (i - 1)).Add<InforFireCrackerIcon>("indexFC", i);
        }
        for (int i = 1; i <= 3; i++)
        {
            Icon("InforEnemy" + i, list, 1.6f + 0.8f * (i - 1)).Add<InforEnemyIcon>("indexEnemy", i);
        }
        root.Add<SwipeScrollBar>("speed", 5f, "selectMapObject", list, "camera", GamePlayScene.PanelCamera,
            "tra_DownAnchor", Obj("DownAnchor", root, -0.1f, 2.2f).transform, "tra_UpAnchor", Obj("UpAnchor", root, 0.1f, 2.2f).transform,
            "tra_DownMove", Obj("DownMove", root, -0.05f, 2.2f).transform, "tra_UpMove", Obj("UpMove", root, 0.05f, 2.2f).transform,
            "tra_ScrollBar", Obj("ScrollBar", root, 0, 2.8f).transform, "tra_DownBGBar", Obj("DownBar", root, -1, 2.8f).transform,
            "tra_UpBGBar", Obj("UpBar", root, 1, 2.8f).transform);
        GameObject up = Obj("UpLevel", root, 0, -1.6f);
        up.layer = Layers.UI;
        up.Box(2, 0.5f);
        return root.Add<BoardInformation>("clip_ClickDown", Clip("ClickDown"), "camview", GamePlayScene.PanelCamera,
            "tex_Name", Text("InforName", t, "", 0, 1.2f), "tex_Infor", Text("InforFigures", t, "", 0, 0.2f),
            "tex_PriceUp", up.AddComponent<TextMesh>(), "obj_BtnUpLevel", up);
    }

    static GameObject Icon(string name, GameObject list, float x)
    {
        GameObject icon = Obj(name, list, x, 0);
        icon.layer = Layers.UI;
        icon.Box(0.7f, 0.7f);
        return icon;
    }
}
