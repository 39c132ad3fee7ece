/*
 * Drives the start scene's touch input. Each frame Update raycasts from cameraView under the
 * pointer and dispatches on the hit object's name or reference to gift, purchase, leaderboard,
 * invite, difficulty, map and quit handling. Two boards, pobUp (the quit prompt) and boardGift,
 * slide between posEnablePobUp, their resting spot, and posAppearPobUp through the PobQuitGame and
 * PobGift coroutines, and map input is accepted only while both rest. Choices flow into GameData,
 * GameState and PlayerPrefs, and once ChooseMap sets isLoadScene, Update ignores everything but
 * the gift Yes/No buttons.
 */
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

/// <summary>
/// Object names that Update compares against hit.collider.gameObject.name; renaming a scene object
/// without changing its string here makes its tap do nothing.
/// </summary>
public class NameButtonFaceSceneBegin {
    public static string btnScreenShot = "btnScreenShot";
    public static string btnInvite = "btnInvite";
    public static string btnGift = "btnGift";
    public static string btnGiftYes = "btnGiftYes";
    public static string btnGiftNo = "btnGiftNo";

    public static string btnofferinapp1 = "btnofferinapp1";
    public static string btnofferinapp2 = "btnofferinapp2";
}

/// <summary>
/// Inspector-filled references for the three difficulty buttons, the marker that moves onto the
/// chosen one, and the lock, normal and selected sprites for each.
/// </summary>
[System.Serializable]
public class BtnChooseLevelMap {
    public GameObject objBtnNormal, objBtnHard, objBtnVeryHard;
    public GameObject objBtnLeveChoosing;
    public Sprite spr_BtnLock, spr_BtnNormal, spr_BtnHard, spr_BtnVeryHard;
    public Sprite spr_BtnChooseNormal, spr_BtnChooseHard, spr_BtnChooseVeryHard;
}

public class ButtonSceneBegin : MonoBehaviour {
    /// <summary>
    /// Static, so it keeps its value across scene reloads; when true, Start opens the map selection
    /// animation straight away.
    /// </summary>
    public static bool isBackFromGamePlay;
    [SerializeField]
    GameObject pobUp, objIconIlienWar, boardGift, textGift, textGiftEven, textDegreaseTime;
    [SerializeField]
    GameObject objHack;
    [SerializeField]
    Transform posAppearPobUp, posEnablePobUp;
    [SerializeField]
    AudioClip clipButton;
    [SerializeField]
    GameObject SelectMap, target;

    [SerializeField]
    Camera cameraView;
    [SerializeField]
    GameObject obj_WhenScreenShot;
    [SerializeField]
    AudioClip clipTakeScreenShot;


    [SerializeField]
    BtnChooseLevelMap btnChooseLevelMap;

    /// <summary>
    /// Handles of the running slide coroutines; each new slide of the same board stops the previous
    /// one so two lerps never pull one transform at once.
    /// </summary>
    Coroutine corPobUpQuit;
    Coroutine corPobUpGift;

    float timeCheckIntertitial;
    /// <summary>
    /// World position of the last press; a release within 0.1 units of it counts as a tap on the
    /// difficulty buttons and MapBonus.
    /// </summary>
    Vector3 posClickDown;
    bool isLoadScene = false;
    /// <summary>
    /// Armed by a press on a non-Play object while both boards rest, so the matching release can
    /// pick a map; cleared after a valid map number or when Escape brings in the quit prompt.
    /// </summary>
    bool isChoseMap = false;

    RaycastHit hit;
    Vector3 posMouseOld;

    private static bool isStartGame = true;
    /// <summary>
    /// Time.time before which Escape is ignored; each handled press pushes it 0.3 s ahead, because
    /// GetKey stays true on every frame the key is held.
    /// </summary>
    float timeNextEscape;

    /// <summary>
    /// Difficulty button highlighted by the first tap (1 normal, 2 hard, 3 very hard, 0 none yet);
    /// a second tap on the same button commits it.
    /// </summary>
    int levelIndexChoosed;
    Ray ray;

    bool isShowWhenContunueGame = true;

