/*
 * Starts a gcoin purchase of typeBuyGcoin when AdMobClass reports an internet connection, or
 * otherwise shows the internet popup. Any exception from these calls is caught and only logged.
 */
using UnityEngine;

public class ItemGcoinInShop : MonoBehaviour, BuyItemInShop
{
    public typeBuyGcoin typeBuyGcoin;
    public void BuyItem()
    {
        try
        {
            if (AdMobClass.instan.isInternet) InAppSettingGcoin.instan.BuyItemGcoin(typeBuyGcoin);
            else Pobup.instan.DisplayPobupInternet();
        }
        catch
        {
            Debug.Log("HAY CHOI TU SCENE STARTGAME DE TEST PHAN NAY");
        }
    }
}
