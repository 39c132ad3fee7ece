/*
 * Fire-cracker variant that fires pooled cartridges one at a time, then reloads over about 6.8
 * seconds with a percentage label. Each Update runs the base class's feature choice and common
 * logic, shows the fire button when an enemy is present and a shot is ready, and passes the reload
 * percentage to FiredItem6. A shot detaches and launches the cartridge at cartrigdeIndex. When the
 * reload reaches 100% that cartridge is re-parented and the index advances. The first time a shot
 * is ready, a hand hint pauses the game until the player fires.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Item6 : ParentFireCreacker
{

    [SerializeField]
    GameObject obj_fired;
    [SerializeField]
    float speedMoveCartrigde;
    [SerializeField]
    TextMesh tex_Fired;
    [SerializeField]
    Sprite spriteFire;
    [SerializeField]
    Sprite spriteNormal;
    [SerializeField]
    List<GameObject> lis_CartrigdeItem6 = new List<GameObject>();
    [SerializeField]
    GameObject obj_HandItem6;
    int cartrigdeIndex;
    /// <summary>
    /// Makes ChooseItem6 run its base logic and start the hand-position coroutine only once per
    /// instance.
    /// </summary>
    bool isChooseItem6;
    float timeFired = 6.8f;
    int persend = 100;
    bool isFired6 = true;




    protected override void Start()
    {
        base.Start();
    }
    protected void Update()
    {
        ChooseFeature();
        CommonFireCreacker();
        FireStraight1();
        FiredItem6(persend);
    }

    protected override void ChooseItem6()
    {
        if (!isChooseItem6)
        {
            isChooseItem6 = true;
            base.ChooseItem6();
            StartCoroutine(SetPosTutoItem6());
        }
    }
    IEnumerator SetPosTutoItem6()
    {
        // Real-time wait, so it still elapses while the game is paused. The hand moves to the
        // object named posHellfire only if the tutorial pause is still on.
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.48f));
        if (obj_HandItem6.activeInHierarchy && Time.timeScale <= 0.1f)
        {
            obj_HandItem6.transform.position = GameObject.Find("posHellfire").transform.position;
        }
    }

    protected override void WhenClickFireItem6()
    {
        base.WhenClickFireItem6();
        if (isFire && isFired6)
        {
            // First shot during the tutorial: hide the hand, record FirstItem6 so the hint never
            // returns, and call PauseGame with the same key that opened it.
            if (obj_HandItem6.activeInHierarchy && Time.timeScale <= 0.1f)
            {
                obj_HandItem6.SetActive(false);
                GameController.instan.isTutoItem6 = false;
                PlayerPrefs.SetInt("FirstItem6", 1);
                if (Time.timeScale < 0.1f)
                {
                    ButtonGame.instan.PauseGame("PauseItem6");
                }
            }
            CartrigdeFly cartrigde = lis_CartrigdeItem6[cartrigdeIndex].GetComponent<CartrigdeFly>();
            cartrigde.gameObject.transform.position = this.gameObject.transform.position;//spaw pos
            cartrigde.gameObject.transform.rotation = fireCreackerRotat[4].transform.rotation;
            cartrigde.speedMove = speedMoveCartrigde;
            cartrigde.posTarget = targetToFire.transform.position; //fire pos
            cartrigde.damage = 99999;
            lis_CartrigdeItem6[cartrigdeIndex].SetActive(true);
            lis_CartrigdeItem6[cartrigdeIndex].transform.SetParent(null);
            StartCoroutine(fireChangSprite());
            isFired6 = false;
            persend = 0;
            // Reload: persend restarts at 0 and DisplayPersend ticks every timeFired/100 seconds
            // (0.068 s), so 100 ticks take about 6.8 seconds of scaled time.
            InvokeRepeating(nameof(DisplayPersend), timeFired / 100f, timeFired / 100f);
            obj_fired.SetActive(false);
        }
    }
    IEnumerator fireChangSprite()
    {
        fireCreackerRotat[levelIndex].GetComponent<SpriteRenderer>().sprite = spriteFire;
        yield return new WaitForSeconds(0.68f);
        fireCreackerRotat[levelIndex].GetComponent<SpriteRenderer>().sprite = spriteNormal;
    }
    /// <summary>
    /// Empty overrides, so calls to these do nothing for this item.
    /// </summary>
    public override void HellFire()
    {

    }
    protected override void HellFireStart()
    {

    }

    protected override void FiredItem6(int perLoad)
    {
        base.FiredItem6(perLoad);
    }
    void DisplayPersend()
    {
        if (persend < 100)
        {
            persend++;
            tex_Fired.text = string.Empty + persend + "%";
        }
        else
        {
            CancelInvoke(nameof(DisplayPersend));
            tex_Fired.text = string.Empty;
            persend = 100;
            fired();
        }
    }
    /// <summary>
    /// Takes the fired cartridge back under this object and moves to the next one, wrapping at the
    /// end; with three cartridges the index goes 0, 1, 2, 0.
    /// </summary>
    void fired()
    {
        isFired6 = true;
        lis_CartrigdeItem6[cartrigdeIndex].transform.SetParent(this.gameObject.transform);
        cartrigdeIndex++;
        if (cartrigdeIndex > lis_CartrigdeItem6.Count - 1)
        {
            cartrigdeIndex = 0;
        }

    }


    protected void FireStraight1()
    {
        if (!CheckEnemy())
        {
            obj_fired.SetActive(false);
            return;
        }
        if (isFire && isFired6)
        {
            obj_fired.SetActive(true);
            // The hint starts only if FirstItem6 is unset and the game is running (timeScale at
            // least 0.5), so it does not start again while the game is already paused.
            if (PlayerPrefs.GetInt("FirstItem6", 0) == 0 && Time.timeScale >= 0.5f)
            {
                StopParameterUpdateTutorial();
                obj_HandItem6.SetActive(true);
                ButtonGame.instan.PauseGame("PauseItem6");
                GameController.instan.isTutoItem6 = true;
            }
        }
        else if (!isFire)
        {
            obj_fired.SetActive(false);
        }
    }
    protected void CallSoundFire()
    {
        SoundManager.instan.PlaySingle(clipFire);
    }
}
