/*
 * Keeps an orthographic camera inside a rectangle centred on the world origin, with one corner at
 * the first child's position. Awake records the camera depth, derives the four corners and the
 * largest size that fits. The clamp helpers then either move the camera back inside or return a
 * corrected position, using posNull to mean no correction is needed.
 */
using UnityEngine;

public class CondisionZoomMoveCamera : MonoBehaviour {

	/*===========================================================================================================
														CAMERA		
	*/
	[SerializeField] protected Camera cameraZoomMove;
	/// <summary>
	/// Corners of the bounds; pos3 mirrors pos1 through the origin, so the rectangle is always
	/// centred on (0,0), and pos2 and pos4 are the mixed corners.
	/// </summary>
	protected Vector2 pos1, pos3, pos2, pos4;
	protected float zCameraDefault;
	protected float maxZoomSize = 10f;
	protected float epsilon = 0.01f;
	protected Vector3 posNull = new Vector3(-10000, 
		-10000,
		10000);
	/* ===========================================================================================================
	*/
	// Use this for initialization
	protected void Awake () {
		//=====ZOOM-MOVE-CAMERA

		zCameraDefault = cameraZoomMove.transform.position.z;

		// Results of GetPosCameraCanUse always get this z, so without it the != posNull checks
		// could never match the marker.
		posNull.z = zCameraDefault;

		pos1 = transform.GetChild(0).position; //1= +x, +y
		pos3 = new Vector2(-pos1.x, -pos1.y); //-1= -x, -y
		pos2 = new Vector2(pos1.x, pos3.y); //1= +x, -y
		pos4 = new Vector2(pos3.x, pos1.y); //2= -x, +y

		maxZoomSize = GetOrthographicSizeMax();

		//======ZOOM MOVE CAMERA
	}
	//================================================================================================================
	protected void OnDrawGizmos(){
		//=====ZOOM-MOVE-CAMERA
		//Danh dau vung cho phep camera di chuyen
		if(transform.childCount < 1){
			// Creates a placeholder corner child so the gizmo and Awake have a child to read.
			GameObject g = new GameObject("Pos1");
			g.transform.SetParent(transform);
			g.transform.position = new Vector3(-2, -2, 0);
		}
		pos1 = transform.GetChild(0).position; //1= +x, +y
		pos3 = new Vector2(-pos1.x, -pos1.y); //-1= -x, -y
		pos2 = new Vector2(pos1.x, pos3.y); //1= +x, -y
		pos4 = new Vector2(pos3.x, pos1.y); //2= -x, +y
		Gizmos.DrawLine(pos1, pos2);
		Gizmos.DrawLine(pos3, pos2);
		Gizmos.DrawLine(pos3, pos4);
		Gizmos.DrawLine(pos1, pos4);
		//======ZOOM MOVE CAMERA
	}
	//================================================================================================================
	protected float GetOrthographicSizeMax(){
		// Size at which the view width equals the rectangle width: with pos1 = (8,5) on a
		// 1920x1080 screen, 1080 * 8 / 1920 = 4.5.
		float sizeMax = Screen.height * (Vector2.Distance(pos1, pos4) / 2) / Screen.width;

		// If that view would be taller than the rectangle, fall back to half its height; with pos1
		// = (8,3), 4.5 gives 9 > 6, so 3 is returned.
		if (sizeMax * 2 > Vector2.Distance(pos1, pos2)) {
			sizeMax = Vector2.Distance(pos1, pos2) / 2;
		}
		return sizeMax;
	}
	//================================================================================================================
	protected void PosCameraCanUse1(Camera _camera){
		float y = _camera.orthographicSize;
		float x = y * Screen.width / Screen.height;

		// _x and _y are how far the centre may move from the origin on each axis; with half-width
		// 8, size 3 and 16:9, x is 5.33 and _x is 2.67.
		float _x = Mathf.Abs(-x + Vector2.Distance(pos1, new Vector2(pos3.x, pos1.y)) / 2);
		float _y = Mathf.Abs(-y + Vector2.Distance(pos1, new Vector2(pos1.x, pos3.y)) / 2);

		// Only the first axis found out of range is corrected per call, so a corner overshoot
		// takes two calls to settle.
		if(_camera.transform.position.x > Mathf.Abs(_x)){
			_camera.transform.position = new Vector3(Mathf.Abs(_x), _camera.transform.position.y, _camera.transform.position.z); 
		}
		else if(_camera.transform.position.x < -_x){
			_camera.transform.position = new Vector3(-_x, _camera.transform.position.y, _camera.transform.position.z); 
		} 
		else if(_camera.transform.position.y > Mathf.Abs(_y)){
			_camera.transform.position = new Vector3(_camera.transform.position.x, Mathf.Abs(_y), _camera.transform.position.z); 
		}
		else if(_camera.transform.position.y < -_y){
			_camera.transform.position = new Vector3(_camera.transform.position.x, -_y, _camera.transform.position.z); 
		}
	}

	protected Vector3 GetPosCameraCanUse(Camera _camera){
		float y = _camera.orthographicSize;
		float x = y * Screen.width / Screen.height;

		float _x = Mathf.Abs(-x + Vector2.Distance(pos1, new Vector2(pos3.x, pos1.y)) / 2);
		float _y = Mathf.Abs(-y + Vector2.Distance(pos1, new Vector2(pos1.x, pos3.y)) / 2);

		// Stays posNull when the camera is within the limits, which callers test to choose between
		// snapping and their own move.
		Vector3 cameraNew = posNull;

		if(_camera.transform.position.x > Mathf.Abs(_x)){
			cameraNew = new Vector3(Mathf.Abs(_x), _camera.transform.position.y, _camera.transform.position.z); 
		}
		else if(_camera.transform.position.x < -_x){
			cameraNew = new Vector3(-_x, _camera.transform.position.y, _camera.transform.position.z); 
		} 
		else if(_camera.transform.position.y > Mathf.Abs(_y)){
			cameraNew = new Vector3(_camera.transform.position.x, Mathf.Abs(_y), _camera.transform.position.z); 
		}
		else if(_camera.transform.position.y < -_y){
			cameraNew = new Vector3(_camera.transform.position.x, -_y, _camera.transform.position.z); 
		}
		cameraNew.z = zCameraDefault;
		return cameraNew;
	}
	//==================
	protected Vector2 PosC(Vector2 A, Vector2 B, float g)
	{ 
		float dist = Vector2.Distance(A, B); 
		if(dist != 0) 
		{ 
			// Places the result on the ray from A through B, g beyond B: A = (0,0), B = (3,4), g =
			// 5 gives frac 2 and (6,8).
			float frac = (dist + g) / dist; 
			return new Vector2((B.x - A.x) * frac + A.x, (B.y - A.y) * frac + A.y); 
		}
		// A equal to B has no direction, so the origin is returned.
		return new Vector2(0, 0); 
	}
}
