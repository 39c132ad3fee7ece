/*
 * A singleton shop panel that slides between an off position and an on position. Awake schedules
 * Off to hide it just after loading. OnOffShop decides whether to open or close by where the panel
 * currently is, within 0.2 units, so taps while it is sliding do nothing. Opening pauses the game
 * under nameShop and starts polling CheckWhenShopOn. Closing calls PauseGame again only while time
 * is nearly stopped. Both are blocked while BoardShowVideo.isBoarVideoOn is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopController : MonoBehaviour
{
    public static ShopController instan;
    public GameObject obj_WhenBuyedGcoin;
    public static string nameShop = "ChoseShop";
    public bool isShopOn = true;
    [SerializeField]
    private float speedMove;
    [SerializeField]
    private GameObject obj_Shop;
    [SerializeField]
    private Transform tra_Enable;
    [SerializeField]
    private Transform tra_posOff;
    [SerializeField]
    private ButtonShop buttonShopScript;
    public GameObject getObj_Shop { get { return obj_Shop; } }
    public Transform getTra_Enable { get { return tra_Enable; } }
    public Transform getTra_PosOff { get { return tra_posOff; } }
    private void Awake()
    {
        // Only the first instance becomes instan, but every instance still schedules its own Off.
        if (instan == null) instan = this;
        Invoke("Off", 0.0168f);
        isShopOn = false;
    }
    void Off()
    {
        if (BoardShowVideo.isBoarVideoOn) return;
        isShopOn = false;
        UiGame.instan.MoveLerpToPosShop(obj_Shop, tra_posOff, speedMove);
    }
    public void OnOffShop(bool isOn = true)
    {
        if (BoardShowVideo.isBoarVideoOn) return;
        if (isOn && Vector2.Distance(obj_Shop.transform.position, tra_posOff.position) < 0.2f)
        {
            isShopOn = true;
            // Polls every 0.5 s after 1.5 s; isShopOn is cleared once the panel is back at the off
            // position by any route.
            InvokeRepeating("CheckWhenShopOn", 1.5f, 0.5f);
            buttonShopScript.OnItemIn();
            DisplayTextGcoin();
            ButtonGame.instan.PauseGame(nameShop);
            UiGame.instan.MoveLerpToPosShop(obj_Shop, tra_Enable, speedMove);
            TutoClickVideo.instan.SetStateVideo(typeClickVideo.clickOnShop);
        }
        else
        if (Vector2.Distance(obj_Shop.transform.position, tra_Enable.position) < 0.2f)
        {
            UiGame.instan.MoveLerpToPosShop(obj_Shop, tra_posOff, speedMove);
            // Time.timeScale below 0.1 is taken to mean the pause from opening is still in effect.
            if (Time.timeScale < 0.1f) ButtonGame.instan.PauseGame(nameShop);
            isShopOn = false;
            TutoClickVideo.instan.SetStateVideo(typeClickVideo.clickOffShop);
        }
    }

    void CheckWhenShopOn()
    {
        if (Vector2.Distance(obj_Shop.transform.position, tra_posOff.position) < 0.2f)
        {
            isShopOn = false;
            CancelInvoke("CheckWhenShopOn");
        }
        else if (!isShopOn) CancelInvoke("CheckWhenShopOn");
    }
    public void OnButtonGoin()
    {
        StartCoroutine(OnBGoin());
    }
    //Ham nay dung cho button goin
    public void OnBuyGcoin()
    {
        buttonShopScript.BuyGoin();
    }

    IEnumerator OnBGoin()
    {
        // A 0.12 s delay before the coin purchase runs.
        yield return CoroutineUtil.WaitForRealSeconds(0.12f);
        buttonShopScript.BuyGoin();
    }
    public void DisplayTextGcoin()
    {
        GameController.instan.DisplayTextGcoin(-10);
    }
}
