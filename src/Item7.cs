/*
 * Loadable gun that shows each sprite of lis_SprLoad in turn, one per second, then enables its
 * animator and waits for a tap to fire. The first time it is ready, a tutorial hand appears and
 * the game pauses; the first tap hides it. FinishGun stops the fire animation and, half a second
 * later, restarts loading from the first sprite.
 */
using UnityEngine;
using System.Collections.Generic;
public class Item7 : MonoBehaviour
{
    [SerializeField]
    GameObject objHandTutorial;
    [SerializeField]
    SpriteRenderer sr_LoadObj;
    [SerializeField]
    Animator animator_This;
    int sprLoadIndex;
    bool isCheckLoadFinish;
    [SerializeField]
    List<Sprite> lis_SprLoad = new List<Sprite>();
    string pauseItem7 = "PauseItem7";
    // Use this for initialization
    void Start()
    {
        transform.localScale = new Vector3(1f, 1f, 0f);
        LoadRepeating();
    }
    void LoadRepeating()
    {
        InvokeRepeating(nameof(ChangSpriteLoad), 1f, 1f);
    }

    void CancelLoad()
    {
        CancelInvoke(nameof(ChangSpriteLoad));
    }
    /// <summary>
    /// With four load sprites, they appear at 1, 2, 3 and 4 seconds, and the gun becomes ready on
    /// the fifth tick.
    /// </summary>
    void ChangSpriteLoad()
    {
        if (sprLoadIndex < lis_SprLoad.Count)
        {
            sr_LoadObj.enabled = true;
            isCheckLoadFinish = false;
            sr_LoadObj.sprite = lis_SprLoad[sprLoadIndex];
            sprLoadIndex++;
        }
        else
        {
            CancelLoad();
            sr_LoadObj.enabled = false;
            animator_This.enabled = true;
            isCheckLoadFinish = true;
            OnHand();
        }
    }
    void OnHand()
    {
        // Item7First goes from 1 (never seen) to 2 (hint shown) to 3 (hint dismissed), so the hint
        // runs once per save. It is skipped if the game is already paused.
        if (PlayerPrefs.GetInt("Item7First", 1) == 1 && Time.timeScale > 0)
        {
            objHandTutorial.SetActive(true);
            ButtonGame.instan.PauseGame(pauseItem7);
            PlayerPrefs.SetInt("Item7First", 2);
        }
    }
    void OffHand()
    {
        if (PlayerPrefs.GetInt("Item7First", 1) == 2)
        {
            objHandTutorial.SetActive(false);
            if (Time.timeScale < 0.1f)
            {
                ButtonGame.instan.PauseGame(pauseItem7);
            }
            PlayerPrefs.SetInt("Item7First", 3);
        }
    }
    void OnMouseDown()
    {
        if (isCheckLoadFinish)
        {
            OffHand();
            isCheckLoadFinish = false;
            animator_This.SetBool("isFire", true);
        }
    }
    public void FinishGun()
    {
        animator_This.SetBool("isFire", false);
        Invoke(nameof(Reset), 0.5f);
    }
    void Reset()
    {
        sprLoadIndex = 0;
        isCheckLoadFinish = false;
        animator_This.enabled = false;
        LoadRepeating();
    }
}
