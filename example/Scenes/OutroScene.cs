using UnityEngine;
using static SceneKit;

// The Outro scene.
public static class OutroScene
{
    public static void Build()
    {
        Camera("Main Camera", 0, 0, 2.4f, -1, 0, "MainCamera");
        Activate();
    }
}
