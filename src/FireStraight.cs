/*
 * Base class for burst-firing weapons. FireStraight1 runs each frame and starts a turn when the
 * turn timer expires. It then fires up to the level's shot count at spaced intervals and waits the
 * level's turn delay before the next turn.
 */
using UnityEngine;

public class FireStraight : ParentFireCreacker {


	[SerializeField]
	protected float[] timeDelayTurnGunEachLevel;

	[SerializeField]
	protected float[] timeDelayOneCartrigdeInTurn;

	[SerializeField]
	protected float[] numberCartrigdeOfTurnEachLevel;

	protected float timeTurnGun;
	protected float timeGun;
	protected bool isTurnGun;
	protected int numberCartrigde;

	protected virtual void Update(){
        ChooseFeature();
		CommonFireCreacker ();
		FireStraight1 ();
	}

	protected void FireStraight1(){

        if(!CheckEnemy())
        {            
            OnOffAnimationGun("Off");
            return;
        }

		// Levelling up drops any burst in progress and restarts the turn timer from now.
		if (isUpleveling) {
			numberCartrigde = 0;
			isTurnGun = false;
			timeTurnGun = Time.time;
			return;
		}

		if (isFire) {
			if (Time.time > timeTurnGun && !isTurnGun) {
				timeTurnGun = Time.time + timeDelayTurnGunEachLevel [levelIndex];
				numberCartrigde = 0;
				isTurnGun = true;
			}
			if(isTurnGun){
				if (Time.time > timeGun && numberCartrigde < numberCartrigdeOfTurnEachLevel[levelIndex]) {
					// Shot spacing is the smaller of the set delay and the turn delay split across
					// the shots, so a burst fits in one turn. For example, a 1.0 s turn with 4
					// shots and a 0.3 s delay gives 0.24975 s.
					timeGun = Time.time + (timeDelayOneCartrigdeInTurn [levelIndex] < (timeDelayTurnGunEachLevel[levelIndex] - 0.001f) / numberCartrigdeOfTurnEachLevel[levelIndex] ? timeDelayOneCartrigdeInTurn [levelIndex] : (timeDelayTurnGunEachLevel[levelIndex] - 0.001f) / numberCartrigdeOfTurnEachLevel[levelIndex]);
					numberCartrigde++;
                    OnOffAnimationGun("On");
					Fire ();
                    CallSoundFire();
				} else if (Time.time > (timeGun - timeGun / 2f)) {
                    OnOffAnimationGun("Off");
				}
				if (numberCartrigde >= numberCartrigdeOfTurnEachLevel [levelIndex]) {
					isTurnGun = false;
                    OnOffAnimationGun("Off");
                    timeTurnGun = Time.time + timeDelayTurnGunEachLevel[levelIndex];
				}
			}
		} else if (!isFire) {           
           OnOffAnimationGun("Off");
		}
    }

    protected void CallSoundFire()
    {
        SoundManager.instan.PlaySingle(clipFire);
    }

}
