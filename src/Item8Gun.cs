/*
 * Gun of item 8 that, once ActionGun starts it, flies to each moving enemy under the enemy parent
 * in child order and damages each on arrival. It then returns and notifies Item8Pedestal.
 */
using UnityEngine;
using System.Collections;

public class Item8Gun : MonoBehaviour
{
    [SerializeField]
    Item8Pedestal item8PesdestalScript;
    [SerializeField]
    float damage;
    [SerializeField]
    float speedMove;
    GameObject objParentEnemy;
    void Start()
    {
        objParentEnemy = EnemyMoveController.instan.GetObjParentEnemy();
    }
    public void CheckForGun()
    {
        item8PesdestalScript.CheckForOnItem8();
    }
    public void ActionGun()
    {
        StartCoroutine(MoveCutEnemy());
    }
    void GunFinish()
    {
        transform.position = transform.parent.transform.position;
        item8PesdestalScript.WhenGunFinish();
    }
    /// <summary>
    /// The enemy parent is re-read on each run and enemies that are not moving are skipped. The
    /// last leg goes to the grandparent of this transform, then GunFinish snaps the gun onto its
    /// parent and tells the pedestal.
    /// </summary>
    IEnumerator MoveCutEnemy()
    {
        objParentEnemy = EnemyMoveController.instan.GetObjParentEnemy();
        for (int i = 0; i < objParentEnemy.transform.childCount; i++)
        {
            Transform tra_Target = objParentEnemy.transform.GetChild(i).transform;
            if (tra_Target != null && tra_Target.gameObject.GetComponent<Enemy>().isMoving)
            {
                yield return StartCoroutine(MoveToTarget(tra_Target));
            }
        }
        yield return StartCoroutine(MoveToTarget(transform.parent.transform.parent.transform));
        GunFinish();
    }
    IEnumerator MoveToTarget(Transform tra_Target)
    {
        // Moves a fixed speedMove per frame. If the target is destroyed on the way, the loop ends
        // and no damage is dealt.
        while (tra_Target != null && Vector2.Distance(transform.position, tra_Target.position) > 0.1f)
        {
            transform.position = Vector3.MoveTowards(transform.position, tra_Target.position, speedMove);
            yield return null;
        }
        if (tra_Target != null)
        {
            Enemy enemyHit = tra_Target.GetComponent<Enemy>();
            if (enemyHit != null)
            {
                enemyHit.LossHeartEnemy(damage);
            }
        }
    }
}
