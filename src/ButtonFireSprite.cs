/*
 * Serializable holder pairing a fire-buying button and its price text object with a cost.
 */
using UnityEngine;

[System.Serializable]
public class ButtonFireSprite
{
    public GameObject buttonBuyFire;
    public GameObject moneyBuyFireText;
    public int moneyBuy;
}
