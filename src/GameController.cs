/*
 * Runs one level. Awake reads the chosen map from PlayerPrefs, sets the starting money,
 * instantiates that map's prefab and keeps its EnemyMoveController for CallNextWave. During play,
 * other scripts report money, health, wave and enemy counts through the public methods, which
 * redraw the TextMesh labels. Health reaching zero schedules YouLose, while YouWin pays the star
 * reward and schedules DelayYouWin. Both of them, and the pause button, go through
 * ButtonWinPauseFail, which fills and toggles the shared youLose panel. The static instan and
 * isEndGame fields expose the controller and the end state to other scripts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameController : MonoBehaviour
{
	[HideInInspector]
	public int mapIndex;

	/// <summary>
	/// Static counter that Awake resets to zero at the start of every level.
	/// </summary>
	public static int numberFireCreacker;
	public bool isTutoItem6;

	/// <summary>
	/// Static end flag shared with other scripts; Awake clears it, and YouLose, YouWin and SetHelth
	/// at zero health set it.
	/// </summary>
	public static bool isEndGame = false;
	/// <summary>
	/// Cleared when ButtonWinPauseFail opens the panel and set again when the panel is closed.
	/// </summary>
	public bool isUseItem = true;

	[Range (0, 20)]
	public int numberRoadRandom;
	[Range (0.01f, 1)]
	public float widthRoad;

	private EnemyMoveController enemyMoveControllerScript;
	[SerializeField]
	private List<string> idAchievement = new List<string> ();

	public bool isOffHand;

	public AudioClip clipNewWave;

	[SerializeField]
	private TextMesh tex_GCoin;

	[SerializeField]
	private int[] setMoney;

	/// <summary>
	/// Starting value only; SetMap overwrites it in Awake.
	/// </summary>
	private int money = 10;
	/// <summary>
	/// Starting health from the inspector. Awake copies it into helthDefault before any damage, and
	/// GetStarMap rates the result against that copy.
	/// </summary>
	[SerializeField]
	private int helth = 30;
	private int helthDefault;

	[SerializeField]
	private float timeEndGame;

	[SerializeField]
	private AudioClip clipWin;
	[SerializeField]
	private AudioClip clipStarWin;
	[SerializeField]
	private AudioClip clipGCoinWin;
	[SerializeField]
	private AudioClip clipFalse;

	public List<ButtonFireSprite> buttonFireSprite = new List<ButtonFireSprite> ();
	public GameObject[] objectMap;
	[SerializeField]
	public Color colorButtonFireNotMoney;
	[SerializeField]
	private GameObject youLose;
	[SerializeField]
	private GameObject objNoteRateGame;

	[SerializeField]
	public TextMesh textGetHealt;

	[SerializeField]
	private GameObject objectAlarm;
	[SerializeField]
	private GameObject alarmNewWaveEnemy;

	[SerializeField]
	private GameObject objHand;
	[SerializeField]
	private GameObject obj_BackgroundTextNumberEnemy;
	[SerializeField]
	private GameObject objIconBoat;


	[SerializeField]
	private TextMesh labelGcoin;

	[SerializeField]
	private TextMesh labelMoney;
	[SerializeField]
	private TextMesh labelHealth;
	[SerializeField]
	private TextMesh labelWave;
	[SerializeField]
	private TextMesh labelCountTimeNextWave;
	[SerializeField]
	private TextMesh tex_NumberEnemyInWave;
	[SerializeField]
	private TextMesh labelMap;


	[SerializeField]
	private Sprite spriteWin;
	[SerializeField]
	private Sprite spritePause;
	[SerializeField]
	private Sprite spriteYouLose;

	/// <summary>
	/// Assigned in Awake only while it is still null, so the first controller to wake keeps it.
	/// </summary>
	public static GameController instan;
	private int wave = 1;
	private int stepCoin = 10;
	private int numberMaveInMap;
	/// <summary>
	/// Highest enemy count reported in the current wave; DisplayTimeNextWave resets it to zero.
	/// </summary>
	private int numberEnemyMaxInWave;
	/// <summary>
	/// Set when ButtonWinPauseFail opens the panel; OnOffYouLose does nothing unless it is true.
	/// </summary>
	private bool isButtonYoulose;

	/// <summary>
	/// Running total of coins already counted up on the win screen, one star at a time.
	/// </summary>
	int totalGoinEndGame;
	int moneyTotal;
	/// <summary>
	/// Number of times a heart video has been offered in this level.
	/// </summary>
	int indexWatchVideo;
	[SerializeField]
	private LayerMask layerFireCracker;
	[SerializeField]
	private List<Transform> lis_PosTutorialPut = new List<Transform>();

	void Awake ()
	{
		// SetMap must run before Instantiate because mapIndex picks the prefab. A stored map below
		// 1 would give a negative array index.
		SetMap ();
		objNoteRateGame.SetActive (false);
		isEndGame = false;
		// The prefab index is one less than the map number, so map 3 uses objectMap[2].
		GameObject newObj = Instantiate (objectMap [mapIndex - 1], objectMap [mapIndex - 1].transform.position, Quaternion.identity);
		enemyMoveControllerScript = newObj.transform.FindChild ("EnemyMoveController").GetComponent<EnemyMoveController> ();
		if (instan == null) {
			instan = this;
		}
		numberFireCreacker = 0;
		// Captured before any SetHelth call so that the star thresholds use the full starting
		// health.
		helthDefault = helth;
		DisplayMoneyEnoughBuyFire (money);
		if (GameData.xGcoin == 1) {
			labelMap.text = "MAP " + mapIndex;
		} else {
			labelMap.text = "GIFT";
		}
		Invoke ("DelayUnlockAchievent", 1f);
		// -10 is the sentinel that makes DisplayTextGcoin read the saved coin total.
		DisplayTextGcoin (-10);
		// Any exception from the mission popup is swallowed, so a missing popup does not stop
		// Awake.
		try {
			Pobup.instan.DisplayPobupMission ();
		} catch {
		}
		Invoke ("DelayOffTex", 2f);

	}

	void DelayOffTex ()
	{
		Pobup.instan.OffPobopUp ();
	}

	/// <summary>
	/// Shows the rate-the-game note at most 20 times across sessions, counted in PlayerPrefs.
	/// GetStarMap calls it on a full-health result.
	/// </summary>
	void DisplayNoteRate ()
	{
		int numberDisplayNoteRate = PlayerPrefs.GetInt ("NumberDisplayRate", 0);
		if (numberDisplayNoteRate < 20) {
			numberDisplayNoteRate++;
			PlayerPrefs.SetInt ("NumberDisplayRate", numberDisplayNoteRate);
			objNoteRateGame.SetActive (true);
		} else {
			objNoteRateGame.SetActive (false);
		}

	}

	public void DisplayNumberEnemyInWave (int number, bool isSea)
	{
		// The maximum is updated before the negative clamp. Reports of 12 and then 9 display
		// "9/12".
		if (number > numberEnemyMaxInWave) {
			numberEnemyMaxInWave = number;
		}
		if (number < 0) {
			number = 0;
		}
		tex_NumberEnemyInWave.text = "" + number + "/" + numberEnemyMaxInWave;
		obj_BackgroundTextNumberEnemy.SetActive (true);
		if (isSea) {
			objIconBoat.SetActive (true);
		}
	}

	public void DisplayTimeNextWave (string t)
	{
		// Clears the maximum so that the first count of the next wave becomes the new denominator.
		numberEnemyMaxInWave = 0;
		tex_NumberEnemyInWave.text = string.Empty;
		obj_BackgroundTextNumberEnemy.SetActive (false);
		objIconBoat.SetActive (false);
		labelCountTimeNextWave.text = t;
	}

	private void DelayUnlockAchievent ()
	{
		// Reports the achievement for map n from entry n-1, and only when the list has that entry.
		if (mapIndex - 1 < idAchievement.Count) {
			UnlockAchievement (mapIndex - 1);
		}
	}

	private void UnlockAchievement (int idIndex)
	{
		// Reports 100 percent progress; the callback only logs whether it succeeded.
		Social.ReportProgress (idAchievement [idIndex], 100, (bool success) => Debug.Log ("Unlock achievement " + idAchievement [idIndex] + ": " + success));
	}


	public void SetNumberWaveMax (int numberWave)
	{
		numberMaveInMap = numberWave;
	}

	void SetMap ()
	{
		// Clamped down to the number of map prefabs. setMoney is indexed by mapIndex itself, not
		// mapIndex-1, and falls back to 286 past its end.
		mapIndex = PlayerPrefs.GetInt ("Map", 1);
		if (mapIndex > objectMap.Length) {
            mapIndex = objectMap.Length;
		}
		if (mapIndex < setMoney.Length) {
			money = setMoney [mapIndex];
		} else {
			money = 286;
		}

		// Evaluated left to right in integers. With a base of 200, xGcoin 1 and levelGcoin 2, this
		// gives 200*1*2*3/2 = 600.
		money *= GameData.xGcoin * GameData.levelGcoin * 3 / 2;
		// Large amounts are cut to two thirds, so 6000 becomes 4000.
		if (money >= 4000) {
			money = (money * 2 / 3);
		}
	}

	/// <summary>
	/// Reached through the Invoke in SetHelth after timeEndGame seconds.
	/// </summary>
	void YouLose ()
	{
		isEndGame = true;
		tex_NumberEnemyInWave.text = string.Empty;
		ButtonGame.instan.PauseGame (PauseType.endGame);
		try {
			Pobup.instan.SetStarMission (Pobup.youLose);
		} catch {
		}
		StartCoroutine (ButtonWinPauseFail ("Fail"));
	}

	public void YouWin ()
	{
		isEndGame = true;
		tex_NumberEnemyInWave.text = string.Empty;
		// The coins are saved immediately; the win panel only appears after the timeEndGame delay.
		this.AddGcoin ();
		Invoke ("DelayYouWin", timeEndGame);
	}

	private void AddGcoin ()
	{
		// A 3-star result adds the Star1, Star2 and Star3 rewards. A full-health result also
		// advances the rate-note counter here and again in DisplayStarWin.
		int numberStar = GetStarMap ();
		int numberGcoin = 0;
		for (int i = 1; i <= numberStar; i++) {
			numberGcoin += GetGcoinNumberStar (i);
		}
		SaveItem.AddCoin (numberGcoin);
	}

	void DelayYouWin ()
	{
		ButtonGame.instan.PauseGame (PauseType.endGame);
		StartCoroutine (ButtonWinPauseFail ("Win"));
		print ("YOU WIN");
	}

	public void PauseGameToSetting ()
	{
		// Ignored while the video board is showing.
		if (BoardShowVideo.isBoarVideoOn) {
			return;
		}
		StartCoroutine (ButtonWinPauseFail ("Pause"));
	}

	/// <summary>
	/// Works as a toggle. If the panel is hidden, it opens it in Win, Fail or any other (pause)
	/// mode. If the panel is already visible, any call closes it and re-enables items.
	/// </summary>
	IEnumerator ButtonWinPauseFail (string type)
	{
		if (!BoardShowVideo.isBoarVideoOn) {
			if (ButtonGame.instan.isBuyOnce) {
				MenuButtonParameter.instan.PateColorTextNormal (textGetHealt);
			}
			string[] nameButton;
			if (!youLose.activeInHierarchy) {
				isUseItem = false;
				isButtonYoulose = true;
				ButtonEndGame buttonEndGame = new ButtonEndGame ();
				if (type == "Win") {
					ButtonGame.instan.OffObjPictureWatchVieo ();
					// A gift run (xGcoin not 1) offers Back in the first slot and saves no stars.
					if (GameData.xGcoin != 1) {
						nameButton = new string[] {
							buttonEndGame.back,
							buttonEndGame.back,
							buttonEndGame.rate,
							buttonEndGame.moreGame,
							buttonEndGame.inviteFace,
							buttonEndGame.faceBook
						};
						youLose.transform.GetChild (0).transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<TextMesh> ().text = buttonEndGame.back;
					} else {
						int numberStar = this.GetStarMap ();
						// Saved stars are only ever raised, never lowered.
						if (numberStar > GameState.GetStar (mapIndex)) {
							GameState.SetStar (mapIndex, numberStar);
						}
						Pobup.instan.SetAddMap (mapIndex);
						// Offers the next map while one remains, and otherwise a restart.
						if (mapIndex < GameState.GetMapMax ()) {
							nameButton = new string[] {
								buttonEndGame.nextMap,
								buttonEndGame.back,
								buttonEndGame.rate,
								buttonEndGame.moreGame,
								buttonEndGame.inviteFace,
								buttonEndGame.faceBook
							};
							youLose.transform.GetChild (0).transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<TextMesh> ().text = buttonEndGame.nextMap;
						} else {
							nameButton = new string[] {
								buttonEndGame.restartMission,
								buttonEndGame.back,
								buttonEndGame.rate,
								buttonEndGame.moreGame,
								buttonEndGame.inviteFace,
								buttonEndGame.faceBook
							};
							youLose.transform.GetChild (0).transform.GetChild (0).gameObject.transform.GetChild (0).GetComponent<TextMesh> ().text = buttonEndGame.restartMission;
						}
					}
					FixButtonEndGame (nameButton, youLose.transform.GetChild (0).transform.GetChild (0).gameObject, false);

					// In Win mode the buttons are prepared first, the wait comes next, and only
					// then is the panel shown. Fail shows the panel first and waits afterwards.
					yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (3f));
					tex_GCoin.gameObject.SetActive (true);
					youLose.SetActive (true);
					this.CallSoundSingle (clipWin);
					youLose.transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ().sprite = spriteWin;
					youLose.transform.GetChild (0).transform.GetChild (1).gameObject.SetActive (false);

					// Started without yielding, so the stars animate while this coroutine
					// finishes.
					StartCoroutine (DisplayStarWin (youLose.transform.GetChild (1).gameObject));

					yield return null;
				} else if (type == "Fail") {
					tex_GCoin.gameObject.SetActive (false);
					MenuButtonParameter.instan.PateColorTextNormal (textGetHealt);
					youLose.SetActive (true);
					this.CallSoundSingle (clipFalse);
					youLose.transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ().sprite = spriteYouLose;
					nameButton = new string[] {
						buttonEndGame.restartMission,
						buttonEndGame.back,
						buttonEndGame.rate,
						buttonEndGame.moreGame,
						buttonEndGame.inviteFace,
						buttonEndGame.faceBook
					};
					FixButtonEndGame (nameButton, youLose.transform.GetChild (0).transform.GetChild (0).gameObject, false);
					yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (3f));
				} else {
					tex_GCoin.gameObject.SetActive (false);
					if (ButtonGame.instan.isBuyOnce) {
						MenuButtonParameter.instan.PateColorTextNormal (textGetHealt);
					} else {
						try {
							if (AdColonyControllerB.instan.IsLoadVideoAdcolony()) {
								MenuButtonParameter.instan.PateColorTextCanChose (textGetHealt);
							} else {
								MenuButtonParameter.instan.PateColorTextNormal (textGetHealt);
							}
						} catch {
							MenuButtonParameter.instan.PateColorTextCanChose (textGetHealt);
						}
					}
					TutoClickVideo.instan.SetStateVideo (typeClickVideo.clickOnSetting);
					youLose.SetActive (true);
					youLose.transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ().sprite = spritePause;
					if (GameData.xGcoin != 1) {
						// In a gift run without a loaded gift video, the first slot becomes Back
						// instead of Restart.
						if (AdColonyControllerB.instan.IsLoadVideoAdcolonyForGift ()) {
							nameButton = new string[] {
								buttonEndGame.restartMission,
								buttonEndGame.back,
								buttonEndGame.rate,
								buttonEndGame.moreGame,
								buttonEndGame.inviteFace,
								buttonEndGame.faceBook
							};
						} else {
							nameButton = new string[] {
								buttonEndGame.back,
								buttonEndGame.back,
								buttonEndGame.rate,
								buttonEndGame.moreGame,
								buttonEndGame.inviteFace,
								buttonEndGame.faceBook
							};
						}
					} else {
						nameButton = new string[] {
							buttonEndGame.restartMission,
							buttonEndGame.back,
							buttonEndGame.rate,
							buttonEndGame.moreGame,
							buttonEndGame.inviteFace,
							buttonEndGame.faceBook
						};
					}
					FixButtonEndGame (nameButton, youLose.transform.GetChild (0).transform.GetChild (0).gameObject, false);
				}
			} else {
				// The panel was already visible, so this call closes it and lets OnOffYouLose
				// ignore later calls.
				isButtonYoulose = false;
				TutoClickVideo.instan.SetStateVideo (typeClickVideo.clickOffSetting);
				isUseItem = true;
				youLose.SetActive (false);
			}
		}
		yield return null;
	}

	/// <summary>
	/// Only takes effect after ButtonWinPauseFail has opened the panel, and never while the video
	/// board is showing.
	/// </summary>
	public void OnOffYouLose (bool isOn)
	{
		if (BoardShowVideo.isBoarVideoOn) {
			return;
		}
		if (isButtonYoulose) {
			if (isOn) {
				youLose.SetActive (true);
			} else {
				youLose.SetActive (false);
			}
		}
	}

	void  FixButtonEndGame (string[] nameButton, GameObject parentButtonEndGame, bool isText = true)
	{
		// Child 0's text is set to the first name even when isText is false. The parent needs at
		// least as many children as there are names, which is six for the callers here.
		parentButtonEndGame.transform.GetChild (0).GetComponent<TextMesh> ().text = nameButton [0];
		for (int i = 0; i < nameButton.Length; i++) {
			if (isText) {
				parentButtonEndGame.transform.GetChild (i).GetComponent<TextMesh> ().text = nameButton [i];
			}
			parentButtonEndGame.transform.GetChild (i).gameObject.name = nameButton [i];
		}
	}

	/// <summary>
	/// With helthDefault 30: 30 or more gives 5 stars, 28–29 gives 4, 22–27 gives 3, 16–21 gives 2,
	/// and 15 or less gives 1. The thresholds use integer division (27, 21, 15).
	/// </summary>
	private int GetStarMap ()
	{
		int numberStar = 1;
		if (helth >= helthDefault) {
			numberStar = 5;
			this.DisplayNoteRate ();
		} else if (helth > helthDefault * 9 / 10) {
			numberStar = 4;
		} else if (helth > helthDefault * 7 / 10) {
			numberStar = 3;
		} else if (helth > helthDefault * 5 / 10) {
			numberStar = 2;
		}
		return numberStar;
	}

	IEnumerator DisplayStarWin (GameObject starParent)
	{
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (1.68f));
		int numberStar = GetStarMap ();
		int i = 0;
		// The do-while shows at least one star. Each star waits 0.268 s and then counts its coins
		// up through DisplayGCoin.
		do {
			starParent.transform.GetChild (i).gameObject.SetActive (true);
			this.CallSoundSingle (clipStarWin);
			yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.268f));
			i++;
			yield return StartCoroutine (DisplayGCoin (i));
		} while (i < numberStar);
		// Counts the main label from the pre-win saved total up to the current one in steps of a
		// fortieth of the reward; a 400-coin reward gives steps of 10.
		int gcoinCurrent = SaveItem.GetCoin () - totalGoinEndGame;
		int gcoinTarget = SaveItem.GetCoin ();
		int stepGoinTest = (totalGoinEndGame / 40);
		while (gcoinCurrent != gcoinTarget) {
			gcoinCurrent = (int)Mathf.MoveTowards (gcoinCurrent, gcoinTarget, stepGoinTest);
			DisplayTextGcoin (gcoinCurrent);
			this.CallSoundSingle (clipGCoinWin);
			yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.0268f));
		}
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.8f));
		// Resets the multiplier so that a gift run does not carry over to the next level.
		GameData.xGcoin = 1;
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.68f));
		Debug.Log ("MapIndex: " + mapIndex + " MapMax: " + GameState.GetMapMax () + " ObjmapLength - 1: " + (objectMap.Length - 1));

		// Plays the outro only when the highest unlocked map is the last prefab index and it is
		// the map just won; otherwise a full banner is shown.
		if (GameState.GetMapMax () == objectMap.Length - 1 && mapIndex == GameState.GetMapMax ()) {
			StartCoroutine (ButtonGame.instan.LoadSceneMenu("SceneOutro"));
		} else {
			ButtonGame.instan.ShowFullBanner ();
		}
	}

	IEnumerator DisplayGCoin (int number_star)
	{
		int gcoinInStar = GetGcoinNumberStar (number_star);
		// Counts from the running total up to the running total plus this star's reward, then adds
		// the reward to the total.
		yield return StartCoroutine (DisplayGCoinToCoin (gcoinInStar + totalGoinEndGame, totalGoinEndGame, stepCoin, true, tex_GCoin));
		totalGoinEndGame += gcoinInStar;
		yield return null;
	}

	/// <summary>
	/// Here step is the number of increments, not their size. From 0 to 300 with step 10 it adds 30
	/// per tick. The loop stops once it is within 50 of the target, then the label is set to the
	/// exact target after the callback runs.
	/// </summary>
	public IEnumerator DisplayGCoinToCoin (int coinTarget, int gcoinCurrent, int step = 10, bool isScale = false, TextMesh label = null, Action _callBak = null)
	{
		if (label == null) {
			label = labelGcoin;
		}
		int i = gcoinCurrent;
		int stepCoinTest = (coinTarget - i) / step;
		do {
			label.text = string.Empty + i;
			if (isScale) {
				UiGame.instan.SpringyObj (label.gameObject, new Vector3 (2, 2, 0), 0.2f);
			}
			this.CallSoundSingle (clipGCoinWin);
			i = (int)Mathf.MoveTowards (i, coinTarget, stepCoinTest);
			yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.0368f));
		} while (i < coinTarget - 50);
		if (_callBak != null) {
			_callBak ();
		}
		label.text = string.Empty + coinTarget;
		yield return null;
	}

	/// <summary>
	/// Unlike DisplayGCoinToCoin, step here is the amount added per tick. The label is always drawn
	/// at least once.
	/// </summary>
	public IEnumerator DisplayMoneyToMoney (int moneyTarget, int moneyCurrent, int step = 10)
	{
		TextMesh label = labelMoney;
		int i = moneyCurrent;
		do {
			label.text = string.Empty + i;
			UiGame.instan.SpringyObj (label.gameObject, new Vector3 (2, 2, 0), 0.2f);
			this.CallSoundSingle (clipGCoinWin);
			i = i + step;
			yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds (0.0368f));
		} while (i < moneyTarget);
		label.text = string.Empty + i;
		yield return null;
	}

	private int GetGcoinNumberStar (int number_star)
	{
		// Star1 is the default, so any number outside 2 to 5 yields the one-star reward.
		int gcoinStart = GcoinWin.Star1 ();
		switch (number_star) {
		case 2:
			gcoinStart = GcoinWin.Star2 ();
			break;
		case 3:
			gcoinStart = GcoinWin.Star3 ();
			break;
		case 4:
			gcoinStart = GcoinWin.Star4 ();
			break;
		case 5:
			gcoinStart = GcoinWin.Star5 ();
			break;
		}

		return gcoinStart;
	}

	public void AddMoney (int m, bool isDisplayText = true)
	{
		// A negative m spends money; moneyTotal only accumulates gains.
		money = money + m;
		if (m > 0) {
			moneyTotal += m;
		}
		// Passing false skips both the label redraw and the refresh of the fire-button colours.
		if (isDisplayText) {
			UiGame.instan.SpringyObj (labelMoney.gameObject, new Vector3 (1.4f, 1.4f, 0), 0.1f);
			this.DisplayText ();
			this.DisplayMoneyEnoughBuyFire (money);
		}
	}

	public void SetWave (int w)
	{
		wave = w;
		this.DisplayText ();
	}

	public void CallNextWave ()
	{
		// Ignored while the settings screen is open.
		if (ButtonGame.instan.isSetting) {
			return;
		}
		enemyMoveControllerScript.CallWave ();
		// Offers the heart video when health is below 20, up to numberWatchVieoToAddHeart times
		// per level.
		if (indexWatchVideo < VideoToGetHeart.instan.numberWatchVieoToAddHeart) {
			if (GetHeart () < 20) {
				VideoToGetHeart.instan.gameObject.SetActive (true);
				VideoToGetHeart.instan.OnOffButtonPlus (true);
				indexWatchVideo++;
			}
		}
	}

	public void SetHelth (int h)
	{
		// h is added to the health, so damage is passed as a negative value. At zero or below,
		// health is clamped to 0 and YouLose is scheduled after timeEndGame.
		helth = helth + h;
		UiGame.instan.SpringyObj (labelHealth.gameObject, new Vector3 (1.4f, 1.4f, 0), 0.1f);
		if (helth <= 0) {
			helth = 0;
			isEndGame = true;
			Invoke ("YouLose", timeEndGame);
		}
		this.DisplayText ();
	}

	public int GetHeart ()
	{
		return helth;
	}

	public int GetMoney ()
	{
		return money;
	}

	public int GetMoneyTotal ()
	{
		return moneyTotal;
	}

	public void Alarm ()
	{
		objectAlarm.SetActive (true);
		// The alarm stays visible for 1.86 seconds.
		Invoke ("OffAlarm", 1.86f);
	}

	public void OnOffAlarm (string type)
	{
		if (type == "On") {
			alarmNewWaveEnemy.SetActive (true);
		} else {
			alarmNewWaveEnemy.SetActive (false);
		}
	}

	private void OffAlarm ()
	{
		objectAlarm.SetActive (false);
	}

	public void DisplayTextGcoin (int gcoin = -10)
	{
		// -10 is the sentinel meaning "show the saved coin total".
		if (gcoin == -10) {
			gcoin = SaveItem.GetCoin ();
		}
		labelGcoin.text = gcoin.ToString ();
		UiGame.instan.SpringyObj (labelGcoin.gameObject, new Vector3 (2, 2, 0), 0.2f);
		// The font only shrinks above 99999; smaller values keep whatever size is set.
		if (gcoin > 99999999) {
			labelGcoin.fontSize = 10;
		} else if (gcoin > 9999999) {
			labelGcoin.fontSize = 12;
		} else if (gcoin > 999999) {
			labelGcoin.fontSize = 14;
		} else if (gcoin > 99999) {
			labelGcoin.fontSize = 16;
		}
	}

	public void DisplayText ()
	{
		labelMoney.text = money.ToString ();
		labelWave.text = "WAVE " + wave + "/" + numberMaveInMap;
		labelHealth.text = "" + helth;
	}

	void DisplayMoneyEnoughBuyFire (int money)
	{
		foreach (ButtonFireSprite p in buttonFireSprite) {
			if (money < p.moneyBuy) {
				// Buttons the player cannot afford take the configured colour with its alpha
				// dropped to 1.
				p.buttonBuyFire.GetComponent<UITexture> ().color = new Color (colorButtonFireNotMoney.r, colorButtonFireNotMoney.g, colorButtonFireNotMoney.b);
				p.moneyBuyFireText.GetComponent<UILabel> ().color = new Color (colorButtonFireNotMoney.r, colorButtonFireNotMoney.g, colorButtonFireNotMoney.b);
			} else {
				p.buttonBuyFire.GetComponent<UITexture> ().color = new Color (1, 1, 1);
				p.moneyBuyFireText.GetComponent<UILabel> ().color = new Color (1, 1, 1);
			}
		}
	}


	public void OffHandTest ()
	{
		objHand.SetActive (false);
	}

	public void OnHandTest ()
	{
		// The Animator's TypeHand is set to the 1-based number of the first free tutorial spot.
		// When every spot is occupied, the hand is hidden and isOffHand is set.
		int index = PosPutFirecrackerIndex ();
		if (index != -1) {
			isOffHand = false;
			Camera.main.gameObject.GetComponent<CameraController> ().SetDefaultCamera ();
			objHand.SetActive (true);
			objHand.transform.GetChild (0).gameObject.GetComponent<Animator> ().SetInteger ("TypeHand", index);
		} else {
			OffHand ();
		}
	}

	public void OffHand ()
	{
		objHand.SetActive (false);
		isOffHand = true;
	}

	/// <summary>
	/// Returns the 1-based position of the first tutorial spot with no firecracker-layer collider
	/// within radius 1, or -1 when every spot is occupied.
	/// </summary>
	int  PosPutFirecrackerIndex ()
	{
		for (int i = 0; i < lis_PosTutorialPut.Count; i++) {
			print ("LayerMask: " + LayerMask.NameToLayer ("FireCreacker"));
			Collider2D hitBox1 = Physics2D.OverlapCircle (lis_PosTutorialPut [i].position, 1, layerFireCracker);
			if (hitBox1 == null) {
				print ("CheckPos1: " + hitBox1);
				return i + 1;
			}
		}
		return -1;
	}


	void CallSoundSingle (AudioClip ac)
	{
		SoundManager.instan.PlaySingle (ac);
	}
}
