using UnityEngine;
using static SceneKit;

// The Menu scene.
public static class MenuScene
{
    public static void Build()
    {
        Camera("Main Camera", 0, 0, 2.4f, -1, 0, "MainCamera");
        Activate();
    }
}
