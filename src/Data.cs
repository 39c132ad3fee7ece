/*
 * Holds the game's balance data: enemy stats stored in PlayerPrefs, per-level stats for six
 * firecracker types, upgrade price tables and the display names that key them.
 * SetInformation.Start writes every enemy record through the five-argument InformationEnemy
 * constructor, and the one-argument constructor later reads a record back by the same name. Start
 * therefore has to run before any read, or the getters return their default of zero. Firecracker
 * stats and prices are not stored; the static factory methods build fresh objects with new arrays
 * on each call, so a caller can change one without affecting the next.
 */
using UnityEngine;

public class InformationEnemy
{
    public int index;
    public float heart;

    public float speedMove;
    public float timeBurn; 

    public string name;


    /// <summary>
    /// Writes the four values under keys formed by a stat prefix plus the enemy name, e.g. "heart"
    /// + "ROBOT SOLDIER" gives "heartROBOT SOLDIER"; it sets none of this object's fields, so the
    /// values are only reachable by constructing with the name alone.
    /// </summary>
    public InformationEnemy(string name1, int index1, float heart1, float speedMove1, float timeBurn1)
    {
        PlayerPrefs.SetFloat("heart" + name1, heart1);
        PlayerPrefs.SetFloat("speedMove" + name1, speedMove1);
        PlayerPrefs.SetFloat("timeBurn" + name1, timeBurn1);
        PlayerPrefs.SetInt("enemyIndex" + name1, index1);
    }
    /// <summary>
    /// Reads back the keys written by the other constructor; a name that was never written gives 0
    /// for every stat.
    /// </summary>
    public InformationEnemy(string name1)
    {
        heart = PlayerPrefs.GetFloat("heart" + name1);
        speedMove = PlayerPrefs.GetFloat("speedMove" + name1);
        timeBurn = PlayerPrefs.GetFloat("timeBurn" + name1);
        index = PlayerPrefs.GetInt("enemyIndex" + name1);

        this.name = name1;

    }
}


//Chi so pháo hoa

public class InformationFireCracker
{
    public string name;
    /// <summary>
    /// Every factory below passes five entries to each of these three arrays.
    /// </summary>
    public int[] lis_Ranger;
    public int[] lis_Damage;
    public int[] lis_SpeedGun;//ms

    public InformationFireCracker(string name1, int[] lis_Ranger1, int[] lis_Damage1, int[] lis_SpeedGun1 )
    {
        this.lis_Ranger = lis_Ranger1;
        this.lis_Damage = lis_Damage1;
        this.lis_SpeedGun = lis_SpeedGun1;
        this.name = name1;
    }
}


public class SetPriceUpLevelFC
{
    public string name;
    public int[] lis_GcoinFC1;
    public int[] lis_GcoinFC2;
    public int[] lis_GcoinFC3;
    public int[] lis_GcoinFC4;
    public int[] lis_GcoinFC5;
    public int[] lis_GcoinFC6;

    /// <summary>
    /// Takes six price arrays, and SetInformation.SetUpFC fills each with six entries under the
    /// priceUpFC name.
    /// </summary>
    public SetPriceUpLevelFC(string name1, int[] f1, int[] f2, int[] f3, int[] f4, int[] f5, int[] f6)
    {
        this.name = name1;
        this.lis_GcoinFC1 = f1;
        this.lis_GcoinFC2 = f2;
        this.lis_GcoinFC3 = f3;
        this.lis_GcoinFC4 = f4;
        this.lis_GcoinFC5 = f5;
        this.lis_GcoinFC6 = f6;
    }
}


/// <summary>
/// Enemy names here also form PlayerPrefs keys through InformationEnemy, so renaming one leaves
/// data saved under the old key unreachable.
/// </summary>
public class NameEnemyFireCracker : MonoBehaviour
{
    public static readonly string name_Enemy1 = "ROBOT SOLDIER";
    public static readonly string name_Enemy2 = "MILITARY ROBOT";
    public static readonly string name_Enemy3 = "APC-CARRIER";


    public static readonly string name_Enemy4 = "BRONETRANSPORTER";
    public static readonly string name_Enemy5 = "SCORPION-TANK";
    public static readonly string name_Enemy6 = "AIR-MONSTER";


    public static readonly string name_Enemy7 = "BIG-TRASPORT";
    public static readonly string name_Enemy8 = "MF-BATTLE TANK";
    public static readonly string name_Enemy9 = "LASER AVENGER";


    public static readonly string name_Enemy10 = "KING TANK";
    public static readonly string name_Enemy11 = "MEGATANK";
    public static readonly string name_Enemy12 = "BULLDOZER DESTROY";


    public static readonly string name_Enemy13 = "BULLDOZER REAPER";
    public static readonly string name_Enemy14 = "DEVIL TANK";
    public static readonly string name_Enemy15 = "X-HEADQUARTER";

    public static readonly string name_Enemy16 = "B-MEGADESTROY";
    public static readonly string name_Enemy17 = "SHIP GUARD";
    public static readonly string name_Enemy18 = "ULTRA CARRIER";



    public static readonly string name_FireCracker1 = "MINIGUN";
    public static readonly string name_FireCracker2 = "SLOW";
    public static readonly string name_FireCracker3 = "LASER";
    public static readonly string name_FireCracker4 = "ROCKET";
    public static readonly string name_FireCracker5 = "BURN FIRE";
    public static readonly string name_FireCracker6 = "LIGHTNING";



    public static readonly string priceUpFC = "PRICE_UPLEVELFC";
}


public class SetInformation : MonoBehaviour
{
    //Data

