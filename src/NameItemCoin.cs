/*
 * PlayerPrefs key names: one for the coin balance and one per item for its owned count, mapped
 * from NameItem by SaveItem.
 */
using UnityEngine;

public class NameItemCoin
{
    public static string coin = "Coin";
    public static string item1 = "item1";
    public static string item2 = "item2";
    public static string item3 = "item3";
    public static string item4 = "item4";
    public static string item5 = "item5";
    public static string item6 = "item6";
    public static string item7 = "item7";
    public static string item8 = "item8";

}
