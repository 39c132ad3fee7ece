using UnityEngine;

public class Shadow : MonoBehaviour {

    [SerializeField]
    private Transform parent;
    [SerializeField]
    private Transform shadow;
    [SerializeField]
    private Vector3 posShadow;

    void Update () {
        // Follows the parent every frame at a fixed offset.
        shadow.position = parent.position - posShadow;
	}
}
