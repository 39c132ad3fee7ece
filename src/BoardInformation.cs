using UnityEngine;

/// <summary>
/// The information board, opened from the settings' "show info" button. A tapped icon
/// (InFormationInterface, found by SwipeScrollBar) shows the figures of a firecracker or an enemy.
/// For a firecracker, the up level button buys its next saved level with gcoin; short of gcoin it
/// opens the shop on the gcoin packs. Escape closes the board (SwipeScrollBar). While the board is
/// active, ButtonGame, CameraController and the towers ignore input.
/// </summary>
public class BoardInformation : MonoBehaviour
{
    public static BoardInformation instan;
    public AudioClip clip_ClickDown;
    [SerializeField]
    private Camera camview;
    [SerializeField]
    private TextMesh tex_Name;
    [SerializeField]
    private TextMesh tex_Infor;
    [SerializeField]
    private TextMesh tex_PriceUp;
    [SerializeField]
    private GameObject obj_BtnUpLevel;

    private int indexFC = 1;
    private bool isOpen;
    private bool isPressUpLevel;
    private RaycastHit hit;

    void Awake()
    {
        if (instan == null)
            instan = this;
        // The board may start active so that instan is set at load; it stays hidden until opened.
        if (!isOpen)
            gameObject.SetActive(false);
    }

    public void OnOffBoardInfor(bool isOn)
    {
        isOpen = isOn;
        isPressUpLevel = false;
        gameObject.SetActive(isOn);
        if (isOn)
            DisplayInforFC(GameData.indexChooseFC);
    }

    /// <summary>
    /// Gcoin price of the firecracker's next saved level: row index of SetInformation.SetUpFC,
    /// column GameData.GetLevelIndex.
    /// </summary>
    public int GetPriceFC(int index)
    {
        SetPriceUpLevelFC price = SetInformation.SetUpFC();
        int[] lis_Gcoin;
        switch (index)
        {
            case 1: lis_Gcoin = price.lis_GcoinFC1; break;
            case 2: lis_Gcoin = price.lis_GcoinFC2; break;
            case 3: lis_Gcoin = price.lis_GcoinFC3; break;
            case 4: lis_Gcoin = price.lis_GcoinFC4; break;
            case 5: lis_Gcoin = price.lis_GcoinFC5; break;
            default: lis_Gcoin = price.lis_GcoinFC6; break;
        }
        return lis_Gcoin[GameData.GetLevelIndex(index)];
    }

    /// <summary>
    /// Damage and range are a tower's first-level figures at the saved level, computed as the
    /// towers' InforUpdate does.
    /// </summary>
    public void DisplayInforFC(int index)
    {
        indexFC = index;
        InformationFireCracker infor = SetInformation.getInforFC(index);
        float multil = GameData.GetLevelMultileFC(index);
        int level = GameData.GetLevelIndex(index);
        tex_Name.text = GameData.GetNameFC(index);
        tex_Infor.text = "Level: " + (level + 1)
            + "\nDamage: " + Mathf.Round(infor.lis_Damage[0] * multil * GameData.GetMultileDamage(index)) / 100f
            + "\nRange: " + Mathf.Round(infor.lis_Ranger[0] * multil) / 100f
            + "\nSpeed: " + infor.lis_SpeedGun[0];
        obj_BtnUpLevel.SetActive(true);
        // Level 4 is the top saved level.
        if (level >= 4)
        {
            tex_PriceUp.text = "Level Max";
            MenuButtonParameter.instan.PateColorTextNormal(tex_PriceUp);
        }
        else
        {
            int price = GetPriceFC(index);
            tex_PriceUp.text = "Up Level " + price;
            if (SaveItem.GetCoin() >= price)
                MenuButtonParameter.instan.PateColorTextCanChose(tex_PriceUp);
            else
                MenuButtonParameter.instan.PateColorTextNormal(tex_PriceUp);
        }
    }

    public void DisplayInforEnemy(int index)
    {
        InformationEnemy infor = GameData.GetInformationEnemy(index);
        tex_Name.text = infor.name;
        tex_Infor.text = "Health: " + infor.heart
            + "\nSpeed: " + infor.speedMove
            + "\nBurn Time: " + infor.timeBurn;
        obj_BtnUpLevel.SetActive(false);
    }

    /// <summary>
    /// The up level button counts only when both press and release land on it, so the tap that
    /// opened the board cannot buy.
    /// </summary>
    void Update()
    {
        if (ShopController.instan.isShopOn)
        {
            isPressUpLevel = false;
            return;
        }
        if (!Input.GetMouseButtonDown(0) && !Input.GetMouseButtonUp(0))
            return;
        bool isOnBtnUpLevel = obj_BtnUpLevel.activeInHierarchy && Physics.Raycast(camview.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.gameObject == obj_BtnUpLevel;
        if (Input.GetMouseButtonDown(0))
        {
            isPressUpLevel = isOnBtnUpLevel;
        }
        else
        {
            if (isPressUpLevel && isOnBtnUpLevel)
                BuyLevelFC();
            isPressUpLevel = false;
        }
    }

    void BuyLevelFC()
    {
        if (GameData.GetLevelIndex(indexFC) >= 4)
            return;
        int price = GetPriceFC(indexFC);
        if (SaveItem.GetCoin() >= price)
        {
            SaveItem.AddCoin(-price);
            GameData.AddLevelFC(indexFC);
            SoundManager.instan.PlaySingle(SoundManager.instan.clipUpLevel);
            GameController.instan.DisplayTextGcoin();
            DisplayInforFC(indexFC);
        }
        else
        {
            SoundManager.instan.PlaySingle(clip_ClickDown);
            ShopController.instan.OnOffShop(true);
            ShopController.instan.OnButtonGoin();
        }
    }
}
