/*
 * Builds the GamePlay scene's HUD, services, tower panel, end panel and GameController with
 * SceneKit helpers, setting each component's fields by name through Add. The static fields carry
 * objects from one public builder to the next, so the builders must run in order. EndPanel comes
 * before Services, which hands the Sound and Music captions to SoundManager, and before Buttons
 * and Controller, which hang objects on youLose. Buttons comes before Controller, which receives
 * the fireSprites it fills. Button is the shared helper for every tappable object here; Label and
 * NguiButton are its NGUI variants for the buy row.
 */
using UnityEngine;
using static SceneKit;

// The GamePlay scene's services, buy slots and HUD buttons (ButtonGame), tower panel (MenuButtonParameter),
// end panel and the GameController that ties them to the maps.
public static class GamePlayUi
{
    /// <summary>
    /// Set by EndPanel and read by Buttons and Controller; it stays null until EndPanel has run.
    /// </summary>
    static GameObject youLose;
    /// <summary>
    /// Captions made by EndPanel: sound and music go to SoundManager in Services, while getHealth
    /// and gcoinWin go to GameController.
    /// </summary>
    static TextMesh sound, music, getHealth, gcoinWin;
    /// <summary>
    /// Built by Buttons with one entry per dragger, holding the slot, its price and its price
    /// label, then handed to Controller.
    /// </summary>
    static ButtonFireSprite[] fireSprites;

    // A tappable object: a collider on the layer its camera sees.
    public static GameObject Button(string name, GameObject parent, float x, float y, float width, float height, int layer)
    {
        GameObject button = Obj(name, parent, x, y);
        button.layer = layer;
        button.Box(width, height);
        return button;
    }

    // GameController.Awake shows the mission popup; "no internet" shows for a while when a link needs it.
    public static void Pobup()
    {
        // The popup root sits at y 21, inside the region around (0, 20) that ButtonCamera looks
        // at.
        GameObject pobup = Obj("Pobup", (Transform)null, 0, 21);
        // Both popups start inactive; Pobup receives them as fields and shows them itself.
        GameObject internet = Inactive("PobupInternet", pobup);
        Text("TextInternet", internet.transform, "NO INTERNET");
        GameObject mission = Inactive("PobupMission", pobup);
        pobup.Add<Pobup>("objPobupInternet", internet, "objPobupMission", mission, "texMission", Text("TextMission", mission.transform, ""));
    }

