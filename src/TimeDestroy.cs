using UnityEngine;

public class TimeDestroy : MonoBehaviour {

    [SerializeField]
    private float timeDesTroy;

    public StypeDes stypeDes;

    void Start () {
        if (stypeDes == StypeDes.Destroy)
        {
            Destroy (gameObject, timeDesTroy);
        }
        else
        {
            // Uses scaled time, so a pause also delays hiding.
            Invoke("SetOff", timeDesTroy);
        }
    }

    private void SetOff()
    {
        gameObject.SetActive(false);
    }
}
