/*
 * Shared singleton for small UI motions run as coroutines: a scale pulse, lerp moves and
 * constant-speed moves. Three Coroutine fields each hold the current move of one kind, so starting
 * a new move of that kind stops the previous one; SpringyObj and MoveLerfToPosNoStop keep no
 * handle. MoveTowarPos also calls the moveFinish delegate on arrival, and Tutorial uses that to
 * loop its hand hints.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiGame : MonoBehaviour {

    public static UiGame instan;

    private Coroutine corotineMove;
    private Coroutine corotineMoveShop;
    private Coroutine coMove;

    private void Awake()
    {
        if (instan == null)
        {
            instan = this;
        }
    }

    public void SpringyObj(GameObject obj, Vector3 scaleMax, float speedScale = 0.2f)
    {
        StartCoroutine(StateText(obj, scaleMax, speedScale));
    }

    /// <summary>
    /// State text game to do
    /// </summary>
    /// <param name="obj">Text is GameObject</param>
    /// <param name="scaleMax">Max size text</param>
    private IEnumerator StateText(GameObject obj, Vector3 scaleMax, float speedScale)
    {
        // Always pulses from scale 1, whatever the object's scale was. With scaleMax (1.4, 1.4)
        // and step 0.2 it grows for about two frames, shrinks for about two, then snaps back to 1.
        Vector3 localScale = new Vector3(1, 1, obj.transform.localScale.z);
        float sx = localScale.x;
        float sy = localScale.y;

        while (sx < scaleMax.x && sy < scaleMax.y)
        {
            sx += speedScale;
            sy += speedScale;

            obj.transform.localScale = new Vector3(sx, sy, localScale.z);

            yield return null;
        }

        while (sx > localScale.x && sy > localScale.y)
        {
            sx -= speedScale;
            sy -= speedScale;

            obj.transform.localScale = new Vector3(sx, sy, localScale.z);

            yield return null;
        }

        obj.transform.localScale = localScale;
    }

    public void MoveLerpToPos(GameObject obj_Move, Transform posTarget, float speed = 40)
    {
        if (corotineMove != null)
        {
            StopCoroutine(corotineMove);
        }

        corotineMove = StartCoroutine(MoveLerpToPos1(obj_Move.transform, posTarget, speed));
    }

    public void MoveLerfToPosNoStop(GameObject obj_Move, Transform posTarget, float speed)
    {
        StartCoroutine(MoveLerpToPos1(obj_Move.transform, posTarget, speed));
    }

    private IEnumerator MoveLerpToPos1(Transform tra_Move, Transform posTarget, float speed)
    {
        // Speed becomes the fraction of the remaining distance covered per frame: 40 moves 40%
        // each frame, so the object slows as it nears the target.
        speed /= 100;

        // Vector3 != compares approximately, so the loop ends once the object is within a tiny
        // distance of the target; the target is read again each frame and may move.
        while (tra_Move.position != posTarget.position)
        {
            tra_Move.position = Vector3.Lerp(tra_Move.position, posTarget.position, speed);

            yield return null;
        }
    }

    public void MoveLerpToPosShop(GameObject obj_Move, Transform posTarget, float speed = 40)
    {
        if (corotineMoveShop != null)
        {
            StopCoroutine(corotineMoveShop);
        }

        corotineMoveShop = StartCoroutine(MoveLerpToPos1(obj_Move.transform, posTarget, speed));
    }

    public delegate void MoveFinishDelegate();

    public MoveFinishDelegate moveFinish;

    public void MoveTowarPos(GameObject obj_Move, Transform posTarget, float speed)
    {
        if (coMove != null)
        {
            StopCoroutine(coMove);
        }

        coMove = StartCoroutine(MoveTowarPos1(obj_Move.transform, posTarget, speed));
    }

    private IEnumerator MoveTowarPos1(Transform tra_Move, Transform posTarget, float speed = 10, float timeWaitStart = 0.99f)
    {
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(timeWaitStart));

        tra_Move.gameObject.GetComponent<Animator>().SetBool("isMove", true);

        // Per-frame step in world units, not scaled by frame time: speed 10 moves 0.1 units each
        // frame, which keeps the hand moving while the game is paused.
        speed /= 100;

        while (tra_Move.position != posTarget.position)
        {
            // While the tutorial runs and the item panel is off, this coroutine stops itself, and
            // moveFinish is then not reached.
            if (Tutorial.instan.isTutorialFinish == false && Tutorial.instan.choseItemScript.isEnableItem == false)
            {
                if (coMove != null) //va cham bug khi mo item 2, dong lai
                {
                    StopCoroutine(coMove);
                }
            }

            tra_Move.position = Vector3.MoveTowards(tra_Move.position, posTarget.position, speed);

            yield return null;
        }

        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(timeWaitStart));

        // Tutorial sets moveFinish to the method that started this move, so the motion repeats
        // until moveFinish is cleared or replaced.
        if (moveFinish != null)
        {
            moveFinish();
        }
    }
}