    private void Start() {

        SetBtnChooseLevelMap();
        this.isShowWhenContunueGame = true;
        timeCheckIntertitial = Time.realtimeSinceStartup + 60;
        // GameData.isSetSelectLevelMap, set when a difficulty is committed in Update, reopens the
        // map selection here and is then cleared, which lets Update handle input again.
        if (isBackFromGamePlay || GameData.isSetSelectLevelMap) {
            this.SelectMap.GetComponent<Animator>().SetBool("isSelectMap", true);
        }
        // The icon is shown only when GameState.GetMapMax() exceeds 48; tapping it opens an
        // external page.
        if (GameState.GetMapMax() > 48) {
            objIconIlienWar.SetActive(true);
        } else {
            objIconIlienWar.SetActive(false);
        }
        GameData.isSetSelectLevelMap = false;
    }

  

    /// <summary>
    /// Hard unlocks when GameState.GetMapMax(1) exceeds 10 and very hard when GetMapMax(2) does, by
    /// enabling the button's BoxCollider and setting its normal sprite; otherwise the scene's
    /// collider state and sprite stay. The enabled collider then serves as the unlocked test in
    /// ResetSpriteBtnLevel.
    /// </summary>
    private void SetBtnChooseLevelMap() {
        if(GameState.GetMapMax(1) > 10) {
            btnChooseLevelMap.objBtnHard.GetComponent<BoxCollider>().enabled = true;
            btnChooseLevelMap.objBtnHard.GetComponent<SpriteRenderer>().sprite = btnChooseLevelMap.spr_BtnHard;
        }
        if(GameState.GetMapMax(2) > 10) {
            btnChooseLevelMap.objBtnVeryHard.GetComponent<BoxCollider>().enabled = true;
            btnChooseLevelMap.objBtnVeryHard.GetComponent<SpriteRenderer>().sprite = btnChooseLevelMap.spr_BtnVeryHard;
        }
        SetUIObjLevelChoosing();
    }
    /// <summary>
    /// Returns unlocked difficulty buttons to their unselected sprite; a button with a disabled
    /// BoxCollider keeps whatever sprite it has, and normal is reset without any check.
    /// </summary>
    private void ResetSpriteBtnLevel(){
        btnChooseLevelMap.objBtnNormal.GetComponent<SpriteRenderer>().sprite = btnChooseLevelMap.spr_BtnNormal;
        if (btnChooseLevelMap.objBtnHard.GetComponent<BoxCollider>().enabled) {
            btnChooseLevelMap.objBtnHard.GetComponent<SpriteRenderer>().sprite = btnChooseLevelMap.spr_BtnHard;
        }
        if (btnChooseLevelMap.objBtnVeryHard.GetComponent<BoxCollider>().enabled) {
            btnChooseLevelMap.objBtnVeryHard.GetComponent<SpriteRenderer>().sprite = btnChooseLevelMap.spr_BtnVeryHard;
        }
    }

    /// <summary>
    /// Highlights the difficulty in GameData.levelGcoin (1, 2 or 3) and moves objBtnLeveChoosing
    /// onto it; any other value leaves every button unselected and the marker where it was.
    /// </summary>
    private void SetUIObjLevelChoosing() {
        ResetSpriteBtnLevel();
        switch (GameData.levelGcoin) {
            case 1:
                btnChooseLevelMap.objBtnNormal.GetComponent<SpriteRenderer>().sprite = btnChooseLevelMap.spr_BtnChooseNormal;
                btnChooseLevelMap.objBtnLeveChoosing.transform.position = btnChooseLevelMap.objBtnNormal.transform.position;
                break;
            case 2:
                btnChooseLevelMap.objBtnHard.GetComponent<SpriteRenderer>().sprite = btnChooseLevelMap.spr_BtnChooseHard;
                btnChooseLevelMap.objBtnLeveChoosing.transform.position = btnChooseLevelMap.objBtnHard.transform.position;
                break;
            case 3:
                btnChooseLevelMap.objBtnVeryHard.GetComponent<SpriteRenderer>().sprite = btnChooseLevelMap.spr_BtnChooseVeryHard;
                btnChooseLevelMap.objBtnLeveChoosing.transform.position = btnChooseLevelMap.objBtnVeryHard.transform.position;
                break;
        }
    }


    /// <summary>
    /// Pausing the app clears the bonus flag; resuming does nothing.
    /// </summary>
    private void OnApplicationPause(bool isPause) {
        if (isPause) {
            GameData.isBonus = false;
        } else {
        }
    }

