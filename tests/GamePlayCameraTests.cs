using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Steps;

// A level run in this process with the example's commands, for what only positions show (the camera, the maps'
// moving parts): the registry and the start scene's services once, then the level as the menu leaves it.
public sealed class InProcessLevel : IDisposable
{
    static bool started;
    static readonly Commands commands = new Commands();
    readonly StringWriter output = new StringWriter();
    readonly string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public InProcessLevel(int map) : this("GamePlay", map)
    {
    }

    // The scene as the game's way in leaves it: the saved map, time at 1 (ButtonGame.LoadSceneMenu).
    public InProcessLevel(string scene, int map = 1)
    {
        Host.Out = output;
        PlayerPrefs.HostUseFolder(prefs);
        Start();
        PlayerPrefs.SetInt("Map", map);
        Time.timeScale = 1;
        Host.LoadFirstScene(scene);
    }

    // Everything printed since the scene was loaded.
    public string Printed
    {
        get { return output.ToString(); }
    }

    // The registry and the start scene's services, once a test run.
    public static void Start()
    {
        if (!started)
        {
            started = true;
            Scenes.Register();
            Host.RegisterScene("Empty", () => { });
            Scenes.Start();
        }
    }

    public string Run(params string[] lines)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string line in lines)
        {
            commands.Execute(line);
        }
        return output.ToString().Substring(start);
    }

    public static GameObject Active(string name)
    {
        return Host.AllObjects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    // Leaves nothing of the level for the next test in this process.
    public void Dispose()
    {
        Run("release", "untouch");
        Host.LoadFirstScene("Empty");
        Host.Out = Console.Out;
        Directory.Delete(prefs, true);
    }
}

[Collection("In process")]
public class GamePlayCameraTests
{
    static Transform Camera => GamePlayScene.Zoom.transform;

    static float Size => GamePlayScene.Zoom.orthographicSize;

    static readonly string[] ZoomIn = { "touch 1 0.5 2 0.5", "touch 1 0.5 3 0.5", "wait 1.5", "untouch" };

    // G18 on map 2: two fingers spreading zoom in to the closest view, a drag then pans the camera with the finger and
    // stops at the bounds; a new spawn point's arrow sits on the view's edge toward it; a shake (as bombs and the gun
    // call it) jitters the camera and puts it back, and holds the pan meanwhile; pinching zooms out to the whole map.
    [Fact]
    public void TouchesZoomADragPansWithinTheBoundsArrowsPointAtSpawnsAndShakesComeBack()
    {
        using InProcessLevel level = new InProcessLevel(2);
        level.Run(Join("wait 1", ZoomIn));
        Assert.Equal(GamePlayCamera.MinSize, Size, 1);
        // The grab starts once the finger has left a dead zone.
        level.Run("press 0 0", "move 1 0");
        float x = Camera.position.x;
        level.Run("move 2 0");
        Assert.Equal(x - 1, Camera.position.x, 3);
        level.Run("move -6 -3", "release");
        Assert.Equal((GamePlayCamera.MaxSize - Size) * Screen.width / Screen.height, Camera.position.x, 3);
        Assert.Equal(GamePlayCamera.MaxSize - Size, Camera.position.y, 3);

        Assert.Contains("PosAppear: (-5.5, -0.6, 0.0)", level.Run("tap ButtonWave", "wait 12"));
        Transform arrow = InProcessLevel.Active("DirectionEnemy").transform;
        Vector2 centre = Camera.position, toSpawn = new Vector2(-5.5f, -0.6f) - centre, toArrow = (Vector2)arrow.position - centre;
        Assert.Equal(Mathf.Atan2(toSpawn.y, toSpawn.x), Mathf.Atan2(toArrow.y, toArrow.x), 2);
        Assert.InRange(-toArrow.x, 0.5f * Size * Screen.width / Screen.height, Size * Screen.width / Screen.height);

        Vector3 still = Camera.position;
        // The call of a cartridge's hit (CartrigdeFly) and of item7's shot (Item7FinishGun).
        UnityEngine.Camera.main.GetComponent<VibrateCamera>().ActionVibrate(10);
        level.Run("wait 0.05");
        Assert.InRange(Vector2.Distance(still, Camera.position), 0.0001f, 0.05f);
        level.Run("wait 0.2", "press 0 0", "move -1 0", "move -2 0", "release");
        Assert.Equal(still, Camera.position);

        level.Run("wait 1", "touch 1 0.5 3 0.5", "touch 1 0.5 2 0.5", "wait 2", "untouch");
        Assert.Equal(GamePlayCamera.MaxSize, Size, 1);
        Assert.InRange(Vector2.Distance(Vector2.zero, Camera.position), 0, 0.05f);
    }

    // Zoomed in, a firecracker dragged from its slot holds the camera still (ToBuy), so it lands where it is let go.
    [Fact]
    public void ADraggedFirecrackerHoldsTheCameraStill()
    {
        using InProcessLevel level = new InProcessLevel(2);
        level.Run(Join("wait 1", ZoomIn));
        Vector3 still = Camera.position;
        level.Run(Place(1, 0.8f, -0.6f));
        Assert.Equal(still, Camera.position);
        GameObject tower = Host.AllObjects.Single(o => o.activeInHierarchy && o.GetComponent<FireCrackerNormal>() != null);
        Assert.InRange(Vector2.Distance(new Vector2(0.8f, -0.6f), tower.transform.position), 0, 0.01f);
    }
}
