/*
 * Moves one enemy along a precomputed path, tracks its health and reacts to weapon triggers. Start
 * scales heart by map index and by GameData.levelGcoin, then stores it as heartMax along with the
 * health bar's starting x scale. Move starts MoveByList, which waits, steps through pos_Lis and
 * rotateZ_lis at a rate set by the current speed, and sounds the alarm once. At the end of the
 * path it costs the player one health if the enemy is still alive, then destroys the enemy.
 * LossHeartEnemy shrinks the bar and runs the death step once. Trigger handlers start burn ticks,
 * apply slows that later timers undo, or deal large instant damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour
{

    public delegate void Dele_CheckTargetNull();
    /// <summary>
    /// Run once when the enemy enters a "Subway" trigger, then set back to null.
    /// </summary>
    public Dele_CheckTargetNull dele_CheckTargetNull;

    [SerializeField]
    [Range(0.1f, 10)]
    private float speedMove;  // vận tốc của vật di chuyển
    [Range(0.1f, 5)]
    public float speedRotation;//tốc độ quay của vật
    [SerializeField]
    private float timeWaiteBoat;//thời gian chờ cho thang máy mang địch từ trên xuống


    [SerializeField]
    private LayerMask layerEnemy;
    /// <summary>
    /// Rescaled in Start before being copied into heartMax; a lethal hit sets it to -10000009 as a
    /// dead marker.
    /// </summary>
    public float heart; //vòng đời enemy

    [HideInInspector]
    public string enemyIndex; //index enemy
    [SerializeField]
    private bool isBoat;    //isBoat
    [SerializeField]
    private int getMoney;//số tiền kiếm được khi tiêu diệt

    [SerializeField]
    private float timeBurn;//Thời gian chịu tàc động của hỏa lực

    [SerializeField]
    private GameObject heartObject;//máu của địch
    [SerializeField]
    private AudioClip[] clipEnemyDie;

    [SerializeField]
    private GameObject[] efxCartrigdedStraight;//hiệu ứng khi trúng đạn đơn nhiều hiệu ứng random đổi cái
    [SerializeField]
    private GameObject efxCartrigdedRocket;
    [SerializeField]
    private GameObject efxCartrigdedSlow;//hiệu ứng khi trúng đạn làm chậm
    [SerializeField]
    private GameObject efxCartrigdedBurnFire;//hiệu ứng khi trúng đạn thiêu đốt
    [SerializeField]
    private GameObject efxWhenDie;//hiệu ứng khi bị tiêu diệt

    [SerializeField]
    private Vector3 posShadow;
    [SerializeField]
    private GameObject objectShadow;

    private bool isSlowAll = false;//bị đạn làm chậm
    /// <summary>
    /// Bar x scale at full health; the live bar width is this times heart/heartMax.
    /// </summary>
    private float scaleHeartDefaultX;

    private float heartMax;

    /// <summary>
    /// Speed as it was at Start, restored when a slow ends.
    /// </summary>
    private float speedMoveDefault;
    [HideInInspector]
    public List<Vector3> pos_Lis;
    [HideInInspector]
    public List<float> rotateZ_lis;
    [HideInInspector]
    public int alarmIndex;//địch vượt qua điểm này thì sẽ hú còi báo động
    /// <summary>
    /// Last path index visited, read by GetPointMoveCurrent.
    /// </summary>
    private int index = 0;
    public bool isMoving = false;

    [SerializeField]
    private float multileDamageBurnFire = 15;

    private GameObject effectSlow;
    /// <summary>
    /// Round-robin position in efxCartrigdedStraight.
    /// </summary>
    private int efxStraightIndex = 0;

    private float damageBurnFire = 0;//lượng máu trên frame
    /// <summary>
    /// Handle of the latest timed effect coroutine, so a new burn hit can stop the old hide timer.
    /// </summary>
    private Coroutine efxBurn;
    private float damageSlow = 0;//tốc độ bị làm chậm
    /// <summary>
    /// Slow amount recorded on the last "Dan Slow" entry, compared with later values in
    /// OnTriggerStay2D.
    /// </summary>
    private float damageSlowCurrent;
    /// <summary>
    /// True while the extra second slow step is applied.
    /// </summary>
    private bool isSpeedHellfire;

    // Use this for initialization
    void Start()
    {

        // Map factor, skipped on the map that GameData.GetMapBouseIndex returns: at 40 or above
        // ×2.5, at 24 to 39 ×2, at 12 to 23 ×1.5, and below 12 unchanged.
        if (GameController.instan.mapIndex != GameData.GetMapBouseIndex())
        {
            if (GameController.instan.mapIndex >= 40)
            {
                heart = heart * 5;
                heart = heart / 2;
            }

            else if (GameController.instan.mapIndex >= 24)
            {
                heart = heart * 2;
            }
            else if (GameController.instan.mapIndex >= 12)
            {
                heart = heart * 3;
                heart = heart / 2;
            }
        }

        // Stacks on top of the map factor. Example: heart 100 on map 30 with levelGcoin 3 gives
        // 100×2×2 = 400; on map 15 with levelGcoin 2 it gives 100×1.5×2 = 300.
        if (GameData.levelGcoin == 2)
        {
            if (GameController.instan.mapIndex >= 24)
            {
                heart = heart * 3;
                heart = heart / 2;
            }
            else
            {
                heart = heart * GameData.levelGcoin;
            }
        }
        else if (GameData.levelGcoin == 3)
        {

            if (GameController.instan.mapIndex >= 24)
            {
                heart = heart * 2;
            }
            else
            {
                heart = heart * GameData.levelGcoin;
            }

        }
        // Truncated before it becomes heartMax; for example 33×1.5 = 49.5 becomes 49.
        heart = (int)heart;
        speedMoveDefault = speedMove;

        heartMax = heart;
        scaleHeartDefaultX = heartObject.gameObject.transform.localScale.x;

    }

    public void SetSpeedMove(float speed)
    {
        speedMove = speed;
    }

    public float GetSpeedMove()
    {
        // Scaled by Time.timeScale, so this returns 0 when time scale is 0, which makes MoveByList
        // hold position.
        return speedMove * Time.timeScale;
    }

    public void Move(float timeDelayNewEnemy, float speedFactor)
    {
        StartCoroutine(MoveByList(pos_Lis, rotateZ_lis, timeDelayNewEnemy, alarmIndex, speedFactor));

    }

    public Vector2 GetPointMoveCurrent()
    {

        // Midpoint between the current index and the path end; for example index 10 with 30 points
        // returns point 20.
        int indexMiddle = (index + pos_Lis.Count) / 2;
        if (indexMiddle < pos_Lis.Count)
        {
            return pos_Lis[indexMiddle];
        }
        else
        {
            return pos_Lis[pos_Lis.Count - 1];
        }

    }

    /// <summary>
    /// Waits timeWaiteBoat, then timeDelay, then lowers the displayed enemy count; boats wait
    /// another 1.68 s before moving.
    /// </summary>
    IEnumerator MoveByList(List<Vector3> pos_Lis, List<float> rotateZ_lis, float timeDelay, int alarmIndex, float speedFactor)
    {
        yield return new WaitForSeconds(timeWaiteBoat);
        // Speed snapshot: while speedMove stays within 0.01 of it, each point takes one frame;
        // otherwise each point waits 0.09/GetSpeedMove seconds, for example 0.045 s at speed 2
        // with time scale 1.
        float speedMoveCurrent = speedMove;
        float speedPerPoint = 2.3f;
        yield return new WaitForSeconds(timeDelay);
        EnemyMoveController.instan.AddNumberAndDisplayEnemy(-1);

        if (isBoat)
        {
            yield return new WaitForSeconds(1.68f);
        }

        bool isAlarm = false;
        for (int i = 0; i < pos_Lis.Count; i++)
        {

            isMoving = true;
            // The shadow and the death effect follow the enemy each step, so death plays where the
            // enemy last stood.
            objectShadow.transform.position = transform.position - posShadow;
            index = i;
            efxWhenDie.transform.position = transform.position;
            if (GetSpeedMove() != 0 && !isSlowAll)
            {
                transform.position = pos_Lis[i];
                // Turns a fraction Time.deltaTime×speedRotation of the way toward the path angle
                // minus 90 degrees, so rotation lags behind the path.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(new Vector3(0, 0, -90 + rotateZ_lis[i])), Time.deltaTime * speedRotation);
                // Fires at most once per run, at the first visited index above alarmIndex.
                if (!isAlarm && i > alarmIndex)
                {
                    isAlarm = true;
                    GameController.instan.Alarm();
                }


                if (Mathf.Abs(speedMove - speedMoveCurrent) < 0.01f)
                {
                    yield return null;
                }
                else
                {
                    yield return new WaitForSeconds(0.09f / GetSpeedMove());
                }
            }
            else
            {
                // Subtracts the same step that the loop's end adds, so a held enemy keeps the same
                // index.
                i = i - (((int)((GetSpeedMove() * speedFactor) / speedPerPoint)) == 0 ? (1) : ((int)((GetSpeedMove() * speedFactor) / speedPerPoint)));
                yield return null;

            }
            yield return new WaitForSeconds(0.001f);
            // Step size is the scaled speed times speedFactor divided by speedPerPoint (2.3),
            // truncated, with a minimum of 1; e.g. speed 5 with speedFactor 1 skips 2 points.
            i = i + (((int)((GetSpeedMove() * speedFactor) / speedPerPoint)) == 0 ? (1) : ((int)((GetSpeedMove() * speedFactor) / speedPerPoint)));

        }
        // Only a living enemy costs health; a killed one has heart of -10000009, and it is
        // deactivated 0.5 s after death, which in Unity also stops this coroutine.
        if (heart > 0)
        {
            GameController.instan.SetHelth(-1);
        }
        Destroy(gameObject);

    }

    /// <summary>
    /// Tạo vị trí ngẫu nhiên hiệu ứng trúng đạn
    /// </summary>
    /// <returns></returns>
    private Vector3 PosEfxRandom()
    {
        // Jitters hit effects within ±0.1 on x and y around the enemy.
        float x = UnityEngine.Random.Range(transform.position.x - 0.1f, transform.position.x + 0.1f);
        float y = UnityEngine.Random.Range(transform.position.y - 0.1f, transform.position.y + 0.1f);

        return new Vector3(x, y, transform.position.z);
    }
    /// <summary>
    /// hiện efx trúng đạn
    /// </summary>
    /// <param name="objEfxCatrigded">Obj efx trúng đạ</param>
    private void EffectWhenCatrigded(GameObject objEfxCatrigded)
    {

        // An effect that is already showing is left as is, so repeated hits do not restart it.
        if (!objEfxCatrigded.activeInHierarchy && gameObject.activeInHierarchy)
        {
            objEfxCatrigded.SetActive(true);

        }

    }
    private void EffectWhenCatrigded(GameObject objEfxCatrigded, float timeDes)
    {

        if (!objEfxCatrigded.activeInHierarchy && gameObject.activeInHierarchy)
        {
            objEfxCatrigded.SetActive(true);
            // Hides the effect after timeDes seconds; the handle lets a fresh burn hit cancel this
            // timer.
            efxBurn = StartCoroutine(SetActiveFalseObj(objEfxCatrigded, timeDes));

        }
    }
    /// <summary>
    /// hiện efx trúng đạn effect thẳng nhiều hiệu ứng khác nhau
    /// </summary>
    /// <param name="stypeCatrigded">cách chọn hiệu ứng</param>
    public void EffectWhenCatrigded(int stypeCatrigded)
    {
        GameObject efxCatrigded;
        // Type 0 cycles the straight effects in order, for example 0,1,2,0 with three effects; any
        // other value uses the rocket effect.
        if (stypeCatrigded == 0)
        {
            efxCatrigded = efxCartrigdedStraight[efxStraightIndex];
            efxStraightIndex++;
            if (efxStraightIndex >= efxCartrigdedStraight.Length)
            {
                efxStraightIndex = 0;
            }

        }
        else
        {
            efxCatrigded = efxCartrigdedRocket;
        }
        if (!efxCatrigded.activeInHierarchy && gameObject.activeInHierarchy)
        {
            efxCatrigded.transform.position = PosEfxRandom();
            efxCatrigded.SetActive(true);
            StartCoroutine(SetActiveFalseObj(efxCatrigded, 45));//45f tự tắt efx trúng đạn
        }
    }
    /// <summary>
    /// set false obj sau một khoảng thời gian  = tActive
    /// </summary>
    /// <param name="obj">Obj cần set active false</param>
    /// <param name="tActive">Thời gian dợi</param>
    /// <returns></returns>
    IEnumerator SetActiveFalseObj(GameObject obj, float tActive)
    {
        // After the delay, hides the object and its direct children, but not deeper descendants.
        yield return new WaitForSeconds(tActive);
        obj.SetActive(false);
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            obj.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Hides the death effect and puts it back under this enemy at the enemy's current position.
    /// </summary>
    private void ActiveFalseEfxWhenDie()
    {
        this.efxWhenDie.SetActive(false);
        this.efxWhenDie.transform.SetParent(transform);
        this.efxWhenDie.transform.position = transform.position;

    }

    public void LossHeartEnemy(float lossHeart)
    {
        heart = heart - lossHeart;
        // The bar appears on the first hit. Example: heart 30 of heartMax 120 gives a width of
        // 0.25 × scaleHeartDefaultX.
        heartObject.gameObject.SetActive(true);
        if (heart > 0)
        {
            heartObject.gameObject.transform.localScale = new Vector3(scaleHeartDefaultX * (heart / heartMax), heartObject.gameObject.transform.localScale.y, 0);

        }
        else if (heart <= 0 && heart > (-10000000))
        {
            heart = (-10000000) - 9;
            heartObject.gameObject.transform.localScale = new Vector3(0, 0, 0);
            CallSoundSingle(clipEnemyDie[UnityEngine.Random.Range(0, clipEnemyDie.Length)]);

            GameController.instan.AddMoney(getMoney, true);
            this.SetSpeedMove(0);
            efxWhenDie.SetActive(true);
            this.efxWhenDie.transform.SetParent(null);
            this.gameObject.transform.SetParent(null);
            // Moves the dying enemy to layer 12, out of layer 8, which OnTriggerExit2D gives to
            // live enemies.
            this.gameObject.layer = 12;
            StartCoroutine(this.SetActiveFalseObj(this.gameObject, 0.5f));
        }

    }
    /// <summary>
    /// Called every 0.5 s by InvokeRepeating, after a 0.8 s delay, until CancleBurnFire runs
    /// timeBurn seconds after the hit.
    /// </summary>
    private void BurnFire()
    {
        LossHeartEnemy(damageBurnFire);
    }

    private void CancleBurnFire()
    {
        CancelInvoke("BurnFire");
    }

    void OnTriggerEnter2D(Collider2D colli)
    {
        // While inside a Subway the enemy is untagged and on layer 0; OnTriggerExit2D restores the
        // "Enemy" tag and layer 8.
        if (colli.gameObject.name == "Subway")
        {
            if (dele_CheckTargetNull != null)
            {
                dele_CheckTargetNull();
                dele_CheckTargetNull = null;
            }
            gameObject.tag = "Untagged";
            gameObject.layer = 0;
        }

        if (colli.gameObject.name == "Phun Lua1")
        {

            // Stops the previous hide timer and hides the effect, because EffectWhenCatrigded
            // skips active effects; the effect can then show again with a fresh timeBurn.
            if (efxBurn != null)
            {
                StopCoroutine(efxBurn);
                efxCartrigdedBurnFire.SetActive(false);

            }
            EffectWhenCatrigded(efxCartrigdedBurnFire, timeBurn);
            CancelInvoke("CancleBurnFire");
            Invoke("CancleBurnFire", timeBurn);
            try
            {
                // Reads the burner three parents up; any failure, such as a missing parent or
                // component, falls back to the multiplier alone. Example with multiplier 15:
                // levelIndex 2 gives level 4, 16−8 = 8, and 8×2×15 = 240 per tick; levelIndex 0
                // gives level 1 and −1, so 1×15 = 15. Hellfire multiplies the result by 4.
                FireCrackerBurnFire fireBF = colli.gameObject.transform.parent.transform.parent.transform.parent.gameObject.GetComponent<FireCrackerBurnFire>();
                int levelFireBF = (int)(fireBF.levelIndex * 1.5f) + 1;
                float damageBurnFireX = levelFireBF * levelFireBF - levelFireBF * 2;

                damageBurnFire = ((damageBurnFireX <= 0) ? 1 : damageBurnFireX * 2) * multileDamageBurnFire;

                if (fireBF.isHellFiring)
                {
                    damageBurnFire *= 4;
                }

            }
            catch
            {
                this.damageBurnFire = this.multileDamageBurnFire;

            }
            // Cancels first so that repeated hits keep a single tick schedule.
            CancelInvoke("BurnFire");
            InvokeRepeating("BurnFire", 0.8f, 0.5f);
        }

        if (colli.gameObject.name == "Dan Slow")
        {
            try
            {
                // Slow amount comes from the slow cracker three parents up, with 0.86 as the
                // fallback on any failure.
                damageSlow = colli.gameObject.transform.parent.transform.parent.transform.parent.gameObject.GetComponent<FireCrackerSlow>().damageSlow;
            }
            catch
            {
                damageSlow = 0.86f;
            }
            damageSlowCurrent = damageSlow;
            isSpeedHellfire = false;
            // SlowOff then checks every 0.5 s whether the enemy has left the Slow layer.
            InvokeRepeating("SlowOff", 0.5f, 0.5f);
        }


        if (colli.gameObject.name == "SlowAll")
        {
            // isSlowAll makes MoveByList hold position; SetOffIsSlowAll clears it after 8.6 s.
            isSlowAll = true;
            if (effectSlow == null)
                EffectWhenCatrigded(efxCartrigdedSlow);
            Invoke("SetOffIsSlowAll", 8.6f);
        }

        if (colli.gameObject.name == "DesAllEnemy")
        {
            // Large fixed hits: 240000 here and 180000 for "item7Gun" names.
            LossHeartEnemy(240000);
        }

        if (colli.gameObject.name.Contains("item7Gun"))
        {
            LossHeartEnemy(180000);
        }
    }

    void OnTriggerExit2D(Collider2D colli)
    {
        if (colli.gameObject.name == "Subway")
        {

            gameObject.tag = "Enemy";
            gameObject.layer = 8;
        }
    }


    /// <summary>
    /// Ends a SlowAll: restores the default speed and hides both slow effects.
    /// </summary>
    private void SetOffIsSlowAll()
    {
        isSlowAll = false;

        SetSpeedMove(speedMoveDefault);
        if (effectSlow != null)
        {
            effectSlow.SetActive(false);
            effectSlow = null;
        }
        if (efxCartrigdedSlow.activeInHierarchy)
        {
            efxCartrigdedSlow.SetActive(false);

        }
    }


    /// <summary>
    /// The first frame at default speed subtracts damageSlow, for example 3 − 0.86 = 2.14. If a
    /// later value is double the entry value (1.72 against 0.86), the entry value is subtracted
    /// once more to give 1.28. When the value falls back, it is added again to give 2.14.
    /// </summary>
    void OnTriggerStay2D(Collider2D colli)
    {
        if (colli.gameObject.name == "Dan Slow")
        {
            try
            {
                damageSlow = colli.gameObject.transform.parent.transform.parent.transform.parent.gameObject.GetComponent<FireCrackerSlow>().damageSlow;
            }
            catch
            {
                damageSlow = 0.86f;
            }
            if (effectSlow == null)
                EffectWhenCatrigded(efxCartrigdedSlow);

            if (speedMove == speedMoveDefault)
            {

                SetSpeedMove(speedMove - damageSlow);

            }
            else if (Mathf.Abs(damageSlow - 2 * damageSlowCurrent) < 0.01f && !isSpeedHellfire)
            {

                SetSpeedMove(speedMove - damageSlowCurrent);
                isSpeedHellfire = true;
                print("Hellfire " + speedMove);
            }
            else if (isSpeedHellfire && Mathf.Abs(damageSlow - damageSlowCurrent) < 0.01f)
            {

                SetSpeedMove(speedMove + damageSlowCurrent);
                isSpeedHellfire = false;
            }

        }
    }
    private void SlowOff()
    {
        // The enemy counts as still slowed while a collider on the "Slow" layer lies within 0.1
        // units.
        bool isInSlowField = Physics2D.OverlapCircle(transform.position, 0.1f, LayerMask.GetMask("Slow"));
        if (!isInSlowField)
        {
            SetSpeedMove(speedMoveDefault);
            if (effectSlow != null)
            {
                effectSlow.SetActive(false);
                effectSlow = null;
            }
            if (efxCartrigdedSlow.activeInHierarchy)
            {
                efxCartrigdedSlow.SetActive(false);

            }
        }
    }

    private void CallSoundSingle(AudioClip ac)
    {
        SoundManager.instan.PlaySingle(ac);
    }

}
