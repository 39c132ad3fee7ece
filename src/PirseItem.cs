/*
 * Coin prices for items 1 to 8, returned by SaveItem.GetPriseItem and checked against the coin
 * balance before a purchase.
 */
using UnityEngine;

public class PirseItem
{
    public static int priseItem1 = 300;
    public static int priseItem2 = 500;
    public static int priseItem3 = 800;
    public static int priseItem4 = 1200;
    public static int priseItem5 = 2000;
    public static int priseItem6 = 3000;
    public static int priseItem7 = 10000;
    public static int priseItem8 = 12000;
}