    public static SetPriceUpLevelFC SetUpFC()
    {
        return new SetPriceUpLevelFC(NameEnemyFireCracker.priceUpFC, new int[] { 1000, 2000, 3000, 5000, 8000, 12000 }
            , new int[] { 3000, 5000, 8000, 8000, 8000, 8000 }
            , new int[] { 4000, 6000, 9000, 12000, 20000, 30000 }
            , new int[] { 6000, 12000, 20000, 30000, 50000, 80000 }
            , new int[] { 8000, 10000, 15000, 25000, 50000, 80000 }
            , new int[] { 10000, 20000, 35000, 60000, 120000, 200000 });

    }



    /// <summary>
    /// Each factory passes its arrays in the order range, damage, gun speed, and the gun speed
    /// field is marked as milliseconds.
    /// </summary>
    public static InformationFireCracker InforFC1()
    {
        return new InformationFireCracker(NameEnemyFireCracker.name_FireCracker1, new int[] { 186 ,200 ,220 ,230 ,240 }
            , new int[] { 1200, 2400, 3600, 5000, 7000 }, new int[] { 100, 90,80,65,50 });//pháo hoa
    }

    public static InformationFireCracker InforFC2()
    {
        return new InformationFireCracker(NameEnemyFireCracker.name_FireCracker2, new int[] { 140, 145, 150, 155, 160 }
            , new int[] { 80, 90, 120, 150, 180 }, new int[] { 5, 5, 5, 5, 5 });//pháo hoa
    }

    public static InformationFireCracker InforFC3()
    {
        return new InformationFireCracker(NameEnemyFireCracker.name_FireCracker3, new int[] { 240, 250, 260, 270, 280 }
            , new int[] { 1000, 1800, 3000, 5000, 8000 }, new int[] { 5, 5, 5, 5, 5 });//pháo hoa
    }


    public static InformationFireCracker InforFC4()
    {
        return new InformationFireCracker(NameEnemyFireCracker.name_FireCracker4, new int[] { 260, 280, 330, 360, 380 }
            , new int[] { 10000, 18000, 36000, 68000, 128000 }, new int[] { 168, 186, 199, 210, 220 });//pháo hoa
    }

    public static InformationFireCracker InforFC5()
    { 
        return new InformationFireCracker(NameEnemyFireCracker.name_FireCracker5, new int[] { 140, 145, 145, 150, 150 }
            , new int[] { 2500, 5000, 10000, 20000, 30000 }, new int[] { 5, 5, 5, 5, 5 });//pháo hoa
    }

    public static InformationFireCracker InforFC6()
    {
        return new InformationFireCracker(NameEnemyFireCracker.name_FireCracker6, new int[] { 220, 240, 260, 280, 286 }
            , new int[] { 1800, 3600, 7200, 14400, 28800 }, new int[] { 5, 5, 5, 5, 5 });//pháo hoa
    }



    /// <summary>
    /// Maps 1 to 6 onto the factories above; 0, negatives and anything above 6 fall back to the
    /// first type rather than failing, e.g. getInforFC(7) returns MINIGUN stats.
    /// </summary>
    public static InformationFireCracker getInforFC(int index)
    {
        switch (index)
        {
            case 1: return InforFC1();
            case 2: return InforFC2();
            case 3: return InforFC3();
            case 4: return InforFC4();
            case 5: return InforFC5();
            case 6: return InforFC6();
        }

        return InforFC1();
    }


    // Use this for initialization
    void Start()
    {

       // Overwrites every enemy record on each Start, so edited values here replace any saved
       // ones; the index argument runs 1 to 18 in step with the name constants.
       new InformationEnemy(NameEnemyFireCracker.name_Enemy1, 1, 60, 6, 15);
       new InformationEnemy(NameEnemyFireCracker.name_Enemy2, 2, 345, 6, 15);
       new InformationEnemy(NameEnemyFireCracker.name_Enemy3, 3, 678, 6, 30);
       new InformationEnemy(NameEnemyFireCracker.name_Enemy4, 4, 1000, 6, 28);
       new InformationEnemy(NameEnemyFireCracker.name_Enemy5, 5, 1886, 6, 22);
       new InformationEnemy(NameEnemyFireCracker.name_Enemy6, 6, 888, 8, 48);
       new InformationEnemy(NameEnemyFireCracker.name_Enemy7, 7, 4444, 6, 45);
       new InformationEnemy(NameEnemyFireCracker.name_Enemy8, 8, 8888, 6, 26);
       new InformationEnemy(NameEnemyFireCracker.name_Enemy9, 9, 14000, 6, 19);
       new InformationEnemy(NameEnemyFireCracker.name_Enemy10, 10, 24000, 6, 22);
       new InformationEnemy(NameEnemyFireCracker.name_Enemy11, 11, 38000, 6, 28);
       new InformationEnemy(NameEnemyFireCracker.name_Enemy12, 12, 58000, 6, 56);
       new InformationEnemy(NameEnemyFireCracker.name_Enemy13, 13, 88000, 6, 68);
       new InformationEnemy(NameEnemyFireCracker.name_Enemy14, 14, 128000, 6, 30);
       new InformationEnemy(NameEnemyFireCracker.name_Enemy15, 15, 200000, 6, 50);
       new InformationEnemy(NameEnemyFireCracker.name_Enemy16, 16, 300000, 6, 30);
       // The last two enemies store a timeBurn of 0.
       new InformationEnemy(NameEnemyFireCracker.name_Enemy17, 17, 4000, 6, 0);
       new InformationEnemy(NameEnemyFireCracker.name_Enemy18, 18, 68000, 6, 0);
    }


}
