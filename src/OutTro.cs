using UnityEngine;

public class OutTro : MonoBehaviour
{
    [SerializeField]
    private float timeScale = 0.1f;
    // Start is called before the first frame update
    void Start()
    {
        // Slows the whole game clock for this scene; anything leaving it must restore timeScale.
        Time.timeScale = timeScale;
    }
}
