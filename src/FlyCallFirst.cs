/*
 * Launches a flying firecracker when the player releases the mouse. A release far enough from the
 * start point fires it, and a short one hides this object. On release, any checkMoveObjDelegate
 * subscribers run first. The projectile is then placed on a random point along the map edge picked
 * from the tap, turned toward the tap, given the tap position through its Fly component and
 * activated.
 */
using UnityEngine;

public class FlyCallFirst : FireCreackerCalledFirst
{
    public delegate void CheckMoveObj();
    public CheckMoveObj checkMoveObjDelegate;
    private float mapBackgroundHeigh;
    protected override void Start()
    {
        // 1536 / 200 = 7.68 world units, the distance from the origin to the edges PosFlightAppear
        // spawns on.
        mapBackgroundHeigh = 1536;// 768 * 2
        mapBackgroundHeigh = mapBackgroundHeigh / 200f;
        cameraZoomMove = Camera.main.gameObject.transform.FindChild("CameraZoomMove").GetComponent<Camera>();
    }
    protected override void Update()
    {
        base.Update();
    }
    protected override void CallFireCreack(Vector3 posMouse)
    {
        if (Input.GetMouseButtonUp(0))
        {
            // posAppear is the inherited start point; a release within 0.5 units of it counts as
            // no drag and deactivates this object instead of firing.
            if (Vector2.Distance(posAppear, transform.position) > 0.5f)
            {
                if (checkMoveObjDelegate != null)
                    checkMoveObjDelegate();
                if (GameController.instan.mapIndex == 1 && Tutorial.instan.isTutorialFinish && fireCreackObject.name == "PhaoMayBay")
                {
                    Tutorial.instan.OffHandFly();
                }
                // The position must be set first because the angle below is measured from the new
                // spawn point to the tap.
                fireCreackObject.transform.position = PosFlightAppear(posMouse);
                float degree = Mathf.Atan2(posMouse.y - fireCreackObject.transform.position.y, posMouse.x - fireCreackObject.transform.position.x) * 180 / Mathf.PI;// độ đạn phải quay vào để bắn đúng vào mục tiêu
                // Subtracting 90 turns the sprite's local up axis toward the target: a tap
                // straight above the spawn gives atan2 of 90 degrees and a z rotation of 0.
                fireCreackObject.transform.rotation = Quaternion.Euler(0, 0, degree - 90);
                fireCreackObject.GetComponent<Fly>().posWhenClickUp = posMouse;
                fireCreackObject.SetActive(true);
            }
            else
                this.gameObject.SetActive(false);
        }

    }
    /// <summary>
    /// Picks the branch from the signs of the tap's x and y and whether x exceeds y. Every result
    /// lies on a line x = ±mapBackgroundHeigh or y = ±mapBackgroundHeigh, with the other coordinate
    /// random between 0 and that value. Example: a tap at (3, 1) gives (-7.68, -r, 0), on the left
    /// edge below the origin.
    /// </summary>
    private Vector3 PosFlightAppear(Vector3 mousePosition)
    {
        Vector3 posAppear;
        if (mousePosition.x > 0)
        {
            if (mousePosition.y > 0)
            {
                if (mousePosition.x > mousePosition.y)
                {
                    posAppear = new Vector3(-mapBackgroundHeigh, -Random.Range(0, mapBackgroundHeigh), 0);
                }
                else
                {
                    posAppear = new Vector3(-Random.Range(0, mapBackgroundHeigh), -mapBackgroundHeigh, 0);
                }
            }
            else
            {
                if (mousePosition.x > mousePosition.y)
                {
                    posAppear = new Vector3(-mapBackgroundHeigh, Random.Range(0, mapBackgroundHeigh), 0);
                }
                else
                {
                    posAppear = new Vector3(-Random.Range(0, mapBackgroundHeigh), mapBackgroundHeigh, 0);
                }
            }
        }
        else
        {
            if (mousePosition.y > 0)
            {
                if (mousePosition.x > mousePosition.y)
                {
                    posAppear = new Vector3(mapBackgroundHeigh, -Random.Range(0, mapBackgroundHeigh), 0);
                }
                else
                {
                    posAppear = new Vector3(Random.Range(0, mapBackgroundHeigh), -mapBackgroundHeigh, 0);
                }
            }
            else
            {
                if (mousePosition.x > mousePosition.y)
                {
                    posAppear = new Vector3(mapBackgroundHeigh, Random.Range(0, mapBackgroundHeigh), 0);
                }
                else
                {
                    posAppear = new Vector3(Random.Range(0, mapBackgroundHeigh), mapBackgroundHeigh, 0);
                }
            }
        }
        return posAppear;
    }
}
