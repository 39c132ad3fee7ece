using System.Collections.Generic;
using UnityEngine;

// The project's layer table (Enemy is 8, as Enemy.cs sets; 12 takes dying enemies out of it).
public static class Layers
{
    public const int Default = 0, UI = 5, Enemy = 8, FireCreacker = 9, Slow = 10, Land = 11, EnemyDie = 12, Button = 13;

    public static void Apply()
    {
        LayerMask.HostSetLayers(new Dictionary<int, string>
        {
            { Default, "Default" }, { 1, "TransparentFX" }, { 2, "Ignore Raycast" }, { 4, "Water" }, { UI, "UI" },
            { Enemy, "Enemy" }, { FireCreacker, "FireCreacker" }, { Slow, "Slow" }, { Land, "Land" },
            { EnemyDie, "EnemyDie" }, { Button, "Button" },
        });
    }
}
