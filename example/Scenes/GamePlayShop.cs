using UnityEngine;
using static SceneKit;

// The GamePlay scene's shop (ShopController, ButtonShop), which slides down over the panel camera's view: the
// items for gcoin (ItemDisplayInShop), the gcoin packs for the store and the video pack (ItemGcoinInShop).
public static class GamePlayShop
{
    static readonly string[] Packs = { "9000 GCOIN", "18000 GCOIN", "VIDEO: 200 GCOIN" };

    // `tray`: item1..item8's buttons, then the tray's arrow.
    public static void Build(ChoseItem[] tray)
    {
        GameObject root = Obj("ShopController");
        GameObject shop = Obj("Shop", root, 0, 50);
        Button("BuyItem", shop, -3, 2.4f, null);
        GameObject buyGcoin = Button("BuyGcoin", shop, -1, 2.4f, null);
        Button("OffShop", shop, 4.5f, 2.4f, null);
        // Too few gcoin for an item: the gcoin tab flickers.
        GameObject flicker = Obj("FlickerGcoin", buyGcoin);
        Obj("Glow", flicker).AddComponent<SpriteRenderer>();
        flicker.SetActive(false);
        GameObject items = Obj("ShopItems", shop);
        GameObject confirm = Text("Confirm", items.transform, "TAP AGAIN TO BUY").gameObject;
        for (int i = 0; i < 8; i++)
        {
            float x = -3.6f + 2.4f * (i % 4), y = 1.2f - 2 * (i / 4);
            GameObject item = Button("B_Item" + (i + 1), items, x, y, null);
            // Two copies of the item, which fly to the tray when it is bought.
            Obj("Bought", item);
            Obj("Bought", item);
            Text("PriceItem" + (i + 1), items.transform, SaveItem.GetPriseItem((NameItem)i).ToString(), x, y - 0.7f);
            item.Add<ItemDisplayInShop>("enu_NameItem", (NameItem)i, "tra_Target", tray[i].transform, "choseItemScript", tray[i],
                "objAdd", confirm, "flickerButtonShopGcoin", flicker);
        }
        GameObject packs = Obj("ShopGcoin", shop);
        typeBuyGcoin[] kinds = { typeBuyGcoin.buyItemGcoin1, typeBuyGcoin.buyItemGcoin2, typeBuyGcoin.buyItemGcoin3 };
        for (int i = 0; i < kinds.Length; i++)
        {
            Button("B_ItemGcoin" + (i + 1), packs, -3 + 3 * i, 0.5f, Packs[i]).Add<ItemGcoinInShop>("typeBuyGcoin", kinds[i]);
        }
        // Each tab shows its panel when the shop opens.
        items.SetActive(false);
        packs.SetActive(false);
        root.Add<ButtonShop>("cameraButton", GamePlayScene.PanelCamera, "cameraZoomMove", GamePlayScene.Zoom,
            "cameraBuyFirecracker", GamePlayScene.ButtonCamera, "choseItemScript", tray[8],
            "tra_ClickBuyItem", Marker("ClickItem", shop), "tra_ClickBuyGcoin", Marker("ClickGcoin", shop),
            "obj_ParentButtonItem", items, "obj_ParentButtonGCoin", packs, "sp_BuyItem", Sprite(), "sp_BuyGcoin", Sprite(),
            "spriteRendererShop", shop.AddComponent<SpriteRenderer>(), "clipClicked", Clip("Click"));
        root.Add<ShopController>("speedMove", 40f, "obj_Shop", shop, "tra_Enable", Obj("ShopOn", root, 0, 40).transform,
            "tra_posOff", Obj("ShopOff", root, 0, 50).transform, "buttonShopScript", root);
    }

    // The settings' get-money button (a video for money, once a level): the controller's textGetHealt is its caption,
    // coloured while a video can be watched; it is named, and captioned, as ButtonGame matches it.
    public static void GetMoney(GameController game)
    {
        TextMesh caption = (TextMesh)Get(game, "textGetHealt");
        GameObject button = caption.gameObject;
        button.name = caption.text = new ButtonEndGame().getMoney;
        button.layer = Layers.UI;
        button.Box(1.8f, 0.5f);
        Obj("Flash", button).AddComponent<SpriteRenderer>();
    }

    // A shop button: a collider on layer UI, with its caption if it has one.
    static GameObject Button(string name, GameObject parent, float x, float y, string caption)
    {
        GameObject button = GamePlayUi.Button(name, parent, x, y, 1.8f, 0.5f, Layers.UI);
        if (caption != null)
        {
            button.AddComponent<TextMesh>().text = caption;
        }
        return button;
    }

    // Where a tapped button flashes.
    static Transform Marker(string name, GameObject shop)
    {
        GameObject marker = Obj(name, shop);
        marker.SetActive(false);
        return marker.transform;
    }
}