    // Sound, shop, the enemies' figures, and the parts of later jobs that the code reads every frame (tutorial,
    // hints, the heart video, the direction arrows), with only the fields these jobs touch (the information board is
    // GamePlaySettings').
    public static void Services()
    {
        GameObject soundManager = Obj("SoundManager");
        // Eight sources, used by index below: 0 to 3 are the four looping weapon sounds, 4 is the
        // music, and 5 to 7 form arrSourceSinger. Changing the count means re-indexing the Add
        // call.
        AudioSource[] sources = new AudioSource[8];
        for (int i = 0; i < sources.Length; i++)
        {
            sources[i] = soundManager.AddComponent<AudioSource>();
        }
        // sound and music are the captions EndPanel made, so EndPanel has to run before this line.
        soundManager.Add<SoundManager>("sourceLoopLaze", sources[0], "sourceLoopSlow", sources[1], "sourceLoopBurnFire", sources[2],
            "sourceLoopLight", sources[3], "musicSource", sources[4], "arrSourceSinger", new[] { sources[5], sources[6], sources[7] },
            "clipMusic", new[] { Clip("Music", 120) }, "clipUpLevel", Clip("UpLevel"), "clipUpComplete", Clip("UpComplete"),
            "clipHellFire", Clip("HellFire"), "clipButtonTargetNearest", Clip("Target"), "clipButtonTargetStrongest", Clip("Target"),
            "clipButtonTargetWeakest", Clip("Target"), "clipButtonSell", Clip("Sell"), "textButtonSoundNormal", sound, "textButtonSoundTrack", music);
        // One tray (item1..item8's buttons, then the arrow at index 8) is shared by the shop and
        // the tutorial, so both refer to the same ChoseItem instances.
        ChoseItem[] tray = GamePlayItems.Tray();
        GamePlayShop.Build(tray);
        Obj("SetInformation").Add<SetInformation>();
        GamePlayTutorial.Services(tray);
        // The heart button is on layer Button under a root at y 20, where ButtonCamera looks; that
        // camera is also given to it as camera1.
        GameObject heart = Button("VideoToGetHeart", Obj("HeartVideo", (Transform)null, 0, 20), -1.4f, 2.7f, 0.4f, 0.4f, Layers.Button);
        GameObject plus = Obj("ButtonPlus", heart);
        // Its button (an NGUI button in the scene) asks for the video.
        VideoToGetHeart video = heart.Add<VideoToGetHeart>("aniButtonPlus", plus.AddComponent<Animator>(), "objPobUp", Inactive("PobupHeart", heart),
            "camera1", GamePlayScene.ButtonCamera, "objButtonPlus", plus);
        // A click on the UIButton calls the component's OnVideoToAddHeart through an
        // EventDelegate.
        heart.AddComponent<UIButton>().onClick.Add(new EventDelegate(video.OnVideoToAddHeart));
        GameObject arrows = Obj("DirectionEnemyControl");
        // lisDirectionEnemy is an object array of exactly two arrows, both built by Arrow.
        arrows.Add<DirectionEnemyControl>("cameZoomMove", GamePlayScene.Zoom,
            "posBoudaryDirection", Obj("BoundaryDirection", arrows, -4.9f, -2.6f).transform,
            "lisDirectionEnemy", new object[] { Arrow(arrows), Arrow(arrows) });
    }

    static GameObject Arrow(GameObject arrows)
    {
        // Each arrow starts inactive and carries its own DirectionEnemy component.
        GameObject arrow = Inactive("DirectionEnemy", arrows);
        arrow.AddComponent<DirectionEnemy>();
        return arrow;
    }

    // The panel of the level's end and of the settings: a board (child 0) with its six buttons, which
    // GameController.FixButtonEndGame names (child 0), and the settings' buttons (child 1); then the stars.
    public static void EndPanel()
    {
        // Under a root, as roots are activated when the scene is loaded.
        youLose = Obj("YouLose", Obj("EndPanel", (Transform)null, 0, 40));
        GameObject board = Obj("Board", youLose);
        board.AddComponent<SpriteRenderer>();
        GameObject buttons = Obj("Buttons", board);
        string[] names = { "Restart", "Back", "Rate", "More Games", "Invite", "Facebook" };
        for (int i = 0; i < names.Length; i++)
        {
            // Three buttons per row, two rows. For i = 4 ("Invite"): x = -1.6 + 1.6 × 1 = 0 and y
            // = 0.4 - 0.8 × 1 = -0.4.
            EndButton(names[i], buttons, -1.6f + 1.6f * (i % 3), 0.4f - 0.8f * (i / 3));
        }
        GameObject settings = Obj("Settings", board);
        // The captions are kept in the statics so Services can hand them to SoundManager.
        sound = EndButton("Sound", settings, -1, 1.1f);
        music = EndButton("Music", settings, 1, 1.1f);
        // This caption becomes GameController's textGetHealt, which GamePlayShop.GetMoney later
        // renames and turns into the get-money button.
        getHealth = Text("TextGetHealth", settings.transform, "Video: +3 Lives", 0, -1.6f);
        GameObject stars = Obj("Stars", youLose, 0, 1.8f);
        for (int i = 0; i < 5; i++)
        {
            // Five inactive stars from x -1 to 1, 0.5 apart.
            Inactive("Star", stars, -1 + 0.5f * i, 0);
        }
        gcoinWin = Text("GcoinWin", youLose.transform, "", 0, -1.2f);
        // Hidden at build time; Buttons and Controller still parent objects to it afterwards.
        youLose.SetActive(false);
    }

