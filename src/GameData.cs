/*
 * Static store of game settings shared across scenes. It maps the chosen map level to a coin
 * multiplier and saves it in PlayerPrefs, rolls map gift amounts, and tracks an upgrade level for
 * each numbered fire cracker. Each upgrade adds a fixed step to a saved multiplier that starts at
 * 1, and both the shown level and the damage bonus are worked back out from that multiplier. Index
 * lookups turn numbers into names or enemy information and fall back to a fixed entry for unknown
 * indices. GiftVideo carries the amounts one rewarded video offers.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{

    public static string linkShareAndroid = "https://play.google.com/store/apps/details?id=com.DrabeVia.Defense.Legend2";
    public static bool isBonus = true;
    public static int xGcoin = 1;
    public static int levelGcoin = 1;


    public static TMPro.TextMeshPro tex_ObjChoosedInfor;
    public static int GetMapGift()
    {
        int mapcompleted = GameState.GetMapMax();
        // Random.Range on ints excludes its upper bound, so the gift is 2 to 19 up to map 10 and
        // 10 to 49 after that.
        if (mapcompleted <= 10)
        {
            return Random.Range(2, 20);
        }
        else
        {
            return Random.Range(10, 50);
        }
    }
    //gift bouse x2, x3
    public static int GetMapBouseIndex()
    {
        return 50;
    }
    /// <summary>
    /// Luu level Map vao Game de set vien dao
    /// </summary>
    public static void SetLevelMap(EnumLevelMap levelMap)
    {
        switch (levelMap)
        {
            case EnumLevelMap.normal:
                levelGcoin = 1;
                break;
            case EnumLevelMap.hard:
                levelGcoin = 2;
                break;
            case EnumLevelMap.veryHard:
                levelGcoin = 3;
                break;
        }
        // Saved as the enum's name so that GetLevelMap can compare strings when reading it back.
        PlayerPrefs.SetString("LevelMap", levelMap.ToString());
    }
    /// <summary>
    /// Lay level MAP ra
    /// </summary>
    public static EnumLevelMap GetLevelMap()
    {
        // Empty when nothing has been saved, which falls through to the last branch.
        string level = PlayerPrefs.GetString("LevelMap");
        if (level.Equals(EnumLevelMap.normal.ToString()))
        {
            levelGcoin = 1;
            return EnumLevelMap.normal;
        }
        else if (level.Equals(EnumLevelMap.hard.ToString()))
        {
            levelGcoin = 2;
            return EnumLevelMap.hard;

        }
        else if (level.Equals(EnumLevelMap.veryHard.ToString()))
        {
            levelGcoin = 3;
            return EnumLevelMap.veryHard;
        }
        else return EnumLevelMap.normal;
    }
    public static int indexChooseFC = 1;
    public static void AddLevelFC(int index)
    {
        // Each call raises the saved multiplier by that index's step; for index 2 (step 0.1) it
        // goes 1, 1.1, 1.2 and so on.
        PlayerPrefs.SetFloat("FireCrackerrrr" + index, GetLevelMultileFC(index) + GetMultileFC(index));
    }
    //Multiple_Dam for
    public static float GetLevelMultileFC(int index)
    {
        // Defaults to 1, the multiplier of an item that has never been upgraded.
        return PlayerPrefs.GetFloat("FireCrackerrrr" + index, 1);
    }
    public static int GetLevelIndex(int index)
    {
        // Counts upgrades by reversing AddLevelFC. For index 2 at 1.3, this gives 0.3 / 0.1 + 0.1
        // = 3.1, so level 3. At 1.6 it gives 6, which is capped to 4.
        int level = Mathf.RoundToInt((GetLevelMultileFC(index) - 1) / GetMultileFC(index) + 0.1f);
        return level < 5 ? level : 4;
    }

    public static float GetMultileDamage(int index)
    {
        // Any upgrade at all gives the same 1.4 damage multiplier; only level 0 keeps 1.
        return GetLevelIndex(index) == 0 ? 1 : 1.4f;
    }
    static float GetMultileFC(int index)
    {
        // Upgrade step for each item; indices outside 1 to 6 use 0.1.
        switch (index)
        {
            case 1:
                return 0.15f;
            case 2:
                return 0.1f;
            case 3:
                return 0.15f;
            case 4:
                return 0.08f;
            case 5:
                return 0.15f;
            case 6:
                return 0.15f;
            default:
                return 0.1f;
        }
    }
    public static GameObject objPutFireCracker;
    public static string GetNameFC(int index)
    {
        switch (index)
        {
            case 1:
                return NameEnemyFireCracker.name_FireCracker1;
            case 2:
                return NameEnemyFireCracker.name_FireCracker2;
            case 3:
                return NameEnemyFireCracker.name_FireCracker3;
            case 4:
                return NameEnemyFireCracker.name_FireCracker4;
            case 5:
                return NameEnemyFireCracker.name_FireCracker5;
            case 6:
                return NameEnemyFireCracker.name_FireCracker6;
            // Indices outside 1 to 6 get the sixth name.
            default:
                return NameEnemyFireCracker.name_FireCracker6;
        }
    }
    public static InformationEnemy GetInformationEnemy(int index)
    {
        switch (index)
        {
            case 1:
                return new InformationEnemy(NameEnemyFireCracker.name_Enemy1);
            case 2:
                return new InformationEnemy(NameEnemyFireCracker.name_Enemy2);
            case 3:
                return new InformationEnemy(NameEnemyFireCracker.name_Enemy3);
            case 4:
                return new InformationEnemy(NameEnemyFireCracker.name_Enemy4);
            case 5:
                return new InformationEnemy(NameEnemyFireCracker.name_Enemy5);
            case 6:
                return new InformationEnemy(NameEnemyFireCracker.name_Enemy6);
            case 7:
                return new InformationEnemy(NameEnemyFireCracker.name_Enemy7);
            case 8:
                return new InformationEnemy(NameEnemyFireCracker.name_Enemy8);
            case 9:
                return new InformationEnemy(NameEnemyFireCracker.name_Enemy9);
            case 10:
                return new InformationEnemy(NameEnemyFireCracker.name_Enemy10);
            case 11:
                return new InformationEnemy(NameEnemyFireCracker.name_Enemy11);
            case 12:
                return new InformationEnemy(NameEnemyFireCracker.name_Enemy12);
            case 13:
                return new InformationEnemy(NameEnemyFireCracker.name_Enemy13);
            case 14:
                return new InformationEnemy(NameEnemyFireCracker.name_Enemy14);
            case 15:
                return new InformationEnemy(NameEnemyFireCracker.name_Enemy15);
            case 16:
                return new InformationEnemy(NameEnemyFireCracker.name_Enemy16);
            case 17:
                return new InformationEnemy(NameEnemyFireCracker.name_Enemy17);
            case 18:
                return new InformationEnemy(NameEnemyFireCracker.name_Enemy18);
            // Indices outside 1 to 18 get the sixteenth enemy's information.
            default:
                return new InformationEnemy(NameEnemyFireCracker.name_Enemy16);
        }
    }
    /// <summary>
    /// AdMobClass.Start resets this to false at launch.
    /// </summary>
    public static bool isSetSelectLevelMap = false;//Kiem tra xem da set Level MAP chua
}

/// <summary>
/// Amounts one rewarded video offers. BoardShowVideo shows only those above zero, a heart amount
/// also pauses the game, and isPlayAgain switches the panel text.
/// </summary>
public class GiftVideo
{
    public int gcoin;
    public int money;
    public int heart;
    public bool isPlayAgain;
    public GiftVideo(int _gcoin = 0, int _money = 0, int _heart = 0, bool _isPlayAgain = false)
    {
        gcoin = _gcoin;
        money = _money;
        heart = _heart;
        isPlayAgain = _isPlayAgain;
    }
}
