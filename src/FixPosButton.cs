/*
 * After 0.2 seconds, reparents each listed button under this object and moves it to z = -20,
 * keeping its x and y.
 */
using UnityEngine;

public class FixPosButton : MonoBehaviour {

	[SerializeField]
	private Transform[] button;
	// Use this for initialization
	void Start () {
		Invoke ("SetPos", 0.2f);
	}

	private void SetPos(){
		foreach (Transform item in button) {
			item.SetParent (this.transform);
			item.position = new Vector3 (item.position.x, item.position.y, -20);
		}
	}
}
