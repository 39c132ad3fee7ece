// Stand-in for NGUI: UITexture (a widget that draws a texture: mainTexture and color).
using UnityEngine;

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
    public Color color = Color.white;
}