    /// <summary>
    /// A difficulty different from the stored one is saved, the buttons are redrawn and the
    /// selection closes. GameData.isSetSelectLevelMap stays true, so Update stops after its gift
    /// checks until Start or ChooseMap clears it. Picking the current difficulty again only clears
    /// the flag.
    /// </summary>
    private void LevelMap(EnumLevelMap level) {
        if (GameData.GetLevelMap() != level) {
            switch (level) {
                case EnumLevelMap.normal:
                    GameData.SetLevelMap(EnumLevelMap.normal);
                    break;
                case EnumLevelMap.hard:
                    GameData.SetLevelMap(EnumLevelMap.hard);
                    break;
                case EnumLevelMap.veryHard:
                    GameData.SetLevelMap(EnumLevelMap.veryHard);
                    break;
            }
            SetUIObjLevelChoosing();
            SelectMap.GetComponent<Animator>().SetBool("isClose", true);
        } else {
            GameData.isSetSelectLevelMap = false;
        }
    }

    // Update is called once per frame
    void Update() {
        // Gift Yes/No are checked before the isLoadScene and isSetSelectLevelMap guard, so the
        // gift board can still be answered while those flags block other input.
        if (Input.GetMouseButtonDown(0)) {
            ray = cameraView.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit)) {
                GameObject objCollided = hit.collider.gameObject;
                if (objCollided.name == NameButtonFaceSceneBegin.btnGiftNo) {
                    Debug.Log("btnGiftNo");
                    isShowWhenContunueGame = false;
                    if (corPobUpGift != null) {
                        StopCoroutine(corPobUpGift);
                    }
                    // Slides the gift board back to its resting position.
                    corPobUpGift = StartCoroutine(PobGift(posEnablePobUp));
                    return;
                } else if ( objCollided.name == NameButtonFaceSceneBegin.btnGiftYes) {
                    Debug.Log("btnGiftYes");
                    isShowWhenContunueGame = false;
                    //neu co hien thi Tex a khac khong cho phep show
                    if (textGift.activeInHierarchy || textGiftEven.activeInHierarchy) {
                        // Either gift text is visible only when no wait time remains (see the
                        // btnGift branch), so Yes loads the gift map then; while the countdown
                        // text shows, Yes does nothing.
                        ChooseMap(GameData.GetMapGift());
                        Gift.instan.NextTimeTarget(-9999);
                    }
                    return;
                }
            }
        }

        if (isLoadScene || GameData.isSetSelectLevelMap) {
            return;
        }
        // While the objHack warning is up it blocks everything else: only a release over
        // BtnOffWarning closes it, and the rest of Update is skipped.
        if (objHack.activeInHierarchy) {
            Ray ray1 = cameraView.ScreenPointToRay(Input.mousePosition);
            if (Input.GetMouseButtonUp(0) && Physics.Raycast(ray1, out hit)) {
                GameObject objCollided = hit.collider.gameObject;
                if (objCollided.name == "BtnOffWarning") {
                    objHack.SetActive(false);
                }
            }
            return;
        } else if(GameState.GetMapMax() != 1) {
            // The gift countdown text is refreshed each frame unless GameState.GetMapMax() is 1.
            Gift.instan.DisplayTexTimeRemain();
        }
        // Escape works only while the gift board rests. A resting prompt slides in and any armed
        // map press is dropped; a shown prompt slides back.
        if (Time.time > timeNextEscape && Input.GetKey(KeyCode.Escape)) {
            if(boardGift.transform.position == posEnablePobUp.position) {
                timeNextEscape = Time.time + 0.3f;
                if (corPobUpQuit != null) {
                    StopCoroutine(corPobUpQuit);
                }
                if (pobUp.transform.position == posEnablePobUp.position) {
                    corPobUpQuit = StartCoroutine(PobQuitGame(posAppearPobUp));
                    isChoseMap = false;
                } else {
                    corPobUpQuit = StartCoroutine(PobQuitGame(posEnablePobUp));
                }

            }
        }
        // Handles buttons on press, taps on release and map selection; if the ray hits nothing,
        // the final else makes a press flicker the mission text.
        ray = cameraView.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit)) {
            GameObject objCollided = hit.collider.gameObject;
            if (Input.GetMouseButtonDown(0)) {
                // Exceptions from the internet check are swallowed so the tap is still processed.
                try {
                    AdMobClass.instan.CheckInternet();
                } catch {

                }
                // Kept for the tap-distance test when the button is released.
                posClickDown = cameraView.ScreenToWorldPoint(Input.mousePosition);
                if (objCollided.name == NameButtonFaceSceneBegin.btnofferinapp1) {
                    Debug.Log("Offer inapp 1");
                    if (InAppSettingGcoin.instan != null) {
                        InAppSettingGcoin.instan.BuyItemGcoin(typeBuyGcoin.buyGcoinScale1);
                    }
                    return;
                } else if (objCollided.name == NameButtonFaceSceneBegin.btnofferinapp2) {
                    Debug.Log("Offer inapp 2");
                    if (InAppSettingGcoin.instan != null) {
                        InAppSettingGcoin.instan.BuyItemGcoin(typeBuyGcoin.buyGcoinScale2);
                    }
                    return;
                } else if (objCollided.name == NameButtonFaceSceneBegin.btnScreenShot) {
                    Debug.Log("Show Leaderboard");
                    isShowWhenContunueGame = false;
                    AdMobClass.instan.RankShow();
                    return;
                } else if (objCollided.name == NameButtonFaceSceneBegin.btnInvite) {
                    isShowWhenContunueGame = false;
                    // Invite needs internet; without a Facebook session it logs in first and runs
                    // OnInviteFriendFace from the login callback.
                    if(AdMobClass.instan.isInternet) {
                        if (FB.IsLoggedIn) {
                            OnInviteFriendFace();
                        } else {
                            FBManager.instan.loginCallBack = OnInviteFriendFace;
                            FBManager.instan.FBLogin();
                        }
                    } else {
                        Pobup.instan.DisplayPobupInternet();
                    }
                    return;
                } else if (objCollided.name == NameButtonFaceSceneBegin.btnGift) {
                    // The gift board opens only while the quit prompt rests; otherwise the press
                    // falls through to the map handling below.
                    if (pobUp.transform.position == posEnablePobUp.position) {
                        isShowWhenContunueGame = false;
                        Gift.instan.SetXGcoin(5);
                        if (corPobUpGift != null) {
                            StopCoroutine(corPobUpGift);
                        }
                        corPobUpGift = StartCoroutine(PobGift(posAppearPobUp));
                        textGift.SetActive(false);
                        textGiftEven.SetActive(false);
                        textDegreaseTime.SetActive(false);


                        // Any remaining hour, minute or second shows textDegreaseTime; with no
                        // time left, GameData.xGcoin equal to 5 after SetXGcoin(5) shows textGift,
                        // any other value textGiftEven.
                        TimeMobie timeRemain = Gift.instan.GetTimeRemain();
                        if (timeRemain.hour > 0 || timeRemain.minute > 0 || timeRemain.second > 0) {
                            textDegreaseTime.SetActive(true);
                        } else if (GameData.xGcoin == 5) {
                            textGift.SetActive(true);
                        } else {
                            textGiftEven.SetActive(true);
                        }




                        return;
                    }
                } else if (objCollided.name == NameButtonFaceSceneBegin.btnGiftNo) {
                    Debug.Log("btnGiftNo");
                    isShowWhenContunueGame = false;
                    if (corPobUpGift != null) {
                        StopCoroutine(corPobUpGift);
                    }
                    corPobUpGift = StartCoroutine(PobGift(posEnablePobUp));
                    return;
                } else if (objCollided.name == NameButtonFaceSceneBegin.btnGiftYes) {
                    Debug.Log("btnGiftYes");
                    isShowWhenContunueGame = false;
                    //neu co hien thi Tex a khac khong cho phep show
                    if(textGift.activeInHierarchy || textGiftEven.activeInHierarchy) {
                        ChooseMap(GameData.GetMapGift());
                        Gift.instan.NextTimeTarget(-9999);
                    }
                    return;
                } else if (objCollided == objIconIlienWar) {
                    isShowWhenContunueGame = false;
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.towergame");
                    return;
                }


            } 
            // Runs only while the gift board rests and the pointer moved under 0.1 world units
            // since the press. For example, a press at x 2.00 and a release at 2.05 counts, but
            // 2.15 does not. Vector2.Distance ignores z.
            if (Input.GetMouseButtonUp(0) && boardGift.transform.position == posEnablePobUp.position) {
                Vector3 posClickUp = cameraView.ScreenToWorldPoint(Input.mousePosition);
                if (Vector2.Distance(posClickUp, posClickDown) < 0.1f) {
                    if (objCollided == btnChooseLevelMap.objBtnNormal) {
                        // levelIndexChoosed starts at 0, so the first tap on any difficulty only
                        // highlights it, and committing always takes a second tap on the same
                        // button.
                        if (levelIndexChoosed != 1) {
                            levelIndexChoosed = 1;
                            ResetSpriteBtnLevel();
                            btnChooseLevelMap.objBtnNormal.GetComponent<SpriteRenderer>().sprite = btnChooseLevelMap.spr_BtnChooseNormal;
                        }else {
                            GameData.isSetSelectLevelMap = true;
                            LevelMap(EnumLevelMap.normal);
                        }
                        return;
                    } else if (objCollided == btnChooseLevelMap.objBtnHard) {
                        if (levelIndexChoosed != 2) {
                            levelIndexChoosed = 2;
                            ResetSpriteBtnLevel();
                            btnChooseLevelMap.objBtnHard.GetComponent<SpriteRenderer>().sprite = btnChooseLevelMap.spr_BtnChooseHard;
                        } else {
                            GameData.isSetSelectLevelMap = true;
                            LevelMap(EnumLevelMap.hard);
                        }
                        return;
                    } else if (objCollided == btnChooseLevelMap.objBtnVeryHard) {
                        if (levelIndexChoosed != 3) {
                            levelIndexChoosed = 3;
                            ResetSpriteBtnLevel();
                            btnChooseLevelMap.objBtnVeryHard.GetComponent<SpriteRenderer>().sprite = btnChooseLevelMap.spr_BtnChooseVeryHard;
                        } else {
                            GameData.isSetSelectLevelMap = true;
                            LevelMap(EnumLevelMap.veryHard);
                        }
                        return;
                    } else if (objCollided.name == "MapBonus") {
                        GameData.isBonus = false;
                        GameData.xGcoin = 2;
                        target.transform.position = objCollided.transform.position;
                        ChooseMap(GameData.GetMapBouseIndex());
                    }
                }
            }
            // Map taps compare press and release per axis (each under 0.1), unlike the distance
            // test above.
            Vector3 posClickOther = cameraView.ScreenToWorldPoint(Input.mousePosition);
            GameObject objCollidedOther = hit.collider.gameObject;
            if (pobUp.transform.position == posEnablePobUp.position && boardGift.transform.position == posEnablePobUp.position) {
                if (Input.GetMouseButtonDown(0)) {
                    string nameCl = objCollidedOther.name;
                    // ButtonPlay disables its own collider so it fires once, resets Time.timeScale
                    // to 1 and opens the map selection.
                    if (nameCl == "ButtonPlay") {
                        Time.timeScale = 1;
                        objCollidedOther.GetComponent<BoxCollider>().enabled = false;
                        PlaySoundSingle(clipButton);
                        this.SelectMap.GetComponent<Animator>().SetBool("isSelectMap", true);
                    } else {
                        //Chooose Map
                        isChoseMap = true;
                        posMouseOld = posClickOther;
                    }
                }
                // A map is picked on release only when SetAnimationNextScene reports the selection
                // is showing and an earlier press armed isChoseMap.
                if (SetAnimationNextScene.instan.isSelectMap && Input.GetMouseButtonUp(0)) {
                    if (isChoseMap) {
                        if (Mathf.Abs(posMouseOld.x - posClickOther.x) < 0.1f && Mathf.Abs(posMouseOld.y - posClickOther.y) < 0.1f) {
                            // TryParse gives 0 for a non-numeric name, and only 1 to 999 pass. For
                            // example, an object named 12 gives map 12, which must not exceed
                            // GameState.GetMapMax() and needs the isSelectMap animator flag before
                            // ChooseMap runs with multiplier 1.
                            int map = 1;
                            int.TryParse(objCollidedOther.name, out map);
                            if (map > 0 && map < 1000) {
                                isChoseMap = false;
                            } else {
                                Debug.Log("chọn map chua đúng map : " + map);
                                return;
                            }
                            if (map <= GameState.GetMapMax()) {
                                if (this.SelectMap.GetComponent<Animator>().GetBool("isSelectMap")) {
                                    target.transform.position = objCollidedOther.transform.position;
                                    GameData.xGcoin = 1;
                                    ChooseMap(map);

                                }
                            }
                        }
                    }
                }
            } else {
                //Ansewer Y/N
                if (Input.GetMouseButtonDown(0)) {
                    // With either board out of its resting spot, a press answers the quit prompt:
                    // Yes quits, Moregame opens an external page and anything else slides the
                    // prompt back.
                    string nameCl = objCollidedOther.name;
                    if (nameCl == "Yes") {
                        Application.Quit();
                    }else if(nameCl == "Moregame") {
                        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
                    } else {
                        if (corPobUpQuit != null) {
                            StopCoroutine(corPobUpQuit);
                        }
                        corPobUpQuit = StartCoroutine(PobQuitGame(posEnablePobUp));
                    }
                }
            }
        } else {
            // Pointer over nothing: a press flickers the mission text.
            if (Input.GetMouseButtonDown(0)) {
                Pobup.instan.FlickerTextMission();
            }
        }
    }

    /// <summary>
    /// Shortens the gift wait through Gift and slides the gift board back to rest.
    /// </summary>
    private void DecreaseTimeGift() {
        Gift.instan.DegreaseTimeWait();
        if (corPobUpGift != null) {
            StopCoroutine(corPobUpGift);
        }
        corPobUpGift = StartCoroutine(PobGift(posEnablePobUp));
    }

    /// <summary>
    /// Stores the map under the PlayerPrefs key Map, plays the click and starts the target and
    /// close animations. Setting isLoadScene makes Update return early from now on, except for gift
    /// Yes/No.
    /// </summary>
    void ChooseMap(int map) {
        GameData.isSetSelectLevelMap = false;
        PlaySoundSingle(clipButton);
        target.GetComponent<Animator>().SetBool("isClicktarget", true);
        this.SelectMap.GetComponent<Animator>().SetBool("isClose", true);
        isLoadScene = true;
        PlayerPrefs.SetInt("Map", map);
    }

    #region Screenshot and Facebook Share!!!

    /// <summary>
    /// Wraps UploadPNG so it can be started with StartCoroutine.
    /// </summary>
    IEnumerator StartScreenShot() {
        yield return UploadPNG();
    }

    IEnumerator UploadPNG() {
        // We should only read the screen buffer after rendering is complete
        yield return new WaitForEndOfFrame();

        PlaySoundSingle(clipTakeScreenShot);
        obj_WhenScreenShot.SetActive(true);

        // Alpha starts at 0.2 and rises by 0.2 per frame until it passes about 0.4. The step then
        // becomes -100 * 0.2 / 100 = -0.2, and alpha falls until it reaches 0 or below. After that
        // the overlay hides and sharing is called with null.
        float speedA = 0.2f;
        float speedADown = -100 * speedA / 100;
        SpriteRenderer sprRenderer = obj_WhenScreenShot.GetComponent<SpriteRenderer>();
        sprRenderer.color = new Color(1f, 1f, 1f, 0.2f);
        do {
            sprRenderer.color += new Color(0f, 0f, 0f, speedA);
            if (sprRenderer.color.a > 0.6f - speedA) {
                speedA = speedADown;
            }
            yield return null;
        } while (sprRenderer.color.a > 0);
        obj_WhenScreenShot.SetActive(false);
        GeneralSharing.instan.OnShareTextWithImage(null);
    }

    /// <summary>
    /// Registers DisplayIconFriend as the invite callback, then runs the flash-and-share coroutine.
    /// </summary>
    void OnShareFriendFace() {
        FBManager.instan.buttonInviteCallBack = DisplayIconFriend;
        StartCoroutine(StartScreenShot());
    }

    /// <summary>
    /// Registers DisplayIconFriend before opening the Facebook invite, then requests user
    /// information.
    /// </summary>
    void OnInviteFriendFace() {
        FBManager.instan.buttonInviteCallBack = DisplayIconFriend;
        FBManager.instan.OnInviteFriendClicked();
        FBLoginAndGetFriend.GetInfomationUser1();
    }

    void DisplayIconFriend() {
        ControllerSeneBegin.instan.DelaySetFriend();
    }


    #endregion

    #region Pob!!!


    /// <summary>
    /// Moves 68% of the remaining distance each frame, so 32% remains after one frame and about 10%
    /// after two. Unity's Vector3 == is approximate, so the loop ends once the board is within a
    /// tiny tolerance of the target.
    /// </summary>
    IEnumerator PobQuitGame(Transform tPos) {
        while (pobUp.transform.position != tPos.position) {
            pobUp.transform.position = Vector3.Lerp(pobUp.transform.position, tPos.position, 0.68f);
            yield return null;
        }
    }

    /// <summary>
    /// Same approach with 48% per frame: 52% remains after one frame and about 27% after two.
    /// </summary>
    IEnumerator PobGift(Transform tPos) {
        while (boardGift.transform.position != tPos.position) {
            boardGift.transform.position = Vector3.Lerp(boardGift.transform.position, tPos.position, 0.48f);
            yield return null;
        }
    }
    /// <summary>
    /// Plays clips through SoundSceneBegin's shared instance.
    /// </summary>
    void PlaySoundSingle(AudioClip clip) {
        SoundSceneBegin.instan.PlaySingle(clip);
    }
    #endregion


}
