/*
 * Offers a plus button that plays an AdColony video for extra hearts. While no click is pending
 * and hearts are below 20, Update keeps trying to show the button, which appears only once a video
 * is loaded. A click registers VideoFinish as the ad callback. On completion the button hides,
 * heartToAdd hearts are granted and the object deactivates, as it also does when the game ends.
 */
using UnityEngine;

public class VideoToGetHeart : MonoBehaviour {

	[SerializeField]
	private Animator aniButtonPlus;
	[SerializeField]
	private GameObject objPobUp;
    [SerializeField]
    private Camera camera1;
	[SerializeField]
	private GameObject objButtonPlus;
	public bool isPobupOn=false;
	private bool isCheckClick = false;

    public static VideoToGetHeart instan;

    private BoxCollider box;
    private RaycastHit hit;

    public void OnOffButtonPlus(bool isOn)
    {
	   // Turning on is skipped when no video is loaded; turning off always proceeds.
	   if(isOn) 
		    if (!AdColonyControllerB.instan.IsLoadVideoAdcolony ()) 
		    	return;
        
        box.enabled = isOn;
        objButtonPlus.SetActive(isOn);
		aniButtonPlus.enabled = isOn;
    }

	public int numberWatchVieoToAddHeart=2;

    public void OnVideoToAddHeart()
    {
		// Ignored while settings or the shop are open.
		if(ButtonGame.instan.isSetting || ShopController.instan.isShopOn)
			return;

		isCheckClick = true;
		AdColonyControllerB.instan.addDele = new AdColonyControllerB.AddDelegate (VideoFinish);
		AdColonyControllerB.instan.ShowAdColony(
			new GiftVideo (0, 0, 1, false), null);


        
    }

	[SerializeField]
	private int heartToAdd = 3;

    // Use this for initialization
    void Start () {
        if (instan == null)
        {
            instan = this;
        }

        box = GetComponent<BoxCollider>();
        OnOffButtonPlus(false);
    }
	
	// Update is called once per frame
	void Update () {


		if(GameController.isEndGame)
			this.gameObject.SetActive(false);
		
		// A pending click stops the retries until VideoFinish clears it.
		if(!isCheckClick){

			if(GameController.instan.GetHeart()<20)
				OnOffButtonPlus(true);
        }
    }

	void VideoFinish()
	{
		isCheckClick = false;

		aniButtonPlus.enabled = false;
		objButtonPlus.SetActive (false);

		GameController.instan.SetHelth (heartToAdd);
        this.gameObject.SetActive(false);
    }

}
