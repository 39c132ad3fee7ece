// Stand-in for TextMeshPro: the TextMeshPro component type (the game only declares a field of it).
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
    }
}
