/*
 * A pedestal for a special arrow weapon. After timeWaitForGun it sets the animator's isWaitFinish
 * flag. A tap launches the arrow along a curved path toward the first child of the enemy parent
 * object, and on arrival Item8Gun.ActionGun fires. WhenGunFinish resets the arrow to the pedestal
 * and starts the wait again. A tutorial hand is shown once, tracked in PlayerPrefs "Item8First": 1
 * means not yet shown, 2 means shown, 3 means dismissed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Item8Pedestal : MonoBehaviour
{
    [SerializeField]
    private GameObject objHandTutorial;
    /// <summary>
    /// Blocks new launches while an arrow is in flight; it is cleared on launch and set again in
    /// WhenGunFinish.
    /// </summary>
    private bool isFinishGun = true;
    [SerializeField]
    private float timeWaitForGun;
    [SerializeField]
    private float rdEfx;
    [SerializeField]
    private Transform tra_Arrow;
    [SerializeField]
    private GameObject obj_WaitForGun;
    [SerializeField]
    private List<GameObject> lis_Efx;
    private Animator animator;
    private AudioSource audiSource;
    private string pauseItem8 = "PauseItem8";

    void Start()
    {
        audiSource = GetComponent<AudioSource>();
        animator = GetComponent<Animator>();
        WaitForNextGun();
    }

    private void OnMouseDown()
    {
        // Without enemies there is no child to aim at, so the tap is ignored.
        if (EnemyMoveController.instan.GetObjParentEnemy().transform.childCount == 0) return;
        obj_WaitForGun.SetActive(false);
        var tra_Target = EnemyMoveController.instan.GetObjParentEnemy().transform.GetChild(0).transform;
        // Fires only if the arrow is shown, no shot is in flight, and the first enemy is moving.
        if (tra_Target != null && tra_Arrow.gameObject.activeInHierarchy && isFinishGun && tra_Target.gameObject.GetComponent<Enemy>().isMoving)
        {
            isFinishGun = false;
            OnMouseDown1(tra_Target);
            StartCoroutine(OnEfx());
            if (SoundManager.instan.CheckOffSoundNormal()) audiSource.volume = 0f; else audiSource.volume = 1f;
            audiSource.Play();
        }
    }
    private void OnHand()
    {
        // The hand is not shown while the game is paused with timeScale at 0.
        if (PlayerPrefs.GetInt("Item8First", 1) == 1 && Time.timeScale > 0)
        {
            objHandTutorial.SetActive(true);
            PlayerPrefs.SetInt("Item8First", 2);
        }
    }
    private void OffHand()
    {
        if (PlayerPrefs.GetInt("Item8First", 1) == 2)
        {
            objHandTutorial.SetActive(false);
            PlayerPrefs.SetInt("Item8First", 3);
        }
    }

    IEnumerator OnEfx()
    {
        OffHand();
        // All effects are first switched off, one per frame, so each restarts on reactivation.
        foreach (GameObject objEfx in lis_Efx)
        {
            objEfx.SetActive(false);
            yield return null;
        }
        foreach (GameObject objEfx in lis_Efx)
        {
            // Each effect is placed at a random x and y offset within ±rdEfx around the arrow, one
            // every 0.1 s.
            Vector3 posRd = new Vector3(tra_Arrow.position.x + Random.Range(-rdEfx, rdEfx), tra_Arrow.position.y + Random.Range(-rdEfx, rdEfx), tra_Arrow.position.z);
            objEfx.transform.position = posRd;
            objEfx.SetActive(true);
            yield return new WaitForSeconds(0.1f);
        }
    }
    private void ActionGun()
    {
        tra_Arrow.GetComponent<Item8Gun>().ActionGun();
    }
    public void WhenGunFinish()
    {
        audiSource.Stop();
        isFinishGun = true;
        animator.SetBool("isWaitFinish", false);
        tra_Arrow.gameObject.SetActive(false);
        // Putting the arrow back on the pedestal is what CheckWait tests for.
        tra_Arrow.transform.position = transform.position;
        WaitForNextGun();
    }
    private void WaitForNextGun()
    {
        StartCoroutine(WaitForGun());
    }
    void CheckForGun()
    {
        obj_WaitForGun.SetActive(true);
        GetComponent<BoxCollider>().enabled = false;
        tra_Arrow.gameObject.SetActive(true);
    }
    void CheckWait()
    {
        // Only blocks taps when the arrow is sitting on the pedestal, that is, after a reset.
        if (tra_Arrow.transform.position == transform.position)
        {
            obj_WaitForGun.SetActive(true);
            GetComponent<BoxCollider>().enabled = false;
            tra_Arrow.gameObject.SetActive(true);
        }
    }
    public void CheckForOnItem8()
    {
        if (EnemyMoveController.instan.GetObjParentEnemy().transform.childCount > 0)
        {
            obj_WaitForGun.SetActive(false);
            // Enables tapping only while enemies exist, and offers the tutorial hand then.
            GetComponent<BoxCollider>().enabled = true;
            OnHand();
        }
        else
        {
            CheckWait();
        }
    }
    IEnumerator WaitForGun()
    {
        // A zero or negative wait is raised to 0.1 s.
        yield return new WaitForSeconds(timeWaitForGun <= 0 ? 0.1f : timeWaitForGun);
        animator.SetBool("isWaitFinish", true);
    }

    #region ACTION: 
    [SerializeField]
    private float speedRotate;
    [SerializeField]
    private float speedMove;
    [SerializeField]
    private float angleDefaultOfObj;
    private int direction = 1;
    [SerializeField]
    private GameObject objArrowParent;
    void OnMouseDown1(Transform target)
    {
        // The pivot sits at the midpoint between pedestal and target; the arrow is parented to it,
        // so rotating the pivot swings the arrow along an arc.
        objArrowParent.transform.position = (target.position + transform.position) / 2;
        tra_Arrow.SetParent(objArrowParent.transform);
        tra_Arrow.position = transform.position;
        SetAngleAndMove(target);
    }
    void SetAngleAndMove(Transform target)
    {
        Vector2 posEnemyCurent = target.GetComponent<Enemy>().GetPointMoveCurrent();
        Vector2 pointAPrive = target.position;
        // Gives the y of the enemy's path line at the arrow's x, and its sign sets the swing
        // direction. Example: enemy at (0,0) heading to (2,2), arrow x 1: yArr = 1*2/2 + 0 = 1, so
        // the direction is 1. Equal x values make the division give infinity or NaN, and NaN
        // selects -1.
        float yArr = ((tra_Arrow.position.x - pointAPrive.x) * (posEnemyCurent.y - pointAPrive.y) / (posEnemyCurent.x - pointAPrive.x)) + pointAPrive.y;
        if (yArr > 0) direction = 1; else direction = -1;
        Debug.Log("Direction: " + direction);
        StartCoroutine(Move(target));
    }
    IEnumerator Move(Transform target)
    {
        float sR = speedRotate;
        if (target != null)
        {
            // The rotation speed is scaled inversely by the starting distance, so long shots turn
            // more slowly per unit of distance.
            sR = (speedRotate * 2) / Vector2.Distance(tra_Arrow.position, target.position);
        }
        float speedFactor = 1;
        while (target != null && Vector2.Distance(tra_Arrow.position, target.position) > 0.1f)
        {
            // Grows by 0.1 each step, so the arrow keeps accelerating.
            speedFactor += 0.1f;
            objArrowParent.transform.position = (target.position + transform.position) / 2;
            objArrowParent.transform.localEulerAngles += new Vector3(0, 0, direction * sR * Vector2.Distance(target.position, tra_Arrow.position));
            // The step length is speedMove*speedFactor divided by the current distance, so steps
            // lengthen as the arrow closes in.
            Vector3 posN = Vector3.MoveTowards(tra_Arrow.position, target.position, ((speedMove * speedFactor) / Vector2.Distance(target.position, tra_Arrow.position)));
            // The arrow only moves while it stays near the arc defined by the pivot: within
            // pivot-to-target distance plus 1 of the target or of the pedestal.
            if (Vector2.Distance(tra_Arrow.position, target.position) < Vector2.Distance(objArrowParent.transform.position, target.position) + 1 || Vector2.Distance(tra_Arrow.position, transform.position) < Vector2.Distance(objArrowParent.transform.position, target.position) + 1)
            {
                tra_Arrow.position = posN;
            }
            // Such a short wait resumes on the next frame.
            yield return new WaitForSeconds(0.0001f);
        }
        // Reached both on arrival within 0.1 and when the target becomes null.
        ActionGun();
    }
    #endregion
}
