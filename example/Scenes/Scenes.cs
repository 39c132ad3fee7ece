using UnityEngine;

// The scene registry, in build order (Start, Menu, GamePlay, SceneOutro).
public static class Scenes
{
    public static void Register()
    {
        Layers.Apply();
        Host.RegisterScene("Start", StartScene.Build);
        Host.RegisterScene("Menu", MenuScene.Build);
        Host.RegisterScene("GamePlay", GamePlayScene.Build);
        Host.RegisterScene("SceneOutro", OutroScene.Build);
    }

    // Loads the Start scene and runs until its services have opened the Menu.
    public static void Start()
    {
        Host.LoadFirstScene("Start");
        Host.Run(1f);
    }
}
