/*
 * GcoinWin computes gcoin rewards per star rating as a base amount times GameData.xGcoin times
 * GameData.levelGcoin. SaveItem stores the coin balance and item counts in PlayerPrefs, mapping
 * each NameItem to its key and price through switches.
 */
using UnityEngine;

public class GcoinWin
{
    public static int Star1()
    {
        // Example: xGcoin 2 and levelGcoin 3 give 40*2*3 = 240.
        return 40 * GameData.xGcoin * GameData.levelGcoin;
    }
    public static int Star2()
    {
        return 50 * GameData.xGcoin * GameData.levelGcoin;
    }
    public static int Star3()
    {
        return 60 * GameData.xGcoin * GameData.levelGcoin;
    }
    public static int Star4()
    {
        return 100 * GameData.xGcoin * GameData.levelGcoin;
    }
    public static int Star5()
    {
        return 150 * GameData.xGcoin * GameData.levelGcoin;
    }
}

public class SaveItem : MonoBehaviour
{
    public static int gcoinWhenSceneVideo = 200;
    public static int moneyWhenSceneVideo = 300;

    public static int GetCoin()
    {
        return PlayerPrefs.GetInt(NameItemCoin.coin, 0);
    }
    public static void AddCoin(NameItem enu_nameItem)
    {
        // Deducts the item's price from the balance; no lower bound is applied, so callers check
        // GetCoin first.
        PlayerPrefs.SetInt(NameItemCoin.coin, GetCoin() - GetPriseItem(enu_nameItem));
    }
    public static void AddCoin(int amount)
    {
        // A negative amount spends coins, as ItemDisplayInShop does with -price.
        PlayerPrefs.SetInt(NameItemCoin.coin, GetCoin() + amount);
    }
    public static int GetNumberItem(NameItem enu_Item)
    {
        return PlayerPrefs.GetInt(GetNameItem(enu_Item), 0);
    }
    public static void AddNumberItem(NameItem enu_Item, int number)
    {
        // A read-then-write of the stored count, starting from 0 for an unset key.
        PlayerPrefs.SetInt(GetNameItem(enu_Item), GetNumberItem(enu_Item) + number);
    }
    public static int GetPriseItem(NameItem enu_nameItem)
    {
        switch (enu_nameItem)
        {
            case NameItem.item1:
                return PirseItem.priseItem1;
            case NameItem.item2:
                return PirseItem.priseItem2;
            case NameItem.item3:
                return PirseItem.priseItem3;
            case NameItem.item4:
                return PirseItem.priseItem4;
            case NameItem.item5:
                return PirseItem.priseItem5;
            case NameItem.item6:
                return PirseItem.priseItem6;
            case NameItem.item7:
                return PirseItem.priseItem7;
            case NameItem.item8:
                return PirseItem.priseItem8;
        }
        // Values not listed cost 0.
        return 0;
    }
    static string GetNameItem(NameItem enu_nameItem)
    {
        switch (enu_nameItem)
        {
            case NameItem.item1:
                return NameItemCoin.item1;
            case NameItem.item2:
                return NameItemCoin.item2;
            case NameItem.item3:
                return NameItemCoin.item3;
            case NameItem.item4:
                return NameItemCoin.item4;
            case NameItem.item5:
                return NameItemCoin.item5;
            case NameItem.item6:
                return NameItemCoin.item6;
            case NameItem.item7:
                return NameItemCoin.item7;
            case NameItem.item8:
                return NameItemCoin.item8;
        }
        // Values not listed give a null key.
        return null;
    }
}
