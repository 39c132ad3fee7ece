/*
 * Moves this object back and forth between pos1 and pos2 forever after an initial delay, pausing
 * timeStop seconds at each end.
 */
using UnityEngine;
using System.Collections;

public class LandMoveNewS : MonoBehaviour
{
    [SerializeField]
    private float timeDelayWhenStart;
    [SerializeField]
    private float timeStop;
    [SerializeField]
    private float speedMove;
    [SerializeField]
    private Transform pos1;
    [SerializeField]
    private Transform pos2;
    private float epsilon = 0.01f;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(MoveIE());
    }
    IEnumerator MoveIE()
    {
        yield return new WaitForSeconds(timeDelayWhenStart);
        while (true)
        {
            while (Vector2.Distance(transform.position, pos1.position) > epsilon)
            {
                // Each step moves speedMove scaled by Time.timeScale, and the 0.001 s wait ends
                // after about one frame, so speed is per frame and a timeScale of 0 stalls the
                // motion. A target counts as reached within 0.01 units in x and y.
                transform.position = Vector3.MoveTowards(transform.position, pos1.position, speedMove * Time.timeScale);
                yield return new WaitForSeconds(0.001f);
            }
            yield return new WaitForSeconds(timeStop);
            while (Vector2.Distance(transform.position, pos2.position) > epsilon)
            {
                transform.position = Vector3.MoveTowards(transform.position, pos2.position, speedMove * Time.timeScale);
                yield return new WaitForSeconds(0.001f);
            }
            yield return new WaitForSeconds(timeStop);
        }
    }
}
