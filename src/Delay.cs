/*
 * Three components animate transforms each frame from time: one rotates two groups oppositely at
 * 10 degrees per second, one squashes x while stretching y, and one swings a target around its
 * start.
 */
using UnityEngine;

public class SpriteMaskExample06Rotator : MonoBehaviour
{
    public Transform[] clockwise;
    public Transform[] counterclockwise;
    void Update()
    {
        float angle = Time.deltaTime * 10.0f;
        for (int i = 0; i < clockwise.Length; i++)
            clockwise[i].Rotate(0, 0, -angle);
        for (int i = 0; i < counterclockwise.Length; i++)
            counterclockwise[i].Rotate(0, 0, angle);
    }
}
public class SpriteMaskExample06Scaller : MonoBehaviour
{
    public Transform target;
    void Update()
    {
        float t = 0.2f * Mathf.Sin(Time.time);
        target.localScale = new Vector3(1 - t, 1 + t, 0);
    }
}
public class SpriteMaskExample06Translator : MonoBehaviour
{
    public Transform target;
    public Vector2 min;
    public Vector2 max;
    Vector2 basePosition;
    Vector2 deltaPosition;
    void Start()
    {
        basePosition = target.localPosition;
        // The offset is (max - min) times sin(time), so e.g. min (0,0) and max (2,1) give offsets
        // from (-2,-1) to (2,1).
        deltaPosition = max - min;
    }
    void Update()
    {
        float t = Mathf.Sin(Time.time);
        Vector2 adjustment = deltaPosition;
        adjustment.Scale(new Vector2(t, t));
        target.localPosition = basePosition + adjustment;
    }
}
