/*
 * Animates direction markers along the roads that RoundController provides. A template object,
 * whose isCreatNewed is false, clones itself three times per road, one second apart. Each clone
 * gets a child built from obj_RoadDirection and is flagged so that it never clones again; it then
 * loops along its road's point list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoadDirection : MonoBehaviour {

    [SerializeField]
    private GameObject obj_RoadDirection;

    [HideInInspector]
    public bool isCreatNewed = false;

    private float speedRotation = 8;

    private int speedMove = 6;

    private int numberRowInOneRoad = 3;

    void Start () {
        if (isCreatNewed == false)
        {
            StartCoroutine(CreatRoad());
        }
    }

    private IEnumerator CreatRoad ()
    {
        yield return new WaitForSeconds(0.1f);

        for (int i = 0; i < RoundController.instan.roadParent_Lis.Count; i++)
        {
            for (int j = 0; j < numberRowInOneRoad; j++)
            {
                GameObject obj_roadDirection = Instantiate(gameObject, gameObject.transform.position, Quaternion.identity);
                obj_roadDirection.transform.SetParent(transform.parent);

                GameObject objR = Instantiate(obj_RoadDirection, obj_roadDirection.transform.position, Quaternion.identity);
                objR.transform.SetParent(obj_roadDirection.transform);

                obj_roadDirection.GetComponent<RoadDirection>().isCreatNewed = true;
                obj_roadDirection.GetComponent<RoadDirection>().Move(i);

                yield return new WaitForSeconds(1f);
            }
        }
    }

    public void Move(int roadIndex)
    {
        // Scales the road index by numberRoadRandom + 1 to pick the list index: with
        // numberRoadRandom 2, road 1 gives index 3.
        int numberRoadChild = RoundController.instan.numberRoadRandom + 1;

        int i = numberRoadChild * roadIndex;
        StartCoroutine(MoveByList(RoundController.instan.GetPointOnRoad(i), RoundController.instan.GetRotateZ(i)));
    }

    private IEnumerator MoveByList (List <Vector3> pos_Lis, List<float> rotateZ_lis)
    {
        // The loop never ends. The index advances by speedMove (6) per step at time scale 1 and by
        // 12 above 1.
        for (int i = 0; i < pos_Lis.Count; i++)
        {
            if (Time.timeScale >= 1)
            {
                transform.position = pos_Lis[i];

                // Slerp by Time.deltaTime × 8 turns only part of the way on each step, which
                // smooths the heading; −90 offsets the road angle.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, -90f + rotateZ_lis[i]), Time.deltaTime * speedRotation);

                // Within the last 12 points the child is hidden and i is reset to 0. The increment
                // below then restarts the walk at 6 (or 12), and the child shows again once i
                // passes 200.
                if (i >= pos_Lis.Count - speedMove * 2)
                {
                    transform.GetChild(0).gameObject.SetActive(false);

                    i = 0;
                }
                else if (i > 200 && i < 250)
                {
                    try
                    {
                        transform.GetChild(0).gameObject.SetActive(true);
                    }
                    catch
                    {
                    }
                }

                yield return new WaitForSeconds(0.001f);
            }
            else
            {
                // Below time scale 1 this subtraction cancels the increment below, so the marker
                // holds its point while the game is slowed or stopped.
                i -= Time.timeScale <= 1 ? speedMove : speedMove * 2;
                yield return new WaitForSeconds(0.001f);
            }

            i += Time.timeScale <= 1 ? speedMove : speedMove * 2;
        }
    }
}
