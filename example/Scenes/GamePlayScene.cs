using UnityEngine;
using static SceneKit;

// The GamePlay scene.
public static class GamePlayScene
{
    public static void Build()
    {
        Camera("Main Camera", 0, 0, 2.4f, -1, 0, "MainCamera");
        Activate();
    }
}
