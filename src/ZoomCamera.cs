/*
 * Zooms the shared orthographic camera between minZoomSize and the fitted maximum with a
 * two-finger pinch. On start it can also grow the size gradually to the maximum. Zoom reads the
 * pinch on each call and starts one smoothing coroutine. That coroutine lerps the size each frame,
 * then either snaps the camera back inside the bounds or shifts it so the pinched world point
 * stays under the fingers. The first instance registers itself in instan, which the dragging code
 * uses to stop zooms.
 */
using UnityEngine;
using System.Collections;

public class ZoomCamera : CondisionZoomMoveCamera {
	
	/////============================================================================================
	///                                       CAMERA 	
	private float zoomSizeMiddle;
	private Coroutine IeZoomStart;
	private Vector3 posInPutCLick;
	private bool isClickZoom;
	private Vector3 posMouseDownClick;
	private int indexClick = 0;
	private float timeClick2 = 0f;
	private Coroutine corZoomSmoot;

	[SerializeField] [Range(0.5f, 0.999f)]private float speedZoom = 0.6f;
	[SerializeField] [Range(0.01f, 0.5f)]private float speedZoomSmoot = 0.08f;
	[Range(0.5f, 0.999f)][SerializeField] private float multipleZoomClick = 0.8f;
	[SerializeField]private float minZoomSize = 1f;
	[SerializeField] private bool isZoomWhenStartGame = true;
	[SerializeField] private float timeDelayZoomWhenStartGame = 1;

	private float timeCheckClick = 1f;
	private float speedZoomDefault = 0.6f;

	public static ZoomCamera instan =  null;

	void Start () {
		if(instan == null)
			instan = this;
		speedZoomDefault = speedZoom;

		zoomSizeMiddle = (minZoomSize + maxZoomSize) / 2;

		if(isZoomWhenStartGame)
			IeZoomStart = StartCoroutine(ZoomCameraWhenStart());
	}

	IEnumerator ZoomCameraWhenStart(){
		yield return new WaitForSeconds (timeDelayZoomWhenStartGame);

		// Eases by a tenth of speedZoomSmoot of the remaining gap per step, clamping position so
		// the growing view stays in bounds.
		while(Mathf.Abs(cameraZoomMove.orthographicSize - maxZoomSize) > epsilon){
			cameraZoomMove.orthographicSize = Mathf.Lerp (cameraZoomMove.orthographicSize, maxZoomSize, speedZoomSmoot / 10);
			PosCameraCanUse1(cameraZoomMove);
			yield return new WaitForSeconds(0.0001f);
		}
	}

	public void ResetClickZoom(Vector3 _posMouse){
		indexClick = 0;
		posMouseDownClick = _posMouse;
	}

	public void Zoom(){
		posInPutCLick = Input.mousePosition;
		Vector3 mouse = cameraZoomMove.ScreenToWorldPoint(posInPutCLick);
		//===CLICK
		if(indexClick == 1 && Time.time > timeClick2){
			isClickZoom = false;
			ResetClickZoom(mouse);
		}
		if(Input.touchCount == 2)
		{
			Touch touch1 = Input.GetTouch(0), touch2 = Input.GetTouch(1);
			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touch1.position - touch1.deltaPosition;
			Vector2 touchOnePrevPos = touch2.position - touch2.deltaPosition;
			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float touchDeltaMag = (touch1.position - touch2.position).magnitude;
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
			deltaMagnitudeDiff /= 12;
			bool isSubstract = deltaMagnitudeDiff < 0f ? true : false;
			if(deltaMagnitudeDiff != 0){
				StartZoomCameraSmoot(!isSubstract, mouse, posInPutCLick, deltaMagnitudeDiff);
			}
		}
		PosCameraCanUse1(cameraZoomMove);
	}

	public void StopIEZoom(){
		if(corZoomSmoot != null)
			StopCoroutine(corZoomSmoot);
		if(IeZoomStart != null)
			StopCoroutine(IeZoomStart);
	}

