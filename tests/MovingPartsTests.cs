using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static InProcessLevel;
using static Steps;

// The maps' moving parts (D1), in this process: only their positions show them.
[Collection("In process")]
public class MovingPartsTests
{
    // D1 on the bonus map: the night fades out; lands float along the river (a tower on one goes with it, its shadow
    // follows), sway within their angle or ferry between two ends; a plane crosses a road once, its shadow beside it;
    // arrows run along the road and hold while paused; the placing effect is cleared, the upgrade text drawn above,
    // the slot labels kept in front, the sprite-mask movers move; leaving the level plays the closing overlay's sound.
    [Fact]
    public void TheBonusMapsPartsMoveWhereTheirCodeSays()
    {
        using InProcessLevel level = new InProcessLevel(50);
        level.Run("wait 0.1");
        SpriteRenderer night = Active("Night").GetComponent<SpriteRenderer>();
        Assert.InRange(night.color.a, 0.01f, 0.99f);
        level.Run("wait 3.9");
        Assert.Equal(0, night.color.a);
        Transform land = Active("LandFloat").transform, shadow = Active("LandFloatShadow").transform, sway = Active("LandSway").transform;
        Transform ferry = Active("LandFerry").transform, plane = Active("Plane").transform, planeShadow = Active("PlaneShadow").transform;
        level.Run(Place(1, land.position.x + 0.1f, land.position.y));
        Transform tower = Host.AllObjects.Single(o => o.activeInHierarchy && o.GetComponent<FireCrackerNormal>() != null).transform;
        float onLand = Vector2.Distance(tower.position, land.position);
        Assert.Equal(20, tower.Find("UpLevelPercent").GetComponent<Renderer>().sortingOrder);
        Assert.NotNull(Active("PutEffect"));

        List<float> landX = new List<float>(), angles = new List<float>(), ferryX = new List<float>();
        for (int i = 0; i < 48; i++)
        {
            level.Run("wait 0.25");
            landX.Add(land.position.x);
            Assert.InRange(land.position.y, 1.6f, 2.8f);
            // The tower and the shadow take the land's place of the frame before.
            Assert.InRange(Vector2.Distance(tower.position, land.position), 0, onLand + 0.05f);
            Assert.InRange(Vector2.Distance(shadow.position, land.position - new Vector3(-0.08f, 0.08f)), 0, 0.05f);
            angles.Add(sway.eulerAngles.z);
            Assert.InRange(Vector2.Distance(Active("LandSwayShadow").transform.position, sway.Find("ShadowPoint").position), 0, 0.01f);
            ferryX.Add(ferry.position.x);
            Assert.Equal(0.4243f, Vector2.Distance(plane.position, planeShadow.position), 3);
        }
        Assert.True(landX.Max() > landX.First() + 3, string.Join(" ", landX));
        Assert.InRange(angles.Min(), 0, 1);
        Assert.InRange(angles.Max(), 5, 6.2f);
        Assert.Equal(1, ferryX.Max(), 2);
        Assert.Equal(-3.5f, ferryX.Min(), 2);
        Assert.Null(Active("PutEffect"));
        Assert.False(plane.gameObject.activeSelf);
        Assert.InRange(Vector2.Distance(plane.position, new Vector2(2.8f, 0.8f)), 0, 0.05f);

        Transform[] arrows = Host.AllObjects.Where(o => o.name == "RoadDirection(Clone)" && o.activeInHierarchy).Select(o => o.transform).ToArray();
        Assert.Equal(3, arrows.Length);
        level.Run("tap ButtonPause");
        Vector3 at = arrows[0].position;
        level.Run("wait 1");
        Assert.Equal(at, arrows[0].position);
        level.Run("tap ButtonPause", "wait 0.2");
        Assert.NotEqual(at, arrows[0].position);

        Assert.Equal(2 * Mathf.Sin(Time.time), Active("Cloud").transform.localPosition.x, 3);
        Assert.Equal(2, Active("Water").transform.localScale.x + Active("Water").transform.localScale.y, 3);
        float turned = Active("Blades").transform.eulerAngles.z;
        level.Run("wait 1");
        Assert.Equal((turned + 350) % 360, Active("Blades").transform.eulerAngles.z, 1);
        Transform label = Active("PercentBomb").transform;
        Assert.Equal(("FixPosButton", -20f), (label.parent.name, label.position.z));

        level.Run("tap ButtonSetting", "tap Back");
        Assert.Contains(Active("SoundManager").GetComponents<AudioSource>(), s => s.isPlaying && s.clip.name == "CloseWellCome");
    }
}
