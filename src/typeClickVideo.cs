/// <summary>
/// Taps and screens reported to TutoClickVideo.SetStateVideo, which moves its hint state machine.
/// </summary>
public enum typeClickVideo
{
    clickGetMoney,
    clickGetGcoin,
    clickButtonFace,
    clickOnSetting,
    clickOffSetting,
    clickOnShop,
    clickOffShop,
    clickShopItem,
    clickShopGcoin,
    clickShopNow,
    sceenVideo
}
