/*
 * Contact damage item: on touching a collider tagged Enemy it deals its damage once and
 * deactivates itself.
 */
using UnityEngine;

public class Item1 : MonoBehaviour
{
    [SerializeField]
    int damage;

    void OnTriggerEnter2D(Collider2D colli)
    {
        if (colli.gameObject.tag == "Enemy")
        {
            print("Cham Enemy");
            colli.gameObject.GetComponent<Enemy>().LossHeartEnemy(damage);
            this.gameObject.SetActive(false);
        }
    }
}
