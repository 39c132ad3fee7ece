/*
 * Controls the gameplay camera. Start turns the tutorial hand on only for map 1, placing it over
 * the normal fire button after half a second. It also scales the maximum zoom by the screen's
 * aspect ratio and opens at the minimum zoom. Update passes zoom and pan to the ZoomCamera and
 * MoveCamera_ components on this object. It does so only after a 0.1 second delay, with settings
 * closed, the hand off and no object tagged ToBuy, and panning also waits while the camera
 * vibrates.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	public static CameraController instan;
	[SerializeField]
	private float maxZoomSize;
	[SerializeField]
	private float minZoomSize = 1f;
	[SerializeField]
	private float pixelWidthMap;
	[SerializeField]
	private float pixelHeightMap;
	[SerializeField]
	private GameObject objHand;
	[SerializeField]
	private Transform buttonFireNormal;

	private float zoomSize = 1.2f;
	[SerializeField]
	private GameObject cameraButton;
	[SerializeField]
	private GameObject cameraZoom;

	private float screenWith;
	private float screenHeigh;

	[SerializeField]
	private VibrateCamera vibrateCameraScript;

	private Vector3 positionMouseDown;

	private bool isMoveCamera = false;
	private Camera cameraView;

	private float boudaryMapX;
	private float boudaryMapY;

	private ZoomCamera zoomCameraScript;
	private MoveCamera_ moveCameraScript;

	void Start () {

		instan = null;
		if (instan)
			instan = this;

		zoomCameraScript = GetComponent<ZoomCamera> ();
		moveCameraScript = GetComponent<MoveCamera_> ();

		if (GameController.instan.mapIndex == 1) {
			GameController.instan.isOffHand = false;
			Invoke ("SetPositionHand", 0.5f);
		} else
			GameController.instan.isOffHand = true;

		screenWith = Screen.width;
		screenHeigh = Screen.height;

		boudaryMapX = pixelWidthMap / 200;
		boudaryMapY = pixelHeightMap / 200;

		// Aspect factor relative to 4:3; e.g. 1920x1080 gives 5760 / 4320 = 1.33, so maxZoomSize
		// shrinks to 75% on wider screens.
		float screenScale = (screenWith * 3) / (screenHeigh * 4);
		maxZoomSize = maxZoomSize / screenScale;

		Invoke ("CheckMoveCamera", 0.1f);
		cameraView = cameraZoom.GetComponent<Camera> ();


		cameraZoom.GetComponent<Camera>().orthographicSize = minZoomSize;
	}



	private void SetPositionHand()
	{
		objHand.transform.position = buttonFireNormal.position;
		print (" Pos ButtonNormal "+buttonFireNormal.position + " Pos Obj Hand: " + objHand.transform.position);
		objHand.SetActive (true);
	}
	private void CheckMoveCamera()
	{
		isMoveCamera = true;
	}

	public void SetDefaultCamera()
	{
		print ("SetDefaultCamera");
		cameraZoom.transform.localPosition = new Vector3 (0, 0, -10);
		cameraZoom.GetComponent<Camera> ().orthographicSize = maxZoomSize;
	}
	// Update is called once per frame
	void Update () {

		// Camera input stays frozen while the information board is open.
		if (BoardInformation.instan.gameObject.activeInHierarchy)
			return;
		
		
		if (GameController.instan.mapIndex == 1) {

			if (Tutorial.instan.isTutorial) {

				// During the map 1 tutorial, once an item has been chosen the camera is held at
				// the origin.
				if (Tutorial.instan.choseItemIndex != 0) {
					
					cameraZoom.transform.localPosition = new Vector3 (0, 0, -10);
					return;
				}
			
			}
		
		}


		if( !ButtonGame.instan.isSetting && isMoveCamera && GameController.instan.isOffHand) {
			if (!GameObject.FindWithTag ("ToBuy")) {
				zoomCameraScript.Zoom ();
				if(!vibrateCameraScript.isVibrate)
					moveCameraScript.MoveCam ();
			}
		}           

		else if (Input.GetMouseButtonDown(0)) {
			
			// Reached only when camera control is off; a click that hits no 3D collider through
			// the button camera stores its world position.
			Ray ray = cameraButton.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray)) {
				
			} else {
				positionMouseDown = cameraZoom.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);

			}

		}



	}
}
