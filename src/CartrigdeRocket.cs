/*
 * A homing projectile. Each frame it steers toward targetObject while that enemy's heart is above
 * 0.001, and it registers TargetNull with the enemy so the enemy can clear the reference. Within
 * 0.068 units it plays a hit sound, applies damage and a hit effect, and deactivates. If the
 * target is lost, it looks for the nearest living enemy within 10 units of the target's last known
 * position and turns toward it smoothly. If none is found it deactivates. Deactivation returns the
 * rocket to its parent's position and keeps its first child detached for 0.3 seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class CartrigdeRocket : MonoBehaviour
{
    [HideInInspector]
    public float speedMove;
    [HideInInspector]
    public float damage;
    [HideInInspector]
    public GameObject targetObject;
    [SerializeField]
    private AudioClip clip;
    private LayerMask nameLayerEnemy;
    /// <summary>
    /// Last position seen for the current target, updated in MoveToTarget; it becomes the search
    /// centre when the target is lost.
    /// </summary>
    private Vector3 targetDiedPosition;
    /// <summary>
    /// True only after a retarget, so the turn toward the new enemy is eased instead of snapped.
    /// </summary>
    private bool isSmootRotaTarget;
    private float speedRotation = 10f;
    private GameObject objChild;
    protected virtual void Start()
    {
        isSmootRotaTarget = false;
        nameLayerEnemy = LayerMask.GetMask("Enemy");
    }
    protected virtual void Update()
    {
        if (targetObject && targetObject.GetComponent<Enemy>().heart > 0.001f)
        {
            MoveToTarget(targetObject);
            // Assigned with = every frame, so it replaces any callback the enemy already held with
            // this rocket's TargetNull.
            targetObject.GetComponent<Enemy>().dele_CheckTargetNull = TargetNull;
            if (Vector2.Distance(transform.position, targetObject.transform.position) < 0.068f)
            {
                CallSoundSingle(clip);
                Enemy enemy = targetObject.GetComponent<Enemy>();
                enemy.LossHeartEnemy(damage);
                enemy.EffectWhenCatrigded(1);
                DestroyThis();
            }
        }
        else
        {
            // Runs when the reference is null, destroyed, or the enemy's heart is 0.001 or below.
            targetObject = ChoseTartgetNearest(targetDiedPosition);
            if (targetObject == null || !targetObject.activeInHierarchy)
            {
                DestroyThis();
            }
        }
    }

    void TargetNull()
    {
        targetObject = null;
    }
    protected void MoveToTarget(GameObject target)
    {
        targetDiedPosition = target.transform.position;
        transform.Translate(Vector2.up * speedMove * Time.deltaTime);
        float angle = (Mathf.Atan2(target.transform.position.y - transform.position.y, target.transform.position.x - transform.position.x) * 180) / Mathf.PI;
        if (!isSmootRotaTarget)
        {
            transform.rotation = Quaternion.Euler(0f, 0f, angle - 90);
        }
        else
        {
            // Slerp by deltaTime*10 covers about a sixth of the remaining angle per frame at 60
            // fps; once within 1 degree, later frames snap directly.
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0f, 0f, angle - 90), Time.deltaTime * speedRotation);
            if (Quaternion.Angle(transform.rotation, Quaternion.Euler(0f, 0f, angle - 90)) < 1f) isSmootRotaTarget = false;
        }
    }
    void DestroyThis()
    {
        isSmootRotaTarget = false;
        // The first child is cached on first use; it is unparented so it remains in the scene
        // while this object is deactivated.
        if (objChild == null) objChild = gameObject.transform.GetChild(0).gameObject;
        objChild.transform.SetParent(null);
        Invoke("PosChild", 0.3f);
        // Moving back to the parent's position before deactivating lets the next launch start from
        // the launcher.
        gameObject.transform.position = gameObject.transform.parent.transform.position;
        gameObject.SetActive(false);
    }
    void PosChild()
    {
        objChild.transform.SetParent(transform);
        objChild.transform.position = transform.position;
        objChild.SetActive(true);
    }

    GameObject ChoseTartgetNearest(Vector3 objectOrigin)
    {
        isSmootRotaTarget = true;
        GameObject nearestEnemy = null;
        List<Collider2D> lis = new List<Collider2D>(Physics2D.OverlapCircleAll(objectOrigin, 10, nameLayerEnemy));
        if (lis.Count > 0)
        {
            // -10 marks "no candidate yet"; real distances are never negative. Example: live
            // enemies at 3 and 5 units; the first sets min to 3, and 5 is not smaller, so the one
            // at 3 is returned.
            float minDistance = -10;
            foreach (Collider2D enemyCollider in lis)
            {
                // Enemies with heart at or below 0.001 are skipped; if all are skipped, null is
                // returned and Update deactivates the rocket.
                if (enemyCollider.gameObject.GetComponent<Enemy>().heart > 0.001f)
                {
                    float curentDistance = Vector2.Distance(enemyCollider.gameObject.transform.position, objectOrigin);
                    if (minDistance != -10)
                    {
                        if (curentDistance < minDistance)
                        {
                            minDistance = curentDistance;
                            nearestEnemy = enemyCollider.gameObject;
                        }
                    }
                    else
                    {
                        minDistance = curentDistance;
                        nearestEnemy = enemyCollider.gameObject;
                    }
                }
            }
        }
        return nearestEnemy;
    }
    private void CallSoundSingle(AudioClip ac)
    {
        SoundManager.instan.PlaySingle(ac, true);
    }
}
