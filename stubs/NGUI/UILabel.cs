// Stand-in for NGUI: UILabel (a text widget: text and color).
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}
