/*
 * Fires chained lightning from a 0.05 s repeating tick. State1 strikes the main target, State2
 * gathers other Enemy-layer colliders around it, and State3 sends chain rays from the target to
 * them. It falls back to State4 to hide only the chain rays, or to State5 to shut everything down.
 * Each isStateRun flag is cleared on entering its state and set again on a normal exit.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireCrackerLightning : FireLaze, UpdateInforInterface{
    int indexFC = 6;

    /// <summary>
    /// For each level, this is the total ray count including the main ray; State3 fills slots 1 up
    /// to one less than this value.
    /// </summary>
    [SerializeField]
    int[] numberCartrigdeLightEachLevel;

    /// <summary>
    /// For each level, this is the radius around the main target that is searched for chain
    /// victims.
    /// </summary>
    [SerializeField]
    float[] sphereCartrideLight;

	/// <summary>
	/// Slot 0 is the main ray and slots 1 onward are chain rays; each slot is filled lazily, in
	/// order, from the cartridge's first child (filled slots have left it or gone to its end).
	/// </summary>
	GameObject[] rayLight=new GameObject[10];

    LayerMask nameLayerEnemy;

    List<Collider2D> listEnemy = new List<Collider2D>();


    bool isStateRun1;
    bool isStateRun2;
    bool isStateRun3;
    bool isStateRun4;
    bool isStateRun5;
	bool isStartFire;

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
        nameLayerEnemy = LayerMask.GetMask("Enemy");
        base.Fire();
		cartridge = objCartrigde;
        cartridge.SetActive(true);
        RotationObj(cartridge, fireCreackerRotat[levelIndex]);
        CallLightLoop();

		if (!isStartFire) {
			isStartFire = true;
		}
		InvokeRepeating ("FireRepeat", 0.0f, 0.05f);
    }
	void FireRepeat(){
		// Fire sets isStartFire and this class never clears it, so after the first Fire the guard
		// passes on every tick.
		if (isStartFire || (isStateRun1 && isStateRun2 && isStateRun3 && isStateRun4 && isStateRun5)) {
            if (!isFire || targetToFire == null || !gameObject.activeInHierarchy || !targetToFire.activeInHierarchy)
            {
                State5();
                return;
            }
            State1();
		}
	}

    /// <summary>
    /// Full stop: every ray slot, the main one included, goes back under the cartridge at its
    /// origin and is hidden. The tick is then cancelled, so the next Fire starts from a clean
    /// state.
    /// </summary>
    void State5()
    {
        isStateRun5 = false;
        StopLightLoop();
        OnOffAnimationGun("Off");
        for (int i = 0; i < rayLight.Length; i++)
        {
            if (rayLight[i] != null)
            {
                rayLight[i].transform.SetParent(cartridge.transform);
                rayLight[i].transform.localPosition = new Vector3(0, 0, 0);
                rayLight[i].SetActive(false);
            }
        }

        CancelInvoke("FireRepeat");
		isStateRun5 = true;
    }

    /// <summary>
    /// Hides only the chain rays (slots from 1) and empties the victim list, so the main ray keeps
    /// striking.
    /// </summary>
    void State4()
    {
        isStateRun4 = false;
        for (int i = 1; i < rayLight.Length; i++)
        {
            if (rayLight[i] != null)
            {
                rayLight[i].transform.SetParent(cartridge.transform);
                rayLight[i].transform.localPosition = new Vector3(0, 0, 0);
                rayLight[i].SetActive(false);
            }
        }
        listEnemy.Clear();
		isStateRun4 = true;
    }

    void State1()
    {
        isStateRun1 = false;
        // The ray is zeroed locally first so it starts at the cartridge's position. It is then
        // detached so that later cartridge rotation does not move it.
        if (rayLight[0] == null)
        {
            rayLight[0] = cartridge.transform.GetChild(0).gameObject;
            rayLight[0].transform.localPosition = new Vector3(0, 0, 0);
            rayLight[0].transform.SetParent(null);
        }

        RotationScaleFlowTarget(rayLight[0].transform, targetToFire);
        rayLight[0].SetActive(true);
        LossHeartTarget(damagePerLevel[levelIndex], targetToFire);
        // The target is checked again after damage; if it is null by now, everything shuts down
        // instead of chaining.
        if (targetToFire == null)
        {
            State5();
            return;
        }
        State2();
		isStateRun1 = true;
    }

    void State2()
    {
		isStateRun2 = false;
        if (targetToFire == null)
        {
            State5();
            return;
        }
        listEnemy.Clear();
        if(targetToFire!=null)
        listEnemy = new List<Collider2D>(Physics2D.OverlapCircleAll(targetToFire.transform.position, sphereCartrideLight[levelIndex], nameLayerEnemy));
        // With the main target alone, State3 finds no one and State4 hides the chain rays.
        if (listEnemy.Count > 0)
        {
            foreach (Collider2D e in listEnemy)
            {
                // Only the main target's own collider is removed. The break stops the foreach
                // right after the list is changed.
                if (e.gameObject == targetToFire)
                {
                    listEnemy.Remove(e);
                    break;
                }
            }
            State3();
        }
		isStateRun2 = true;
    }

    void State3()
    {
		isStateRun3 = false;
        if (targetToFire == null)
        {
            State5();
            return;
        }
        if (listEnemy.Count == 0)
        {
            State4();
            return;
        }
        // All chain rays are hidden first, so a tick with fewer victims than the previous one
        // leaves no stale rays showing.
        for (int i = 1; i < rayLight.Length; i++)
        {
            if (rayLight[i] != null)
            {
                rayLight[i].transform.SetParent(cartridge.transform);
                rayLight[i].transform.localPosition = new Vector3(0, 0, 0);
                rayLight[i].SetActive(false);

            }
        }
        // Ray i goes to listEnemy[i - 1], so a count of 3 gives at most 3 chain rays.
        for (int i = 1; i < numberCartrigdeLightEachLevel[levelIndex]; i++)
        {
            // Stops once every victim has a ray. For example, with 2 victims and a level count of
            // 4, i reaches 3 and returns after rays 1 and 2.
            if (i > listEnemy.Count)
            {
				isStateRun3 = true;
                return;
            }
            if (rayLight[i] == null)
            {
                rayLight[i] = cartridge.transform.GetChild(0).gameObject;
                rayLight[i].transform.SetParent(null);

            }
            if(targetToFire==null)
            {
             State5();
             return;
            }
            Collider2D e = listEnemy[i - 1];
            // A victim that is gone, has heart under 0.01, or is more than 2.4 units from the main
            // target ends the chain for this tick and hides all chain rays.
            if (e == null || !e.gameObject.activeInHierarchy || e.gameObject.GetComponent<Enemy>().heart<0.01f||Vector2.Distance(e.gameObject.transform.position,targetToFire.transform.position)>2.4f)
            {
                State4();
                return;
            }
            
            // Each chain ray starts at the main target and is aimed and stretched toward its
            // victim.
            rayLight[i].transform.position = targetToFire.transform.position;
                RotationScaleFlowTarget(rayLight[i].transform, e.gameObject);
                rayLight[i].SetActive(true);
                LossHeartTarget(damagePerLevel[levelIndex], e.gameObject);

            // Checked again after damage, so a victim killed by this ray loses its ray at once.
            if (e == null || !e.gameObject.activeInHierarchy || e.gameObject.GetComponent<Enemy>().heart<0.01f||Vector2.Distance(e.gameObject.transform.position,targetToFire.transform.position)>2.4f)
            {
                State4();
                return;
            }
        }
		isStateRun3 = true;
    }

    void CallLightLoop()
    {
        SoundManager.instan.PlayLightLoop(clipFire, fireCrackerIndex);
    }

    void StopLightLoop()
    {
        SoundManager.instan.StopLightLoop(clipFire, fireCrackerIndex);
    }
}
