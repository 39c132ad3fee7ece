/*
 * Deals direct damage on each shot of the inherited burst cycle. On map 1 it also runs a
 * click-driven tutorial whose progress is held in the static clickIndex, shared by all instances.
 * Clicking the pointed-at instance advances 0→1 (upgrade step), 2→3 (hellfire step) and 4→5
 * (target step). The steps 1→2 and 3→4 are made by delayed checks that Fire schedules, and they
 * pass once the enemies in range suit the next lesson. Static flags let those checks stop
 * parameter updates and pending TargetWeakest calls on every instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class FireCrackerNormal : FireStraight, UpdateInforInterface {

    int indexFC = 1;

	public static int clickIndex = 0;

    static bool isStopParaTutorialStatic;

    /// <summary>
    /// This per-instance latch makes each instance call StopParameterUpdateTutorial once each time
    /// the static flag turns on.
    /// </summary>
    bool isStopParaNoStatic=true;

    static bool isCancelInvoWeakest;


    public void InforUpdate()
    {
        float multilType = GameData.GetLevelMultileFC(indexFC);
        for (int i = 0; i < damagePerLevel.Length; i++)
            damagePerLevel[i] = Mathf.Round(SetInformation.getInforFC(indexFC).lis_Damage[i] * multilType * GameData.GetMultileDamage(indexFC)) / 100f;
        for (int i = 0; i < sphereGunPerLevel.Length; i++)
            sphereGunPerLevel[i] = Mathf.Round(SetInformation.getInforFC(indexFC).lis_Ranger[i] * multilType) / 100f;
        SphereFire();
    }

    protected override void Start()
    {
        InforUpdate();
        base.Start();
        // Only a fresh tutorial state on map 1 resets the tutorial and points the hand at this
        // instance.
        if (clickIndex == 0 && GameController.instan.mapIndex == 1)
        {
            Tutorial.instan.ResetFix();
            isStopParaTutorialStatic = false;
            isCancelInvoWeakest = false;
			clickIndex =0;
            GameController.instan.OffHand();
            Tutorial.instan.ClickIndex(TypeTutorial.ChoseFirecracker, transform.position);
        }

    }
    protected override void Update()
    {
        base.Update();
        if (GameController.instan.mapIndex == 1)
        {

            if (isStopParaTutorialStatic&&  isStopParaNoStatic)
            {
                StopParameterUpdateTutorial();
                isStopParaNoStatic = false;
            }
            if (!isStopParaTutorialStatic) 
            {
                isStopParaNoStatic = true;
            }

            // Unlike the latch above, this calls StopParameterUpdateTutorial on every frame while
            // a tutorial item is chosen.
            if (Tutorial.instan.isTutorial && Tutorial.instan.choseItemIndex!=0)
            {
                StopParameterUpdateTutorial();
            }

            // TargetWeakest sets this flag, so once the weakest-target step passes, every instance
            // drops its pending check.
            if (isCancelInvoWeakest) 
            {
                CancelInvoke("TargetWeakest");
            }

        }

    }
    protected override void OnMouseDown()
    {

        if (GameController.instan.mapIndex == 1)
        {
            if (clickIndex == 0)
            {
                if (Tutorial.instan.isTutorial)
                {
                    // A click counts for the tutorial only when the hand sits on this instance,
                    // within 0.1 units.
                    if (Vector2.Distance(transform.position, Tutorial.instan.obj_Hand.transform.position) < 0.1f)
                    {
                        clickIndex = 1;
                        ClickTutorial();
                        Tutorial.instan.ClickIndex(TypeTutorial.Update);
                    }
                }
                else
                {
                    base.OnMouseDown();
                }
            }
			else if (clickIndex == 2)
			{
				if(Tutorial.instan.isTutorial)
				{
					if (Vector2.Distance(transform.position, Tutorial.instan.obj_Hand.transform.position)<0.1f)
					{
						clickIndex =3;
						ClickTutorial();
                        isStopParaTutorialStatic = false;
                        Tutorial.instan.ClickIndex(TypeTutorial.Hellfire);
					}
				}
				else
				{
					base.OnMouseDown();
				}
			}
			else if (clickIndex == 4)
			{
				if(Tutorial.instan.isTutorial)
				{
					if (Vector2.Distance(transform.position, Tutorial.instan.obj_Hand.transform.position)<0.1f)
					{
						clickIndex =5;
						ClickTutorial();
						Tutorial.instan.ClickIndex(TypeTutorial.Chosetarget);
						Tutorial.instan.TutorialItem();
					}
				}
				else
				{
					base.OnMouseDown();
				}
			}

        }

        if (!Tutorial.instan.isTutorial)
        {
            isCancelInvoWeakest = false;
            base.OnMouseDown();
        }
        GameData.indexChooseFC = indexFC;
    }

    protected override void Fire()
    {
        
            base.Fire();
			LossHeartTarget (damagePerLevel [levelIndex], targetToFire, 0);
        if (GameController.instan.mapIndex == 1)
        {

        if (clickIndex == 1)
        {
            // The hellfire check runs 1 s after the shot and re-tests the charge and firing state
            // at that point.
            if (hellFirePersend >= 100 && !isHellFiring)
            {
                Invoke("CheckTargetTutorialHellfire", 1);
            }
        }
        else if (clickIndex == 3) 
        {
            Invoke("TargetWeakest", 0.86f);
        }

        }
    }

    void TargetWeakest()
    {

        if (clickIndex == 3)
        {
            // The radius is shrunk by epsilon and a further 0.1, so only enemies well inside range
            // count.
            List<Collider2D> ls = new List<Collider2D>(Physics2D.OverlapCircleAll(transform.position, sphereGunPerLevel[levelIndex] - epsilon-0.1f, enemyLayerMask));
            if (ls.Count >= 2)
            {
                for (int i = 0; i < ls.Count; i++)
                {
                    if (targetToFire != null && ls[i] != null)
                    {
                        // The step passes once any enemy in range has more than 100 less heart
                        // than the current target, e.g. 40 against a target at 150.
                        if (ls[i].gameObject.GetComponent<Enemy>().heart - targetToFire.GetComponent<Enemy>().heart < -100f)
                        {
                            isStopParaTutorialStatic = true;
                            isCancelInvoWeakest = true;
                            Tutorial.instan.ClickIndex(TypeTutorial.ChoseFirecracker, transform.position);
                            clickIndex = 4;
                            return;
                        }

                    }
                    else
                    {
                        // A null target or a null entry ends the search for this call.
                        return;
                    }
                }
            }
        }
    }

    void CheckTargetTutorialHellfire()
    {
        if (hellFirePersend >= 100 && !isHellFiring)
        {
            List<Collider2D> ls = new List<Collider2D>(Physics2D.OverlapCircleAll(transform.position, sphereGunPerLevel[levelIndex] - epsilon-0.1f, enemyLayerMask));
            if (ls.Count >= 3)
            {
                int count = 0;
                for (int i = 0; i < ls.Count; i++)
                {
                    // Counts enemies above 88 heart. The third one found passes the step, provided
                    // the tutorial is still at step 1.
                    if (ls[i].gameObject.GetComponent<Enemy>().heart > 88)
                    {
                        count++;
                    }
                    if (count > 2 && clickIndex == 1)
                    {
                        isStopParaTutorialStatic = true;
                        Tutorial.instan.ClickIndex(TypeTutorial.ChoseFirecracker, transform.position);
                        clickIndex = 2;
                        return;
                    }
                }
            }
        }
    }
    protected override void UpgreadeTutorial(TypeTutorial typeTutorial)
    {
        // Before step 4, the target-chosen event is swallowed. From step 4 on, the hellfire-done
        // and upgrade-done events are swallowed instead. Every other event is passed to the
        // tutorial.
        if (clickIndex < 4)
        {
            if (typeTutorial == TypeTutorial.Chosetargeted)
            {
                return;
            }
        }
        else
        {
            if (typeTutorial == TypeTutorial.Hellfired || typeTutorial == TypeTutorial.Updated)
            {
                return;
            }


        }
        Tutorial.instan.ClickIndex(typeTutorial);
    }
}
