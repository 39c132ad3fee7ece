/*
 * Rescales uniformly at start: current x scale times indexFC's level multiplier, divided by
 * texture height over 200.
 */
using UnityEngine;

public class RangerFirstFC : MonoBehaviour
{
    [SerializeField]
    private int indexFC;
    // Use this for initialization
    void Start()
    {
        float height = GetComponent<SpriteRenderer>().sprite.texture.height / 200f;
        float scale = transform.localScale.x *(GameData.GetLevelMultileFC(indexFC))/ height;

        transform.localScale = new Vector2(scale, scale);
    }
}
