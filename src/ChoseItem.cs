/*
 * Drives one item button in the game HUD. It shows the item's stock, grants a one-time gift on
 * certain maps, and on click either spawns the item's placement object or opens the shop. Stock
 * lives in SaveItem and a per-item gift flag lives in PlayerPrefs. CheckMoveHand spends one unit
 * and then redraws the label, and it is handed to the spawned object as a callback. Map 1 uses
 * separate in-memory counters for item1 and item2 and spends no saved stock. A button set to
 * NameItem.enableItem skips all of this and only slides the item panel in and out through
 * OnOffAutoItem, OnItem and OffItem.
 */
using UnityEngine;

public class ChoseItem : MonoBehaviour
{
    [SerializeField]
    NameItem enu_nameItem;
    [SerializeField]
    TextMesh tex_NumberItem;
    [SerializeField]
    GameObject obj_GiftItem;
    [SerializeField]
    GameObject obj_item;
    [SerializeField]
    GameObject obj_ParentItem;
    [SerializeField]
    Transform tra_PosEnableItem;
    [SerializeField]
    Transform tra_PosOffItem;
    [SerializeField]
    float speedEnable;

    [SerializeField]
    Sprite spriteRight;
    [SerializeField]
    Sprite spriteLeft;
    [SerializeField]
    Sprite spriteLock;
    [SerializeField]
    Sprite spriteUnLock;
    [HideInInspector]
    public bool isEnableItem;
    [SerializeField]
    AudioClip clip_Clicked;


    /// <summary>
    /// Counts used only on map 1. They are kept in memory and never saved, and each item1 or item2
    /// placement there lowers one of them by one through CheckMoveHanhTuto1 or CheckMoveHanhTuto2.
    /// </summary>
    int tutoNumberItem1 = 10;
    int tutoNumberItem2 = 10;
    // Use this for initialization
    void Start()
    {
        // The panel-toggle button has no stock or gift, so only item buttons grant gifts and draw
        // a label.
        if (enu_nameItem != NameItem.enableItem)
        {
            SetAddGift();
            // On map 1 only item1 and item2 stay visible; every other item button, the shop button
            // included, is hidden.
            if (GameController.instan.mapIndex == 1)
            {
                if (enu_nameItem == NameItem.item1 || enu_nameItem == NameItem.item2)
                {

                }
                else if (enu_nameItem != NameItem.enableItem)
                {
                    gameObject.SetActive(false);
                }
                if (enu_nameItem == NameItem.itemShop)
                {
                    gameObject.SetActive(false);
                }
            }
            DisplayText();
        }
    }
    /// <summary>
    /// Gift flag per item: 0 means never granted, 1 means granted and not yet used (the gift marker
    /// shows), and 2 means a unit has been spent since.
    /// </summary>
    void SetGift(NameItem nItem, int giftFlag)
    {
        PlayerPrefs.SetInt("GiftItem" + GetIndex(nItem), giftFlag);
    }
    int GetGift(NameItem nItem)
    {
        return PlayerPrefs.GetInt("GiftItem" + GetIndex(nItem), 0);
    }
    /// <summary>
    /// Maps item1..item8 to 1..8; any other name gives 0, so those names all share the key
    /// GiftItem0.
    /// </summary>
    int GetIndex(NameItem nI)
    {
        if (nI == NameItem.item1) return 1;
        else if (nI == NameItem.item2) return 2;
        else if (nI == NameItem.item3) return 3;
        else if (nI == NameItem.item4) return 4;
        else if (nI == NameItem.item5) return 5;
        else if (nI == NameItem.item6) return 6;
        else if (nI == NameItem.item7) return 7;
        else if (nI == NameItem.item8) return 8;
        return 0;
    }
    /// <summary>
    /// Grants only while the flag is 0, so reloading the map adds nothing more. For example, the
    /// first load of map 2 gives item1 two units and sets its flag to 1.
    /// </summary>
    void SetAddAuto(int number = 2)
    {
        if (GetGift(enu_nameItem) == 0)
        {
            SaveItem.AddNumberItem(enu_nameItem, number);
            SetGift(enu_nameItem, 1);
        }
    }
    /// <summary>
    /// Gifts are handed out only when GameData.xGcoin is 1, and each map grants at most one
    /// specific item: map 2 item1, 3 item2, 5 item3, 8 item4, 12 item5 and 15 item6 (two units
    /// each), then 18 item7 and 21 item8 (one unit each).
    /// </summary>
    void SetAddGift()
    {
        if (GameData.xGcoin == 1)
        {
            switch (GameController.instan.mapIndex)
            {
                // Maps 19 and 20 grant nothing.
                case 19:
                    break;
                case 20:
                    break;
                case 2:
                    if (enu_nameItem == NameItem.item1)
                    {
                        SetAddAuto();
                    }
                    break;
                case 3:
                    if (enu_nameItem == NameItem.item2)
                    {
                        SetAddAuto();
                    }
                    break;
                case 5:
                    if (enu_nameItem == NameItem.item3)
                    {
                        SetAddAuto();
                    }
                    break;
                case 8:
                    if (enu_nameItem == NameItem.item4)
                    {
                        SetAddAuto();
                    }
                    break;
                case 12:
                    if (enu_nameItem == NameItem.item5)
                    {
                        SetAddAuto();
                    }
                    break;
                case 15:
                    if (enu_nameItem == NameItem.item6)
                    {
                        SetAddAuto();
                    }
                    break;
                case 18:
                    if (enu_nameItem == NameItem.item7)
                    {
                        SetAddAuto(1);
                    }
                    break;
                case 21:
                    if (enu_nameItem == NameItem.item8)
                    {
                        SetAddAuto(1);
                    }
                    break;
            }
        }
    }



