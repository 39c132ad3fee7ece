/*
 * Launches rockets from a fixed pool. Each shot that still has an enemy takes a pooled cartridge,
 * hands it the level damage, target and speed, and activates it.
 */
using UnityEngine;

public class FireCrackerRocket : FireStraight, UpdateInforInterface
{
    int indexFC = 4;

    [SerializeField]
    float speedMoveCartrigde = 1.2468f;

    [SerializeField]
    GameObject[] cartrigdeObject;

    GameObject cartridge;

    protected override void Start()
    {
        InforUpdate();
        base.Start();
    }

    public void InforUpdate()
    {
        float multilType = GameData.GetLevelMultileFC(indexFC);
        for (int i = 0; i < damagePerLevel.Length; i++)
            damagePerLevel[i] = Mathf.Round(SetInformation.getInforFC(indexFC).lis_Damage[i] * multilType * GameData.GetMultileDamage(indexFC)) / 100f;

        for (int i = 0; i < sphereGunPerLevel.Length; i++)
            sphereGunPerLevel[i] = Mathf.Round(SetInformation.getInforFC(indexFC).lis_Ranger[i] * multilType) / 100f;

        SphereFire();
    }
    protected override void OnMouseDown()
    {

        base.OnMouseDown();
        GameData.indexChooseFC = indexFC;
    }
    protected override void Fire()
    {
        base.Fire();
        // With no enemy, the shot is dropped and the gun animation is turned off.
        if (!CheckEnemy())
        {
            OnOffAnimationGun("Off");
            return;
        }
        cartridge = cartrigdeObject[0];
        int i = 0;
        // Picks the first inactive cartridge; if none is free, the loop stops at the last one. For
        // example, with 3 cartridges and the first two active, i ends at 2.
        while (i < cartrigdeObject.Length - 1 && cartridge.activeInHierarchy)
        {
            i++;
            cartridge = cartrigdeObject[i];
        }
        CartrigdeRocket rocket = cartridge.GetComponent<CartrigdeRocket>();
        rocket.damage = damagePerLevel[levelIndex];
        rocket.targetObject = targetToFire;
        rocket.speedMove = speedMoveCartrigde;
        cartridge.SetActive(true);
    }
}
