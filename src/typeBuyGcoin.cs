/// <summary>
/// Gcoin offers; buyItemGcoin3 is paid by watching a video, every other one is a store product
/// (InAppSettingGcoin.GetIdItemGcoin).
/// </summary>
public enum typeBuyGcoin
{
    buyItemGcoin1,
    buyItemGcoin2,
    buyItemGcoin3,
    buyItemGcoin4,
    buyItemGcoin5,
    buyItemGcoin6,
    buyItemGcoin7,
    buyItemGcoin8,
    buyItemGcoin9,
    buyNoAds,
    buyGcoinScale1,
    buyGcoinScale2
}