    /// <summary>
    /// A locked button shows the lock sprite and loses its collider, so it stops receiving mouse
    /// clicks.
    /// </summary>
    void LockThis()
    {
        GetComponent<SpriteRenderer>().sprite = spriteLock;
        GetComponent<BoxCollider>().enabled = false;
    }
    void UnLockThis()
    {
        GetComponent<SpriteRenderer>().sprite = spriteUnLock;
        GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Clicks are ignored while the game is paused for adding hearts. item3 and item5 act on
    /// release instead, in OnMouseUp. The shop button opens the shop and switches the video hint to
    /// the shop state.
    /// </summary>
    void OnMouseDown()
    {
        if (ButtonGame.instan.isPauseGameToAddHeart)
        {
            return;
        }
        if (enu_nameItem == NameItem.item3 || enu_nameItem == NameItem.item5)
        {

        }
        else
        {
            if (enu_nameItem == NameItem.itemShop)
            {
                CallSoundPlaySingle(clip_Clicked);
                ShopController.instan.OnOffShop(true);
                TutoClickVideo.instan.SetStateVideo(typeClickVideo.clickShopNow);
            }
            else if (enu_nameItem != NameItem.enableItem)
            {
                ChoseItemItem();
            }
        }
    }
    void OnMouseUp()
    {
        if (ButtonGame.instan.isPauseGameToAddHeart)
        {
            return;
        }
        // For item3 and item5 the release both spawns the item and calls CheckMoveHand directly,
        // which spends one unit if any are in stock.
        if (enu_nameItem == NameItem.item3 || enu_nameItem == NameItem.item5)
        {
            if (!GameController.instan.isUseItem)
                return;
            ChoseItemItem();
            CheckMoveHand();
        }
    }
    public void OnOffAutoItem()
    {

        // Re-reads the open/closed state from where the panel actually sits, within 0.1 units of
        // either anchor, then flips it. During the map 1 tutorial, while Tutorial.choseItemIndex
        // is at most Tutorial.stepItem, the click sound still plays but the panel does not move.
        SetIsEnableItem();
        CallSoundPlaySingle(clip_Clicked);
        if (isEnableItem == false)
        {
            if (GameController.instan.mapIndex == 1 && Tutorial.instan.choseItemIndex <= Tutorial.stepItem)
                return;
            UiGame.instan.MoveLerpToPos(obj_ParentItem, tra_PosEnableItem, speedEnable);
            GetComponent<SpriteRenderer>().sprite = spriteLeft;
            isEnableItem = true;
        }
        else
        {
            if (GameController.instan.mapIndex == 1 && Tutorial.instan.choseItemIndex <= Tutorial.stepItem)
                return;
            UiGame.instan.MoveLerpToPos(obj_ParentItem, tra_PosOffItem, speedEnable);
            GetComponent<SpriteRenderer>().sprite = spriteRight;
            isEnableItem = false;
        }
    }
    /// <summary>
    /// If the panel is near neither anchor, for example mid-move, isEnableItem keeps its previous
    /// value.
    /// </summary>
    void SetIsEnableItem()
    {
        if (Vector2.Distance(obj_ParentItem.transform.position, tra_PosEnableItem.position) < 0.1f)
        {
            isEnableItem = true;
        }
        if (Vector2.Distance(obj_ParentItem.transform.position, tra_PosOffItem.position) < 0.1f)
        {
            isEnableItem = false;
        }
    }
    /// <summary>
    /// Force-open and force-close counterparts of OnOffAutoItem, with the same tutorial lock but no
    /// sound.
    /// </summary>
    public void OnItem()
    {
        if (GameController.instan.mapIndex == 1 && Tutorial.instan.choseItemIndex <= Tutorial.stepItem)
            return;
        UiGame.instan.MoveLerpToPos(obj_ParentItem, tra_PosEnableItem, speedEnable);
        GetComponent<SpriteRenderer>().sprite = spriteLeft;
        isEnableItem = true;
    }
    public void OffItem()
    {
        if (GameController.instan.mapIndex == 1 && Tutorial.instan.choseItemIndex <= Tutorial.stepItem)
            return;
        UiGame.instan.MoveLerpToPos(obj_ParentItem, tra_PosOffItem, speedEnable);
        GetComponent<SpriteRenderer>().sprite = spriteRight;
        isEnableItem = false;
    }
    /// <summary>
    /// Needs GameController.isUseItem. On map 1 the placement object is spawned from the tutorial
    /// counters. On other maps it is spawned only when saved stock is above 0; otherwise the shop
    /// opens.
    /// </summary>
    void ChoseItemItem()
    {
        if (!GameController.instan.isUseItem)
            return;
        if (GameController.instan.mapIndex == 1)
        {
            if (!Tutorial.instan.isTutorialFinish)
            {
                // While the tutorial runs, the step in Tutorial.itemClick limits clicks to the
                // matching item: the SheldFCMelee step accepts only item1 and the
                // SheldFCRangeDamage step only item2.
                if (Tutorial.instan.itemClick == (int)TypeItemUpgrade.SheldFCMelee)
                {
                    if (enu_nameItem != NameItem.item1)
                    {
                        return;
                    }
                }
                else if (Tutorial.instan.itemClick == (int)TypeItemUpgrade.SheldFCRangeDamage)
                {
                    if (enu_nameItem != NameItem.item2)
                    {
                        return;
                    }
                }
            }
            if (enu_nameItem == NameItem.item1)
            {
                if (tutoNumberItem1 > 0)
                {
                    // The spawned object reports a finished placement through this delegate, which
                    // lowers the tutorial counter instead of saved stock.
                    GameObject objGun = Instantiate(obj_item);
                    if (objGun.GetComponent<BombCalledFirst>() != null)
                    {
                        objGun.GetComponent<BombCalledFirst>().checkMoveObjDelegate = CheckMoveHanhTuto1;
                    }
                    else if (objGun.GetComponent<FlyCallFirst>() != null)
                    {
                        objGun.GetComponent<FlyCallFirst>().checkMoveObjDelegate = CheckMoveHanhTuto1;
                    }
                }
            }

            else if (enu_nameItem == NameItem.item2)
            {
                if (Tutorial.instan.isTutorialFinish)
                {
                    if (tutoNumberItem2 <= 0)
                    {
                        return;
                    }
                }
                if (tutoNumberItem2 > 0)
                {
                    GameObject objGun = Instantiate(obj_item);
                    if (objGun.GetComponent<BombCalledFirst>() != null)
                    {
                        objGun.GetComponent<BombCalledFirst>().checkMoveObjDelegate = CheckMoveHanhTuto2;
                    }
                    else if (objGun.GetComponent<FlyCallFirst>() != null)
                    {
                        objGun.GetComponent<FlyCallFirst>().checkMoveObjDelegate = CheckMoveHanhTuto2;
                    }
                }
            }
        }
        else
        {
            // Outside map 1 every click plays the sound, including one that ends in the shop.
            CallSoundPlaySingle(clip_Clicked);
            if (SaveItem.GetNumberItem(enu_nameItem) > 0)
            {
                if (enu_nameItem == NameItem.item6)
                {
                    // item6 goes through ButtonGame.CreatObj at (-10, -10, 0) with this button
                    // passed along, instead of the delegate hookup below.
                    ButtonGame.instan.CreatObj(obj_item, new Vector3(-10, -10, 0), true, this);
                }
                else
                {
                    // Whichever placement script the prefab carries gets CheckMoveHand, so stock
                    // drops only when that script reports the item was put down.
                    GameObject objGun = Instantiate(obj_item);
                    if (objGun.GetComponent<BombCalledFirst>() != null)
                    {
                        objGun.GetComponent<BombCalledFirst>().checkMoveObjDelegate = CheckMoveHand;
                    }
                    else if (objGun.GetComponent<FlyCallFirst>() != null)
                    {
                        objGun.GetComponent<FlyCallFirst>().checkMoveObjDelegate = CheckMoveHand;
                    }
                    else if (objGun.GetComponent<Item78CallFirst>() != null)
                    {
                        objGun.GetComponent<Item78CallFirst>().checkMoveObjDelegate = CheckMoveHand;

                    }
                }
            }
            else
            {

                // No stock, so the shop opens directly.
                ShopController.instan.OnOffShop(true);
                TutoClickVideo.instan.SetStateVideo(typeClickVideo.clickShopNow);
            }
        }
    }
    void CheckMoveHanhTuto1()
    {
        tutoNumberItem1--;
        DisplayText();
    }
    void CheckMoveHanhTuto2()
    {
        tutoNumberItem2--;
        DisplayText();
    }

    /// <summary>
    /// Spends one saved unit, marks the gift as used (flag 2) and hides the gift marker. With stock
    /// at 0 it does nothing, so this path never drives the count negative.
    /// </summary>
    public void CheckMoveHand()
    {
        if (SaveItem.GetNumberItem(enu_nameItem) > 0)
        {
            SaveItem.AddNumberItem(enu_nameItem, -1);
            SetGift(enu_nameItem, 2);
            obj_GiftItem.SetActive(false);
            DisplayText();
        }
    }
    public void DisplayText()
    {
        // Map 1 shows only the tutorial counters of item1 and item2; other buttons keep whatever
        // text they had.
        if (GameController.instan.mapIndex == 1)
        {
            if (enu_nameItem == NameItem.item1)
            {
                tex_NumberItem.text = string.Empty + tutoNumberItem1;
            }
            else if (enu_nameItem == NameItem.item2)
            {
                tex_NumberItem.text = string.Empty + tutoNumberItem2;
            }
        }
        else
        {
            if (enu_nameItem == NameItem.itemShop)
            {


            }
            else
            {
                // On other maps the gift marker shows while the flag is 1, and the label shows the
                // saved stock, or "+" when it is 0 or less.
                if (GetGift(enu_nameItem) == 1)
                {
                    obj_GiftItem.SetActive(true);
                }
                else
                {
                    obj_GiftItem.SetActive(false);
                }
                int numberText = SaveItem.GetNumberItem(enu_nameItem);
                if (numberText > 0)
                {
                    tex_NumberItem.text = string.Empty + numberText;
                }
                else
                {
                    tex_NumberItem.text = "+";
                }
            }
        }
    }
    void CallSoundPlaySingle(AudioClip c)
    {
        SoundManager.instan.PlaySingle(c);
    }
}
