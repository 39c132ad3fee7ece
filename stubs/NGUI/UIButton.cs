// Stand-in for NGUI: UIButton (runs its onClick list on any release after a press on its collider).
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    private bool pressed;

    private void OnMouseDown()
    {
        pressed = true;
    }

    private void OnMouseUp()
    {
        if (!pressed)
        {
            return;
        }
        pressed = false;
        if (!enabled)
        {
            return;
        }
        // A copy, so a delegate that changes the list does not upset this loop.
        foreach (EventDelegate d in new List<EventDelegate>(onClick))
        {
            d.Execute();
        }
    }
}
