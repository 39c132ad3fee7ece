/*
 * Turns a beam weapon on a single target. InforUpdate computes per-level damage and range from the
 * info table. Fire stretches the beam onto the target and starts a 0.05 s repeating tick, which
 * deals damage and re-stretches the beam until firing stops or either object goes inactive.
 */
using UnityEngine;

public class FireCrackerLaze : FireLaze, UpdateInforInterface {
	int indexFC = 3;

    protected override void Start()
    {
        InforUpdate();
        base.Start();
    }


    public void InforUpdate()
    {
        float multilType = GameData.GetLevelMultileFC(indexFC);
        // Each value is rounded and then divided by 100. For example, a table damage of 250 with
        // multipliers 1.5 and 1 gives Round(375)/100 = 3.75.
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
        cartridge = objCartrigde;
        RotationObj(cartridge, fireCreackerRotat[levelIndex]);
        ScaleToTarget(cartridge.transform, targetToFire);
        SetOnChileObj(cartridge);
        CallLazeLoop();
        cartridge.SetActive(true);
        // At 0.05 s per tick, the target takes damagePerLevel[levelIndex] twenty times a second.
        InvokeRepeating("FireLazeRepeat", 0.05f, 0.05f);
    }

    void FireLazeRepeat()
    {
        // Every stop condition ends here, so the loop sound, gun animation, beam and repeat all
        // stop together.
        if (!isFire || targetToFire == null || !gameObject.activeInHierarchy || !targetToFire.activeInHierarchy)
        {
            StopLazeLoop();
            OnOffAnimationGun("Off");
            cartridge.SetActive(false);
            CancelInvoke("FireLazeRepeat");
            return;
        }
        LossHeartTarget(damagePerLevel[levelIndex], targetToFire);
        ScaleToTarget(cartridge.transform, targetToFire);

    }

    void CallLazeLoop()
    {
        SoundManager.instan.PlayLazeLoop(clipFire, fireCrackerIndex);
    }

    void StopLazeLoop()
    {
        SoundManager.instan.StopLazeLoop(clipFire, fireCrackerIndex);
    }
}
