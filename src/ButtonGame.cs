/*
 * Runs the gameplay scene's on-screen controls: pause, double speed, next wave, settings, buying
 * fire crackers, and the end-game and menu buttons. Update polls each tap and raycasts first from
 * cameraButtonFireCreacker1 for the buy buttons. Only if that misses does it raycast from
 * cameraButtonFireCreacker and match the hit object's name against the names held in
 * ButtonEndGame. Pausing works through Time.timeScale and typePauseOld, so only the pause type
 * that started a pause can end it. Slots 0 to 5 are bought against a price check. Slots 6 (bomb)
 * and 7 (fly) charge on InvokeRepeating timers that start with the first wave, and CreatObj gives
 * each spawned object a callback that uses up the charge.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene component that keeps the shared pause, speed and charge state, and spawns fire crackers
/// under objectFireCreackerParent.
/// </summary>
public class ButtonGame : MonoBehaviour
{
    /// <summary>
    /// Time scale used while an object is being placed. SetTimeScaleWhenPutObj swaps it in and puts
    /// timeScalePutCannonOld back when the mouse is released.
    /// </summary>
    public float timeScalePutCannon;
    private float timeScalePutCannonOld;
    [SerializeField] private AudioClip clipButton;
    [SerializeField] private AudioClip clipTakeScreenShot;
    [SerializeField] private AudioClip clipButtonBuyFireCracker;
    [SerializeField] private AudioClip clipNextWave;
    [SerializeField] private GameObject objWatchVideoWhenReplay;
    [SerializeField] private GameObject obj_BtnScreenShot;
    [SerializeField] private GameObject obj_WhenScreenShot;

    /// <summary>
    /// Map index from which the bomb timer starts and the last buy slot can open.
    /// </summary>
    [SerializeField] private int mapUnlockFireCracker7;
    /// <summary>
    /// Seconds of scaled game time the bomb needs to charge from 0 to 100 percent. CountTimeBomb
    /// ticks every time/100 seconds, so 20 gives one tick each 0.2 s.
    /// </summary>
    [SerializeField] private float time100FireCreacker7;
    /// <summary>
    /// Same for the fly charge, read by CountTimeFly's timer. Start overrides it to 30 on map 1.
    /// </summary>
    [SerializeField] private float time100FireCreacker8;
    [SerializeField] private GameObject obj_Shop;
    /// <summary>
    /// Prices for slots 0 to 5, in the same index order as fireCreackerObjectStart and
    /// positionBuyFireCreacker, read by CheckMoney.
    /// </summary>
    [SerializeField] public int[] fireCreackerPrise;
    [SerializeField] private GameObject objectBuyFireCreaker;
    /// <summary>
    /// Buy-slot objects that SetMapOpenFireCreacker opens from index 2 upward, according to the
    /// current map.
    /// </summary>
    [SerializeField] private GameObject[] objectOpenBuyFireCreaker;
    /// <summary>
    /// Prefabs to spawn, indexed like positionBuyFireCreacker: 0 to 5 are bought with money, 6 is
    /// the bomb and 7 is the fly.
    /// </summary>
    [SerializeField] private GameObject[] fireCreackerObjectStart;
    [SerializeField] private Transform[] positionBuyFireCreacker;
    [SerializeField] private UITexture textureButtonBomb;
    [SerializeField] private UITexture textureButtonFly;
    [SerializeField] private UILabel percentageFireCreacker7;
    [SerializeField] private UILabel percentageFireCreacker8;
    [SerializeField] private UILabel textNumberFC7;

    /// <summary>
    /// Camera for the end-game, shop and screenshot buttons. Update uses it only when the
    /// cameraButtonFireCreacker1 raycast misses, or while the shop is open.
    /// </summary>
    [SerializeField] private Camera cameraButtonFireCreacker;
    /// <summary>
    /// Camera for the Button_BuyFireCreacker1..8 colliders. Update raycasts from it first.
    /// </summary>
    [SerializeField] private Camera cameraButtonFireCreacker1;
    [SerializeField] private GameObject objectFireCreackerParent;

    [SerializeField] private UIButton buttonPause;
    [SerializeField] private UIButton buttonFaster;
    [SerializeField] private UIButton buttonWave;
    [SerializeField] private UIButton buttonSetting;
    [SerializeField] private GameObject wellcomClose;
    public TextureUIButton textureUIButton;
    [SerializeField] private Color colorButtonEndGame;
    /// <summary>
    /// Holds the object names that Update compares with the raycast hit to pick an end-game button.
    /// </summary>
    private ButtonEndGame buttonEndGame = new ButtonEndGame();
    /// <summary>
    /// Set in Start only while null, so the first ButtonGame to start keeps the static reference.
    /// </summary>
    public static ButtonGame instan;
    /// <summary>
    /// Set true on every accepted wave press and never cleared in this class.
    /// </summary>
    public static bool isClickWave;
    /// <summary>
    /// Stays 0 until ButtonWave or CallFly runs. The first of these starts the charge timers, and
    /// after that ButtonWave calls CallNextWave instead.
    /// </summary>
    private int ClickWaveCount;


    /// <summary>
    /// Makes sure CallBomb starts the bomb timer only once.
    /// </summary>
    private bool isBomb;
    /// <summary>
    /// Fly charge in percent, from 0 to 100. CallFireCreackerFly starts its timer only while it is
    /// 0.
    /// </summary>
    public int percentageFireFight;

    /// <summary>
    /// Flipped by ButtonSetting. While it is true, ButtonPause and PauseGameVideoAddHeart do
    /// nothing.
    /// </summary>
    public bool isSetting;
    /// <summary>
    /// Pause type that owns the current pause, or null when PauseGame has not paused. A different
    /// type cannot resume the game.
    /// </summary>
    private string typePauseOld;
    /// <summary>
    /// False only while ButtonPause has paused the game. ButtonSetting and ButtonFaster refuse to
    /// act while it is false.
    /// </summary>
    private bool isPause = true;
    public bool isPauseGameToAddHeart;
    /// <summary>
    /// Handle to the running CheckTouchScreen, so a new pause restarts the 8-second wait instead of
    /// stacking waits.
    /// </summary>
    private Coroutine checkTimePause;
    /// <summary>
    /// Taps counted while Time.timeScale is 0. If none arrive within 8 real seconds of a pause,
    /// CheckTouchScreen shows the full-screen ad.
    /// </summary>
    private int checkClickWhenPause;
    RaycastHit hit;
    RaycastHit hitBuyFireCreacker;
    /// <summary>
    /// Time scale saved on pause and restored on resume, so 2x speed comes back as 2x.
    /// </summary>
    private float timeOld = 1;
    /// <summary>
    /// Speed chosen with ButtonFaster, either 1 or 2.
    /// </summary>
    private float timeScaleFaster = 1;
    private float timeNextEscape;
    Color colorObjDefault = new Color(1, 1, 1, 1);
    /// <summary>
    /// Lets the get-money button work only once per scene load, because Start resets it.
    /// </summary>
    public bool isBuyOnce;

    /// <summary>
    /// Bombs in stock, capped at 5 by CountTimeBomb. percentFC7 is the charge toward the next bomb.
    /// </summary>
    private int numberFC7;
    int percentFC7;
    /// <summary>
    /// True once the fly charge reaches 100. ResetPersendFly clears it when a spawned fly object
    /// calls back.
    /// </summary>
    bool isFlight;
    #region Zalo
    static Dictionary<string, int> afm;
    #endregion

    /// <summary>
    /// Parent object under which CreatObj places every spawned fire cracker.
    /// </summary>
    public GameObject GetParentFC()
    {
        return objectFireCreackerParent;
    }


    /// <summary>
    /// Runs once the scene starts: resets time and per-scene flags, opens buy slots for the current
    /// map and wires the NGUI button handlers.
    /// </summary>
    private void Start()
    {
        if (instan == null) instan = this;
        isBuyOnce = false;
        Time.timeScale = 1;
        // Map 1 overrides the inspector value, so the fly charges in 30 s there.
        if (GameController.instan.mapIndex == 1)
            time100FireCreacker8 = 30;
        // When xGcoin is 1, restart needs no video, so the watch-video hint is hidden.
        // restartMission in Update checks the same value.
        if (GameData.xGcoin == 1)
            objWatchVideoWhenReplay.SetActive(false);
        else
            objWatchVideoWhenReplay.SetActive(true);
        SetMapOpenFireCreacker(GameController.instan.mapIndex);

        // Both special buttons start dimmed. CountTimeBomb and CountTimeFly brighten them once
        // charged.
        textureButtonBomb.color = GameController.instan.colorButtonFireNotMoney;
        textureButtonFly.color = GameController.instan.colorButtonFireNotMoney;
        buttonPause.onClick.Add(new EventDelegate(ButtonPause));
        buttonFaster.onClick.Add(new EventDelegate(ButtonFaster));
        buttonWave.onClick.Add(new EventDelegate(ButtonWave));
        buttonSetting.onClick.Add(new EventDelegate(ButtonSetting));
    }

    public void OffObjPictureWatchVieo()
    {
        objWatchVideoWhenReplay.SetActive(false);
    }

    /// <summary>
    /// Opens slots 2 to min(mIndex, Length - 1) by giving each one a BoxCollider for Update's
    /// raycast and removing its child objects. With 8 slots and mIndex 4, slots 2, 3 and 4 open.
    /// The last slot also needs mIndex &gt;= mapUnlockFireCracker7, and the loop reaches it only
    /// when mIndex is at least Length - 1. Slots 0 and 1 are left as they are.
    /// </summary>
    private void SetMapOpenFireCreacker(int mIndex)
    {
        for (int i = 2, length = mIndex + 1 < objectOpenBuyFireCreaker.Length ? mIndex + 1 : objectOpenBuyFireCreaker.Length; i < length; i++)
        {
            if (i >= objectOpenBuyFireCreaker.Length - 1)
            {
                if (mIndex >= mapUnlockFireCracker7)
                {
                    objectOpenBuyFireCreaker[i].gameObject.AddComponent<BoxCollider>().size = new Vector3(0.68f, 0.86f, 0);
                    NGUITools.DestroyChildren(objectOpenBuyFireCreaker[i].transform);
                }
            }
            else
            {
                objectOpenBuyFireCreaker[i].gameObject.AddComponent<BoxCollider>().size = new Vector3(0.68f, 0.86f, 0);
                NGUITools.DestroyChildren(objectOpenBuyFireCreaker[i].transform);
            }
        }
    }

    /// <summary>
    /// Ignored while the shop is open or the game has ended. The first accepted press starts the
    /// charge timers and calls CallWave(10), and later presses call CallNextWave. Each press
    /// disables the button until TextureButtonWaveOnOff("On") is called.
    /// </summary>
    private void ButtonWave()
    {
        if (ShopController.instan.isShopOn)
            return;
        if (GameController.isEndGame == true)
            return;
        isClickWave = true;
        CallSoundPlaySingle(clipNextWave);
        if (ClickWaveCount == 0)
        {
            CallFireCreackerFly();
            EnemyMoveController.instan.CallWave(10);
        }
        else GameController.instan.CallNextWave();
        ClickWaveCount++;
        TextureButtonWaveOnOff("Off");
    }
    /// <summary>
    /// Starts the charge timers without a wave press, but only if nothing has started them yet. It
    /// also counts as the first press, so a later ButtonWave takes the CallNextWave branch and
    /// never calls CallWave(10).
    /// </summary>
    public void CallFly()
    {
        if (ClickWaveCount == 0)
        {
            ClickWaveCount++;
            CallFireCreackerFly();
        }
    }

    /// <summary>
    /// The check is case-sensitive, so any value other than exactly "On" shows the off texture and
    /// disables the collider.
    /// </summary>
    public void TextureButtonWaveOnOff(string type)
    {
        if (type.Equals("On"))
        {
            buttonWave.gameObject.GetComponent<UITexture>().mainTexture = textureUIButton.textureUIButtonDefault.buttonNewWaveOn;
            buttonWave.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            buttonWave.gameObject.GetComponent<UITexture>().mainTexture = textureUIButton.textureUIButtonClicked.buttonNewWaveOff;
            buttonWave.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// The bomb charges only from map mapUnlockFireCracker7 onward. isBomb keeps a second call from
    /// adding another repeating timer.
    /// </summary>
    private void CallBomb()
    {
        if (!isBomb && GameController.instan.mapIndex >= mapUnlockFireCracker7)
        {
            InvokeRepeating("CountTimeBomb", 0f, time100FireCreacker7 / 100);
            isBomb = true;
        }
    }

    /// <summary>
    /// The fly timer starts only while percentageFireFight is 0, so a charge already in progress
    /// gets no second timer.
    /// </summary>
    private void CallFireCreackerFly()
    {
        CallBomb();
        if (percentageFireFight == 0)
            InvokeRepeating("CountTimeFly", 0f, time100FireCreacker8 / 100);
    }

    /// <summary>
    /// Toggles the settings pause. It is blocked by the add-heart video, other open boards, the
    /// shop, the item-6 tutorial, the map-1 tutorial, the end of the game, a pause from
    /// ButtonPause, or isOffHand being false. isSetting flips before PauseGame, which pauses on the
    /// first call and resumes on the next, because both use the buttonSetting type.
    /// </summary>
    public void ButtonSetting()
    {
        if (isPauseGameToAddHeart)
            return;
        if (BoardShowVideo.isBoarVideoOn)
        {
            return;
        }

        if (BoardInformation.instan.gameObject.activeInHierarchy)
            return;
        if (ShopController.instan.isShopOn || GameController.instan.isTutoItem6)
            return;


        if (GameController.instan.mapIndex == 1 && Tutorial.instan.isTutorial)
            return;
        if (GameController.isEndGame == true || isPause == false || GameController.instan.isOffHand == false)
            return;
        if (isSetting == false)
        {
            isSetting = true;
        }
        else
        {
            isSetting = false;
        }
        CallSoundPlaySingle(clipButton);
        GameController.instan.PauseGameToSetting();
        PauseGame(PauseType.buttonSetting);
    }
    private void AutoOnOffObject(GameObject obj)
    {
        if (obj.activeInHierarchy == false)
            obj.SetActive(true);
        else
            obj.SetActive(false);
    }
    private void AutoOnOffObject(GameObject obj, string type)
    {
        if (type == "On")
            obj.SetActive(true);
        else
            obj.SetActive(false);
    }
    /// <summary>
    /// Pausing is owned by a type. The first caller stores its type, a call with the same type
    /// clears it, and a call with a different type returns with nothing changed. For example, after
    /// ButtonPause pauses, ButtonSetting cannot resume, and the second ButtonPause call does.
    /// Whether to pause or resume is then decided from the current time scale.
    /// </summary>
    public void PauseGame(string pauseType)
    {
        if (typePauseOld == null)
        {
            typePauseOld = pauseType;
        }
        else
        {
            if (pauseType.Equals(typePauseOld))
            {
                typePauseOld = null;
            }
            else
            {
                return;
            }
        }
        if (Time.timeScale >= 0.1f)
        {
            // The screenshot button shows only while paused.
            obj_BtnScreenShot.SetActive(true);
            timeOld = Time.timeScale;
            Time.timeScale = 0;
            // Looping sounds are stopped, because timeScale 0 does not silence them.
            SoundManager.instan.StopAllSoundLoop();
        }
        else
        {
            obj_BtnScreenShot.SetActive(false);
            Time.timeScale = timeOld;
        }
    }

    /// <summary>
    /// Does nothing while settings are open. Otherwise it flips isPauseGameToAddHeart and pauses or
    /// resumes under its own type. While the flag is set, Update ignores all input.
    /// </summary>
    public void PauseGameVideoAddHeart()
    {
        if (isSetting)
            return;
        if (!isPauseGameToAddHeart)
            isPauseGameToAddHeart = true;
        else
            isPauseGameToAddHeart = false;
        PauseGame("PauseWathVideoToAddHeart");
    }

    /// <summary>
    /// Blocked during the video board, settings, the shop, the end of the game and the heart
    /// pop-up. It swaps the button texture before calling PauseGame, and on pause it resets the tap
    /// count and restarts the 8-second idle check.
    /// </summary>
    private void ButtonPause()
    {
        if (BoardShowVideo.isBoarVideoOn)
        {
            return;
        }
        if (isSetting)
            return;
        if (ShopController.instan.isShopOn == true || GameController.isEndGame || VideoToGetHeart.instan.isPobupOn)
            return;
        CallSoundPlaySingle(clipButton);
        if (Time.timeScale >= 0.1f)
        {
            buttonPause.gameObject.GetComponent<UITexture>().mainTexture = textureUIButton.textureUIButtonClicked.buttonPauseOff;
            isPause = false;
            checkClickWhenPause = 0;
            if (checkTimePause != null)
                StopCoroutine(checkTimePause);
            checkTimePause = StartCoroutine(CheckTouchScreen());
        }
        else
        {
            buttonPause.gameObject.GetComponent<UITexture>().mainTexture = textureUIButton.textureUIButtonDefault.buttonPauseOn;
            isPause = true;
        }
        PauseGame(PauseType.buttonPause);
    }
    /// <summary>
    /// Waits in real seconds, because scaled time is frozen during the pause. It shows the
    /// full-screen ad only if the game is still paused and no tap was counted.
    /// </summary>
    private IEnumerator CheckTouchScreen()
    {
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(8f));
        if (checkClickWhenPause < 1 && Time.timeScale == 0)
            ShowFullBanner();
    }
    /// <summary>
    /// Both branches call ButtonSetting, so sending the app to the background toggles the settings
    /// pause whatever its state, as far as ButtonSetting's guards allow. Returning to the app does
    /// nothing.
    /// </summary>
    private void OnApplicationPause(bool isPause)
    {
        if (BoardShowVideo.isBoarVideoOn)
        {
            return;
        }
        if (isPause)
        {
            if (isSetting == false)
            {
                ButtonSetting();
            }
            else
            {
                ButtonSetting();
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// Any exception from the ad call is caught and ignored, so a failing ad does not break the
    /// pause flow.
    /// </summary>
    public void ShowFullBanner()
    {
        try
        {
            AdMobClass.instan.ShowFullBanner();
        }
        catch { }
    }

    private void ShowLeaderBoard()
    {
        AdMobClass.instan.RankShow();
    }

    /// <summary>
    /// Switches between 1x and 2x only while running: not in the shop, not after the game ends, not
    /// while ButtonPause has paused, and only when isTestTimeScale is true. It writes
    /// Time.timeScale directly.
    /// </summary>
    private void ButtonFaster()
    {
        if (ShopController.instan.isShopOn == true || GameController.isEndGame || isPause == false || EnemyMoveController.instan.isTestTimeScale == false)
            return;

        CallSoundPlaySingle(clipButton);
        if (Time.timeScale >= 0.1f)
        {
            if (timeScaleFaster == 1)
            {
                timeScaleFaster = 2;
                buttonFaster.gameObject.GetComponent<UITexture>().mainTexture = textureUIButton.textureUIButtonClicked.buttonFaster2x;
            }
            else
            {
                timeScaleFaster = 1;
                buttonFaster.gameObject.GetComponent<UITexture>().mainTexture = textureUIButton.textureUIButtonDefault.buttonFaster1x;
            }
            Time.timeScale = timeScaleFaster;
        }
    }

    /// <summary>
    /// Per-frame input in a fixed order of early returns: multi-touch, the add-heart pause, the
    /// info board, the item-6 tutorial, then the shop and the map-1 tutorial. Only after these does
    /// it handle Escape, end-of-game keys, tap raycasts and mouse release.
    /// </summary>
    private void Update()
    {
        if (Input.touchCount >= 2)
            return;
        if (isPauseGameToAddHeart)
            return;
        if (BoardInformation.instan.gameObject.activeInHierarchy)
        {
            MenuButtonParameter.instan.SetOnOffObjNote();
            return;
        }
        if (GameController.instan.isTutoItem6)
            return;
        // This is counted before the shop check, so taps while paused in the shop still stop the
        // idle ad.
        if (Time.timeScale == 0 && Input.GetMouseButtonDown(0))
        {
            checkClickWhenPause++;
        }
        // While the shop is open, only the screenshot button can be hit. The return keeps buy and
        // menu buttons from firing underneath it.
        if (ShopController.instan.isShopOn == true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = cameraButtonFireCreacker.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hitBuyFireCreacker))
                {
                    string nameBtn = hitBuyFireCreacker.collider.gameObject.name;
                    if (nameBtn.Equals(obj_BtnScreenShot.name))
                    {
                        CallSoundPlaySingle(clipButton);
                        StateButtonEndGame(hitBuyFireCreacker);
                        StartCoroutine(StartScreenShot());
                    }
                }
            }
            return;
        }
        // On map 1, until the tutorial reaches its fly step, Escape and all taps are ignored.
        if (GameController.instan.mapIndex == 1 && Tutorial.instan.isTutorial == true && Tutorial.instan.isTutoFly == false)
            return;

        // timeNextEscape limits Escape to one settings toggle every 0.1 real seconds. Without it, a held key
        // would toggle on every frame.
        if (Time.realtimeSinceStartup > timeNextEscape && Input.GetKey(KeyCode.Escape))
        {
            if (BoardInformation.instan.gameObject.activeInHierarchy == true) return;
            timeNextEscape = Time.realtimeSinceStartup + 0.1f;
            if (isSetting == false)
            {
                ButtonSetting();
            }
            else
            {
                ButtonSetting();
            }
        }

        // At the end of the game, holding Escape calls ButtonBack every frame. LoadSceneMenu
        // starts the scene change only once, because the first call activates wellcomClose.
        if (GameController.isEndGame == true)
        {
            if (obj_BtnScreenShot.activeInHierarchy == false)
                obj_BtnScreenShot.SetActive(true);
            if (Input.GetKey(KeyCode.Escape))
            {
                ButtonBack();
            }
        }
        // Each tap first lets the tutorial react, then refreshes the internet check that the
        // buttons below read through isInternet.
        if (Input.GetMouseButtonDown(0))
        {
            #region Zalo giftCode

            TutoClickVideo.instan.SetOnTutoButtonSetting();
            #endregion

            // Exceptions from the connectivity check are caught and ignored.
            try
            {
                AdMobClass.instan.CheckInternet();
            }
            catch { }
            Ray ray = cameraButtonFireCreacker1.ScreenPointToRay(Input.mousePosition);
            // Any hit from the buy camera handles the tap, even one on an unknown name, which the
            // switch ignores. The end-game camera is tried only when this ray hits nothing.
            if (Physics.Raycast(ray))
            {
                if (Physics.Raycast(ray, out hitBuyFireCreacker))
                {
                    string nameBtn = hitBuyFireCreacker.transform.gameObject.name;
                    switch (nameBtn)
                    {
                        case "Button_BuyFireCreacker1":
                            {
                                BuyFireCreacker1();
                                break;
                            }
                        case "Button_BuyFireCreacker2":
                            {
                                BuyFireCreacker2();
                                break;
                            }
                        case "Button_BuyFireCreacker3":
                            {
                                BuyFireCreacker3();
                                break;
                            }
                        case "Button_BuyFireCreacker4":
                            {
                                BuyFireCreacker4();
                                break;
                            }
                        case "Button_BuyFireCreacker5":
                            {
                                BuyFireCreacker5();
                                break;
                            }
                        case "Button_BuyFireCreacker6":
                            {
                                BuyFireCreacker6();
                                break;
                            }
                        case "Button_BuyFireCreacker7":
                            {
                                BuyFireCreacker7();
                                break;
                            }
                        case "Button_BuyFireCreacker8":
                            {
                                BuyFireCreacker8();
                                break;
                            }
                    }
                }
            }
            else
            {
                Ray ray1 = cameraButtonFireCreacker.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray1, out hitBuyFireCreacker))
                {
                    // Current map index saved in PlayerPrefs, defaulting to 1. Only the nextMap
                    // branch uses it.
                    int index = PlayerPrefs.GetInt("Map", 1);
                    string nameBtn = hitBuyFireCreacker.transform.gameObject.name;
                    if (nameBtn == buttonEndGame.soundNormal)
                    {
                        // The value returned by the toggle picks the label written on the tapped
                        // button.
                        if (SoundManager.instan.ControlSoundNormal())
                            DisplayTextSound(hitBuyFireCreacker.collider.gameObject, "Sound On");
                        else
                            DisplayTextSound(hitBuyFireCreacker.collider.gameObject, "Sound Off");
                        CallSoundPlaySingle(clipButton);
                        StateButtonEndGame(hitBuyFireCreacker);
                    }
                    else if (nameBtn == buttonEndGame.soundtrack)
                    {
                        if (SoundManager.instan.ControlSoundTrack())
                            DisplayTextSound(hitBuyFireCreacker.collider.gameObject, "Music On");
                        else
                            DisplayTextSound(hitBuyFireCreacker.collider.gameObject, "Music Off");
                        CallSoundPlaySingle(clipButton);
                        StateButtonEndGame(hitBuyFireCreacker);
                    }
                    else if (nameBtn == buttonEndGame.showInfor)
                    {
                        CallSoundPlaySingle(clipButton);
                        StateButtonEndGame(hitBuyFireCreacker);
                        Btn_ShowBoardInformation.instan.ShowBoardInformation();
                    }
                    else if (nameBtn == buttonEndGame.back)
                    {
                        // ButtonBack plays its own click sound, so none is played here.
                        ButtonBack();
                        StateButtonEndGame(hitBuyFireCreacker);
                    }
                    else if (nameBtn == buttonEndGame.nextMap)
                    {
                        // Works only below the highest reached map. With Map 3, MapMax 5 and 10
                        // map objects, Map becomes 4 and the scene reloads. At the last map object
                        // the reload happens without advancing.
                        if (index < PlayerPrefs.GetInt("MapMax", 1))
                        {
                            CallSoundPlaySingle(clipButton);
                            if (index < GameController.instan.objectMap.Length - 1)
                                PlayerPrefs.SetInt("Map", index + 1);
                            StartCoroutine(LoadSceneMenu("GamePlay"));
                        }
                        StateButtonEndGame(hitBuyFireCreacker);
                    }
                    else if (nameBtn == buttonEndGame.restartMission)
                    {
                        // When xGcoin is 1, restart is immediate. Otherwise it happens only after
                        // a loaded gift video finishes, and nothing happens if no video is loaded.
                        if (GameData.xGcoin == 1)
                        {
                            CallSoundPlaySingle(clipButton);
                            StartCoroutine(LoadSceneMenu("GamePlay"));
                            StateButtonEndGame(hitBuyFireCreacker);
                        }
                        else
                        {
                            if (AdColonyControllerB.instan.IsLoadVideoAdcolonyForGift())
                            {
                                // The tap on the prompt's Yes overwrites hitBuyFireCreacker before the video ends.
                                RaycastHit hitRestart = hitBuyFireCreacker;
                                AdColonyControllerB.instan.ShowAdColony(new GiftVideo(0, 0, 0, true), () =>
                                {
                                    CallSoundPlaySingle(clipButton);
                                    StartCoroutine(LoadSceneMenu("GamePlay"));
                                    StateButtonEndGame(hitRestart);
                                });
                            }
                        }
                    }
                    else if (nameBtn == buttonEndGame.moreGame)
                    {
                        CallSoundPlaySingle(clipButton);
                        StateButtonEndGame(hitBuyFireCreacker);
                        if (AdMobClass.instan.isInternet)
                        {
                            OnlineManager.MoreGame();
                        }
                        else
                            Pobup.instan.DisplayPobupInternet();
                    }
                    else if (nameBtn == buttonEndGame.faceBook)
                    {
                        CallSoundPlaySingle(clipButton);
                        StateButtonEndGame(hitBuyFireCreacker);
                        if (AdMobClass.instan.isInternet)
                        {
                            // When not logged in, FacebookMethod is set as the login callback so
                            // the page opens after login completes.
                            if (FB.IsLoggedIn)
                            {
                                FacebookMethod();
                            }
                            else
                            {
                                FBManager.instan.loginCallBack = FacebookMethod;
                                FBManager.instan.FBLogin();
                            }
                        }
                        else
                            Pobup.instan.DisplayPobupInternet();
                    }
                    else if (nameBtn == buttonEndGame.shareFace)
                    {
                        CallSoundPlaySingle(clipButton);
                        StateButtonEndGame(hitBuyFireCreacker);
                        if (AdMobClass.instan.isInternet)
                        {
                            OnlineManager.Share(GameData.linkShareAndroid);
                        }
                        else
                            Pobup.instan.DisplayPobupInternet();
                    }
                    else if (nameBtn == buttonEndGame.inviteFace)
                    {
                        CallSoundPlaySingle(clipButton);
                        StateButtonEndGame(hitBuyFireCreacker);
                        if (AdMobClass.instan.isInternet)
                        {
                            // Same login-then-continue pattern as the Facebook button, but it
                            // continues into the friend invite.
                            if (FB.IsLoggedIn)
                            {
                                OnInviteFriendFace();
                            }
                            else
                            {
                                FBManager.instan.loginCallBack = OnInviteFriendFace;
                                FBManager.instan.FBLogin();
                            }
                        }
                        else
                            Pobup.instan.DisplayPobupInternet();
                    }
                    else if (nameBtn == buttonEndGame.rate)
                    {
                        CallSoundPlaySingle(clipButton);
                        StateButtonEndGame(hitBuyFireCreacker);
                        if (AdMobClass.instan.isInternet)
                            Application.OpenURL(GameData.linkShareAndroid);
                        else
                            Pobup.instan.DisplayPobupInternet();
                    }
                    else if (nameBtn == obj_BtnScreenShot.name)
                    {
                        CallSoundPlaySingle(clipButton);
                        StateButtonEndGame(hitBuyFireCreacker);
                        StartCoroutine(StartScreenShot());
                    }
                    else if (nameBtn == buttonEndGame.leaderBoard)
                    {
                        StateButtonEndGame(hitBuyFireCreacker);
                        CallSoundPlaySingle(clipButton);
                        if (AdMobClass.instan.isInternet)
                            ShowLeaderBoard();
                        else
                            Pobup.instan.DisplayPobupInternet();
                    }
                    else if (GameController.isEndGame == false && isBuyOnce == false && nameBtn.Equals(buttonEndGame.getMoney))
                    {
                        if (AdColonyControllerB.instan.IsLoadVideoAdcolony())
                        {
                            isBuyOnce = true;
                            TutoClickVideo.instan.SetStateVideo(typeClickVideo.clickGetMoney);
                            MenuButtonParameter.instan.PateColorTextNormal(GameController.instan.textGetHealt);
                            StateButtonEndGame(hitBuyFireCreacker);
                        }
                    }

                    else if (nameBtn == buttonEndGame.ButtonShop)
                    {
                        // Opens the shop only when the shop panel is within 0.2 units of its off
                        // position.
                        if (Vector2.Distance(ShopController.instan.getObj_Shop.transform.position, ShopController.instan.getTra_PosOff.position) < 0.2f)
                        {
                            ShopController.instan.OnOffShop(true);
                        }
                    }



                }
                else if (ShopController.instan.isShopOn == false && isSetting == true)
                {
                    ButtonSetting();
                }
            }
        }
        // Releasing the tap ends any placement, putting back the time scale saved before it.
        if (Input.GetMouseButtonUp(0))
        {
            SetTimeScaleWhenPutObj(true);
        }
    }

    /// <summary>
    /// Passing false starts placement: it saves the current speed and switches to
    /// timeScalePutCannon, unless the game is paused or already at that speed. Passing true
    /// restores the saved speed only if the scale still equals timeScalePutCannon. Example: at 2x
    /// with a placement scale of 0.5, the game runs at 0.5 and returns to 2 on release.
    /// </summary>
    public void SetTimeScaleWhenPutObj(bool isCheckPutFinish)
    {
        if (isCheckPutFinish)
        {
            if (Time.timeScale != 0 && Time.timeScale == timeScalePutCannon)
            {
                Time.timeScale = timeScalePutCannonOld;
            }
        }
        else
        {
            if (Time.timeScale != 0 && Time.timeScale != timeScalePutCannon)
            {
                timeScalePutCannonOld = Time.timeScale;
                Time.timeScale = timeScalePutCannon;
            }
        }
    }
    private IEnumerator StartScreenShot()
    {
        yield return UploadPNG();
    }

    /// <summary>
    /// Waits for the end of the frame, then plays the shutter sound and fades the flash sprite by
    /// 0.2 alpha per frame: about 0.2, 0.4, 0.6, then back down to 0. The fade counts frames, not
    /// scaled time, so it also runs while paused. Sharing starts only after the flash is hidden.
    /// </summary>
    IEnumerator UploadPNG()
    {
        yield return new WaitForEndOfFrame();
        CallSoundPlaySingle(clipTakeScreenShot);
        obj_WhenScreenShot.SetActive(true);
        float speedA = 0.2f, speedADown = -0.2f;
        SpriteRenderer sprRenderer = obj_WhenScreenShot.GetComponent<SpriteRenderer>();
        sprRenderer.color = new Color(1, 1, 1, 0.2f);
        while (sprRenderer.color.a > 0)
        {
            sprRenderer.color += new Color(0, 0, 0, speedA);
            if (sprRenderer.color.a > 0.6f - speedA)
                speedA = speedADown;
            yield return null;
        }
        obj_WhenScreenShot.SetActive(false);
        GeneralSharing.instan.OnShareTextWithImage(null);
    }

    private void OnInviteFriendFace()
    {
        FBManager.instan.OnInviteFriendClicked();
    }

    /// <summary>
    /// Sets the tutorial state only when logged in. It opens the page in the native app when its
    /// package is installed, and otherwise in the browser.
    /// </summary>
    private void FacebookMethod()
    {
        if (FB.IsLoggedIn)
        {
            TutoClickVideo.instan.SetStateVideo(typeClickVideo.clickButtonFace);
        }
        if (checkPackageAppIsPresent("com.facebook.katana"))
        {
            Application.OpenURL("fb://page/000000000000000");
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/ExampleStudioPage");
        }
    }

    /// <summary>
    /// Asks the Android PackageManager through JNI for all installed packages and scans them in
    /// order, disposing each element's Java wrapper. It returns true on the first exact name match.
    /// This relies on the Android player classes.
    /// </summary>
    bool checkPackageAppIsPresent(string package)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject apps = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
        int size = apps.Call<int>("size");

        for (int i = 0; i < size; i++)
        {
            AndroidJavaObject currObj = apps.Call<AndroidJavaObject>("get", i);
            string pname = currObj.Get<string>("packageName");
            currObj.Dispose();
            if (pname.CompareTo(package) == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Visual feedback for a tapped button: the first child of the hit object gets the flash in
    /// StateButtonSettingEndGame.
    /// </summary>
    private void StateButtonEndGame(RaycastHit hitButton)
    {
        if (hitButton.transform.GetChild(0) != null)
        {
            StartCoroutine(StateButtonSettingEndGame(hitButton.transform.GetChild(0).gameObject));
        }
    }


    /// <summary>
    /// Tints the sprite for 0.3 real seconds, so the tint also clears while the game is paused.
    /// </summary>
    private IEnumerator StateButtonSettingEndGame(GameObject objButton)
    {
        objButton.GetComponent<SpriteRenderer>().color = colorButtonEndGame;
        yield return CoroutineUtil.WaitForRealSeconds(0.3f);
        objButton.GetComponent<SpriteRenderer>().color = colorObjDefault;
    }

    /// <summary>
    /// Marks the menu as reached from gameplay. Leaving through settings mid-game records stars
    /// with mapNotMax first, with any exception ignored, so the scene change still happens.
    /// </summary>
    private void ButtonBack()
    {
        CallSoundPlaySingle(clipButton);
        ButtonSceneBegin.isBackFromGamePlay = true;
        try
        {
            if (isSetting && GameController.isEndGame == false)
            {
                Pobup.instan.SetStarMission(Pobup.mapNotMax);
            }
        }
        catch { }
        StartCoroutine(LoadSceneMenu("Menu"));
    }

    void DisplayTextSound(GameObject obj, string tex)
    {
        obj.GetComponent<TextMesh>().text = "" + tex;
    }

    /// <summary>
    /// Shows wellcomClose, waits 1.68 real seconds, then loads Menu or SceneOutro by name. Any
    /// other name, such as "GamePlay", reloads the current level. If wellcomClose is already
    /// active, nothing loads. In both cases Time.timeScale is reset to 1.
    /// </summary>
    public IEnumerator LoadSceneMenu(string nameScene)
    {
        if (wellcomClose.activeInHierarchy == false)
        {
            wellcomClose.SetActive(true);
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1.68f));
            if (nameScene == "Menu" || nameScene == "SceneOutro")
            {
                Application.LoadLevel("" + nameScene);
            }
            else
                Application.LoadLevel(Application.loadedLevel);
        }
        Time.timeScale = 1;
        yield return null;
    }

    /// <summary>
    /// Slots 1 to 6 buy through CheckMoney with index 0 to 5 and play the purchase sound only when
    /// a spawn happened.
    /// </summary>
    private void BuyFireCreacker1()
    {
        if (CheckMoney(0))
        {
            CallSoundPlaySingle(clipButtonBuyFireCracker);
        }
    }

    private void BuyFireCreacker2()
    {
        // During the map-1 tutorial, slot 2 works only once isOffHand is true.
        if (GameController.instan.mapIndex == 1)
        {
            if (GameController.instan.isOffHand == false)
            {
                return;
            }
        }
        if (CheckMoney(1))
        {
            CallSoundPlaySingle(clipButtonBuyFireCracker);
        }
    }

    private void BuyFireCreacker3()
    {
        if (CheckMoney(2))
        {
            CallSoundPlaySingle(clipButtonBuyFireCracker);
        }
    }

    private void BuyFireCreacker4()
    {
        if (CheckMoney(3))
        {
            CallSoundPlaySingle(clipButtonBuyFireCracker);
        }
    }

    private void BuyFireCreacker5()
    {
        if (CheckMoney(4))
        {
            CallSoundPlaySingle(clipButtonBuyFireCracker);
        }
    }

    private void BuyFireCreacker6()
    {
        if (CheckMoney(5))
        {
            CallSoundPlaySingle(clipButtonBuyFireCracker);
        }
    }

    /// <summary>
    /// Spawns the bomb only when one is in stock. The count drops later, when the spawned object
    /// calls MinusBomb.
    /// </summary>
    private void BuyFireCreacker7() //Bomb
    {
        if (numberFC7 > 0)
        {
            CreatObj(fireCreackerObjectStart[6], positionBuyFireCreacker[6].position);
        }
    }

    /// <summary>
    /// Runs as the BombCalledFirst callback set in CreatObj. It updates the stock label.
    /// </summary>
    private void MinusBomb()
    {
        numberFC7--;
        textNumberFC7.text = "" + numberFC7;
    }

    /// <summary>
    /// Each tick adds 1 percent while fewer than 5 bombs are stocked, and 100 ticks add one bomb
    /// and reset the percent. With time100FireCreacker7 = 20, that is one bomb per 20 s of game
    /// time. The button brightens whenever the stock is above 0.
    /// </summary>
    private void CountTimeBomb()
    {
        if (numberFC7 < 5)
        {
            percentFC7++;
            percentageFireCreacker7.text = "" + percentFC7 + "%";
            if (percentFC7 >= 100)
            {
                numberFC7++;
                textNumberFC7.text = "" + numberFC7;
                percentFC7 = 0;
            }
        }
        if (numberFC7 > 0)
        {
            textureButtonBomb.color = colorObjDefault;
        }
        else
        {
            textureButtonBomb.color = GameController.instan.colorButtonFireNotMoney;
        }
    }
    /// <summary>
    /// The label shows the value before the increment. At 100 the charge is clamped, the button is
    /// brightened and isFlight is set. This timer is never cancelled here, so after ResetPersendFly
    /// sets the charge to 0 it recharges.
    /// </summary>
    void CountTimeFly()
    {
        percentageFireCreacker8.text = "" + percentageFireFight + "%";
        if (percentageFireFight >= 100)
        {
            if (textureButtonFly.color == GameController.instan.colorButtonFireNotMoney)
            {
                // Color(1, 1, 1) equals colorObjDefault, because alpha defaults to 1, so the check
                // below it can dim the button again later.
                textureButtonFly.color = new Color(1, 1, 1);
            }
            isFlight = true;
            percentageFireFight = 100;
        }
        else
        {
            if (textureButtonFly.color == colorObjDefault)
            {
                textureButtonFly.color = GameController.instan.colorButtonFireNotMoney;
            }
            percentageFireFight++;
        }
    }

    /// <summary>
    /// The sound plays on every press during play, but the fly spawns only when charged.
    /// </summary>
    private void BuyFireCreacker8() //Fly
    {
        if (GameController.isEndGame)
            return;
        CallSoundPlaySingle(clipButtonBuyFireCracker);
        if (isFlight)
        {
            CreatObj(fireCreackerObjectStart[7], positionBuyFireCreacker[7].position);
        }
    }
    /// <summary>
    /// Runs as the FlyCallFirst callback set in CreatObj. It restarts the charge from 0.
    /// </summary>
    private void ResetPersendFly()
    {
        isFlight = false;
        percentageFireFight = 0;
    }

    /// <summary>
    /// Returns false after the game ends or when money is below the slot's price. On success it
    /// spawns the slot's prefab at its buy position.
    /// </summary>
    private bool CheckMoney(int fireCreackerIdex)  //fireCreackerIdex : 0, 1, 2, 3, 4, 5
    {
        if (GameController.isEndGame)
            return false;
        if (GameController.instan.GetMoney() >= fireCreackerPrise[fireCreackerIdex])
        {
            CreatObj(fireCreackerObjectStart[fireCreackerIdex], positionBuyFireCreacker[fireCreackerIdex].position);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Instantiates under objectFireCreackerParent and hooks the callback for each marker component
    /// present: fly resets the charge and bomb lowers the stock. For item 6, the caller's
    /// CheckMoveHand is hooked, so chosItemScript must be passed with isItem6.
    /// </summary>
    public void CreatObj(GameObject obj, Vector3 posAppear, bool isItem6 = false, ChoseItem chosItemScript = null)
    {
        GameObject o = Instantiate(obj, posAppear, Quaternion.identity);
        o.transform.SetParent(objectFireCreackerParent.transform);
        if (o.GetComponent<FlyCallFirst>() != null)
        {
            o.GetComponent<FlyCallFirst>().checkMoveObjDelegate = ResetPersendFly;
        }
        if (o.GetComponent<BombCalledFirst>() != null)
        {
            o.GetComponent<BombCalledFirst>().checkMoveObjDelegate = MinusBomb;
        }
        if (isItem6 && o.GetComponent<FireCreackerCalledFirst>() != null)
        {
            print("Item6");
            o.GetComponent<FireCreackerCalledFirst>().checkMoveObjDelegate = chosItemScript.CheckMoveHand;
        }
    }


    /// <summary>
    /// Every UI sound goes through SoundManager as a single one-shot clip.
    /// </summary>
    private void CallSoundPlaySingle(AudioClip c)
    {
        SoundManager.instan.PlaySingle(c);
    }
}
