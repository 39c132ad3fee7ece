/*
 * Runs a slowing beam whose strength is exposed as damageSlow for the current level. A check
 * repeating every 0.5 s refreshes that value and switches the beam off once firing stops or the
 * target is lost. On map 1, each new instance also lowers the shared firecracker count, clamped at
 * 0.
 */
using UnityEngine;

public class FireCrackerSlow : FireLaze, UpdateInforInterface {
     int indexFC = 2;

    [HideInInspector]
    public float damageSlow;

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

    protected override void Start()
    {
        InforUpdate();
        base.Start();
        if (GameController.instan.mapIndex == 1)
        {
            ParentFireCreacker.numberFireCrackerCurrent--;
            if (ParentFireCreacker.numberFireCrackerCurrent < 0) 

            {
                ParentFireCreacker.numberFireCrackerCurrent = 0;
            }
            

            // The hand prompt is skipped only while isFireCrackerNormal is set and
            // isAddFireCracker is not.
            if (!Tutorial.instan.isFireCrackerNormal || Tutorial.instan.isAddFireCracker)
            {


                GameController.instan.OnHandTest();
            }

        }

    }

    protected override void Fire()
    {
        
        base.Fire();
        damageSlow = damagePerLevel[levelIndex];
        cartridge = objCartrigde;
        // The cartridge is first placed at this object, and then RotationObj reparents it under
        // the level's rotation object.
        cartridge.transform.SetParent(gameObject.transform);
        cartridge.transform.position = transform.position;
        RotationObj(cartridge, fireCreackerRotat[levelIndex]);
        SetOnChileObj(cartridge);
        CallSlowLoop();
        cartridge.SetActive(true);
        // Cancelling first keeps repeated Fire calls from stacking several 0.5 s checks.
        CancelInvoke("CheckEnemyTarget");
        InvokeRepeating("CheckEnemyTarget", 0.5f, 0.5f);
    }
    void CheckEnemyTarget()
    {
        damageSlow = damagePerLevel[levelIndex];
        // The repeat is not cancelled here, so the check keeps running until the next Fire
        // restarts it.
        if (!isFire || targetToFire == null || !gameObject.activeInHierarchy || !targetToFire.activeInHierarchy)
        {
            StopSlowLoop();
            cartridge.SetActive(false);
            SetOffObj(cartridge);
        }
    }

    /// <summary>
    /// This version only detaches the cartridge and hides nothing. When FireLaze1 stops the beam,
    /// it stays visible until CheckEnemyTarget hides it.
    /// </summary>
    protected override void SetOffObj(GameObject obj)
    {
        cartridge.transform.SetParent(null);
    }
    void CallSlowLoop()
    {
        SoundManager.instan.PlaySlowLoop(clipFire, fireCrackerIndex);
    }

    void StopSlowLoop()
    {
        SoundManager.instan.StopSlowLoop(clipFire, fireCrackerIndex);
    }

}