    // A button's first child flashes when it is tapped.
    static TextMesh EndButton(string name, GameObject parent, float x, float y)
    {
        GameObject button = Button(name, parent, x, y, 1.4f, 0.5f, Layers.UI);
        Obj("Flash", button).AddComponent<SpriteRenderer>();
        TextMesh caption = button.AddComponent<TextMesh>();
        caption.text = name;
        return caption;
    }

    // The tower's panel, which slides in from the right: its name, figures and buttons.
    public static void TowerPanel()
    {
        GameObject root = Obj("MenuButtonParameter", (Transform)null, 0, 40);
        // The panel starts at x 8, the same place as MenuOff (posMenuButtonEnable), and MenuAppear
        // at x 4.3 is where it slides in, at speed 30.
        GameObject panel = Obj("MenuButton", root, 8, 0);
        Transform t = panel.transform;
        TextMesh[] buttons = new TextMesh[6];
        string[] names = { "ButtonUpgrade", "ButtonSell", "ButtonHellFire", "ButtonTargetNearest", "ButtonTargetStrong", "ButtonTargetWeakest" };
        for (int i = 0; i < names.Length; i++)
        {
            // Stacked 0.55 apart from y 1.2, so the last button (i = 5) sits at 1.2 - 2.75 =
            // -1.55. The order of names sets which caption goes to textUpgrade, textPriseSell and
            // the rest below.
            buttons[i] = Button(names[i], panel, 0, 1.2f - 0.55f * i, 1.4f, 0.45f, Layers.UI).AddComponent<TextMesh>();
        }
        // The same array is passed as both lis_SpriteLevel and lis_SpriteLevelFC.
        Sprite[] levels = { Sprite(), Sprite(), Sprite(), Sprite(), Sprite() };
        GameObject level = Obj("Level", panel, -0.5f, 2.3f);
        level.AddComponent<SpriteRenderer>();
        // The per-level delay factors used by Bursts in GamePlayTowers. rocket is 1.68 times each
        // of them, for example 1.68 × 0.65 = 1.092, matching the rocket's Bursts(fc, 1.68f, 1).
        float[] normal = { 1, 0.9f, 0.8f, 0.65f, 0.5f };
        float[] rocket = { 1.68f, 1.512f, 1.344f, 1.092f, 0.84f };
        root.Add<MenuButtonParameter>("objNoteUpdate", Obj("NoteUpdate", panel), "objNoteUpdateOnBoardUp", Obj("NoteUpdateBoard", panel),
            "posMenuButtonAppear", Obj("MenuAppear", root, 4.3f, 0).transform, "posMenuButtonEnable", Obj("MenuOff", root, 8, 0).transform,
            "speedMoveMenuButton", 30f, "menuButton", panel, "textName", Text("NameFireCracker", t, "", 0, 2.3f),
            "textDamageNumber", Text("Damage", t, "", -0.5f, 1.9f), "textDamageUpNumber", Text("DamageUp", t, "", 0.5f, 1.9f),
            "textSpeedFireNumber", Text("Speed", t, "", -0.5f, 1.6f), "textSpeedFireNumberUp", Text("SpeedUp", t, "", 0.5f, 1.6f),
            "textMultilDamageHellfire", Text("HellFireDamage", t, "", 0, -2), "textUpgrade", buttons[0], "textPriseSell", buttons[1],
            "textHellFire", buttons[2], "textTargetNearest", buttons[3], "textTargetStrongest", buttons[4], "textTargetWeak", buttons[5],
            "colorTextChose", new Color(1, 0.9f, 0), "colorText", Color.white, "color_TextMuiltilDamage", new Color(1, 0, 0),
            "color_TextDamageNormal", Color.white,
            "lis_SpriteLevel", levels, "lis_SpriteLevelFC", levels, "obj_picHellfireItem6", Obj("HellFireItem6", panel), "obj_Level", level,
            "timeDelayTurnGunEachLevelNormal", normal, "timeDelayTurnGunEachLevelRocket", rocket,
            "sr_LevelFC", Obj("LevelFC", panel, 0.5f, 2.3f).AddComponent<SpriteRenderer>(), "obj_ScaleHellfire", Obj("ScaleHellFire", panel),
            "cameraButton", GamePlayScene.PanelCamera, "cameraZoomMove", GamePlayScene.Zoom);
    }

