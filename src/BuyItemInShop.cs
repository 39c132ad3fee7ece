/// <summary>
/// A shop slot that ButtonShop calls when it is tapped.
/// </summary>
public interface BuyItemInShop
{
    void BuyItem();
}
