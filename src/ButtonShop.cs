/*
 * Routes left-button clicks each frame in two modes, depending on whether the shop is open. With
 * the shop closed, a press is valid only if none of the three cameras' rays hits a collider and
 * the menu button is away from its appear position. Releasing it within 0.1 world units of the
 * press toggles the auto item and may step the tutorial. With the shop open, a button-camera
 * raycast picks shop objects by GameObject name to buy items, switch between the item and coin
 * panels, or close the shop. isBuyingGcoin, set by the tab clicks, decides which marker
 * StateCLicked flashes.
 */
using UnityEngine;
using System.Collections;

public class ButtonShop : MonoBehaviour 
{
	[SerializeField] private Camera cameraButton;
	[SerializeField] private Camera cameraZoomMove;
	[SerializeField] private Camera cameraBuyFirecracker;
	[SerializeField] private ChoseItem choseItemScript;
	[SerializeField] private GameObject obj_ButtonBuyItem,obj_ButtonBuyGcoin;
	[SerializeField] private Transform tra_ClickBuyGcoin, tra_ClickBuyItem;
	[SerializeField] private GameObject obj_ParentButtonItem,obj_ParentButtonGCoin;
	[SerializeField] private Sprite sp_BuyItem,sp_BuyGcoin;
	[SerializeField] SpriteRenderer spriteRendererShop;
	[SerializeField] AudioClip clipClicked;

