using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Command sequences and output checks that the GamePlay tests share.
public static class Steps
{
    // Play from the menu: the map list, then the map's button.
    public static string[] Play(string map, params string[] then)
    {
        return new[] { "tap ButtonPlay", "tap " + map, "wait 1" }.Concat(then).ToArray();
    }

    // Drag a buy slot's firecracker onto (x, y) of the map.
    public static string[] Place(int slot, float x, float y)
    {
        return Drag("Button_BuyFireCreacker" + slot, x, y);
    }

    // Drag what the button gives onto (x, y) of the map (the dragged object starts its first frame after the press).
    public static string[] Drag(string button, float x, float y)
    {
        return new[] { "press " + button, "wait 0.1", FormattableString.Invariant($"move {x} {y}"), "release", "wait 0.1" };
    }

    // What the last `show` printed (from its `scene` line, or from the given scene's).
    public static string LastShow(string output, string from = "scene ")
    {
        return output.Substring(output.LastIndexOf(from));
    }

    public static string[] Join(params object[] parts)
    {
        return parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray();
    }

    // The numbers a label showed, in order.
    public static int[] Shown(string output, string label)
    {
        return Regex.Matches(output, "(?m)^" + label + ": (-?\\d+)$").Select(m => int.Parse(m.Groups[1].Value)).ToArray();
    }

    // The texts, each after the one before.
    public static void InOrder(string output, params string[] texts)
    {
        int at = 0;
        foreach (string text in texts)
        {
            int found = output.IndexOf(text, at);
            Assert.True(found >= 0, "missing after " + at + ": " + text);
            at = found + text.Length;
        }
    }


    // In-process tests: an inactive object to hang the game's components on (no Awake until active).
    public static GameObject Inactive()
    {
        GameObject obj = new GameObject("Test");
        obj.SetActive(false);
        return obj;
    }

    // In-process tests: an enemy at (x, 0) on the enemy layer, with its collider.
    public static Enemy EnemyAt(float x, float heart)
    {
        GameObject e = new GameObject("Enemy");
        e.layer = Layers.Enemy;
        e.transform.position = new Vector3(x, 0, 0);
        e.AddComponent<CircleCollider2D>().radius = 0.1f;
        Enemy enemy = e.AddComponent<Enemy>();
        enemy.heart = heart;
        return enemy;
    }

    // Calls one of the game's own methods, private or public.
    public static object Call(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }

    // The in-process game's preferences in a fresh folder.
    public static void FreshPrefs()
    {
        PlayerPrefs.HostUseFolder(Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")));
    }
}
