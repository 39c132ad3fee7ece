using UnityEngine;
using static SceneKit;

// The GamePlay scene: the camera rig, the services, the HUD, the buy slots and the panels, the maps and the
// firecrackers (the parts are in GamePlay*.cs; later parts add theirs from their own files).
public static class GamePlayScene
{
    // The world is seen through CameraZoomMove around (0, 0); the buy slots and the HUD buttons (layer
    // Button) through ButtonCamera around (0, 20); the end panel and the tower panel (layer UI) through
    // PanelCamera around (0, 40), above the start scene's video prompt camera, which also sees UI. The code
    // raycasts each camera's own region.
    public static Camera Zoom, ButtonCamera, PanelCamera;

    // What later parts add to (their fields are set before Activate).
    public static GameController Game;
    public static ButtonGame Buttons;

    public const int WorldLayers = (1 << Layers.Default) | (1 << Layers.Enemy) | (1 << Layers.FireCreacker) | (1 << Layers.Slow)
        | (1 << Layers.Land) | (1 << Layers.EnemyDie);

    public static void Build()
    {
        Camera main = Camera("Main Camera", 0, 0, 3, 0, 0, "MainCamera");
        Zoom = Camera("CameraZoomMove", 0, 0, 3, WorldLayers, 1);
        Zoom.transform.SetParent(main.transform, true);
        ButtonCamera = Camera("CameraButton", 0, 20, 3, 1 << Layers.Button, 2);
        PanelCamera = Camera("CameraPanel", 0, 40, 3, 1 << Layers.UI, 6);
        // Awake order: the code reads these from GameController.Awake.
        Obj("UiGame").Add<UiGame>();
        GamePlayUi.Pobup();
        GamePlayUi.EndPanel();
        GamePlayUi.Services();
        GamePlayUi.TowerPanel();
        GameObject[] maps = GamePlayMaps.Build();
        Buttons = GamePlayUi.Buttons(GamePlayTowers.Build());
        Game = GamePlayUi.Controller(maps);
        GamePlayItems.Slots(Buttons);
        GamePlayShop.GetMoney(Game);
        GamePlaySettings.Build();
        GamePlayTutorial.Build();
        GamePlayCamera.Build(main, Zoom, Game, Buttons);
        GamePlayMoving.Build(maps, Buttons);
        Activate();
    }
}