	private RaycastHit hit;
	private Coroutine cor_ObjClick;
	private Vector3 posMouse;
	private bool isClickSpace;
	private bool isCheckSetting;
	/// <summary>
	/// Real-time stamp of the last frame in which settings were showing.
	/// </summary>
	private float timeDelayWhenOffSetting;
	Transform tra_Click;
	/// <summary>
	/// Chooses between the coin and item click markers in StateCLicked.
	/// </summary>
	bool isBuyingGcoin;
	void Update()
	{
		// While paused to add hearts, no input is read and all click state is left untouched.
		if (ButtonGame.instan.isPauseGameToAddHeart) {
			return;
		}
		if (!ShopController.instan.isShopOn) {
			isBuyingGcoin=false;
			// Each frame with settings open re-stamps the time, so the stamp marks when settings
			// closed.
			if (ButtonGame.instan.isSetting) {
				isCheckSetting = true;
				timeDelayWhenOffSetting = Time.realtimeSinceStartup;
				return;
			} else {
				if (isCheckSetting) {
					// Only one frame is skipped: closing settings 0.1 s ago returns here once, and
					// isCheckSetting is cleared on both paths, so the next frame is handled
					// normally.
					if (Time.realtimeSinceStartup - timeDelayWhenOffSetting < 0.2f) {
						isCheckSetting = false;
						return;
					} else {
						isCheckSetting = false;
					}

				}
			}
			Ray rayButtonGame = cameraButton.ScreenPointToRay(Input.mousePosition);
			Ray rayButtonCameraMove = cameraZoomMove.ScreenPointToRay(Input.mousePosition);
			Ray rayCameraBuy = cameraBuyFirecracker.ScreenPointToRay(Input.mousePosition);
			if (Input.GetMouseButtonDown(0)) 
			{
				// Exceptions from the connectivity check are swallowed so they never stop click
				// handling.
				try{
					AdMobClass.instan.CheckInternet();
				}catch{}
				if (Vector2.Distance(MenuButtonParameter.instan.menuButton.transform.position, MenuButtonParameter.instan.posMenuButtonAppear.position) > 0.1f) {
					posMouse = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					// The press counts as empty space only when all three rays miss; evaluation
					// stops at the first hit.
					if (!(Physics.Raycast (rayButtonGame, out hit))
					    && !(Physics.Raycast (rayButtonCameraMove, out hit))
					    && !(Physics.Raycast (rayCameraBuy, out hit))) {
						isClickSpace = true;
					
					} else {
						isClickSpace = false;
					}
				} else {
					isClickSpace = false;
				}
			} else {
				if (isClickSpace && Input.GetMouseButtonUp(0)) {
					Vector3 posMouseUp = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					// A release within 0.1 world units of the press is treated as a tap, so drags
					// do not toggle the item.
					if (Vector2.Distance(posMouse, posMouseUp) < 0.1f) {
						choseItemScript.OnOffAutoItem ();
						// On map 1 with the tutorial unfinished and choseItemIndex at or past
						// stepItem, the step is reported and the index is set back to stepItem -
						// 1.
						if (GameController.instan.mapIndex == 1 && !Tutorial.instan.isTutorialFinish && Tutorial.instan.choseItemIndex >= Tutorial.stepItem) {
							Tutorial.instan.ClickIndex (TypeTutorial.ChoseOnItemed);
							Tutorial.instan.choseItemIndex = Tutorial.stepItem - 1;
						}
					}
				}
			}
		} else {
			if (Input.GetMouseButtonDown(0)) {
				try{
					AdMobClass.instan.CheckInternet();
				}catch{
				}
				Ray ray = cameraButton.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray,out hit))
				{
					GameObject objHit = hit.collider.gameObject;
					// Any object whose name contains "B_Item" is bought through its BuyItemInShop
					// component, which must be present because the GetComponent result is used
					// directly.
					if(objHit.name.Contains("B_Item"))
					{

						if (objHit.GetComponent<ItemGcoinInShop>() != null) {
							if (objHit.GetComponent<ItemGcoinInShop> ().typeBuyGcoin == typeBuyGcoin.buyItemGcoin3) {
								if (AdColonyControllerB.instan.IsLoadVideoAdcolony ()) 
								{
									choseItemScript.OnItem ();
									CallSoundSingle (clipClicked);
									StateCLicked (objHit.transform.position);
									objHit.GetComponent<BuyItemInShop> ().BuyItem ();
								} else 
								{
									choseItemScript.OnItem ();
									CallSoundSingle (clipClicked);
									StateCLicked (objHit.transform.position);
									objHit.GetComponent<BuyItemInShop> ().BuyItem ();
								}
							} else {
								choseItemScript.OnItem ();
								CallSoundSingle (clipClicked);
								StateCLicked (objHit.transform.position);
								objHit.GetComponent<BuyItemInShop> ().BuyItem ();
							}
						} else {
							choseItemScript.OnItem ();
							CallSoundSingle (clipClicked);
							StateCLicked (objHit.transform.position);
							objHit.GetComponent<BuyItemInShop> ().BuyItem ();
						}
						// Returning stops an item hit from also being compared with the exact tab
						// and close names below.
						return;
					}
					if(objHit.name == "BuyItem")
					{
						isBuyingGcoin=false;
						TutoClickVideo.instan.SetStateVideo (typeClickVideo.clickShopItem);
						OnItemIn();
					}
					if(objHit.name == "BuyGcoin")
					{
						isBuyingGcoin=true;
						TutoClickVideo.instan.SetStateVideo (typeClickVideo.clickShopGcoin);
						BuyGoin();
					}
					if(objHit.name == "OffShop")
					{
						CallSoundSingle(clipClicked);
						ShopController.instan.OnOffShop(false);
					}
				}
			}
		}
	}
	/// <summary>
	/// Switches to the item panel and its shop sprite, then calls OnItem on the ChoseItem
	/// component.
	/// </summary>
	public void OnItemIn()
	{
		CallSoundSingle(clipClicked);
		spriteRendererShop.sprite = sp_BuyItem;
		obj_ParentButtonItem.SetActive(true);
		obj_ParentButtonGCoin.SetActive(false);
		choseItemScript.OnItem();
	}
	/// <summary>
	/// Switches to the coin panel and its sprite without calling ChoseItem.
	/// </summary>
	public void BuyGoin()
	{
		obj_ParentButtonItem.SetActive(false);
		obj_ParentButtonGCoin.SetActive(true);
		CallSoundSingle(clipClicked);

		spriteRendererShop.sprite = sp_BuyGcoin;
	}
	void StateCLicked(Vector3 posClicked)
	{
		// The running flash is stopped first so that, on a quick second click, the earlier
		// coroutine cannot hide the marker the new click has just shown.
		if (cor_ObjClick != null) {
			StopCoroutine(cor_ObjClick);
		}
		if (isBuyingGcoin) {
			tra_Click = tra_ClickBuyGcoin;
		} else {
			tra_Click = tra_ClickBuyItem;
		}
		tra_Click.transform.position = posClicked;
		cor_ObjClick = StartCoroutine (SetOffObjClick());
	}
	/// <summary>
	/// Shows the chosen marker, waits 0.1 s through CoroutineUtil, then hides it; it reads
	/// tra_Click each time, so StateCLicked must set that field first.
	/// </summary>
	IEnumerator SetOffObjClick()
	{
		tra_Click.gameObject.SetActive(true);
		yield return StartCoroutine (CoroutineUtil.WaitForRealSeconds(0.1f));
		tra_Click.gameObject.SetActive(false);
	}
	void CallSoundSingle(AudioClip ac)
	{
		SoundManager.instan.PlaySingle(ac);
	}
}
