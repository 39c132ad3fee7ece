/*
 * A bomb that, when ActionBomb runs, shows its blast effect, plays a sound, damages every
 * enemy-layer collider within radius by damage, and then hides itself. The blast effect is
 * detached from the bomb so it stays on screen after the bomb is deactivated, and it is switched
 * off 15 seconds later.
 */
using UnityEngine;

public class Bomb : MonoBehaviour
{
    [SerializeField]
    private float radius;
    [SerializeField]
    private float damage;
    [SerializeField]
    private LayerMask layerEnemy;
    [SerializeField]
    private GameObject objEfx;
    [SerializeField]
    private AudioClip clipBombStart;
    [SerializeField]
    private AudioClip clipBombEfx;
    private Collider2D[] lisEnemy;

    void PlaySoundStartBomb()
    {
        PlaySound(clipBombStart);
    }
    private void PlaySound(AudioClip clip)
    {
        SoundManager.instan.PlaySingle(clip);
    }

    private void ActionBomb()
    {
        objEfx.SetActive(true);
        // Unparenting keeps the effect active and in place once this bomb's GameObject is
        // deactivated below.
        objEfx.transform.SetParent(null);
        PlaySound(clipBombEfx);
        lisEnemy = Physics2D.OverlapCircleAll(transform.position, radius, layerEnemy);
        foreach (Collider2D enemyCollider in lisEnemy)
        {
            if (enemyCollider)
            {
                // Requires every collider on layerEnemy to carry an Enemy component.
                enemyCollider.gameObject.GetComponent<Enemy>().LossHeartEnemy(damage);
            }
        }
        Invoke("SetActiveObjEfx", 15f);
        gameObject.SetActive(false);
    }

    private void SetActiveObjEfx()
    {
        objEfx.SetActive(false);
    }
}
