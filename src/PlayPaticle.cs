/*
 * Freezes game time at Start and still plays particle effects. Update advances particle1 by
 * unscaled frame time whenever isPlay is set, because at time scale 0 it would otherwise stand
 * still. PlayPaticle1 activates all three systems and sets isPlay.
 */
using UnityEngine;

public class PlayPaticle : MonoBehaviour {

    [SerializeField]
    private ParticleSystem particle1;
	[SerializeField]
	private ParticleSystem particle2;
	[SerializeField]
	private ParticleSystem particle3;

    private bool isPlay;

	void Start () {                  
    	Time.timeScale = 0; 

		particle1.Stop();
    }

	void Update () {
		if(isPlay)
            {
                    particle1.Simulate(Time.unscaledDeltaTime, true, false);
            }
	}

	private void PlayPaticle1()
	{		
        particle1.gameObject.SetActive(true);
		particle2.gameObject.SetActive(true);
		particle3.gameObject.SetActive(true);

        isPlay = true;
        print("Play particle: " + isPlay);

        particle1.Simulate(Time.unscaledDeltaTime, true, false);
        particle1.Stop();
        particle1.Play();

    }
}
