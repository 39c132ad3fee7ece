/*
 * Scrolls this object vertically each frame while the mouse button is up. Releasing above the
 * press point sets the direction to up; releasing anywhere else sets it to down.
 */
using UnityEngine;

public class TextOutTroMove : MonoBehaviour
{
    Vector3 mouseDown;
    [SerializeField]
    float speedMove = 0.01f;

    int direction = 1;//1 is up; -1 is down;

    private void Update() {
        if (Input.GetMouseButtonDown(0)) {
            mouseDown = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        if (Input.GetMouseButtonUp(0)) {
            Vector3 posCurrent = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if(posCurrent.y > mouseDown.y) {
                direction = 1;
            } else {
                direction = -1;
            }
        }
        if (!Input.GetMouseButton(0)) {
            // The step is per frame; for example, 0.01 at 60 frames per second moves 0.6 units a
            // second.
            transform.position += new Vector3(0, speedMove * direction, 0);
        }
    }

}
