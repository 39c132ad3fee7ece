/*
 * Drives one object in one of three ways, chosen once in Start. If isMove is set, SetSpeed picks a
 * random road from RoundControllerFireCracker and MoveByList walks it back and forth. Otherwise
 * Rotate(float) swings the z angle between limits when angleMax is nonzero, or Rotate() spins with
 * a speed that ramps between bounds. Both rotation loops also pin the optional shadow objects to
 * their anchor transforms on every tick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Tuning for the rotation modes. timeWaitVelocity0 is the pause length, and timeWaitVelocityMax is
/// the interval that gates direction changes in Rotate().
/// </summary>
[System.Serializable]
public class RotateLand
{
	public float rotateVelocityMin;
	public float rotateVelocityMax;
	public float timeWaitVelocity0;
	public float timeWaitVelocityMax;
	public float angleMax;
	public float angleMin;

	public Transform pos_Shadow1;
	public Transform pos_Shadow2;
	public GameObject objShadow1;
	public GameObject objShadow2;

	public float speedRotate = 0.01f;
}

public class LandMove : MonoBehaviour {
	[SerializeField]private int roadIndex;
	[SerializeField] private bool isMove;
	[Range(0,8)][SerializeField]private float speedMove;
	[Range(0,0.48f)][SerializeField]private float speedRotate;
	[SerializeField]private RotateLand rotateLand;

	Coroutine moveByLis_Cor;

	float speedOld;

	void Start(){
		if (isMove) {
			SetSpeed (speedMove);
		} else {
			if (rotateLand.angleMax != 0) {
				StartCoroutine(Rotate(rotateLand.angleMax));
			} else {
				StartCoroutine(Rotate ());
			}
		}
	}

	//---------- Move Child Song Nuoc
	public void SetSpeed(float speed_Float)
	{
		// Restarts movement only when the speed differs from the last call and is at least 0.01. A
		// lower value stops any running walk. speedOld is stored in every case, so repeating the
		// same speed does nothing.
		if (speed_Float != speedOld && speed_Float >= 0.01f) 
		{
			if (moveByLis_Cor != null) {
				StopCoroutine (moveByLis_Cor);
				moveByLis_Cor = null;
			}

			int numberRoadChild = RoundControllerFireCracker.instan.numberRoadRandom + 1;
			// Each road occupies a block of numberRoadRandom+1 consecutive paths (the original and
			// its copies). With 20 copies and roadIndex 2, the index falls in 42 to 62.
			int index = Random.Range(numberRoadChild * roadIndex, numberRoadChild * (roadIndex+1));

			List<Vector3> posPointList = RoundControllerFireCracker.instan.GetPointOnRoad (index);
			// These are the DrawPath's own lists. If the controller has not filled them yet, empty
			// lists come back and the walk only waits.
			List<float> angleList = RoundControllerFireCracker.instan.GetRotateZ (index);
			moveByLis_Cor = StartCoroutine (MoveByList (posPointList, angleList, speed_Float));
		}else if(speed_Float < 0.01f && moveByLis_Cor != null){
			StopCoroutine (moveByLis_Cor);
			moveByLis_Cor = null;
		}
		speedOld = speed_Float;
	}

	/// <summary>
	/// speedRx is the z step added per tick. It changes by speedRotate per second between
	/// rotateVelocityMin and rotateVelocityMax.
	/// </summary>
	private IEnumerator Rotate()
	{
		float timeRotate = 0;
		float countTimeRxy = 0;
		float speedRx = 0;

		int directionRotate = 1;
		yield return new WaitForSeconds (rotateLand.timeWaitVelocity0);
		timeRotate += rotateLand.timeWaitVelocityMax;

		while(true)
		{
			if(rotateLand.objShadow1 != null){
				rotateLand.objShadow1.transform.position = rotateLand.pos_Shadow1.position;
			}
			if(rotateLand.objShadow2 != null){
				rotateLand.objShadow2.transform.position = rotateLand.pos_Shadow2.position;
			}


			countTimeRxy += Time.deltaTime;
			// Outside the band, speedRx holds its value until countTimeRxy passes timeRotate. Then
			// the direction flips and the next deadline moves timeWaitVelocityMax later.
			if (speedRx > rotateLand.rotateVelocityMax) {
				if (countTimeRxy > timeRotate) {
					timeRotate += rotateLand.timeWaitVelocityMax;
					directionRotate = -1;
					speedRx += (directionRotate * speedRotate * Time.deltaTime);
				}
			} else if (speedRx < rotateLand.rotateVelocityMin) {
				if (countTimeRxy > timeRotate) {
					timeRotate += rotateLand.timeWaitVelocityMax;
					directionRotate = 1;
					speedRx += (directionRotate * speedRotate * Time.deltaTime);
				}
			} else 
			{
				speedRx += (directionRotate * speedRotate * Time.deltaTime);
			}

			// Pauses for timeWaitVelocity0 whenever the step is within one change of zero, that
			// is, while reversing.
			if (Mathf.Abs (speedRx) <= speedRotate * Time.deltaTime) {
				yield return new WaitForSeconds (rotateLand.timeWaitVelocity0);
			}

			// The step is scaled by timeScale rather than deltaTime, so the turn rate follows the
			// tick rate.
			transform.localEulerAngles += new Vector3 (0, 0, speedRx * Time.timeScale);

			// A wait this short resumes on a later frame, normally the next one.
			yield return new WaitForSeconds(0.001f);
		}
	}

	private IEnumerator Rotate(float a)
	{
		int directionRotate = 1;
		float spRotate = rotateLand.speedRotate;
		// A lower limit below two steps is raised to 2*spRotate, for example 1 for a speed of 0.5.
		// At a timeScale of 1, one step below that limit stays above zero, where
		// localEulerAngles.z would otherwise wrap to near 360.
		float angleMin = (rotateLand.angleMin < (spRotate * 2)) ? (spRotate * 2) : rotateLand.angleMin; 
		yield return new WaitForSeconds (rotateLand.timeWaitVelocity0);

		while(true)
		{
			if(rotateLand.objShadow1 != null){
				rotateLand.objShadow1.transform.position = rotateLand.pos_Shadow1.position;
			}
			if(rotateLand.objShadow2 != null){
				rotateLand.objShadow2.transform.position = rotateLand.pos_Shadow2.position;
			}
			float thisAngleZ = transform.localEulerAngles.z;

			// Direction flips only after the angle has passed a limit, with a pause at each end.
			if (thisAngleZ > rotateLand.angleMax) {
				directionRotate = -1;
				yield return new WaitForSeconds(rotateLand.timeWaitVelocity0);
			}else if(thisAngleZ < angleMin){
				directionRotate = 1;
				yield return new WaitForSeconds(rotateLand.timeWaitVelocity0);
			}

			transform.localEulerAngles += new Vector3 (0, 0, directionRotate * spRotate * Time.timeScale);

			yield return new WaitForSeconds(0.001f);
		}
	}

	//---------- Move Child Song Nuoc
	private IEnumerator MoveByList(List<Vector3> pos_Lis, List<float> rotateZ_lis, float speed)
	{
		yield return new WaitForSeconds (2);
		// Above speed 1, the walk skips (int)speed points per step with no extra delay. At or
		// below 1, it takes every point with a 0.01/speed delay, for example 0.02 s at speed 0.5.
		float wait = (speed > 1) ? 0 : 0.01f / speed;
		int speedInt =(speed > 1) ? (int)speed : 1;

		while (true) {
			for (int index = 0; index < pos_Lis.Count; index += speedInt) {
				transform.position = pos_Lis [index];

				// Slerp by deltaTime*speedRotate turns only part of the way toward each stored
				// heading, which smooths turns.
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, rotateZ_lis [index]), Time.deltaTime * speedRotate);

				yield return new WaitForSeconds (wait);

			}
			yield return new WaitForSeconds (2);

			// The return leg stops at index 1; the next forward leg starts again at 0.
			for (int index = pos_Lis.Count-1; index > 0; index -= speedInt) {
				transform.position = pos_Lis [index];
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, rotateZ_lis [index]), Time.deltaTime * speedRotate);
				yield return new WaitForSeconds (wait);
			}
			yield return new WaitForSeconds (2);
		}
	} 


}
