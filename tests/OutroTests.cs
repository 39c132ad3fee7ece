using System;
using UnityEngine;
using Xunit;

// The outro, run in this process (only the last map's win loads it): the example's scene registry and commands.
[Collection("In process")]
public class OutroTests : IDisposable
{
    readonly InProcessLevel level = new InProcessLevel("SceneOutro");

    public void Dispose()
    {
        level.Dispose();
    }

    string Run(params string[] lines)
    {
        return level.Run(lines);
    }

    static float TextY()
    {
        return GameObject.Find("TextOutTro").transform.position.y;
    }

    // O1: time runs at 0.1, the text scrolls by the last swipe and holds while pressed, the clip event plays the particles.
    [Fact]
    public void OutroSlowsTimeScrollsTheTextBySwipeAndPlaysTheParticles()
    {
        Assert.Contains("scene SceneOutro\nTextOutTro: THANK YOU FOR PLAYING", Run("wait 0.5", "show"));
        Assert.Equal(0.1f, Time.timeScale);

        Run("press 0 1", "move 0 -1", "release");
        float y = TextY();
        Run("wait 1");
        Assert.Equal(y - 0.6f, TextY(), 3);

        Run("press 0 -1", "wait 1");
        Assert.Equal(y - 0.6f, TextY(), 3);
        Run("move 0 1", "release");
        y = TextY();
        Run("wait 1");
        Assert.Equal(y + 0.6f, TextY(), 3);

        Assert.DoesNotContain("Play particle", level.Printed);
        Assert.Contains("Play particle: True", Run("wait 1.5"));
        Assert.True(GameObject.Find("Particle1").GetComponent<ParticleSystem>().isPlaying);
        Assert.NotNull(GameObject.Find("Particle3"));
    }

    // Before any swipe the text rises; a tap (release where pressed) counts as a swipe down.
    [Fact]
    public void TextRisesUntilASwipeAndATapTurnsItDown()
    {
        float y = TextY();
        Run("wait 1");
        Assert.True(TextY() > y);
        Run("press 0 0", "release");
        y = TextY();
        Run("wait 1");
        Assert.Equal(y - 0.6f, TextY(), 3);
    }
}
