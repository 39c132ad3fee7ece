using UnityEngine;

public class ShadowFly : MonoBehaviour {

    [SerializeField]
    private Transform parent;
    [SerializeField]
    private Transform shadow;
    [SerializeField]
    private Vector3 posShadow;

    void Start () {
        // Sets the offset once after 0.1 s; later parent movement is not followed.
        Invoke("SetPosShadow", 0.1f);
    }

    private void SetPosShadow()
    {
        shadow.position = parent.position - posShadow;
    }
}
