/*
 * Runs a flying unit that detaches from and disables its parent, then moves along its local up
 * axis each frame. While within sphereFireFlight of the clicked point, it releases one pooled
 * cartridge per timePluseCartrige at a random spot near that point. It turns itself off 18 s after
 * Start, or sooner if its last cartridge went out more than 5 s before then.
 */
using UnityEngine;

public class Fly: MonoBehaviour {

	[HideInInspector]
	public Vector3 posWhenClickUp;

	[SerializeField]
	AudioClip clipFlyFly;

	[SerializeField]
	float speedMoveFlight;

	[SerializeField]
	float sphereFireFlight;

	[SerializeField]
	float speedMoveCartrigdeFlight;

	[SerializeField]
	float damageCartrigdeFlight;

	[SerializeField]
	float timePluseCartrige;

	[SerializeField]
	GameObject[] cartrigdeFlightObject;

	int countCartrigded;

	float timeNextCartrigde;

	bool isOutOfCartrigde;

    [SerializeField]
    float minDistan = -0.6f;

    [SerializeField]
    float maxDistan = 0.8f; 

	// Use this for initialization
	void Start () {
        GameObject parentObj = transform.parent.gameObject;
		gameObject.transform.SetParent (null);
        // The parent is captured before detaching, because after SetParent(null) transform.parent
        // no longer leads to it.
        parentObj.SetActive(false);
		CallSoundPlaySingle (clipFlyFly);
		Invoke ("SetOffThis", 18);
	}
	// Update is called once per frame
	void Update () {
        transform.Translate(Vector2.up * speedMoveFlight * Time.deltaTime);
		if (isOutOfCartrigde)
			return;
		if (countCartrigded >= cartrigdeFlightObject.Length) {
            print("Het ten lua");
            Invoke("SetOffThis", 5);
			isOutOfCartrigde = true;
			return;
		}

		if (Vector2.Distance (transform.position, posWhenClickUp) < sphereFireFlight) {
			if(Time.time>timeNextCartrigde && countCartrigded<cartrigdeFlightObject.Length ){
				timeNextCartrigde=Time.time+timePluseCartrige;
                CartrigdeFly cartrigde = cartrigdeFlightObject[countCartrigded].GetComponent<CartrigdeFly>();
				cartrigde.speedMove=speedMoveCartrigdeFlight;
				cartrigde.posTarget=RandomTargetToCartrigde(posWhenClickUp);
				cartrigde.damage=damageCartrigdeFlight;
				cartrigdeFlightObject[countCartrigded].SetActive(true);
                // The cartridge is detached so it neither follows this unit nor is hidden along
                // with it.
                cartrigdeFlightObject [countCartrigded].transform.SetParent (null);
				countCartrigded++;
			}
		}
	}

	void SetOffThis(){
		gameObject.SetActive (false);
	}

    Vector3 RandomTargetToCartrigde(Vector3 posWhenClickUp)
    {
        Vector3 target = posWhenClickUp;

        // Each axis gets an offset between minDistan and maxDistan, by default -0.6 to 0.8. Hits
        // therefore lean up and right by 0.1 on average.
        return new Vector3(target.x + Random.Range(minDistan, maxDistan), target.y + Random.Range(minDistan, maxDistan), target.z);
    }

    void CallSoundPlaySingle(AudioClip c)
    {
        SoundManager.instan.PlaySingle(c);
    }
}
