/*
 * Deactivates its own object in the first frame AdColony reports no loaded video.
 */
using UnityEngine;

public class CheckLoadVideoToOffObj : MonoBehaviour {

	void Update () {
		if (!AdColonyControllerB.instan.IsLoadVideoAdcolony ()) {
			this.gameObject.SetActive (false);
		}
	}
}
