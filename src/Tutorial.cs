/*
 * Runs the first map's guided tutorial. It shows a pointing hand over the next control, pauses the
 * game while the hand is up and resumes the game when the step is done. Game code reports progress
 * through ClickIndex with TypeTutorial steps: plain steps call OnHand, and the matching past-tense
 * steps call OffHand. Timed InvokeRepeating checks look for groups of enemies to start the
 * firecracker, item and fly hints. Hand motions loop by pointing UiGame.instan.moveFinish back at
 * the method that started them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial : MonoBehaviour
{
    public static Tutorial instan;

    [HideInInspector]
    public bool isTutorialHellFireTarget;
    [HideInInspector]
    public bool isTutorial;
    [HideInInspector]
    public bool isFireCrackerNormal;
    [HideInInspector]
    public int choseItemIndex;
    [HideInInspector]
    public int itemClick;
    [HideInInspector]
    public bool isTutoFly;
    [HideInInspector]
    public bool isAddFireCracker;

    [SerializeField]
    private LayerMask layerMaskEnemy;
    [SerializeField]
    private Transform tra_PosUpdate;
    [SerializeField]
    private Transform tra_PosHellfire;
    [SerializeField]
    private Transform tra_TargetWeakest;
    [SerializeField]
    private Transform tra_Item1;
    [SerializeField]
    private Transform tra_Item2;
    [SerializeField]
    private Transform tra_ChoseOnItem;
    [SerializeField]
    private Transform tra_Fly;
    [SerializeField]
    private Transform tra_FlyMove;
    [SerializeField]
    private List<Transform> lis_TraCheckEnemy = new List<Transform>();
    [SerializeField]
    private List<Transform> lis_TraMoveHand = new List<Transform>();
    [SerializeField]
    private float radiusCheckEnemy;
    [SerializeField]
    private float speedMoveHand;

    //script
    public ChoseItem choseItemScript;

    private string pauseTutorial = "Tutorial";

    public bool isTutorialFinish = false;

    private int ifly = 2;

    public GameObject obj_Hand;
    [SerializeField]
    private Camera camera;

    /// <summary>
    /// Value GetHellMin returns when no heart threshold applies, which skips the firecracker hint.
    /// </summary>
    public static int hellNull = 10000000;
    private int checkPointIndex;
    /// <summary>
    /// Base value for choseItemIndex: stepItem + 1 after the item-panel and item steps, and
    /// stepItem − 1 while item 1 is shown.
    /// </summary>
    public static int stepItem = 5;

    private Coroutine coroutineItem2;

    /// <summary>
    /// Stays 0 until the first item hint has run, then becomes 1; CheckEnemyForItem and
    /// TutorialChoseOnItemed branch on it.
    /// </summary>
    private static int OnItemIndex;

    /// <summary>
    /// Set when the second item scan succeeds, which lets TutorialChoseOnItemed go on to item 2.
    /// </summary>
    private static bool isClickItemed1 = false;

    void Start()
    {
        if (instan == null)
        {
            instan = this;
        }

        // Destroy takes effect at the end of the frame, so the resets below still run on other
        // maps; only the repeating check is limited to map 1.
        if (GameController.instan.mapIndex != 1)
        {
            Destroy(gameObject);
        }
        // The static fields keep their values between scenes, so they are reset here each time the
        // tutorial starts.
        choseItemIndex = 0;
        stepItem = 5;
        isTutorialFinish = false;
        OnItemIndex = 0;
        isClickItemed1 = false;
        ParentFireCreacker.numberFireCrackerCurrent = 0;
        FireCrackerNormal.clickIndex = 0;
        if (GameController.instan.mapIndex == 1)
        {
            // First check after 9 s, then one every second; InvokeRepeating uses scaled time, so
            // no checks fire while the game is paused.
            InvokeRepeating("CheckEnemyToAddFireCracker", 9, 1);
        }
    }

    private void CheckEnemyToAddFireCracker()
    {
        // Stops the checks for good once more than two clicks or more than two firecrackers are
        // counted.
        if (FireCrackerNormal.clickIndex > 2 || ParentFireCreacker.numberFireCrackerCurrent > 2)
        {
            CancelInvoke("CheckEnemyToAddFireCracker");

            return;
        }
        if (GameController.instan.GetMoney() >= 120)
        {
            // Example: with two firecrackers the threshold is 68, so at least three enemies near
            // this object need a heart above 68.
            int helt_min = GetHellMin();

            if (helt_min != hellNull)
            {
                if (FireCrackerNormal.clickIndex <= 3)
                {
                    if (IsTargetWithHeltMin(helt_min))
                    {
                        AddFireCrackerNotFix();
                    }
                }
            }
        }
    }

    private int GetHellMin()
    {
        switch (ParentFireCreacker.numberFireCrackerCurrent)
        {
            case 0:
                return 0;
            case 1:
                return 10;
            case 2:
                return 68;
            case 3:
                return 258;
            case 4:
                return 300;
            default:
                return hellNull;
        }
    }

    private bool IsTargetWithHeltMin(int hellMin)
    {
        // Finds enemies within radius 2 of this object, and each collider on layerMaskEnemy must
        // carry an Enemy component. Returns true as soon as the third enemy above hellMin is
        // counted: hearts 50, 70, 90, 100 give true at the fourth collider.
        List<Collider2D> lis_Target = new List<Collider2D>(Physics2D.OverlapCircleAll(transform.position, 2, layerMaskEnemy));

        if (lis_Target.Count >= 3)
        {
            int numberTargetExactly = 0;

            for (int i = 0; i < lis_Target.Count; i++)
            {
                if (lis_Target[i].gameObject.GetComponent<Enemy>().heart > hellMin)
                {
                    numberTargetExactly++;
                }

                if (numberTargetExactly > 2)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public void AddFireCrackerNotFix()
    {
        print(" Them phao not fix");

        isAddFireCracker = true;
        if (Time.timeScale != 0)
        {
            ButtonGame.instan.PauseGame(pauseTutorial);
        }
        // Resetting the click count starts the click limit in CheckEnemyToAddFireCracker over.
        FireCrackerNormal.clickIndex = 0;
        GameController.instan.OnHandTest();
    }

    /// <summary>
    /// Counterpart of AddFireCrackerNotFix: resumes the game if it is paused and clears
    /// isAddFireCracker.
    /// </summary>
    public void ResetFix()
    {
        if (Time.timeScale < 0.1f)
        {
            ButtonGame.instan.PauseGame(pauseTutorial);
        }
        isAddFireCracker = false;
    }

    /// <summary>
    /// Only the ChoseFirecracker step uses this overload; it shows the hand at the given point even
    /// after isTutorialFinish is set.
    /// </summary>
    public void ClickIndex(TypeTutorial type, Vector3 posChoseFireCracker)
    {
        if (type == TypeTutorial.ChoseFirecracker)
        {
            OnHand(posChoseFireCracker);
        }
    }

    public void ClickIndex(TypeTutorial type)
    {
        // Once the item steps finish, every step reported here is ignored; the fly hint then runs
        // on its own through CheckEnemyForFly and OffHandFly.
        if (isTutorialFinish == false)
        {
            if (type == TypeTutorial.Update)
            {
                TutorialUpdate();
            }
            else if (type == TypeTutorial.Updated)
            {
                OffHand();
            }

            if (type == TypeTutorial.Hellfire)
            {
                TutorialHellfire();
            }
            else if (type == TypeTutorial.Hellfired)
            {
                OffHand();
            }

            if (type == TypeTutorial.Chosetarget)
            {
                TutorialTargetWeakest();
            }
            else if (type == TypeTutorial.Chosetargeted)
            {
                OffHand();
            }

            if (type == TypeTutorial.ChoseOnItem)
            {
                TutorialChoseOnItem();
            }
            else if (type == TypeTutorial.ChoseOnItemed)
            {
                StartCoroutine(TutorialChoseOnItemed());
            }
            else if (type == TypeTutorial.ChoseItem1ed)
            {
                TutorialChoseItem1ed();
            }
            else if (type == TypeTutorial.ChoseItem2ed)
            {
                TutorialChoseItem2ed();
            }
        }
    }

    private void TutorialFly()
    {
        InvokeRepeating("CheckEnemyForFly", 1, 0.5f);
    }

    /// <summary>
    /// Waits until percentageFireFight reaches 100, then needs one enemy with a heart above 268
    /// near check point ifly. That is index 2, so lis_TraCheckEnemy needs at least three entries.
    /// </summary>
    private void CheckEnemyForFly()
    {
        if (ButtonGame.instan.percentageFireFight >= 100)
        {
            List<Collider2D> lis_Target = new List<Collider2D>(Physics2D.OverlapCircleAll(lis_TraCheckEnemy[ifly].position, radiusCheckEnemy, layerMaskEnemy));

            if (lis_Target.Count >= 1)
            {
                int numberTargetExactly = 0;

                foreach (Collider2D target in lis_Target)
                {
                    if (target.gameObject.GetComponent<Enemy>().heart > 268)
                    {
                        numberTargetExactly++;
                    }
                }

                if (numberTargetExactly >= 1)
                {
                    OnHand(tra_Fly.position);
                    isTutoFly = true;
                    MoveHandFly();

                    // Cancelling here makes the fly hint appear only once.
                    CancelInvoke("CheckEnemyForFly");
                }
            }
        }
    }

    private void MoveHandFly()
    {
        obj_Hand.transform.localScale = new Vector3 (0.368f, 0.368f, 0);
        obj_Hand.transform.position = tra_Fly.position;
        obj_Hand.GetComponent<Animator>().SetBool("isMove", false);

        // Pointing moveFinish back at this method makes UiGame restart the same hand motion each
        // time it arrives, until moveFinish is replaced.
        UiGame.instan.moveFinish = MoveHandFly;
        UiGame.instan.MoveTowarPos(obj_Hand, tra_FlyMove, speedMoveHand);
    }

    public void OffHandFly()
    {
        OffHand();
    }

    public void TutorialItem()
    {
        print("Qua phan tutorial Item");
        InvokeRepeating("CheckEnemyForItem", 1f, 0.3f);
    }

    private void CheckEnemyForItem()
    {
        // After the first item step, only the first check point is scanned, and checkPointIndex stops advancing.
        if (OnItemIndex >= 1)
        {
            checkPointIndex = 0;
        }

        // In the first scan, checkPointIndex moves one check point per tick and wraps to 0 after
        // the last. On success it is left on the point found, and MoveHandFromItem1 uses it.
        if (checkPointIndex < lis_TraCheckEnemy.Count)
        {
            List<Collider2D> lis_Target = new List<Collider2D>(Physics2D.OverlapCircleAll(lis_TraCheckEnemy[checkPointIndex].position, radiusCheckEnemy, layerMaskEnemy));

            if (lis_Target.Count >= 2)
            {
                // The second scan also needs at least two of the enemies found to have a heart
                // above 68.
                if (OnItemIndex >= 1)
                {
                    int numberTargetExactly = 0;

                    foreach (Collider2D target in lis_Target)
                    {
                        if (target.gameObject.GetComponent<Enemy>().heart > 68)
                        {
                            numberTargetExactly++;
                        }
                    }

                    if (numberTargetExactly < 2)
                    {
                        return;
                    }
                }
                if (OnItemIndex >= 1)
                {
                    isClickItemed1 = true;
                }
                ClickIndex(TypeTutorial.ChoseOnItem);
                // The scan stops after one success; TutorialChoseItem1ed schedules the second
                // scan.
                CancelInvoke("CheckEnemyForItem");
                return;
            }

            if (OnItemIndex <= 0)
            {
                checkPointIndex++;
            }
        }
        else
        {
            checkPointIndex = 0;
        }
    }

    private void TutorialChoseOnItem()
    {
        choseItemIndex = stepItem + 1;
        print("OnChoseItem");
        if (coroutineItem2 != null)
        {
            // Stops the item-2 hint if it is still in its 0.68 s wait.
            StopCoroutine(coroutineItem2);
        }
        choseItemScript.OffItem();
        OnHand(tra_ChoseOnItem.position);
    }

    private IEnumerator TutorialChoseOnItemed()
    {
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.68f));


            // The first pass shows item 1 and sets OnItemIndex; a later pass shows item 2 only if
            // the second scan succeeded.
            if (OnItemIndex == 0)
            {
                choseItemIndex = stepItem - 1;
                OnHand(tra_Item1.position);
                MoveHandFromItem1();

                OnItemIndex = 1;
            }
            else if (isClickItemed1)
            {
                coroutineItem2 = StartCoroutine(TutorialChoseItem2());
            }
        
    }

    private void MoveHandFromItem1()
    {
        itemClick = (int)TypeItemUpgrade.SheldFCMelee;
        obj_Hand.transform.position = tra_Item1.position;
        obj_Hand.GetComponent<Animator>().SetBool("isMove", false);

        UiGame.instan.moveFinish = MoveHandFromItem1;
        // checkPointIndex is the check point left by CheckEnemyForItem, so lis_TraMoveHand must be at
        // least as long as lis_TraCheckEnemy.
        print("Move Hand 1 " + lis_TraMoveHand[checkPointIndex].position);
        UiGame.instan.MoveTowarPos(obj_Hand, lis_TraMoveHand[checkPointIndex], speedMoveHand);
    }

    private void TutorialChoseItem1ed()
    {
        OffHand();
        choseItemIndex = stepItem + 1;

        // Clearing moveFinish ends the looping hand motion; TutorialItem then starts the second
        // scan after 2.68 s.
        UiGame.instan.moveFinish = null;

        Invoke("TutorialItem", 2.68f);
    }

    private IEnumerator TutorialChoseItem2()
    {
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.68f));

        MoveHandFormItem2();
    }

    private void MoveHandFormItem2()
    {
        itemClick = (int)TypeItemUpgrade.SheldFCRangeDamage;
        obj_Hand.transform.position = tra_Item2.position;
        obj_Hand.GetComponent<Animator>().SetBool("isMove", false);

        // Here checkPointIndex is 0, because the second scan forces it to 0.
        print("Move Hand 2 mo ve to pos:  " + lis_TraMoveHand[checkPointIndex].position);

        UiGame.instan.moveFinish = MoveHandFormItem2;
        UiGame.instan.MoveTowarPos(obj_Hand, lis_TraMoveHand[checkPointIndex], speedMoveHand);
    }

    private void TutorialChoseItem2ed()
    {
        OffHand();
        choseItemIndex = stepItem + 1;
        // Marks the tutorial finished, so ClickIndex ignores later steps, and then starts the fly
        // hint.
        isTutorialFinish = true;

        UiGame.instan.moveFinish = null;

        TutorialFly();
    }

    private void OnHand(Vector3 pos)
    {
        // The same PauseGame call is made here only while time runs, and in OffHand only while
        // time is below 0.1.
        if (Time.timeScale != 0)
        {
            ButtonGame.instan.PauseGame(pauseTutorial);
        }

        isFireCrackerNormal = true;
        isTutorial = true;

        obj_Hand.transform.position = pos;
        obj_Hand.SetActive(true);
    }

    private void OffHand()
    {
        if (Time.timeScale < 0.1f)
        {
            ButtonGame.instan.PauseGame(pauseTutorial);
        }

        // Also clears isTutorialHellFireTarget, which is why TutoHellfire and TutoTarget set that
        // flag only after calling OffHand.
        isTutorial = false;
        isTutorialHellFireTarget = false;
        obj_Hand.SetActive(false);
        obj_Hand.GetComponent<Animator>().SetBool("isMove", false);
    }

    private void TutorialUpdate()
    {
        isTutorial = true;

        StartCoroutine(TutoUpdate());
    }

    private IEnumerator TutoUpdate()
    {
        yield return CoroutineUtil.WaitForRealSeconds(0.4f);

        OnHand(tra_PosUpdate.position);
    }

    private void TutorialHellfire()
    {
        StartCoroutine(TutoHellfire());
    }

    private IEnumerator TutoHellfire()
    {
        yield return CoroutineUtil.WaitForRealSeconds(0.4f);

        // OffHand comes first so that it doesn't clear the flags set next; OnHand then pauses the
        // game again.
        OffHand();
        isTutorialHellFireTarget = true;
        isTutorial = true;
        OnHand(tra_PosHellfire.position);
    }

    private void TutorialTargetWeakest()
    {
        StartCoroutine(TutoTarget());
    }

    private IEnumerator TutoTarget()
    {
        yield return CoroutineUtil.WaitForRealSeconds(0.46f);

        OffHand();
        isTutorialHellFireTarget = true;
        isTutorial = true;

        OnHand(tra_TargetWeakest.position);
    }
}
