// Stand-in for NGUI: NGUITools (DestroyChildren).
using UnityEngine;

public static class NGUITools
{
    public static void DestroyChildren(Transform t)
    {
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(t.GetChild(i).gameObject);
        }
    }
}
