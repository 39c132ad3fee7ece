/*
 * A shop slot for one NameItem that works with two taps. When the player can afford the item, the
 * first tap shows the objAdd confirm marker at the slot. A tap while the marker sits there pays
 * the price, adds one to the item count, and flies a display copy from the slot to tra_Target. The
 * slot's children serve as a pool of display copies, used in turn. If coins are short and no
 * confirm marker was showing, the shop-coin button flickers instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemDisplayInShop : MonoBehaviour, BuyItemInShop
{
    [SerializeField]
    private NameItem enu_NameItem;
    [SerializeField]
    private Transform tra_Target;
    [SerializeField]
    private ChoseItem choseItemScript;
    [SerializeField]
    private GameObject objAdd;
    [SerializeField]
    private GameObject flickerButtonShopGcoin;
    private List<Transform> lis_TranChild = new List<Transform>();
    private Vector3 posCurrentItem;
    private int index; //index de check hien thi item.
    private float speed = 20;
    private Coroutine flickC;
    void Start()
    {
        // Read before the children are detached, since GetChild(0) depends on the hierarchy.
        posCurrentItem = transform.GetChild(0).position;
        for (int i = 0; i < transform.childCount; i++)
        {
            lis_TranChild.Add(transform.GetChild(i).transform);
        }
        for (int i = 0; i < lis_TranChild.Count; i++)
        {
            // Detached children keep their world positions; lis_TranChild alone keeps track of
            // them.
            lis_TranChild[i].SetParent(null);
            lis_TranChild[i].gameObject.SetActive(false);
        }
        objAdd.SetActive(false);
    }
    public void BuyItem()
    {
        int mony = SaveItem.GetPriseItem(enu_NameItem);
        // The marker must be active and exactly at the slot position, which shows this slot placed
        // it.
        if (SaveItem.GetCoin() >= mony && objAdd.activeInHierarchy && objAdd.transform.position == transform.position)
        {
            SaveItem.AddCoin(-mony);
            SaveItem.AddNumberItem(enu_NameItem, 1);
            lis_TranChild[index].gameObject.SetActive(true);
            lis_TranChild[index].position = posCurrentItem;
            UiGame.instan.MoveLerfToPosNoStop(lis_TranChild[index].gameObject, tra_Target, speed);
            lis_TranChild[index].gameObject.transform.SetParent(tra_Target);
            choseItemScript.DisplayText();
            GameController.instan.DisplayTextGcoin(-10);
            index++;
            // Wraps after the last copy, so with 3 children the copies are used in the order 0, 1,
            // 2, 0.
            if (index > lis_TranChild.Count - 1) index = 0;
            // Hides the confirm marker when the next purchase is not affordable, so the next tap
            // goes to the else branch.
            if (SaveItem.GetCoin() < mony)
            {
                objAdd.SetActive(false);
            }
        }
        else
        {
            if (SaveItem.GetCoin() >= mony)
            {
                objAdd.SetActive(true);
                objAdd.transform.position = transform.position;
            }
            else
            {
                if (!objAdd.activeInHierarchy)
                {
                    // Restarting stops any earlier flicker so two coroutines don't change the
                    // colour at once.
                    if (flickC != null) StopCoroutine(flickC);
                    print("FlickButtonShopGcoin");
                    flickC = StartCoroutine(FlickButtonShopGoin());
                }
                objAdd.SetActive(false);
            }
        }
    }
    IEnumerator FlickButtonShopGoin()
    {
        float speedAlpha = 0.1f;
        float speedAlphaDown = -0.1f;
        flickerButtonShopGcoin.SetActive(true);
        SpriteRenderer sp = flickerButtonShopGcoin.transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>();
        sp.color = new Color(1f, 1f, 1f, speedAlpha);
        do
        {
            sp.color += new Color(0f, 0f, 0f, speedAlpha);
            // Alpha starts at 0.1 and rises by 0.1 each frame; once it reaches 0.56 it falls by
            // 0.1 each frame.
            if (sp.color.a >= 0.56f) speedAlpha = speedAlphaDown;
            if (sp.color.a < speedAlpha) sp.color = new Color(1, 1, 1, 0);
            yield return null;
        } while (sp.color.a != 0);
        flickerButtonShopGcoin.SetActive(false);
    }
}
