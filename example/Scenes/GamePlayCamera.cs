using UnityEngine;
using static SceneKit;

// The GamePlay camera's controller on the main camera: a drag pans CameraZoomMove inside the bounds, two touches
// zoom it (ZoomCamera, MoveCamera_), and the shake that bombs and the gun call (VibrateCamera).
public static class GamePlayCamera
{
    // The bounds are the view at size 3 (the whole example map), the widest zoom; two touches zoom in to 1.5.
    public const float MaxSize = 3, MinSize = 1.5f;

    public static void Build(Camera main, Camera zoom, GameController game, ButtonGame buttons)
    {
        // CondisionZoomMoveCamera takes the bounds' corner from the main camera's first child.
        zoom.transform.SetParent(null, true);
        Obj("BoundsCorner", main.gameObject, MaxSize * Screen.width / Screen.height, MaxSize);
        zoom.transform.SetParent(main.transform, true);
        GameObject rig = main.gameObject;
        if (rig.GetComponent<VibrateCamera>() == null)
        {
            rig.Add<VibrateCamera>("transCameraVibrate", zoom.transform);
        }
        rig.Add<ZoomCamera>("cameraZoomMove", zoom, "minZoomSize", MinSize);
        rig.Add<MoveCamera_>("cameraZoomMove", zoom);
        // The level opens on the whole map; maxZoomSize (the tutorial's default view) is given for a 4:3 screen.
        rig.Add<CameraController>("minZoomSize", MaxSize, "maxZoomSize", MaxSize * Screen.width * 3 / (Screen.height * 4f),
            "objHand", Get(game, "objHand"), "buttonFireNormal", ((GameObject[])Get(buttons, "objectOpenBuyFireCreaker"))[0].transform,
            "cameraButton", GamePlayScene.ButtonCamera.gameObject, "cameraZoom", zoom.gameObject, "vibrateCameraScript", rig);
        // While something bought is dragged (tag ToBuy) the camera holds still.
        foreach (GameObject dragger in (GameObject[])Get(buttons, "fireCreackerObjectStart"))
        {
            dragger.tag = "ToBuy";
        }
    }
}