    // ButtonGame: the eight buy slots along the bottom (the first two and the air strike open, the others
    // open by map), the pause, faster, wave and settings buttons, and where placed firecrackers go. Each
    // firecracker slot has its price (GameController greys both while the money is short).
    public static ButtonGame Buttons(GameObject[] draggers)
    {
        GameObject root = Obj("ButtonGame", (Transform)null, 0, 20);
        GameObject[] slots = new GameObject[8];
        fireSprites = new ButtonFireSprite[draggers.Length];
        for (int i = 0; i < slots.Length; i++)
        {
            // x = -4.2 + 1.1i puts slot 6 at 2.4 and slot 7 at 3.5, the x values of the bomb and
            // fly labels below.
            float x = -4.2f + 1.1f * i;
            slots[i] = Obj("Button_BuyFireCreacker" + (i + 1), root, x, -2.55f);
            slots[i].layer = Layers.Button;
            slots[i].AddComponent<UITexture>();
            // Only slots 0, 1 and 7 get a collider here; the others get a Lock child and no Box.
            if (i < 2 || i == 7)
            {
                slots[i].Box(0.68f, 0.86f);
            }
            else
            {
                Obj("Lock", slots[i]);
            }
            // Only slots with a dragger get a ButtonFireSprite, so slots 6 and 7 have none when
            // there are six draggers. The price is read from Prices at the same index, so the
            // draggers must come in Prices' order.
            if (i < draggers.Length)
            {
                int price = GamePlayTowers.Prices[i];
                fireSprites[i] = new ButtonFireSprite { buttonBuyFire = slots[i], moneyBuy = price,
                    moneyBuyFireText = Label("PriceFireCreacker" + (i + 1), root, price.ToString(), x).gameObject };
            }
        }
        // Each dragger's placement position is its own slot's transform, matched by index.
        Transform[] positions = new Transform[draggers.Length];
        for (int i = 0; i < positions.Length; i++)
        {
            positions[i] = slots[i].transform;
        }
        // A single blank 8×8 texture serves all six button states.
        Texture blank = new Texture2D(8, 8);
        TextureUIButton textures = new TextureUIButton
        {
            textureUIButtonDefault = new TextureUIButton.Default { buttonNewWaveOn = blank, buttonPauseOn = blank, buttonFaster1x = blank },
            textureUIButtonClicked = new TextureUIButton.Clicked { buttonNewWaveOff = blank, buttonPauseOff = blank, buttonFaster2x = blank },
        };
        // slots[..7] takes slots 0 to 6 as objectOpenBuyFireCreaker, leaving out slot 7, the fly
        // slot, whose texture is passed separately as textureButtonFly.
        return root.Add<ButtonGame>("timeScalePutCannon", 0.3f, "clipButton", Clip("Button"), "clipButtonBuyFireCracker", Clip("Buy"),
            "clipNextWave", Clip("NextWave"),
            "objWatchVideoWhenReplay", Obj("WatchVideoReplay", youLose, 0, -0.4f), "obj_BtnScreenShot", Inactive("ScreenShot", youLose, 4.5f, -2.5f),
            "mapUnlockFireCracker7", 6, "time100FireCreacker7", 20f, "time100FireCreacker8", 60f, "fireCreackerPrise", GamePlayTowers.Prices,
            "objectOpenBuyFireCreaker", slots[..7], "fireCreackerObjectStart", draggers, "positionBuyFireCreacker", positions,
            "textureButtonBomb", slots[6].GetComponent<UITexture>(), "textureButtonFly", slots[7].GetComponent<UITexture>(),
            "percentageFireCreacker7", Label("PercentBomb", root, "0%", 2.4f), "percentageFireCreacker8", Label("PercentFly", root, "0%", 3.5f),
            "textNumberFC7", Label("NumberBomb", root, "0", 2.4f), "cameraButtonFireCreacker", GamePlayScene.PanelCamera,
            "cameraButtonFireCreacker1", GamePlayScene.ButtonCamera, "objectFireCreackerParent", Obj("FireCreackers"),
            "buttonPause", NguiButton("ButtonPause", root, 4.8f, 2.6f), "buttonFaster", NguiButton("ButtonFaster", root, 4, 2.6f),
            "buttonWave", NguiButton("ButtonWave", root, -4.8f, 1.8f), "buttonSetting", NguiButton("ButtonSetting", root, 4.8f, 1.8f),
            "wellcomClose", Inactive("WellcomClose", root), "textureUIButton", textures, "colorButtonEndGame", new Color(1, 0.9f, 0));
    }

