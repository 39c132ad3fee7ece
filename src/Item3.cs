/*
 * Moves this object toward tra_PosTarget by a fixed step each frame and deactivates it on arrival.
 */
using UnityEngine;
using System.Collections;

public class Item3 : MonoBehaviour
{
    [SerializeField]
    float speedMove;
    [SerializeField]
    Transform tra_PosTarget;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(MovetowarToPos1(tra_PosTarget));
    }
    IEnumerator MovetowarToPos1(Transform posTarget)
    {
        // The inspector speed is divided by 100 to give units per frame, independent of frame
        // time; for example, 5 becomes 0.05.
        speedMove = speedMove / 100f;
        while (transform.position != posTarget.position)
        {

            transform.position = Vector3.MoveTowards(transform.position, posTarget.position, speedMove);
            yield return null;
        }
        this.gameObject.SetActive(false);
    }

}
