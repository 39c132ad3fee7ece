/*
 * Fills and slides in the info panel for the selected firecracker. It shows the name, level
 * sprites, sell and upgrade prices, and damage and fire-delay values now and after the next
 * upgrade, plus hell fire state and targeting mode. Callers pass the values to
 * ParameterFireCracker, which sets texts and colours and then calls OnOffMenuButton(1).
 * OnOffMenuButton slides the menu button in or out, one coroutine at a time, tracked in moveMenu.
 * The upgrade note objects follow the saved coin balance through SetOnOffObjNote, and the static
 * instan is set by the first instance to run Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuButtonParameter : MonoBehaviour
{
    NameFireCracker nameFireCracker = new NameFireCracker();
    public static MenuButtonParameter instan;

    [SerializeField]private GameObject objNoteUpdate;
    [SerializeField] private GameObject objNoteUpdateOnBoardUp;

    [SerializeField]
    public Transform posMenuButtonAppear;
    [SerializeField]
    private Transform posMenuButtonEnable;
    [SerializeField]
    private float speedMoveMenuButton;
    [SerializeField]
    public GameObject menuButton;
    [SerializeField]
    private TextMesh textDamage;
    [SerializeField]
    private TextMesh textDamageNumber;
    [SerializeField]
    private TextMesh textSpeedFireNumber;
    [SerializeField]
    private TextMesh textDamageUp;
    [SerializeField]
    private TextMesh textDamageUpNumber;
    [SerializeField]
    private TextMesh textSpeedFireNumberUp;
    [SerializeField]
    private TextMesh textMultilDamageHellfire;


    [SerializeField]
    private TextMesh textName;
    [SerializeField]
    private TextMesh textPriseSell;
    [SerializeField]
    public TextMesh textUpgrade;
    [SerializeField]
    public TextMesh textHellFire;

    [SerializeField]
    public TextMesh textTargetNearest;
    [SerializeField]
    public TextMesh textTargetStrongest;
    [SerializeField]
    public TextMesh textTargetWeak;

    [SerializeField]
    private Color colorTextChose;

    [SerializeField]
    private Color colorText;
	[SerializeField]
	private Color color_TextMuiltilDamage;
	[SerializeField]
	private Color color_TextDamageNormal;

    [SerializeField]
	private List<Sprite> lis_SpriteLevel=new List<Sprite>();
    [SerializeField]
    private GameObject obj_picHellfireItem6;

	[SerializeField]
	private GameObject obj_Level;

    /// <summary>
    /// Fire delay per upgrade level, read at level and level + 1, so each array needs entries for
    /// indices 0 to 4.
    /// </summary>
    [SerializeField]
    private float[] timeDelayTurnGunEachLevelNormal;
    [SerializeField]
    private float[] timeDelayTurnGunEachLevelRocket;

    [SerializeField]
    private SpriteRenderer sr_LevelFC;
    [SerializeField]
    private List<Sprite> lis_SpriteLevelFC;
    void Start()
    {
        if (instan == null)
            instan = this;

		// Caches the bar's full x scale once, so the hell fire bar is always shrunk from that
		// width rather than from an already shrunk one.
		scaleObjScaleHellfire = obj_ScaleHellfire.transform.localScale.x;
		textTargetNearest.text = "Nearest Target";
        textTargetStrongest.text = "Strongest Target";
        textTargetWeak.text = "Weakest Target";
    }
    [SerializeField]
    private GameObject obj_ScaleHellfire;
    private float scaleObjScaleHellfire;
    public Camera cameraButton;
    public Camera cameraZoomMove;
    /// <summary>
    /// Shows both upgrade notes only when the saved coins cover the chosen firecracker's price and
    /// its saved level is below 4.
    /// </summary>
    public void SetOnOffObjNote()
    {
        int index = GameData.indexChooseFC;
        int price = BoardInformation.instan.GetPriceFC(index);
        if (SaveItem.GetCoin() >= price && GameData.GetLevelIndex(index) < 4)
            OnOffObjNoteUpgrate(true);
        else
            OnOffObjNoteUpgrate(false);
    }
    /// <summary>
    /// Set after the damage number's bounce plays for an active hell fire and cleared when hell
    /// fire is shown inactive, so the bounce runs once per activation rather than on every refresh.
    /// </summary>
    private bool isCheckClickHellfire=false;
    /// <summary>
    /// level indexes lis_SpriteLevel and the delay tables. The colour rules below compare in-game
    /// money against mUpgrate, while the note objects use saved coins.
    /// </summary>
    public void ParameterFireCracker(string nFireCracker, string nTarget, int pSell, int mUpgrate, bool isUpgrate, int pHellFire, bool isHellFire, int level,float damage,float damageUp, float multilDamageHellfire,float hellfirePecent,string textHellfire= "Hell Fire" )
    {
        SetOnOffObjNote();
		sr_LevelFC.sprite = lis_SpriteLevelFC [GameData.GetLevelIndex (GameData.indexChooseFC)];
        obj_Level.GetComponent<SpriteRenderer>().sprite = lis_SpriteLevel[level];
        textName.text = nFireCracker;
        textPriseSell.text = "Sell "+ pSell;
        textUpgrade.text = "Up Level "+ mUpgrate;
        textHellFire.text = textHellfire + " "+ pHellFire +"%";
        // 0.05 s stays as the shown delay for names other than the minigun and rocket names in
        // NameFireCracker.
        float tDelayPrevious = 0.05f;
        float tDelayNext = 0.05f;
        // At level 4 or above there is no next level, so both current and next delay read the
        // current level's entry.
        if (level >= 4)
        {
            textUpgrade.text = "Level Max";
            PateColorTextNormal(textUpgrade);
            if (nFireCracker.Equals(nameFireCracker.nameFireNormal))
            {
                tDelayPrevious = timeDelayTurnGunEachLevelNormal[level];
                tDelayNext = timeDelayTurnGunEachLevelNormal[level];

            }
            else if (nFireCracker.Equals(nameFireCracker.nameFireRocket))
            {
                tDelayPrevious = timeDelayTurnGunEachLevelRocket[level];
                tDelayNext = timeDelayTurnGunEachLevelRocket[level];
            }
        }
        else
        {
            // Upgrade texts are highlighted only when money covers mUpgrate, isUpgrate is false
            // and hell fire is off; every other path uses the normal colour.
            if (GameController.instan.GetMoney() < mUpgrate)
            {
                PateColorTextNormal(textUpgrade);
                PateColorTextNormal(textDamageUpNumber);
                PateColorTextNormal(textSpeedFireNumberUp);
            }
            else
            {                
                if (!isUpgrate)
                {
                    if (isHellFire)
                    {
                        PateColorTextNormal(textUpgrade);
                        PateColorTextNormal(textDamageUpNumber);
                        PateColorTextNormal(textSpeedFireNumberUp);
                    }
                    else
                    {
                        PateColorTextCanChose(textUpgrade);
                        PateColorTextCanChose(textDamageUpNumber);
                        PateColorTextCanChose(textSpeedFireNumberUp);
                        textDamageNumber.color =color_TextDamageNormal;
                        textSpeedFireNumber.color = color_TextDamageNormal;
                    }
                }
                else
                {
                    PateColorTextNormal(textUpgrade);
                    PateColorTextNormal(textDamageNumber);
                    PateColorTextNormal(textDamageUpNumber);
                    PateColorTextNormal(textSpeedFireNumber);
                    PateColorTextNormal(textSpeedFireNumberUp);
                }
            }
            if (nFireCracker.Equals(nameFireCracker.nameFireNormal))
            {
                tDelayPrevious = timeDelayTurnGunEachLevelNormal[level];
                tDelayNext = timeDelayTurnGunEachLevelNormal[level + 1];

            }
            else if (nFireCracker.Equals(nameFireCracker.nameFireRocket))
            {
                tDelayPrevious = timeDelayTurnGunEachLevelRocket[level];
                tDelayNext = timeDelayTurnGunEachLevelRocket[level + 1];
            }
        }

        // Hell fire with a multiplier other than 1 tints the damage texts and shows the bar at (10
        // - hellfirePecent) / 10 of its cached width; hellfirePecent 4 leaves 60 percent.
        if (isHellFire && multilDamageHellfire!=1)
		{
			textMultilDamageHellfire.color = color_TextMuiltilDamage;
			textDamageNumber.color = color_TextMuiltilDamage;
            if (!isCheckClickHellfire)
            {
                UiGame.instan.SpringyObj(textDamageNumber.gameObject, new Vector3(1.68f, 1.68f, 0), 0.12f);
                isCheckClickHellfire = true;
            }
			obj_ScaleHellfire.SetActive(true);
			Vector3 scale = obj_ScaleHellfire.transform.localScale;
			obj_ScaleHellfire.transform.localScale =new Vector3(scaleObjScaleHellfire * (10-hellfirePecent)/10,scale.y,scale.z);
		}
		else
		{
			obj_ScaleHellfire.SetActive(false);
            isCheckClickHellfire = false;
            PateColorTextNormal(textMultilDamageHellfire);
            if (!isUpgrate)
            {
				textDamageNumber.color = color_TextDamageNormal;
				textSpeedFireNumber.color = color_TextDamageNormal;
            }
		}

        if (multilDamageHellfire !=1)
            textMultilDamageHellfire.text = "Damage * "+ multilDamageHellfire;
        else
            textMultilDamageHellfire.text = string.Empty;
        textSpeedFireNumber.text = string.Empty + tDelayPrevious + "s";
        textSpeedFireNumberUp.text = string.Empty + tDelayNext+"s";
		// Rounds damage to two decimals for display: 12.3456 becomes 1234.56, rounds to 1235 and
		// shows as 12.35.
		textDamageNumber.text =string.Empty +  (Mathf.Round(damage*100)/100f);
        textDamageUpNumber.text = string.Empty+ damageUp;
        // The hell fire item picture and highlight appear once the charge exceeds 99.9 and hell
        // fire is not already running.
        if (pHellFire >99.9f && !isHellFire)
        {
            obj_picHellfireItem6.SetActive(true);
            PateColorTextCanChose(textHellFire);
        }
        else
        {
            obj_picHellfireItem6.SetActive(false);
            PateColorTextNormal(textHellFire);
        }
        // Every target label is reset first, so only the matching mode ends up highlighted; a
        // target string outside the three cases leaves all three normal.
        ResetColorTextTarget();
        switch (nTarget)
        {
            case "TargetNearest":
                PateColorTextCanChose(textTargetNearest);
                break;
            case "TargetWeak":
                PateColorTextCanChose(textTargetWeak);
                break;
            case "TargetStrong":
                PateColorTextCanChose(textTargetStrongest);
                break;
        }
        OnOffMenuButton(1);

    }
    private void OnOffObjNoteUpgrate(bool isOn)
    {
        objNoteUpdate.SetActive(isOn);
        objNoteUpdateOnBoardUp.SetActive(isOn);
    }

  
    public void ResetColorTextTarget()
    {
        PateColorTextNormal(textTargetNearest);
        PateColorTextNormal(textTargetWeak);
        PateColorTextNormal(textTargetStrongest);
    }
    public void PateColorTextCanChose(TextMesh text)
    {
        text.color = new Color(colorTextChose.r, colorTextChose.g, colorTextChose.b, colorTextChose.a);
    }
    public void PateColorTextNormal(TextMesh text)
    {
        text.color = new Color(colorText.r, colorText.g, colorText.b, colorText.a);
    }

    /// <summary>
    /// Handle of the slide coroutine in progress, stopped before a new one starts so the in and out
    /// moves never run together.
    /// </summary>
    Coroutine moveMenu;

    /// <summary>
    /// End of game always slides the menu out; otherwise 1 slides it in and any other value slides
    /// it out.
    /// </summary>
    public void OnOffMenuButton(int on)
    {
        if (GameController.isEndGame)
        {
            OffMenuButton();
        }
        else
        {
            if (on == 1)
            {
                OnMenuButton();
            }
            else
            {
                OffMenuButton();
            }
        }
    }
    private void OnMenuButton()
    {
        if (moveMenu != null)
            StopCoroutine(moveMenu);
        moveMenu = StartCoroutine(MenuButtonMoveToPos(posMenuButtonAppear));
    }
    private void OffMenuButton()
    {
        if (moveMenu != null)
            StopCoroutine(moveMenu);
        moveMenu = StartCoroutine(MenuButtonMoveEnable(posMenuButtonEnable));
    }

    IEnumerator MenuButtonMoveToPos(Transform posTarget)
    {
        // Lerp closes a fixed fraction of the remaining gap each frame (speedMoveMenuButton 10
        // moves 10 percent of it), so the motion eases in; Unity's Vector3 inequality uses a small
        // tolerance, so the loop can end.
        float speedMo = speedMoveMenuButton / 100f;
        while (menuButton.transform.position != posTarget.position)
        {
            menuButton.transform.position = Vector3.Lerp(menuButton.transform.position, posTarget.position, speedMo);
            yield return null;
        }
    }
    IEnumerator MenuButtonMoveEnable(Transform posTarget)
    {
        float speedMo = speedMoveMenuButton / 100f;// de do nhan de doi lai
        while (menuButton.transform.position != posTarget.position)
        {
            // Moves a fixed speedMo world units per frame toward the hidden position, stopping
            // exactly on it.
            menuButton.transform.position = Vector3.MoveTowards(menuButton.transform.position, posTarget.position, speedMo);
            yield return null;
        }

    }
}
