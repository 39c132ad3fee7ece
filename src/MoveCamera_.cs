/*
 * Pans the shared camera by mouse or one-finger drag, keeping the grabbed world point under the
 * pointer and clamping to the bounds; once a drag begins it stops any zoom running on
 * ZoomCamera.instan.
 */
using UnityEngine;



public class MoveCamera_ : CondisionZoomMoveCamera {

	private Vector3 positionMouseDown;
	private int touchCount;
	private bool isMoveCamera = false;

	public void MoveCam () {
		// A new press or a change in finger count re-anchors the drag so the camera does not jump.
		if(Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.touchCount != touchCount)){
			touchCount = Input.touchCount;
			positionMouseDown = cameraZoomMove.ScreenToWorldPoint(Input.mousePosition);
			isMoveCamera = false;
		}
		if(Input.touchCount >= 2){
			return;
		}
		if(Input.GetMouseButton(0)){
			// The pointer must travel more than 0.24 world units before panning starts.
			if(!isMoveCamera && Vector2.Distance(cameraZoomMove.ScreenToWorldPoint(Input.mousePosition), positionMouseDown) > epsilon * 24){
				isMoveCamera = true;

				positionMouseDown = cameraZoomMove.ScreenToWorldPoint(Input.mousePosition);
				ZoomCamera.instan.ResetClickZoom(positionMouseDown);
			}

			if(isMoveCamera){
				if(ZoomCamera.instan != null)
					ZoomCamera.instan.StopIEZoom();

				Vector3 cameraPosResuilt = GetPosCameraCanUse(cameraZoomMove);
				if(cameraPosResuilt != posNull){
					cameraPosResuilt.z = zCameraDefault;
					cameraZoomMove.transform.position = cameraPosResuilt;
				}
				else{
					// Moving the camera against the pointer's drift brings the anchored world
					// point back under the pointer.
					Vector3 offset = cameraZoomMove.ScreenToWorldPoint(Input.mousePosition) - positionMouseDown;
					Vector3 pos = cameraZoomMove.transform.position - offset;
					pos.z = zCameraDefault;
					cameraZoomMove.transform.position = pos;
					PosCameraCanUse1(cameraZoomMove);
				}
			}
		}

		if(Input.GetMouseButtonUp(0)){
			isMoveCamera = false;
		}

		PosCameraCanUse1(cameraZoomMove);
	}
}
