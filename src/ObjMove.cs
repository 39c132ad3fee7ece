/*
 * Sends the object once along a random road from RoundController, then deactivates it. SetSpeed
 * uses the same speed gating as LandMove, and MoveByList waits a random 0 to 10 seconds before
 * starting, which staggers objects that start together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjMove : MonoBehaviour {
	[Range(0,8)][SerializeField]private float speedMove;
	[Range(0,8)][SerializeField]float speedRotate;

	Coroutine moveByLis_Cor;

	float speedOld;

	void Start()
	{
		SetSpeed (speedMove);
	}

	//---------- Move Child Song Nuoc
	public void SetSpeed(float speed_Float)
	{
		if (speed_Float != speedOld && speed_Float >= 0.01f) 
		{
			if (moveByLis_Cor != null) {
				StopCoroutine (moveByLis_Cor);
				moveByLis_Cor = null;
			}
			// The index ranges over the controller's direct children, which after its setup are
			// the road parents.
			int index = Random.Range(0,RoundController.instan.gameObject.transform.childCount);
			List<Vector3> posPointList = RoundController.instan.GetPointOnRoad (index);
			List<float> angleList = RoundController.instan.GetRotateZ (index);
			moveByLis_Cor = StartCoroutine (MoveByList (posPointList, angleList, speed_Float));
		}else if(speed_Float < 0.01f && moveByLis_Cor != null){
			StopCoroutine (moveByLis_Cor);
			moveByLis_Cor = null;
		}
		speedOld = speed_Float;
	}

	//---------- Move Child Song Nuoc
	private IEnumerator MoveByList(List<Vector3> pos_Lis, List<float> rotateZ_lis, float speed)
	{
		yield return new WaitForSeconds (Random.Range(0f, 10f));
		// At speed 1 or above, it advances (int)speed points every frame, so 3 means every third
		// point.
		if (speed >= 1) {
			int speedInt =(int)speed;
			for (int index = 0; index < pos_Lis.Count; index += speedInt) {
				transform.position = pos_Lis [index];
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, rotateZ_lis [index]), Time.deltaTime * speedRotate);
				yield return null;
			}
		} else {
			// Below speed 1, it visits every point with this delay, for example 0.05 s at speed
			// 0.2.
			float wait = 0.01f / speed;
			for (int index = 0; index < pos_Lis.Count; index++) {
				transform.position = pos_Lis [index];
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, rotateZ_lis [index]), Time.deltaTime * speedRotate);
				yield return new WaitForSeconds (wait);
			}
		}

		// Deactivation ends the single pass.
		gameObject.SetActive (false);
	} 


}
