using UnityEngine;
using static SceneKit;

// The Outro scene: slowed time, the closing text that scrolls by the last swipe, and the particles of a clip event.
public static class OutroScene
{
    public static void Build()
    {
        Camera("Main Camera", 0, 0, 2.4f, -1, 0, "MainCamera");
        // PlayPaticle's Start stops time; OutTro's, next in load order, then sets it to 0.1.
        GameObject effect = Obj("PlayPaticle");
        GameObject[] particles = new GameObject[3];
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i] = Obj("Particle" + (i + 1), effect);
            particles[i].AddComponent<ParticleSystem>();
            particles[i].SetActive(false);
        }
        effect.Add<PlayPaticle>("particle1", particles[0], "particle2", particles[1], "particle3", particles[2]);
        // The clip's event, 0.5 s into it (5 s at time scale 0.1).
        effect.AddComponent<Animator>().HostAddEvent(null, null, 0.5f, "PlayPaticle1");
        Obj("OutTro").Add<OutTro>();
        Text("TextOutTro", null, "THANK YOU FOR PLAYING", 0, -2).gameObject.AddComponent<TextOutTroMove>();
        Activate();
    }
}