	//=====================================================================================================
	//==========================ATTACH CAMERA
	void StartZoomCameraSmoot(bool _isZoomIn, Vector3 _mouse, Vector3 _posInputMousePosition, float _delta){
		// && binds tighter than ||, so outside a click zoom this returns with fewer than two
		// touches, or once the second touch ends or is cancelled.
		if(!isClickZoom && Input.touchCount < 2 || (!isClickZoom && Input.GetTouch(1).phase == TouchPhase.Ended ||
				!isClickZoom && Input.GetTouch(1).phase == TouchPhase.Canceled))
			return;
		
		// Only one zoom coroutine runs at a time; a new pinch replaces any easing in progress.
		StopIEZoom();

		corZoomSmoot = StartCoroutine(ZoomCameraTypeSmoot(_isZoomIn, isClickZoom, _mouse, _posInputMousePosition, _delta));
		isClickZoom = false;
	}

	IEnumerator ZoomCameraTypeSmoot(bool _isZoomIn, bool _isClickZoom, Vector3 _mouse, Vector3 _posInputMousePosition, float _plushSizeCamera){
		if(IeZoomStart != null)
			StopCoroutine(IeZoomStart);//Witch zoomSize When Start Game
		// Tripled magnitude: the 5 above becomes 15 world units added to or taken from the size.
		_plushSizeCamera = Mathf.Abs(_plushSizeCamera) * 3;
		float zoomSizeCurrent = cameraZoomMove.orthographicSize;

		if(!_isZoomIn){
			float zoomSizeNew = zoomSizeCurrent - _plushSizeCamera;
			// A click zoom goes straight to the limit, while a pinch target is clamped to it.
			if(_isClickZoom){
				zoomSizeNew = minZoomSize;
			}
			else{
				if(zoomSizeNew <= minZoomSize) 
					zoomSizeNew = minZoomSize;
			}
			
			// Lerps by speedZoomSmoot of the remaining gap each frame until within epsilon,
			// stopping the start coroutine on each pass.
			while(Mathf.Abs(cameraZoomMove.orthographicSize - zoomSizeNew) > epsilon){
				if(IeZoomStart != null)
					StopCoroutine(IeZoomStart);//Witch zoomSize When Start Game

				cameraZoomMove.orthographicSize = Mathf.Lerp (cameraZoomMove.orthographicSize, zoomSizeNew, speedZoomSmoot);

				Vector3 posCameraCheck = GetPosCameraCanUse(cameraZoomMove);
				if(posCameraCheck != posNull){
					posCameraCheck.z = zCameraDefault;
					cameraZoomMove.transform.position = posCameraCheck;
				}
				else{
					// This is where the pinch's screen point now lands in the world. Moving the
					// camera toward the original world point by that gap keeps the point under the
					// fingers as the view shrinks.
					Vector3 mouseNew = cameraZoomMove.ScreenToWorldPoint(_posInputMousePosition);
					Vector3 posCameraNew = Vector3.MoveTowards(cameraZoomMove.transform.position, _mouse,Vector2.Distance(_mouse, mouseNew));
					posCameraNew.z = zCameraDefault;
					cameraZoomMove.transform.position = posCameraNew;
					PosCameraCanUse1(cameraZoomMove);
				}
				yield return null;
			}
		}
		else{
			float zoomSizeNew = zoomSizeCurrent + _plushSizeCamera;
			if(_isClickZoom){
				zoomSizeNew = maxZoomSize;
			}
			else{
				if(zoomSizeNew >= maxZoomSize) 
					zoomSizeNew = maxZoomSize;
			}
			
			while(Mathf.Abs(cameraZoomMove.orthographicSize - zoomSizeNew) > epsilon){
				if(IeZoomStart != null)
					StopCoroutine(IeZoomStart);//Witch zoomSize When Start Game
				
				cameraZoomMove.orthographicSize = Mathf.Lerp (cameraZoomMove.orthographicSize, zoomSizeNew, speedZoomSmoot);
				Vector3 posCamera = GetPosCameraCanUse(cameraZoomMove);
				if(posCamera != posNull){
					posCamera.z = zCameraDefault;
					cameraZoomMove.transform.position = posCamera;
				}
				else{
					Vector3 mouseNew = cameraZoomMove.ScreenToWorldPoint(_posInputMousePosition);
					// As the view grows, PosC pushes the camera away from the pinch point, past
					// its current spot, by the same gap.
					Vector3 posCameraNew = PosC(_mouse, cameraZoomMove.transform.position, Vector2.Distance(_mouse, mouseNew));
					posCameraNew.z = zCameraDefault;
					cameraZoomMove.transform.position = posCameraNew;
					PosCameraCanUse1(cameraZoomMove);
				}
				yield return null;
			}
		}
	}
}
