/*
 * Base behaviour for a placed tower. On Start it pays its cost; while running it picks enemies
 * inside its range, turns toward them, and offers upgrade, sell, target-mode and hell-fire actions
 * through a shared menu. levelIndex runs from 0 to 4 and indexes the per-level arrays and the
 * per-level model, rotating part and shadow. CommonFireCreacker drives aiming: ChoseTarget fills
 * ListEnemyCollider and returns a target by mode, then Rotation turns smoothly until aligned and
 * then locks on, and only the locked phase sets isFire. Upgrades and hell-fire recharging run as
 * timed coroutines guarded by isUpleveling and isHellFiring. While the tower is selected,
 * UpdateParameter pushes its state to MenuButtonParameter every 0.4 s and ChooseFeature maps
 * clicks to actions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParentFireCreacker : MonoBehaviour {
	/// <summary>
	/// Display name passed to the menu by UpdateParameter.
	/// </summary>
	public string name;

	[HideInInspector]
	public int priceSell;
	[HideInInspector]
	public int moneyUpLevel;
	[HideInInspector]
	public int hellFire;
	/// <summary>
	/// Upgrades stop at 4, so the arrays are read at indices up to 4.
	/// </summary>
	public int levelIndex;
	protected int fireCrackerIndex;
	/// <summary>
	/// Target mode; ChoseTarget understands only "TargetNearest", "TargetWeak" and "TargetStrong",
	/// and any other value yields no target.
	/// </summary>
	public string nameTargetOldRotate="TargetNearest";

	[SerializeField] protected AudioClip clipFire;
	protected AudioClip clipUpLevel;
	protected AudioClip clipUpComplete;
	protected AudioClip clipHellFire;
	protected AudioClip clipButtonTargetNearest;
	protected AudioClip clipButtonTargetStrongest;
	protected AudioClip clipButtonTargetWeakest;
	protected AudioClip clipButtonSell;
	
	[SerializeField] protected float speedRotation;
	/// <summary>
	/// HoldHellfire adds 0.5 every 0.4 s starting at once, so 10 is reached on the 20th tick, about
	/// 7.6 s after the surge starts.
	/// </summary>
	protected float timeHoldHellfire=10;
	[SerializeField] protected float multiDamageHellfire=2;
	[SerializeField] protected int[] priceSellEachLevel;
	[SerializeField] protected int[] moneyUpEachLevel;
	[SerializeField] protected float[] damagePerLevel;
	[SerializeField] protected float[] sphereGunPerLevel;
	[SerializeField] protected float[] timeUpEachLevel;
	/// <summary>
	/// Seconds for a full hell-fire recharge at each level.
	/// </summary>
	[SerializeField] protected float[] timeHellfire;
	[SerializeField] protected GameObject effectUplevel;
	[SerializeField] protected GameObject sphereFire;
	[SerializeField] protected GameObject objectPictureHellFire;
	[SerializeField] protected GameObject objHellfire;
	[SerializeField]protected GameObject[] fireCreackerObject;
	[SerializeField]protected GameObject[] fireCreackerRotat;
	[SerializeField]protected GameObject[] fireCreackerShadow;
	[SerializeField] protected LayerMask enemyLayerMask;
    [SerializeField] protected TextMesh textPhanTramUpLevel;
	
	protected Camera cameraButton;
	protected Camera cameraZommMove;

    protected List<Collider2D> ListEnemyCollider =new List<Collider2D>();

	/// <summary>
	/// Counts towers placed on map 1; Sell tells the tutorial when it drops to zero.
	/// </summary>
	public static int numberFireCrackerCurrent;
	public bool isHellFiring;
	float holdHellfire;
	protected int hellFirePersend;

	public bool isUpleveling;

	/// <summary>
	/// Shadow positions for the five level variants; on a bonus map they are refreshed from
	/// arrayObj_Shadow markers.
	/// </summary>
	protected Vector3[] posSadow=new Vector3[5];
	protected GameObject[] arrayObj_Shadow=new GameObject[5];

	protected GameObject obj_LandToPut;
	protected GameObject obj_Distan;
	protected GameObject targetToFire;

	protected bool isFire;
	/// <summary>
	/// False while turning smoothly toward a target, true once locked and snapping each call.
	/// </summary>
	protected bool isTypeRotation;
	/// <summary>
	/// The target the smooth turn was aimed at; RotationFix locks only onto this same object.
	/// </summary>
	protected GameObject targetRotatOld;
	protected bool isSmootRotation;

	/// <summary>
	/// Margin on range checks. IsTargetInSights drops a target at range minus this, and ListEnemy
	/// searches a little further inside.
	/// </summary>
	protected float epsilon=0.01f;
	/// <summary>
	/// Extra reach passed to the second range check in CommonFireCreacker.
	/// </summary>
	protected float distanPluseSphereGunToRotate=0.86f;

	/// <summary>
	/// True while this tower's menu is selected; ChooseFeature reacts to clicks only then.
	/// </summary>
	protected bool isChosed;
	/// <summary>
	/// Handle of the running UpdateParameter, kept so a new selection stops the old loop first.
	/// </summary>
	Coroutine cor_UpdateParameter;
	protected RaycastHit hit;

	public static int fireCrackerIndexStatic=0;

	protected virtual void Start () {
        if(GameController.instan.mapIndex==1)
        {
            // Only map 1 keeps a live count of placed towers.
            numberFireCrackerCurrent++;
        }
		// The very first tower placed starts wave 10 and switches the wave button off.
		if(GameController.numberFireCreacker==0)
		{
			GameController.numberFireCreacker++;
			EnemyMoveController.instan.CallWave(10);
			ButtonGame.instan.CallFly();
			ButtonGame.instan.TextureButtonWaveOnOff("Off");
		}
		fireCrackerIndexStatic++;
		fireCrackerIndex=fireCrackerIndexStatic;
		clipUpLevel=SoundManager.instan.clipUpLevel;
		clipUpComplete=SoundManager.instan.clipUpComplete;
		clipHellFire=SoundManager.instan.clipHellFire;
		clipButtonTargetNearest=SoundManager.instan.clipButtonTargetNearest;
		clipButtonTargetStrongest=SoundManager.instan.clipButtonTargetStrongest;
		clipButtonTargetWeakest=SoundManager.instan.clipButtonTargetWeakest;
		clipButtonSell=SoundManager.instan.clipButtonSell;
		cameraButton=MenuButtonParameter.instan.cameraButton;
		cameraZommMove=MenuButtonParameter.instan.cameraZoomMove;

		// The menu values start at level 0, and placing costs moneyUpEachLevel[0].
		priceSell=priceSellEachLevel[0];
		moneyUpLevel=moneyUpEachLevel[0];

		GameController.instan.AddMoney(-moneyUpLevel,true);
        textPhanTramUpLevel.text = string.Empty;

		// Size the range sphere for level 0, then hide it until the tower is selected.
		SphereFire();
		sphereFire.SetActive(false);

		// fireCreackerShadow needs five entries, one per level.
		posSadow[0]=fireCreackerShadow[0].transform.position;
		posSadow[1]=fireCreackerShadow[1].transform.position;
		posSadow[2]=fireCreackerShadow[2].transform.position;
		posSadow[3]=fireCreackerShadow[3].transform.position;
		posSadow[4]=fireCreackerShadow[4].transform.position;

		// The tower starts selected, so ChooseFeature handles clicks immediately.
		isChosed=true;
	}

	protected void SphereFire()
	{
		// Divides the sprite's texture height by 200 and scales the sprite so that height matches
		// the level's range. Example: a 400 px texture gives 2, and a range of 3 gives scale 1.5.
		float heightTexSphereFire=sphereFire.GetComponent<SpriteRenderer>().sprite.texture.height/200f;
		float scal=sphereGunPerLevel[levelIndex]/heightTexSphereFire;
		sphereFire.transform.localScale=new Vector3(scal,scal,0);
	}

	/// <summary>
	/// Needs a full charge. The damage entry for the current level is multiplied in place.
	/// HellFireReset divides it back; UpLevel is blocked while isHellFiring and ChoseHellFire while
	/// isUpleveling, so both steps touch the same entry.
	/// </summary>
	public virtual void HellFire()
	{
		if(hellFire>=100&&!isHellFiring)
		{
			// Clamp, since a charge set elsewhere may exceed 100.
			hellFire=100;
			isHellFiring=true;
			damagePerLevel[levelIndex]*=multiDamageHellfire;
			objectPictureHellFire.SetActive(true);
			holdHellfire=0;
			// HoldHellfire runs at once and then every 0.4 s to time the surge.
			InvokeRepeating("HoldHellfire",0,0.4f);
		}
	}
    
	void HoldHellfire()
	{
		holdHellfire+=0.5f;
		// When the hold time is reached, stop ticking, undo the damage boost and begin recharging.
		if(holdHellfire>=timeHoldHellfire)
		{
			CancelInvoke("HoldHellfire");
			HellFireReset();
			holdHellfire=0;
		}
	}

	protected void HellFireReset()
	{
		objectPictureHellFire.SetActive(false);
		// Undoes the in-place multiply done by HellFire on the same level's entry.
		damagePerLevel[levelIndex]/=multiDamageHellfire;
		isHellFiring=false;
		hellFirePersend=0;

		CancelInvoke("HellFireReset");
		StartCoroutine(HellFirePersend());
	}
	
	/// <summary>
	/// Starts charging without touching damage; TimeDelayUplevel calls it when the tower reaches
	/// level 1, so charging begins with the first upgrade.
	/// </summary>
	protected virtual void HellFireStart()
	{
		isHellFiring=false;
		hellFirePersend=0;

		CancelInvoke("HellFireReset");
		StartCoroutine(HellFirePersend());
	}

	protected IEnumerator HellFirePersend()
	{
		// The ready icon stays hidden while charging.
		objHellfire.SetActive(false);
		// The pace is read once, so an upgrade mid-charge keeps the old pace. Example:
		// timeHellfire 20 gives 0.2 s per step and about 20 s from 0 to 100.
		float speedHellFire=timeHellfire[levelIndex]/100;
		do
		{
			// Charge takes the values 0 to 100 over 101 steps; the ready icon appears one step
			// after 100 is reached.
			hellFire=hellFirePersend;
			hellFirePersend++;
			yield return new WaitForSeconds(speedHellFire);
		}
		while(hellFirePersend<=100);
		objHellfire.SetActive(true);
	}

	public void UpLevel()
	{
		// Refused during a surge, at level 4, mid-upgrade, or without enough money for the current
		// level's price.
		if(!isHellFiring&&levelIndex<4&&!isUpleveling&&GameController.instan.GetMoney()>=moneyUpEachLevel[levelIndex])
		{
			CallSoundSingle(clipUpLevel);
			GameController.instan.AddMoney(-moneyUpEachLevel[levelIndex],true);
			isUpleveling=true;

			// Clearing the target makes CommonFireCreacker idle until the upgrade finishes.
			targetToFire=null;
			isSmootRotation=true;
			StartCoroutine(TimeDelayUplevel());
		}
	}

	protected IEnumerator TimeDelayUplevel()
	{
		// 100 steps of timeUpEachLevel/100 each. Example: 5 s gives 0.05 s per step while the text
		// counts 1% to 100%.
		float speedTimeUpLevel=timeUpEachLevel[levelIndex]/100;
		int timeIdex=1;
		do
		{
			textPhanTramUpLevel.text=timeIdex+"%";
			timeIdex++;
			yield return new WaitForSeconds(speedTimeUpLevel);
		}
		while (timeIdex<=100);
		
		CallSoundSingle(clipUpComplete);
		isUpleveling=false;

        textPhanTramUpLevel.text = string.Empty;
		// Turning the effect off and on restarts it even if it is still active.
		effectUplevel.SetActive(false);
		effectUplevel.SetActive(true);
		// The level rises only after the wait, so every per-level lookup during the countdown uses
		// the old level.
		levelIndex++;
		// The new rotating part takes the old one's angle so the gun does not jump.
		fireCreackerRotat[levelIndex].transform.rotation=Quaternion.Euler(0,0,fireCreackerRotat[levelIndex-1].transform.eulerAngles.z);
		fireCreackerObject[levelIndex - 1].SetActive(false);
		fireCreackerObject[levelIndex].SetActive(true);
		priceSell=priceSellEachLevel[levelIndex];
		moneyUpLevel=moneyUpEachLevel[levelIndex];
		SphereFire();
		if(levelIndex==1)
		{
			HellFireStart();
		}
	}
	
	/// <summary>
	/// Deactivates the tower rather than destroying it, then refunds the sell price of the current
	/// level.
	/// </summary>
	protected void Sell()
	{
        if(GameController.instan.mapIndex==1)
        {
            numberFireCrackerCurrent--;
            if(numberFireCrackerCurrent<=0)
            {
                numberFireCrackerCurrent=0;
                // The tutorial is told when no towers remain on map 1.
                Tutorial.instan.AddFireCrackerNotFix();
            }
        }
        
		isSmootRotation=true;
		gameObject.SetActive(false);
        GameController.instan.AddMoney(priceSellEachLevel[levelIndex],true);
    }

    protected void SetPosToBonus()
    {
        // The first call makes markers parented to GameData.objPutFireCracker at the tower and
        // shadow positions. Later calls copy the marker positions back, so the tower follows that
        // object when it moves.
        if (obj_LandToPut == null)
        {
            obj_LandToPut = new GameObject();
            obj_Distan = new GameObject();

            obj_LandToPut = GameData.objPutFireCracker;
            
            obj_Distan.transform.position = transform.position;
            obj_Distan.transform.SetParent(obj_LandToPut.transform);

            for (int i = 0; i < posSadow.Length; i++)
            {
                arrayObj_Shadow[i] = new GameObject();
                arrayObj_Shadow[i].transform.position = posSadow[i];
                arrayObj_Shadow[i].transform.SetParent(obj_LandToPut.transform);
            }
            
        }
        else
        {
            transform.position = obj_Distan.transform.position;

            for (int i = 0; i < posSadow.Length; i++)
            {
                posSadow[i] = arrayObj_Shadow[i].transform.position;
            }
        }
    }

	/// <summary>
	/// Meant to be called repeatedly. It follows the bonus platform, drops the target while
	/// upgrading, picks a new target by mode when none is live, and otherwise keeps tracking until
	/// the target leaves range.
	/// </summary>
	protected void CommonFireCreacker()
	{
        if(EnemyMoveController.instan.isMapBonus)
        {
            SetPosToBonus(); 
        }

		if(isUpleveling)
		{
			targetToFire=null;
			return;
		}

		if(targetToFire==null||!targetToFire.activeInHierarchy)
		{
			isFire=false;
			isSmootRotation=true;
			isTypeRotation=false;
			// String concatenation turns a null mode into an empty string, which selects nothing.
			targetToFire=ChoseTarget(""+nameTargetOldRotate);
		}
		else
		{
			// Tracking stops once the target is further than the range minus epsilon.
			if(!IsTargetInSights(-epsilon))
			{
				targetToFire=null;
				targetRotatOld=null;
				isFire=false;
			}
			else
			{
				Rotation(targetToFire);
				// The shadow is pinned to its stored position each tracking call.
				fireCreackerShadow[levelIndex].transform.position=posSadow[levelIndex];
                // Gives the enemy a callback that clears this tower's target.
                targetToFire.GetComponent<Enemy>().dele_CheckTargetNull=targetInSubway;
            }
			if(!IsTargetInSights(distanPluseSphereGunToRotate))
			{
				targetToFire=null;
			}
		}
	}

    protected void targetInSubway()
    {
        if (targetToFire != null)
            targetToFire =null;
    }

	/// <summary>
	/// dis shifts the range limit. Example: with range 3, a dis of -0.01 gives 2.99 and a dis of
	/// 0.86 gives 3.86. A null target always counts as out of sight.
	/// </summary>
	protected bool IsTargetInSights(float dis)
	{
		if(targetToFire==null||Vector2.Distance(targetToFire.transform.position, this.transform.position)>sphereGunPerLevel[levelIndex]+dis)
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	/// <summary>
	/// Smooth phase: once SmootRotation reports alignment and the target is in range, switch to
	/// locked. Locked phase: RotationFix snaps each call and falls back to smooth if the target
	/// changed.
	/// </summary>
	protected void Rotation(GameObject target)
	{
		if(!isTypeRotation)
		{
			if(SmootRotation(target))
			{
				if(IsTargetInSights(-epsilon))
					isTypeRotation=true;
			}
		}
		else
		{
			if(isTypeRotation)
			{
				if(!RotationFix(target))
				{
					isTypeRotation=false;
				}
			}
		}
	}

	protected bool RotationFix( GameObject target)
	{
		isSmootRotation=false;
		if( target == targetRotatOld)
		{
			// Atan2 gives the angle from +x, and subtracting 90 measures it from +y. Example: a
			// target straight right gives 0 - 90 = -90, which equals z 270; a target straight up
			// gives 0.
			float angle = Mathf.Atan2(target.transform.position.y - (this.transform.position).y, target.transform.position.x - (this.transform.position).x) * 180 / Mathf.PI - 90;
			Quaternion rot = Quaternion.Euler(0,0,angle);
			fireCreackerRotat[levelIndex].transform.rotation=rot;
			// The only place in the code shown that enables firing.
			if(!isFire)
				isFire=true;
			return true;
		}
		return false;
	}

	/// <summary>
	/// The target is pushed to z -20 so LookRotation gives an in-plane turn; the x and y tilt is
	/// then cleared. angleFromUp is the unsigned angle from +y. A target on the left should have z
	/// equal to angleFromUp; one on the right, 360 minus angleFromUp. A target straight to the right
	/// gives angleFromUp 90, so z should be 270.
	/// </summary>
	protected bool SmootRotation(GameObject target)
	{
		isSmootRotation=true;
		// Remembered so RotationFix locks only onto the target actually turned toward.
		targetRotatOld=target;
		isFire=false;

		Vector3 deffVec = transform.position - new Vector3(target.transform.position.x, target.transform.position.y, -20);
		Quaternion rot = Quaternion.LookRotation(deffVec, Vector3.forward);
		// Turns at most deltaTime times speedRotation degrees per call. Example: a speed of 180 at
		// 60 fps is 3 degrees per frame.
		fireCreackerRotat[levelIndex].transform.rotation=Quaternion.RotateTowards(fireCreackerRotat[levelIndex].transform.rotation, rot, Time.deltaTime*speedRotation);

		// Only the z angle is kept, so the part stays flat.
		fireCreackerRotat[levelIndex].transform.eulerAngles=new Vector3(0,0,fireCreackerRotat[levelIndex].transform.eulerAngles.z);

		float numberRotat=fireCreackerRotat[levelIndex].transform.eulerAngles.z;

		float angleFromUp=Vector3.Angle(new Vector3(target.transform.position.x, target.transform.position.y,transform.position.z) - new Vector3(transform.position.x,transform.position.y,transform.position.z), new Vector3(0,1,transform.position.z));

		if(target.transform.position.x<transform.position.x)
		{
			// Aligned when within 1.68 degrees of the expected z.
			if(Mathf.Abs(numberRotat-angleFromUp)<1.68f)
			{
				return true;
			}
		}
		else
		{
			if(Mathf.Abs(360-numberRotat-angleFromUp)<1.68f)
			{
				return true;
			}
		}
		return false;
	}

	protected bool CheckEnemy()
	{
		// With no live target, the gun animation stops and firing is turned off.
		if(targetToFire==null||!targetToFire.activeInHierarchy)
		{
			OnOffAnimationGun("Off");
			isFire=false;
			return false;
		}
		return true;
	}

	protected virtual void Fire()
	{
		// The base version only starts the gun animation.
		OnOffAnimationGun("On");
	}

	protected void OnOffAnimationGun(string on)
	{
		// Uses the current level's rotating part; without an Animator nothing happens, and any
		// value other than "On" turns the animation off.
		Animator anim = fireCreackerRotat[levelIndex].GetComponent<Animator>();
		if(anim)
		{
		if(on=="On")
		{
			anim.SetBool("isGun",true);
		}
		else
		{
			anim.SetBool("isGun",false);
		}
		}
	}

	protected void LossHeartTarget(float damage, GameObject enemy, int efx)
	{
		if(enemy)
		{
			Enemy enemyTarget=enemy.GetComponent<Enemy>();
			if(enemyTarget)
			{
				enemyTarget.LossHeartEnemy(damage);
				enemyTarget.EffectWhenCatrigded(efx);
				// The target is cleared whenever the hit enemy ends at or below zero, even if it
				// is not targetToFire.
				if(enemyTarget.heart<= 0)
				{
					targetToFire=null;
				}
			}
		}
	}
	protected void LossHeartTarget(float damage, GameObject enemy)
	{
		if(enemy)
		{
			Enemy enemyTarget=enemy.GetComponent<Enemy>();
			// Damage is applied only to a living enemy. A hit on an enemy already at zero clears
			// the target instead, so the killing hit does not clear it; the next call does.
			if(enemyTarget.heart>0)
			{
				enemyTarget.LossHeartEnemy(damage);
			}
			else
			{
				targetToFire=null;
			}
		}
	}

	public GameObject ChoseTarget(string name)
	{
		// The enemy list is refreshed and the mode stored on every call, so a call from outside
		// also changes the tower's mode.
		ListEnemy();
		nameTargetOldRotate=name;
		GameObject go=null;
		switch(name)
		{
			case "TargetNearest":
				go=TargetNearest();
				break;
			case "TargetWeak":
				go=TargetWeak();
				break;
			case "TargetStrong":
				go=TargetStrong();
				break;
		}

		return go;
	}
	 
	protected void ListEnemy()
	{
        // Searches at the range minus 0.11. Example: a range of 3 gives 2.89, inside the 2.99
        // tracking limit, so a new target is not dropped at once.
        ListEnemyCollider=new List<Collider2D>(Physics2D.OverlapCircleAll(transform.position, sphereGunPerLevel[levelIndex]-epsilon-0.1f, enemyLayerMask));
    }

	protected GameObject TargetNearest()
	{
		// -10 marks "none yet", since distances are never negative; strict less-than keeps the
		// earlier collider on ties.
		float numberClose=-10;
		GameObject objClose=null;
        foreach (var item in ListEnemyCollider)
        {
            if (item != null)
            {
                if (numberClose != -10)
                {
                    if (Vector2.Distance(item.gameObject.transform.position, transform.position) < numberClose)
                    {
                        numberClose = Vector2.Distance(item.gameObject.transform.position, transform.position);
                        objClose = item.gameObject;
                    }
                }
                else
                {
                    numberClose = Vector2.Distance(item.gameObject.transform.position, transform.position);
                    objClose = item.gameObject;
                }
            }
        }
        
		// If the nearest enemy has no heart left, the result is null rather than the next nearest.
		return CheckHeartTargetEnemy(objClose);
	}

	protected GameObject TargetWeak()
	{
		float numberWeakest=-10;
		GameObject objWeakest=null;
		foreach(var item in ListEnemyCollider)
		{
			if(item != null)
			{
				if(Vector2.Distance(item.transform.position,transform.position)<sphereGunPerLevel[levelIndex]-epsilon)
				{
					if(numberWeakest!=-10)
					{
						if(item.gameObject.GetComponent<Enemy>().heart<numberWeakest)
						{
							numberWeakest=item.gameObject.GetComponent<Enemy>().heart;
							objWeakest=item.gameObject;
						}
					}
					else
					{
						numberWeakest=item.gameObject.GetComponent<Enemy>().heart;
						objWeakest=item.gameObject;
					}
				}
			}
		}
        
		// A weakest enemy with heart at or below zero is rejected and the nearest is used instead.
		// Example: hearts 5, 0 and 8 pick the 0 one, which is rejected, so the nearest is
		// returned.
		GameObject go=CheckHeartTargetEnemy(objWeakest);
		return go == null ? TargetNearest() : go;
	}

	protected GameObject TargetStrong()
	{
		float numberStrongest=-10;
		GameObject objStrongest=null;
		foreach(var item in ListEnemyCollider)
		{
			if(item != null)
			{
				if(Vector2.Distance(item.transform.position,transform.position)<sphereGunPerLevel[levelIndex]-epsilon)
				{
					if(numberStrongest!=-10)
					{
						if(item.gameObject.GetComponent<Enemy>().heart>numberStrongest)
						{
							numberStrongest=item.gameObject.GetComponent<Enemy>().heart;
							objStrongest=item.gameObject;
						}
					}
					else
					{
						numberStrongest=item.gameObject.GetComponent<Enemy>().heart;
						objStrongest=item.gameObject;
					}
				}
			}
		}
        
		GameObject go=CheckHeartTargetEnemy(objStrongest);

		// Falls back to the nearest enemy when the strongest one has no heart left.
		return go == null ? TargetNearest() : go;
	}

	/// <summary>
	/// Returns null for a missing enemy or one with heart at or below zero.
	/// </summary>
	protected GameObject CheckHeartTargetEnemy(GameObject enemy)
    {
        if(enemy&&enemy.GetComponent<Enemy>().heart>0)
        {
            return enemy;
        }
        return null;
    }

	protected virtual  void OnMouseDown()
	{
		// Ignored during multi-touch, a pause to add hearts, the tutorial, or while the shop or
		// information board is open.
		if(Input.touchCount >= 2)
		{
			return;
		}
		
		if(ButtonGame.instan.isPauseGameToAddHeart)
		{
			return;
		}

		if(Tutorial.instan.isTutorial)
		{
			return;
		}
		if(ShopController.instan.isShopOn||BoardInformation.instan.gameObject.activeInHierarchy)
		{
			return;
		}

		// During the item-6 tutorial, only towers with an Item6 component can be selected.
		if(GameController.instan.isTutoItem6)
		{
			if(gameObject.GetComponent<Item6>()!=null)
			{
				ChooseItem6();
				isChosed=true;
				if (cor_UpdateParameter != null)
				{
					StopCoroutine(cor_UpdateParameter);
				}
				cor_UpdateParameter=StartCoroutine(UpdateParameter());

				OnOffSphereFire(1);
			}
		}
		else
		{
			isChosed=true;
			if (cor_UpdateParameter != null)
			{
				StopCoroutine(cor_UpdateParameter);
			}
			cor_UpdateParameter=StartCoroutine(UpdateParameter());

			OnOffSphereFire(1);
		}
	}

	/// <summary>
	/// The same selection steps as OnMouseDown, without its guards.
	/// </summary>
	protected void ClickTutorial()
	{
		isChosed=true;
		if (cor_UpdateParameter != null)
		{
			StopCoroutine(cor_UpdateParameter);
		}
		cor_UpdateParameter=StartCoroutine(UpdateParameter());

		OnOffSphereFire(1);
	}

	protected virtual void ChooseItem6()
	{

	}

	protected virtual void WhenClickFireItem6()
	{
	}


	protected void StopParameterUpdateTutorial()
	{
		StopUpdateParameter();
		MenuButtonParameter.instan.OnOffMenuButton(0);
	}

	/// <summary>
	/// Label sent to the menu; FiredItem6 switches it between "Loading" and "Click-&gt;Fire".
	/// </summary>
	string texFiedItem6="Hell Fire";
	protected virtual void FiredItem6(int perLoad)
	{
		// Sets the charge directly; isHellFiring becomes the opposite of isFire.
		hellFire=perLoad;
		if(isFire)
		{
			isHellFiring=false;
		}
		else
		{
			isHellFiring=true;
		}
		if(hellFire<100)
		{
			texFiedItem6="Loading";
		}
		else
		{
			texFiedItem6="Click->Fire";
		}
	}

    protected IEnumerator UpdateParameter()
    {
		while(true)
		{
			// At level 4 there is no next level, so the current damage is sent twice instead of
			// reading index 5. The damage sent includes any active hell-fire multiplier, since
			// HellFire multiplies the entry in place.
			if(levelIndex>=4)
			{
				MenuButtonParameter.instan.ParameterFireCracker(name, nameTargetOldRotate, priceSell,moneyUpLevel,isUpleveling,hellFire,isHellFiring,levelIndex,damagePerLevel[levelIndex],damagePerLevel[levelIndex],multiDamageHellfire, holdHellfire,texFiedItem6);
			}
			else
			{
				MenuButtonParameter.instan.ParameterFireCracker(name, nameTargetOldRotate, priceSell,moneyUpLevel, isUpleveling, hellFire,isHellFiring,levelIndex,damagePerLevel[levelIndex],damagePerLevel[levelIndex+1],multiDamageHellfire, holdHellfire,texFiedItem6);
			}
        	yield return new WaitForSeconds(0.4f);
		}
    }

	protected void ChooseFeature()
	{
		// Opening settings, the shop or the board deselects the tower and closes the menu.
		if(ButtonGame.instan.isSetting||ShopController.instan.isShopOn||BoardInformation.instan.gameObject.activeInHierarchy)
		{
			StopUpdateParameter();
			MenuButtonParameter.instan.OnOffMenuButton(0);
			return;
		}

		if(isChosed&&Input.GetMouseButtonDown(0))
		{
			// Menu buttons are found by a 3D raycast from the button camera and identified by
			// object name.
			Ray ray = cameraButton.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit))
			{ 
				string name=hit.collider.gameObject.name;
				switch(name)
				{
					case "ButtonSell":
					// Action buttons respond only when the menu button is within epsilon of
					// posMenuButtonAppear; sell is also blocked during the item-6 tutorial.
					if(Vector2.Distance(MenuButtonParameter.instan.menuButton.transform.position,MenuButtonParameter.instan.posMenuButtonAppear.position)<=epsilon)
               		 	if(!GameController.instan.isTutoItem6)
							SellFireCreaker();
					break;
					case "ButtonUpgrade":
					if(Vector2.Distance(MenuButtonParameter.instan.menuButton.transform.position,MenuButtonParameter.instan.posMenuButtonAppear.position)<=epsilon)
               		 	UpgreadeFireCeraker();
					break;
					case "ButtonHellFire":
							if(Vector2.Distance(MenuButtonParameter.instan.menuButton.transform.position,MenuButtonParameter.instan.posMenuButtonAppear.position)<=epsilon)
							{
								WhenClickFireItem6();
								ChoseHellFire();
							}
					break;
					// Target-mode buttons have no position check.
					case "ButtonTargetNearest":
					ChoseTargetNearest();
					break;
					case "ButtonTargetStrong":
					ChoseTargetStrongest();
					break;
					case "ButtonTargetWeakest":
					ChoseTargetWeakest();
					break;
				}
			}
			else
			{
				// A click that misses the buttons keeps the selection during tutorials.
				if(Tutorial.instan.isTutorial||GameController.instan.isTutoItem6)
					return;
				Ray ray1 = cameraZommMove.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray1, out hit))
				{ 
					// Clicking this tower again changes nothing. Another object deselects it, and
					// only item8_Pedestal or Item7 also close the menu.
					if(!hit.collider.gameObject.Equals(this.gameObject))
					{
						if(hit.collider.gameObject.name.Equals("item8_Pedestal")||hit.collider.gameObject.name.Equals("Item7"))
						{
							StopUpdateParameter();
							MenuButtonParameter.instan.OnOffMenuButton(0);
						}
						else
						{
							print("Stop parameter");
							StopUpdateParameter();
						}
					}
				}
				else
				{
					// Clicking empty space deselects the tower and closes the menu.
					StopUpdateParameter();
					MenuButtonParameter.instan.OnOffMenuButton(0);
				}
			}
		}
	}

	/// <summary>
	/// Deselects the tower, hides the range sphere and stops the menu refresh.
	/// </summary>
	void StopUpdateParameter()
	{
		isChosed=false;
		OnOffSphereFire(0);
		if (cor_UpdateParameter != null)
		{
			StopCoroutine(cor_UpdateParameter);
		}
	}

	public void OnOffSphereFire(int on)
	{
		// 1 shows the range sphere; any other value hides it.
		if(on==1)
		{
			sphereFire.SetActive(true);
		}
		else
		{
			sphereFire.SetActive(false);
		}
	}

	protected void SellFireCreaker()
	{
		// Selling is blocked during the tutorial.
		if(Tutorial.instan.isTutorial)
			return;
		Sell();	
		CallSoundSingle(clipButtonSell);
		StopUpdateParameter();
		MenuButtonParameter.instan.OnOffMenuButton(0);
	}

	protected void UpgreadeFireCeraker()
	{
		// Blocked during the hell-fire tutorial and during a surge; the menu closes before the
		// upgrade is tried.
		if(!Tutorial.instan.isTutorialHellFireTarget)
		{
			if(!isHellFiring)
			{
				StopUpdateParameter();
				MenuButtonParameter.instan.OnOffMenuButton(0);
				MenuButtonParameter.instan.PateColorTextNormal(MenuButtonParameter.instan.textUpgrade);
				if(GameController.instan.mapIndex==1)
				{
					// On map 1 the tutorial is told before UpLevel, even if UpLevel then refuses.
					UpgreadeTutorial(TypeTutorial.Updated);
				}
				UpLevel();		
			}
		}
	}

    protected virtual void UpgreadeTutorial(TypeTutorial typeTutorial)
    {
    }
	protected void ChoseHellFire()
	{
		// Only when fully charged, not already surging and not upgrading.
		if(hellFire>99)
		{
			if(!isHellFiring&&!isUpleveling)
			{
				// Hides the ready icon that HellFirePersend showed.
				objHellfire.SetActive(false);
				CallSoundSingle(clipHellFire);
				HellFire();
				if(GameController.instan.mapIndex==1)
				{
					UpgreadeTutorial(TypeTutorial.Hellfired);
				}
				MenuButtonParameter.instan.PateColorTextNormal(MenuButtonParameter.instan.textHellFire);
			}
		}
	}

	protected void ChoseTargetNearest()
	{
		nameTargetOldRotate="TargetNearest";
		CallSoundSingle(clipButtonTargetNearest);
		PateColorTarget(MenuButtonParameter.instan.textTargetNearest);
		// Clearing the target makes the next CommonFireCreacker call choose by the new mode; the
		// same applies to the two methods below.
		targetToFire=null;
	}

	protected void ChoseTargetStrongest()
	{
		nameTargetOldRotate="TargetStrong";
		CallSoundSingle(clipButtonTargetStrongest);
		PateColorTarget(MenuButtonParameter.instan.textTargetStrongest);
		targetToFire=null;
	}

	protected void ChoseTargetWeakest()
	{
        // Only this mode notifies the tutorial on map 1.
        if (GameController.instan.mapIndex == 1)
        {
            UpgreadeTutorial(TypeTutorial.Chosetargeted);
        }
        nameTargetOldRotate="TargetWeak";
		CallSoundSingle(clipButtonTargetWeakest);
		PateColorTarget(MenuButtonParameter.instan.textTargetWeak);
		targetToFire=null;
	}

	protected void PateColorTarget(TextMesh textColor)
	{
		// Clears every target label's highlight before marking the chosen one.
		MenuButtonParameter.instan.ResetColorTextTarget();
		MenuButtonParameter.instan.PateColorTextCanChose(textColor);
	}
	
	void CallSoundSingle(AudioClip c)
	{
		SoundManager.instan.PlaySingle(c);
	}
}
