/*
 * A rocket that flies to a fixed point rather than following an enemy, reusing the speed and
 * damage fields of CartrigdeRocket. When it comes within 0.2468 units of posTarget, it fires once:
 * it shows a detached explosion effect, shakes the main camera, damages all enemies in radius,
 * plays a sound and deactivates itself. After 20 seconds the effect is returned under the rocket's
 * parent and hidden.
 */
using UnityEngine;

public class CartrigdeFly : CartrigdeRocket
{
    public Vector3 posTarget;
    [SerializeField]
    private AudioClip clipBombRocket;
    [SerializeField]
    private GameObject efxCartrigdeFly;
    [SerializeField]
    private float radius;
    [SerializeField]
    private LayerMask layerEnemy;
    private Collider2D[] lisEnemy;
    protected override void Update()
    {
        // Each frame farther than 0.2468 units from posTarget moves the rocket on; the first frame
        // inside that range runs the explosion branch, which ends by deactivating the object, so
        // it runs only once per launch.
        if (Vector2.Distance(transform.position, posTarget) > 0.2468f)
        {
            MoveToTarget(posTarget);
        }
        else
        {
            efxCartrigdeFly.transform.SetParent(null);
            efxCartrigdeFly.SetActive(true);
            Camera.main.gameObject.GetComponent<VibrateCamera>().ActionVibrate(10);
            lisEnemy = Physics2D.OverlapCircleAll(transform.position, radius, layerEnemy);
            foreach (Collider2D enemyCollider in lisEnemy)
            {
                if (enemyCollider)
                {
                    enemyCollider.gameObject.GetComponent<Enemy>().LossHeartEnemy(damage);
                }
            }
            Invoke("SetOffEfx", 20f);
            CallSoundSingle(clipBombRocket);
            gameObject.SetActive(false);
        }
    }
    private void SetOffEfx()
    {
        // Reparents to the rocket's own parent and zeroes the local position, so the effect waits
        // at the launcher, hidden, until the next explosion.
        efxCartrigdeFly.transform.SetParent(gameObject.transform.parent);
        efxCartrigdeFly.transform.localPosition = new Vector3(0, 0, 0);
        efxCartrigdeFly.SetActive(false);
    }
    private void MoveToTarget(Vector3 posTarget)
    {
        // Moves along local up using last frame's heading, then re-aims; Atan2 gives the angle
        // from the x axis, so 90 degrees is subtracted to point the sprite's up axis at the
        // target.
        transform.Translate(Vector2.up * speedMove * Time.deltaTime);
        float angle = (Mathf.Atan2(posTarget.y - transform.position.y, posTarget.x - transform.position.x) * 180) / Mathf.PI;
        transform.rotation = Quaternion.Euler(0f, 0f, angle - 90);
    }
    private void CallSoundSingle(AudioClip ac)
    {
        SoundManager.instan.PlaySingle(ac);
    }
}
