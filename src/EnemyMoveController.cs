/*
 * Runs a map's waves. Land enemies are pooled up front; each wave's entries from the map data are
 * queued, spawned on chosen roads (boats are instantiated fresh) and handed to their Enemy
 * component to move. CallNewTurnEnemy starts a wave, guarded by isCheck, and then advances
 * turnIndex. CanNewTurn re-enables the wave button after spawning ends. In automatic mode Update
 * starts a countdown to the next wave once enemyObjects has no children, or declares a win after
 * the last wave.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One queued wave entry; sortEnemy is 1-based, so type 1 maps to gameObjectMove[0] and pool row 0.
/// </summary>
public class CallEnemy
{
    public int sortEnemy;
    public int numberEnemy;
	public float timeCallOneEnemy = EnemyMoveController.timeCallOneEnmeyDefault;
}

public class EnemyMoveController : MonoBehaviour {

    public static EnemyMoveController instan;
    public bool isMapBonus = false;
    public static float timeCallOneEnmeyDefault = 1.2f;
    [HideInInspector]
    public bool isTestTimeScale = false;
    AudioClip clipNewWave;
    [HideInInspector]
    public int turnIndex = 1;
    public int numberTurnInMap;
    [SerializeField]
    private Transform enemyObjects;
    [SerializeField]
    private GameObject pointMoveTutorial;
    [SerializeField]
    private GameObject[] obj_Sea;
    public GameObject[] landPutFireCracker;
    [SerializeField]
    private GameObject[] gameObjectMove;
    [SerializeField]
    private CrateDataMap dataMap;
    [SerializeField]
    private bool isTurnAutomatic = false;
    private int[] numberEnemyEachSort = new int[16];
    Queue<CallEnemy> queueCallEnemy = new Queue<CallEnemy>();
    /// <summary>
    /// Pool of pre-instantiated land enemies indexed [type, n]; types must fit in 20 rows and each
    /// type's map total in 500 slots.
    /// </summary>
    private GameObject[,] objEnemy = new GameObject[20, 500];
    /// <summary>
    /// Next unused pool slot per type; it is never reset, so the pool is consumed across the whole
    /// map.
    /// </summary>
    private int[] countEnemy = new int[100];
    private int enemyTotal = 0;

    [HideInInspector]
    public int numberEnemyInWave;

    private float speedTestMobie = 1.268f;

    private float timeEnemyWave;
    /// <summary>
    /// -100 means no sea road has been chosen yet; the per-spawn road re-pick waits until it
    /// changes.
    /// </summary>
    private int roadSea = -100;
    private float timeOneEnemyDelay = 0.2f;
    private int roadLand;
    private bool isRoadSea1 = false;

    private int countTimeStartWave = 11, timeNextWave = 8;

    /// <summary>
    /// True while a wave is being prepared or spawned; CanNewTurn clears it, which lets Update and
    /// CallWave start the next wave.
    /// </summary>
    private bool isCheck = true;
    private Coroutine countTime;

    void Awake()
    {
        if (instan == null)
        {
            instan = this;
        }
        isTestTimeScale = true;
    }

    // Use this for initialization
    void Start() {
        clipNewWave = GameController.instan.clipNewWave;
        numberTurnInMap = dataMap.parameterMap.Count;

        CreatEnemyWhenStartGame();

        Invoke("DisTextWave", 0.01f);

        enemyTotal = 0;
    }

    public void OnOffLandPutFireCracker(bool isOn)
    {
        foreach (var item in landPutFireCracker)
        {
            item.SetActive(isOn);
        }
    }

    public GameObject GetObjParentEnemy()
    {
        return enemyObjects.gameObject;
    }

    private void DisTextWave()
    {
        GameController.instan.SetNumberWaveMax(numberTurnInMap);
        GameController.instan.DisplayText();
    }

    /// <summary>
    /// tIndex is 1-based. Rebuilds the spawn queue from that wave's entries and totals their
    /// counts, e.g. entries of 5 and 3 give numberEnemyInWave 8.
    /// </summary>
    private void UpdateParameterNumberEnemyInTurn(int tIndex)
    {
        queueCallEnemy.Clear();

        LisParaInWave lisSortEnemy = new LisParaInWave();

        lisSortEnemy = dataMap.parameterMap[tIndex - 1];

        int tempNumberEnemy = 0;

        for (int i = 0; i < lisSortEnemy.lisEnemySortInWave.Count; i++)
        {
            CallEnemy callEnemySortAndNumber = new CallEnemy();
            callEnemySortAndNumber.sortEnemy = lisSortEnemy.lisEnemySortInWave[i].enemySort;
            callEnemySortAndNumber.numberEnemy = lisSortEnemy.lisEnemySortInWave[i].numberEnemy;
			callEnemySortAndNumber.timeCallOneEnemy = lisSortEnemy.lisEnemySortInWave[i].timeAppearEnemy;
            tempNumberEnemy += callEnemySortAndNumber.numberEnemy;
            queueCallEnemy.Enqueue(callEnemySortAndNumber);
        }
        numberEnemyInWave = tempNumberEnemy;
        DisplayNumberEnemyInWave();
    }

    private void DisplayNumberEnemyInWave()
    {
        GameController.instan.DisplayNumberEnemyInWave(numberEnemyInWave, isRoadSea1);
    }

    public void AddNumberAndDisplayEnemy(int number)
    {
        numberEnemyInWave += number;
        DisplayNumberEnemyInWave();
    }

    private void CreatEnemyWhenStartGame()
    {
        int maxSortNumberEnemy = 100;
        // Pre-creates, for each enemy type, the sum of its entries' counts over all waves, so
        // pooled objects cover the whole map.
        for (int codeEnemy = 0; codeEnemy < gameObjectMove.Length; codeEnemy++)
        {
            maxSortNumberEnemy = 0;
            foreach (LisParaInWave item in dataMap.parameterMap)
            {
                for (int j = 0; j < item.lisEnemySortInWave.Count; j++)
                {
                    // E.g. type 1 with 5 in wave 1 and 7 in wave 3 gets 12 pooled copies in row 0.
                    if (item.lisEnemySortInWave[j].enemySort == codeEnemy + 1)
                    {
                        maxSortNumberEnemy += item.lisEnemySortInWave[j].numberEnemy;
                    }
                }
            }

            for (int number = 0; number < maxSortNumberEnemy; number++)
            {
                objEnemy[codeEnemy, number] = Instantiate(gameObjectMove[codeEnemy], new Vector3(100, 100, 0), Quaternion.identity);
                objEnemy[codeEnemy, number].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Spawns one wave. A road group is numberRoadRandom + 1 consecutive lanes; group r covers
    /// lanes (numberRoadRandom + 1) * r up to, but not including, (numberRoadRandom + 1) * (r + 1).
    /// </summary>
    IEnumerator CallEnemyEachTurn()
    {
        DirectionEnemyControl.instan.ResetLisPosAppearEnemy();
        // tra ve so luong road (ong nuoc) truyen ve road_Lis trong RoundController
        int numberRoadDraw = RoundController.instan.roadParent_Lis.Count;
        
        int roadIndex = Random.Range(0, numberRoadDraw);
        int numberRoadRandom = RoundController.instan.numberRoadRandom + 1;
   
        // After a manual wave click, avoids repeating the last land group: from group 0 it picks
        // among 1 to count - 1, otherwise among groups below roadLand.
        if (ButtonGame.isClickWave)
        {
            if (numberRoadDraw > 1 && roadLand == roadIndex)
            {
                if (roadLand == 0)
                {
                    roadIndex = Random.Range(1, numberRoadDraw);
                }
                else
                {
                    roadIndex = Random.Range(0, roadLand);
                }
            }
            ButtonGame.isClickWave = false;
        }

        // A group is sea when its first lane plus one lies strictly between roadSeaIndexMin and
        // roadSeaIndexMax; e.g. with 3 lanes per group, group 2 gives 7.
        int checkRoadSeaIndex = numberRoadRandom * roadIndex + 1;

        //random road duong hay road bien
        if (turnIndex < numberTurnInMap*3/4)
        {
            if (checkRoadSeaIndex > RoundController.instan.roadSeaIndexMin && checkRoadSeaIndex < RoundController.instan.roadSeaIndexMax)
            {
                if (turnIndex >= 2)
                {
                    roadIndex = Random.Range(0, 2) == 0 ? roadLand : roadIndex;
                }
                else
                {
                    // Wave dau tien se la duong bo luon
                    roadIndex = roadLand;
                }
                roadSea = roadIndex;
            }
            else
            {
                roadLand = roadIndex;
            }
        }

        // reset thoi gian delay
        timeEnemyWave = 0;
        
        PlaySoundSingle(clipNewWave);

        // Requires the wave to have at least one entry, since Queue.Dequeue throws on an empty
        // queue.
        CallEnemy queueCallEnmey = queueCallEnemy.Dequeue();

        int sortEnemyIndex = queueCallEnmey.sortEnemy - 1;
        timeOneEnemyDelay = queueCallEnmey.timeCallOneEnemy;

        bool isRoadSea = false;
        isRoadSea1 = false;

        int numberSea = 0;
        
        do
        {
            for (int i = 0; i < queueCallEnmey.numberEnemy; i++)
            {
                GameObject enemyObject = null;

                // Once turnIndex is above the three-quarter mark, every enemy picks its own random
                // road group.
                if (turnIndex > numberTurnInMap*3/4)
                {
                    roadIndex = Random.Range(0, numberRoadDraw);
                }

                int randomRoad = Random.Range(numberRoadRandom * roadIndex, numberRoadRandom * (roadIndex + 1));
                checkRoadSeaIndex = numberRoadRandom * roadIndex + 1;
                if (checkRoadSeaIndex > RoundController.instan.roadSeaIndexMin && checkRoadSeaIndex < RoundController.instan.roadSeaIndexMax)
                {
                    // Below three-fifths of the waves the boat is always obj_Sea[0]; later there
                    // is a 30% chance (0 to 2 out of 0 to 9) of a random other boat.
                    int rdBoatBig = Random.Range(0, 10);
                    int boad = rdBoatBig < 3 ? Random.Range(1, obj_Sea.Length) : 0;
                    enemyObject = Instantiate(obj_Sea[turnIndex < numberTurnInMap*3/5 ? 0 : boad], new Vector3(-100, -100, 0), Quaternion.identity);
                    // Boats add the entry delay plus 0.168, land enemies the delay minus 0.248;
                    // with a 1.2 delay that is 1.368 and 0.952.
                    timeEnemyWave += timeOneEnemyDelay + 0.168f;
                    // Below the three-quarter mark boats don't count toward the entry's
                    // numberEnemy, so they are extra until the re-pick below returns to land.
                    if (turnIndex < numberTurnInMap * 3 / 4) 
                        i--;

                    isRoadSea1 = true;
                    isRoadSea = true;
                    roadSea = roadIndex;
                    numberSea++;
                }
                else
                {
                    isRoadSea = false;
                    // If this type's slot is empty, later types are tried until one has an object
                    // or the last type is reached; the counter advances for the type actually
                    // used.
                    enemyObject = objEnemy[sortEnemyIndex, countEnemy[sortEnemyIndex]];
                    while (!enemyObject && sortEnemyIndex < gameObjectMove.Length - 1)
                    {
                        print("fix bug: " + sortEnemyIndex);
                        sortEnemyIndex++;
                        enemyObject = objEnemy[sortEnemyIndex, countEnemy[sortEnemyIndex]];
                    }
                    countEnemy[sortEnemyIndex]++;
                    timeEnemyWave += timeOneEnemyDelay - 0.248f;
					roadLand = roadIndex;
                }

				if (enemyObject) 
                {
                    enemyObject.SetActive(true);
                    // Parenting under enemyObjects makes its childCount the live-enemy count that
                    // Update and CallWave test.
                    enemyObject.transform.SetParent(enemyObjects.transform);
                    // Reads the first character of the current name before the rename below
                    // replaces it.
                    enemyObject.GetComponent<Enemy>().enemyIndex = "" + enemyObject.name[0];
                    enemyObject.name = "enemy" + enemyTotal;
                    enemyTotal++;
                    // StartCoroutine runs Movement up to its first yield at once, so Move receives
                    // timeEnemyWave as it stands for this enemy.
                    StartCoroutine(Movement(enemyObject, randomRoad));
                }

                // Once a sea road exists, after a boat or while money exceeds 456, the next road
                // is re-picked. From turnIndex 2, while fewer than turnIndex * 1.5 boats have
                // spawned, the pick is one third land and two thirds sea; otherwise it is land.
                if (roadSea != -100)
                {
                    if (isRoadSea || GameController.instan.GetMoneyTotal() > 456)
                    {
						if (turnIndex >= 2 && numberSea < turnIndex * 1.5f)
                        {
                            roadIndex = Random.Range(0, 3) == 0 ? roadLand : roadSea;

                        }
                        else
                        {
                            roadIndex = roadLand;
                        }
                    }
                }
                               
                yield return new WaitForSeconds(0.001f);
            }
            

			if (queueCallEnemy.Count != 0)
                queueCallEnmey = queueCallEnemy.Dequeue();
            else
                queueCallEnmey = null;

            if (queueCallEnmey != null)
            {
                sortEnemyIndex = queueCallEnmey.sortEnemy - 1;
                timeOneEnemyDelay = queueCallEnmey.timeCallOneEnemy;
            }

			// Stops early when the next entry's type lies beyond the prefab list.
			if (sortEnemyIndex >= gameObjectMove.Length)
                break;
		} while ( queueCallEnmey != null);
        
        // With timeNextWave 8 this waits 20 seconds after the last spawn before re-arming.
        yield return new WaitForSeconds(timeNextWave * 2 + 4f);

        CanNewTurn();
    }

    /// <summary>
    /// Loads the lane's path points, rotations and alarm index into the enemy, aims the direction
    /// indicator at the first point, then starts its movement.
    /// </summary>
    IEnumerator Movement(GameObject gameObjectMoveMent, int road)
    {
        Enemy enemyScript = gameObjectMoveMent.GetComponent<Enemy>();

        enemyScript.pos_Lis = RoundController.instan.GetPointOnRoad(road);
        enemyScript.rotateZ_lis = RoundController.instan.GetRotateZ(road);
        enemyScript.alarmIndex = RoundController.instan.GetAlarmIndex(road);

        DirectionEnemyControl.instan.SetDirectionEnemy(enemyScript.pos_Lis[0]);

        enemyScript.Move(timeEnemyWave, speedTestMobie);

        yield return null;
    }

    private void CanNewTurn()
    {
        // turnIndex already points at the next wave here, so the button returns only while one
        // remains.
        isCheck = false;
        if (turnIndex <= numberTurnInMap)
        {
            ButtonGame.instan.TextureButtonWaveOnOff("On");
        }
    }

    /// <summary>
    /// Manual start: cancels any running countdown, then calls the next wave if the previous one
    /// finished spawning or the field is empty.
    /// </summary>
    public void CallWave()
    {
        if (countTime != null)
        {
            StopCoroutine(countTime);
        }

        if (!isCheck || enemyObjects.childCount == 0)
        {
            if (turnIndex <= numberTurnInMap)
            {
                GameController.instan.OnOffAlarm("Off");

                CallNewTurnEnemy();
            }
        }

        pointMoveTutorial.SetActive(false);

    }

    /// <summary>
    /// Starts a once-a-second countdown; with timeNextWave 8 it shows Next Wave-8 down to Next
    /// Wave-1, then clears the text and calls CallWave on the ninth tick, eight seconds later.
    /// </summary>
    public void CallWave(int t)
    {
        if (countTimeStartWave == 11)
        {
            countTimeStartWave = timeNextWave;
            InvokeRepeating("CountTimeStartWave", 0f, 1f);
        }
    }

    private void CountTimeStartWave()
    {
        if (countTimeStartWave > 0)
        {
            GameController.instan.DisplayTimeNextWave("Next Wave-" + countTimeStartWave);
            countTimeStartWave--;
        }
        else
        {
            CancelInvoke("CountTimeStartWave");
            countTimeStartWave = timeNextWave;
            GameController.instan.DisplayTimeNextWave("");
            CallWave();
        }


    }

    private void Update()
    {
        if (GameController.isEndGame)
        {
            return;
        }

        if (!isTurnAutomatic)
            return;

        // Acts only after spawning has finished; isCheck is set again right away, so the countdown
        // or win runs once per cleared field.
        if (isCheck == true)
        {
            return;
        }

        if (enemyObjects.childCount == 0)
        {
            if (turnIndex <= numberTurnInMap)
            {
                countTime = StartCoroutine(CountTime());

            }
            else
            {
                GameController.instan.YouWin();
            }
            isCheck = true;
        }
    }

    /// <summary>
    /// Starts at timeNextWave + 1 and decrements before display, so with 8 it shows 8 down to 0;
    /// from 3 down the alarm is on and the text blinks 0.7 s on, 0.3 s off.
    /// </summary>
    IEnumerator CountTime()
    {
        int timeCount = timeNextWave + 1;
        while (timeCount > 0)
        {
            timeCount--;
            GameController.instan.DisplayTimeNextWave("Next Wave-" + timeCount);
            if (timeCount <= 3)
            {
                GameController.instan.OnOffAlarm("On");
                yield return new WaitForSeconds(0.7f);
                GameController.instan.DisplayTimeNextWave("");
                yield return new WaitForSeconds(0.3f);
            }
            else
            {
                yield return new WaitForSeconds(1f);
            }
            
            yield return new WaitForSeconds(0.001f);
        }

        ButtonGame.instan.TextureButtonWaveOnOff("Off");
        GameController.instan.OnOffAlarm("Off");

        CallNewTurnEnemy();
    }

    /// <summary>
    /// isCheck is set before spawning so no countdown or manual call starts another wave meanwhile.
    /// turnIndex rises after StartCoroutine returns, so CallEnemyEachTurn sees this wave's number
    /// only until its first yield.
    /// </summary>
    private void CallNewTurnEnemy()
    {
        if (isCheck == false || enemyObjects.childCount == 0)
        {
            if (turnIndex <= numberTurnInMap)
            {
                isCheck = true;
                GameController.instan.DisplayTimeNextWave("");

                GameController.instan.SetWave(turnIndex);

                UpdateParameterNumberEnemyInTurn(turnIndex);

                StartCoroutine(CallEnemyEachTurn());

                turnIndex++;
            }
        }
    }

    //Play a singular sound clip passed to the method.
    void PlaySoundSingle(AudioClip clip)
    {
        SoundManager.instan.PlaySingle(clip);
    }
}