    static UILabel Label(string name, GameObject parent, string text, float x)
    {
        // Every label sits at y -2.1, just above the slot row at -2.55.
        UILabel label = Obj(name, parent, x, -2.1f).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static UIButton NguiButton(string name, GameObject parent, float x, float y)
    {
        // A 0.6 square on layer Button, so ButtonCamera sees it; the UITexture and UIButton are
        // added to the same object.
        GameObject button = Button(name, parent, x, y, 0.6f, 0.6f, Layers.Button);
        button.AddComponent<UITexture>();
        return button.AddComponent<UIButton>();
    }

    // GameController and its HUD (money, lives, wave, the next wave's countdown, the enemy count, the alarm).
    public static GameController Controller(GameObject[] maps)
    {
        // The HUD root is at y 20, the region ButtonCamera looks at, with its labels along y 2.7.
        GameObject root = Obj("GameController", (Transform)null, 0, 20);
        Transform t = root.transform;
        GameObject count = Inactive("EnemyCountBack", root, 0, 2.2f);
        GameObject boat = Inactive("BoatIcon", root, 1, 2.2f);
        Text("BoatIcon", boat.transform, "BOAT");
        GameObject alarm = Inactive("Alarm", root, 0, 1.2f);
        Text("Alarm", alarm.transform, "ALARM");
        GameObject hand = Inactive("Hand", root);
        Obj("HandAnimation", hand).AddComponent<Animator>();
        // youLose, getHealth, gcoinWin and fireSprites are the objects the earlier builders
        // stored; each is null here if its builder has not run yet.
        return root.Add<GameController>("objectMap", maps, "setMoney", new[] { 0, 150, 200 }, "timeEndGame", 1f, "clipNewWave", Clip("NewWave"),
            "clipWin", Clip("Win"), "clipStarWin", Clip("Star"), "clipGCoinWin", Clip("Gcoin", 0.02f), "clipFalse", Clip("Lose"),
            "colorButtonFireNotMoney", new Color(0.5f, 0.5f, 0.5f), "youLose", youLose, "objNoteRateGame", Obj("NoteRate", youLose),
            "textGetHealt", getHealth, "buttonFireSprite", fireSprites,
            "objectAlarm", alarm, "alarmNewWaveEnemy", Inactive("AlarmNewWave", root), "objHand", hand, "obj_BackgroundTextNumberEnemy", count,
            "objIconBoat", boat, "labelMap", Text("MapName", t, "", -4.6f, 2.7f), "labelMoney", Text("Money", t, "", -3.2f, 2.7f),
            "labelHealth", Text("Lives", t, "", -2, 2.7f), "labelWave", Text("Wave", t, "", -0.4f, 2.7f),
            "labelGcoin", Text("Gcoin", t, "", 1.2f, 2.7f),
            "labelCountTimeNextWave", Text("NextWave", t, "", 0, 1.6f), "tex_NumberEnemyInWave", Text("EnemyCount", count.transform, ""),
            "tex_GCoin", gcoinWin, "spriteWin", Sprite(), "spritePause", Sprite(), "spriteYouLose", Sprite(),
            "layerFireCracker", 1 << Layers.FireCreacker);
    }
}
