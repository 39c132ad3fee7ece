/*
 * Bomb that shrinks its picture, waits one second and plays the blast sound. It then damages
 * enemies inside a growing circle, step by step, before deactivating. The effect object is
 * detached first so it outlives the bomb.
 */
using UnityEngine;
using System.Collections;

public class Item2 : MonoBehaviour
{
    [SerializeField]
    float damage;
    [SerializeField]
    float radiusMax;
    [SerializeField]
    float disStep;
    [SerializeField]
    float timeWaitStep;
    [SerializeField]
    float minusScale;
    [SerializeField]
    LayerMask layerEnemy;
    [SerializeField]
    GameObject objEfx;
    [SerializeField]
    GameObject pictureBom;
    [SerializeField]
    AudioClip clipBombEfx;
    Collider2D[] lisEnemy;
    // Use this for initialization
    void Start()
    {
        objEfx.transform.SetParent(null);
        StartCoroutine(ActionBomb());
    }

    IEnumerator ActionBomb()
    {
        pictureBom.transform.localScale -= new Vector3(minusScale, minusScale, 0);
        yield return new WaitForSeconds(1f);
        SoundManager.instan.PlaySingle(clipBombEfx);
        float radius = 0.1f;
        objEfx.SetActive(true);
        // Each pass hits every enemy in the current circle, so enemies near the centre are hit
        // again on every pass. For example, radiusMax 1 and disStep 0.5 check radii 0.1 and 0.6,
        // hitting a centred enemy twice.
        do
        {
            lisEnemy = Physics2D.OverlapCircleAll(transform.position, radius, layerEnemy);

            foreach (Collider2D enemyC in lisEnemy)
            {
                if (enemyC.gameObject)
                {
                    enemyC.gameObject.GetComponent<Enemy>().LossHeartEnemy(damage);
                }
            }
            yield return new WaitForSeconds(timeWaitStep);
            radius += disStep;
        }
        while (radius < radiusMax);
        // The detached effect is hidden 15 seconds later.
        Invoke("SetActiveObjEfx", 15f);
        this.gameObject.SetActive(false);
    }
    void SetActiveObjEfx()
    {
        objEfx.SetActive(false);
    }
    void SetOff()
    {
        this.gameObject.SetActive(false);
    }
}
