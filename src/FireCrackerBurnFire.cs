/*
 * A burning-fire tower, item index 5, built on FireLaze. Its per-level damage and range come from
 * the configured stats, scaled by the level multiplier and divided by 100. Firing shows the flame
 * object on the tower and starts a looping sound. After a 0.5 s delay it damages the current
 * target every 0.05 s until firing stops or the target or tower becomes inactive. That stop
 * condition also halts the sound, the gun animation and the flame.
 */
using UnityEngine;

public class FireCrackerBurnFire : FireLaze, UpdateInforInterface
{
    int indexFC = 5;
    protected override void Start()
    {
        // Stats are filled in before base.Start runs.
        InforUpdate();
        base.Start();
    }
    public void InforUpdate()
    {
        float multileLevel = GameData.GetLevelMultileFC(indexFC);
        for (int i = 0; i < damagePerLevel.Length; i++)
        {
            // Rounds first and then divides by 100: base 250, multiplier 1.2, damage multiplier 1
            // gives Round(300)/100 = 3.
            damagePerLevel[i] = (Mathf.Round(SetInformation.getInforFC(indexFC).lis_Damage[i] * multileLevel * GameData.GetMultileDamage(indexFC))) / 100f;
        }
        for (int i = 0; i < sphereGunPerLevel.Length; i++)
        {
            sphereGunPerLevel[i] = Mathf.Round(SetInformation.getInforFC(indexFC).lis_Ranger[i] * multileLevel) / 100f;
        }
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
        cartridge.transform.SetParent(gameObject.transform);
        cartridge.transform.position = transform.position;
        RotationObj(cartridge, fireCreackerRotat[levelIndex]);
        SetOnChileObj(cartridge);
        CallBurnFireLoop();
        cartridge.SetActive(true);
        // About 20 ticks per second, so the damage per second is 20 times
        // damagePerLevel[levelIndex].
        InvokeRepeating("FireBurnRepeat", 0.5f, 0.05f);
    }
    private void FireBurnRepeat()
    {
        if (!isFire || targetToFire == null || !gameObject.activeInHierarchy || !targetToFire.activeInHierarchy)
        {
            StopBurnFireLoop();
            OnOffAnimationGun("Off");
            cartridge.SetActive(false);
            // Cancelling from inside the callback stops the repeat that Fire started; each call to
            // Fire starts a new one.
            CancelInvoke("FireBurnRepeat");
            return;
        }
        LossHeartTarget(damagePerLevel[levelIndex], targetToFire);
    }
    protected override void SetOffObj(GameObject obj)
    {
        // Only detaches the flame from the tower and does not hide it; hiding happens in
        // FireBurnRepeat.
        cartridge.transform.SetParent(null);
    }
    void CallBurnFireLoop()
    {
        SoundManager.instan.PlayBurnFireLoop(clipFire, fireCrackerIndex);
    }
    void StopBurnFireLoop()
    {
        SoundManager.instan.StopBurnFireLoop(clipFire, fireCrackerIndex);
    }
}
