using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Sits on the map list, beside its Animator. The list is open while the Animator's "isSelectMap"
/// is set; the clip that closes it ("isClose") ends with an event that calls LoadNextScene.
/// </summary>
public class SetAnimationNextScene : MonoBehaviour
{
    public static SetAnimationNextScene instan;
    [HideInInspector]
    public bool isSelectMap;

    Animator animator;
    bool isLoading;

    void Awake()
    {
        if (instan == null)
        {
            instan = this;
        }
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        isSelectMap = animator.GetBool("isSelectMap");
    }

    /// <summary>
    /// Animation event at the end of the close clip. A difficulty choice (GameData.isSetSelectLevelMap)
    /// reloads the Menu, which opens the list again; a chosen map (saved under "Map") starts GamePlay.
    /// </summary>
    public void LoadNextScene()
    {
        if (isLoading)
        {
            return;
        }
        isLoading = true;
        SceneManager.LoadScene(GameData.isSetSelectLevelMap ? "Menu" : "GamePlay");
    }
}
