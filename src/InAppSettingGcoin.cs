/*
 * Maps the shop's purchase choices to store product IDs and shows the coin effect after a
 * purchase. BuyItemGcoin sends buyItemGcoin3 to a video ad with AddGCoin as its delegate, and
 * every other choice to Purchaser.BuyProductID with the ID from GetIdItemGcoin. Purchaser
 * registers the same ID constants, and its ProcessPurchase records the coin total, grants the
 * reward, then starts DisplayGcoin through the static instan, so an instance must have run Start
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class InAppSettingGcoin : MonoBehaviour
{
    /// <summary>
    /// These strings must match the store's product IDs exactly; Purchaser compares them ordinally
    /// when granting rewards, and the coin amount granted is set in Purchaser, not taken from the
    /// number in the ID.
    /// </summary>
    public static readonly string CONSUMABLE_PRODUCT_ID1 = "9000gcoin";
    public static readonly string CONSUMABLE_PRODUCT_ID2 = "18000gcoin";
    public static readonly string CONSUMABLE_PRODUCT_IDNOADS = "ads_removal";
    public static readonly string CONSUMABLE_PRODUCT_ID4 = "22000gcoin";
    public static readonly string CONSUMABLE_PRODUCT_ID5 = "36000gcoin";
    public static readonly string CONSUMABLE_PRODUCT_ID6 = "65000gcoin";
    public static readonly string CONSUMABLE_PRODUCT_ID7 = "99999gcoin";
    public static readonly string CONSUMABLE_PRODUCT_ID8 = "40x6item";
    public static readonly string CONSUMABLE_PRODUCT_ID9 = "999999gcoin";



    public static readonly string CONSUMABLE_PRODUCT_IDScale1 = "gcoinultrahdscale";
    public static readonly string CONSUMABLE_PRODUCT_IDScale2 = "gcoinultrahdscale2";



    private const string base64Key =
     "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    /// <summary>
    /// Set by the first instance to run Start; later instances keep the existing reference.
    /// </summary>
    public static InAppSettingGcoin instan;

    private readonly int noAds = -1;

    GameObject objEfx;

    void Start()
    {
        if (instan == null)
        {
            instan = this;
        }

        DontDestroyOnLoad(this.gameObject);
    }

    public void BuyItemGcoin(typeBuyGcoin typeBuy)
    {
        print("Buy item: " + typeBuy);
        // This choice skips the store; if no video is loaded, nothing happens.
        if (typeBuy == typeBuyGcoin.buyItemGcoin3)
        {
            if (AdColonyControllerB.instan.IsLoadVideoAdcolony())
            {
                AdColonyControllerB.instan.addDele = AddGCoin;
                AdColonyControllerB.instan.ShowAdColony(new GiftVideo(SaveItem.gcoinWhenSceneVideo, 0, 0, false), null);

            }

        }
        else
        {
            Purchaser.instan.BuyProductID(GetIdItemGcoin(typeBuy));

        }
    }


    void AddGCoin()
    {
        TutoClickVideo.instan.AddGcoin();
    }


    /// <summary>
    /// gcoinCurrent is the total before the reward was added, as captured in ProcessPurchase; it
    /// and the current total go to GameController's display routine, which this coroutine waits on
    /// until it finishes.
    /// </summary>
    public IEnumerator DisplayGcoin(int gcoinCurrent)
    {
        // The effect object is created once from the shop's template at its position and rotation,
        // then reused by re-enabling it on later purchases.
        if (objEfx == null)
        {
            GameObject objWhenBuyGoin = ShopController.instan.obj_WhenBuyedGcoin;
            objEfx = Instantiate(objWhenBuyGoin, objWhenBuyGoin.transform.position, objWhenBuyGoin.transform.rotation);
        }
        else
        {
            objEfx.SetActive(true);
        }

        yield return StartCoroutine(GameController.instan.DisplayGCoinToCoin(SaveItem.GetCoin(), gcoinCurrent, 68, false, null, () =>
        {
            objEfx.SetActive(false);
        }));

    }

    /// <summary>
    /// Any unmapped value, including buyItemGcoin3, yields an empty string.
    /// </summary>
    string GetIdItemGcoin(typeBuyGcoin typeBuy)
    {
        if (typeBuy == typeBuyGcoin.buyItemGcoin1)
        {
            return CONSUMABLE_PRODUCT_ID1;
        }
        else if (typeBuy == typeBuyGcoin.buyItemGcoin2)
        {
            return CONSUMABLE_PRODUCT_ID2;
        }
        else if (typeBuy == typeBuyGcoin.buyNoAds)
        {
            return CONSUMABLE_PRODUCT_IDNOADS;
        }
        else if (typeBuy == typeBuyGcoin.buyItemGcoin4)
        {
            return CONSUMABLE_PRODUCT_ID4;
        }
        else if (typeBuy == typeBuyGcoin.buyItemGcoin5)
        {
            return CONSUMABLE_PRODUCT_ID5;
        }
        else if (typeBuy == typeBuyGcoin.buyItemGcoin6)
        {
            return CONSUMABLE_PRODUCT_ID6;
        }
        else if (typeBuy == typeBuyGcoin.buyItemGcoin7)
        {
            return CONSUMABLE_PRODUCT_ID7;
        }
        else if (typeBuy == typeBuyGcoin.buyItemGcoin8)
        {
            return CONSUMABLE_PRODUCT_ID8;
        }
        else if (typeBuy == typeBuyGcoin.buyItemGcoin9)
        {
            return CONSUMABLE_PRODUCT_ID9;
        }
        else if (typeBuy == typeBuyGcoin.buyGcoinScale1)
        {
            return CONSUMABLE_PRODUCT_IDScale1;
        }
        else if (typeBuy == typeBuyGcoin.buyGcoinScale2)
        {
            return CONSUMABLE_PRODUCT_IDScale2;
        }


        else
        {
            return "";
        }
    }
}
