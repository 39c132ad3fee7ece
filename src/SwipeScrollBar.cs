/*
 * Scrolls a map object along one axis, chosen by stypeSwipe, either by dragging the map itself or
 * by dragging a scroll bar thumb. The map's range between tra_DownMove and tra_UpMove maps
 * linearly, and in reverse, onto the bar track between tra_DownBGBar and tra_UpBGBar.
 * SetPosScrollBar moves the thumb from the map's position, and SetPosMap moves the map from the
 * thumb's position. During a map drag the map is clamped inside the anchors; once released it
 * eases back into the move range, and a release gives its Rigidbody2D a velocity of mouse axis
 * times force. Short taps raycast for InFormationInterface objects to show information. Input is
 * ignored while the shop is open and for 0.5 s after it closes.
 */
using UnityEngine;
using System.Collections;


public class SwipeScrollBar : MonoBehaviour {
	public enum StypeSwipe {
		Horizontal, Vertical
	}

	public StypeSwipe stypeSwipe;
	[SerializeField] float  speed;
	/// <summary>
	/// Its sign is flipped on each press: negative after the thumb is pressed and positive
	/// otherwise, so a fling after a thumb drag goes against the pointer, matching the reversed
	/// bar-to-map mapping.
	/// </summary>
	[SerializeField] private float force;
	[SerializeField] private GameObject selectMapObject;
	[SerializeField] private Transform 	tra_DownAnchor,
										tra_UpAnchor,
										tra_DownMove,
										tra_UpMove,
										tra_ScrollBar, 
										tra_DownBGBar,
										tra_UpBGBar;
	[SerializeField] private Camera camera;
	private Vector3 positionMouseDown;
	private Vector3 thisPos;
	/// <summary>
	/// Length of the map's move range; used as a divisor, so tra_DownMove and tra_UpMove must not
	/// coincide.
	/// </summary>
	private float disPosUpDown;
	/// <summary>
	/// Length of the bar track; also a divisor, so its two ends must differ.
	/// </summary>
	private float distanBGBar;
	private RaycastHit hit;
	private Ray ray ;
	private bool isCheckClickScrollBar;
	private float disMouseToSBar;
	private Vector3 posMouseClick;
	/// <summary>
	/// 0 means input is handled, 1 means the shop is open, and 2 means waiting 0.5 s after the shop
	/// closed.
	/// </summary>
	private int offShop=0;

	[SerializeField] private float epsilon = 0.01f;
	// Use this for initialization
	void Start () {
		// Both lengths are read once, so moving these transforms later does not update the
		// mapping.
		disPosUpDown = Vector2.Distance (tra_DownMove.position, tra_UpMove.position);
		distanBGBar = Vector2.Distance (tra_DownBGBar.position, tra_UpBGBar.position);
	}
	
	// Update is called once per frame
	void Update () {
		if (ShopController.instan.isShopOn) {
			offShop=1;
			return ;
		}
		// On the first frame after the shop closes, the wait starts and this frame returns; frames
		// then return at state 2 until the coroutine sets 0.
		if (offShop==1) {
			offShop=2;
			StartCoroutine(WaiteForResetIsShop());
			return ;
		} 
		if (offShop==2) {
			return ;
		}
		// Escape closes the information board only while it is active.
		if (Input.GetKey (KeyCode.Escape) && BoardInformation.instan.gameObject.activeInHierarchy) {
			BoardInformation.instan.OnOffBoardInfor (false);
		}
		if (Input.GetMouseButtonDown(0)) {
			posMouseClick = camera.ScreenToWorldPoint (Input.mousePosition);
		}
		// A tap is a release within 0.1 world units of the press; only then is the object under
		// the pointer asked to display its information.
		if (Input.GetMouseButtonUp(0)&& (Vector3.Distance(posMouseClick, camera.ScreenToWorldPoint (Input.mousePosition)) < 0.1f) ) {
			ray = camera.ScreenPointToRay (Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				if (hit.collider.gameObject.GetComponent<InFormationInterface>()!=null) {
			
					CallSoundPlaySingle(BoardInformation.instan.clip_ClickDown);
					hit.collider.gameObject.GetComponent<InFormationInterface>().DisplayInfomation();
				}
			}

		}
		// Pressing the thumb stores the pointer-to-thumb offset on the active axis, so the thumb
		// keeps its grip point instead of jumping under the pointer.
		if(Input.GetMouseButtonDown(0)&&!isCheckClickScrollBar)
		{
			ray = camera.ScreenPointToRay (Input.mousePosition);
			if(Physics.Raycast(ray,out hit))
			{
				if(hit.collider.gameObject==tra_ScrollBar.gameObject)
				{
					isCheckClickScrollBar=true;
					Vector3 posMouse = camera.ScreenToWorldPoint(Input.mousePosition);
					if(stypeSwipe==StypeSwipe.Horizontal)
					{
						disMouseToSBar = tra_ScrollBar.position.x - posMouse.x;
					}
					else
					{
						disMouseToSBar = tra_ScrollBar.position.y - posMouse.y;
					}
					if(force>0)
						force*=-1;
				}
				else
				{
					if(force<0)
						force*=-1;
				}
					
			}
			else
			{
				if(force<0)
						force*=-1;
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
			isCheckClickScrollBar=false;
		}
		// During a thumb drag the map follows the bar through SetPosMap, so the map drag and
		// SetPosScrollBar are skipped for that frame.
		if(isCheckClickScrollBar)
		{
			ChoseScrollBarToSwipe();	
			return;
		}
		else
		{
			if(stypeSwipe==StypeSwipe.Horizontal)
			{
				ScrollMapTouchX();
			}
			else
			{
				ScrollMapTouchY();
			}
		}
		
		SetPosScrollBar();
	}
	IEnumerator WaiteForResetIsShop()
	{
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));
		offShop=0;
	}
	/// <summary>
	/// Reversed mapping, for example with a move range of 10 and a track of 2: a map 4 units from
	/// tra_UpMove puts the thumb 0.8 units past tra_DownBGBar. Outside the move range the thumb is
	/// pinned epsilon inside the matching track end. The distance is a 2D distance, so the other
	/// axis also counts.
	/// </summary>
	void SetPosScrollBar()
	{
		if (tra_ScrollBar!=null) {
			Vector3 posBar = tra_ScrollBar.transform.position;
			Vector3 posMap = selectMapObject.transform.position;
			float disUpMoveToSelectMap = Vector2.Distance(tra_UpMove.position, posMap);
			if(stypeSwipe==StypeSwipe.Horizontal)
			{
				if(posMap.x>tra_DownMove.position.x && posMap.x <tra_UpMove.position.x)
				{
					tra_ScrollBar.transform.position = new Vector3(tra_DownBGBar.transform.position.x+ distanBGBar*disUpMoveToSelectMap/disPosUpDown,posBar.y,posBar.z);	
				}
				else
				{
					if(posMap.x<tra_DownMove.position.x)
					{
						tra_ScrollBar.transform.position = new Vector3(tra_UpBGBar.position.x- epsilon,posBar.y,posBar.z);
					}
					else if(posMap.x > tra_UpMove.position.x)
					{
						tra_ScrollBar.transform.position = new Vector3(tra_DownBGBar.position.x+ epsilon,posBar.y,posBar.z);

					}
				}
			}
			else
			{
				if(posMap.y>tra_DownMove.position.y && posMap.y <tra_UpMove.position.y)
				{
					tra_ScrollBar.transform.position = new Vector3(posBar.x,tra_DownBGBar.transform.position.y+ distanBGBar*disUpMoveToSelectMap/disPosUpDown,posBar.z);	
				}
				else
				{
					if(posMap.y<tra_DownMove.position.y)
					{
						tra_ScrollBar.transform.position = new Vector3(posBar.x,tra_UpBGBar.position.y- epsilon,posBar.z);
					}
					else if(posMap.y > tra_UpMove.position.y)
					{
						tra_ScrollBar.transform.position = new Vector3(posBar.x,tra_DownBGBar.position.y+ epsilon,posBar.z);
					}
				}
			}
		}
	}
	/// <summary>
	/// Example with tra_UpBGBar.x = 3 and epsilon 0.01: a pointer plus offset of 3.5 is clamped to
	/// 2.99. The other axes are copied from the thumb, so it moves along the track only.
	/// </summary>
	void ChoseScrollBarToSwipe()
	{
		Vector3 posMouse = camera.ScreenToWorldPoint(Input.mousePosition);
		posMouse.z = tra_ScrollBar.position.z;
		if(stypeSwipe==StypeSwipe.Horizontal)
		{
			posMouse.x += disMouseToSBar; 
			if(posMouse.x > tra_UpBGBar.position.x)
			{
				posMouse.x = tra_UpBGBar.position.x - epsilon;
			}
			else if(posMouse.x< tra_DownBGBar.position.x)
			{
				posMouse.x = tra_DownBGBar.position.x + epsilon;
			}
			posMouse.y = tra_ScrollBar.position.y;
		}
		else
		{
			posMouse.y += disMouseToSBar;
			if(posMouse.y > tra_UpBGBar.position.y)
			{
				posMouse.y = tra_UpBGBar.position.y - epsilon;
			}
			else if(posMouse.y< tra_DownBGBar.position.y)
			{
				posMouse.y = tra_DownBGBar.position.y + epsilon;
			}
			posMouse.x = tra_ScrollBar.position.x;
		}
		tra_ScrollBar.position = posMouse;
		SetPosMap ();
	}
	/// <summary>
	/// Inverse of SetPosScrollBar: a thumb 0.8 past tra_DownBGBar, with a range of 10 and a track
	/// of 2, puts the map at tra_UpMove minus 4.
	/// </summary>
	void SetPosMap()
	{
		Vector3 posMap = selectMapObject.transform.position;
		Vector3 posBar = tra_ScrollBar.transform.position;
		float disDownBarToBar = stypeSwipe==StypeSwipe.Horizontal ? posBar.x - tra_DownBGBar.position.x : posBar.y - tra_DownBGBar.position.y;
		if(stypeSwipe==StypeSwipe.Horizontal)
		{
			posMap.x = tra_UpMove.position.x - disDownBarToBar*disPosUpDown/distanBGBar;
		}
		else
		{
			posMap.y = tra_UpMove.position.y - disDownBarToBar*disPosUpDown/distanBGBar;
		}
		selectMapObject.transform.position = posMap;
	}
	int touchCountOld;
	float disMouseToMapX;
	float disMouseToMapY;
	void ScrollMapTouchX ()
	{
		Vector3 posMouse = camera.ScreenToWorldPoint (Input.mousePosition);
		// When the number of touches changes, the grab offset is recomputed, so adding or lifting
		// a finger does not make the map jump.
		if (touchCountOld != Input.touchCount) {
			touchCountOld = Input.touchCount;
			disMouseToMapX = posMouse.x - selectMapObject.transform.position.x;
		}

		// While no button is held, the offset tracks the pointer every frame so the next press
		// starts from where the map is. A map left outside the move range eases back.
		if (!Input.GetMouseButton (0)) {
			
			disMouseToMapX = posMouse.x - selectMapObject.transform.position.x;
			if (selectMapObject.transform.position.x > tra_UpMove.position.x || selectMapObject.transform.position.x < tra_DownMove.position.x) {
				CheckPosMapX ();
			}
		} else {
			// The map follows the pointer only while strictly between the anchors.
			if (selectMapObject.transform.position.x > tra_DownAnchor.position.x) {
				if (selectMapObject.transform.position.x < tra_UpAnchor.transform.position.x) {
					selectMapObject.transform.position = new Vector3 (posMouse.x - disMouseToMapX, selectMapObject.transform.position.y, selectMapObject.transform.transform.position.z);
				}
			}
		}
		// Clamping to 0.1 inside an anchor, not onto it, keeps the strict checks above true, so
		// the map can still be dragged after hitting a limit.
		CheckPosAnchorX ();
		if (Input.GetMouseButtonUp (0)) {
			if (selectMapObject.transform.position.x > tra_DownAnchor.position.x) {
				if (selectMapObject.transform.position.x < tra_UpAnchor.transform.position.x) {
					// A fling starts only when released inside the anchors, scaled by the raw
					// horizontal mouse axis and the signed force.
					selectMapObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (Input.GetAxisRaw ("Mouse X") * force, 0);
				}
			}
		}
	}
	/// <summary>
	/// Same as ScrollMapTouchX but without re-grabbing when the touch count changes.
	/// </summary>
	void ScrollMapX ()
	{
		Vector3 posMouse = camera.ScreenToWorldPoint (Input.mousePosition);

		if (!Input.GetMouseButton (0)) {
			
			disMouseToMapX = posMouse.x - selectMapObject.transform.position.x;
			if (selectMapObject.transform.position.x > tra_UpMove.position.x || selectMapObject.transform.position.x < tra_DownMove.position.x) {
				CheckPosMapX ();
			}
		} else {
			if (selectMapObject.transform.position.x > tra_DownAnchor.position.x) {
				if (selectMapObject.transform.position.x < tra_UpAnchor.transform.position.x) {
					selectMapObject.transform.position = new Vector3 (posMouse.x - disMouseToMapX, selectMapObject.transform.position.y, selectMapObject.transform.transform.position.z);
				}
			}
		}
		CheckPosAnchorX ();
		if (Input.GetMouseButtonUp (0)) {
			if (selectMapObject.transform.position.x > tra_DownAnchor.position.x) {
				if (selectMapObject.transform.position.x < tra_UpAnchor.transform.position.x) {
					selectMapObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (Input.GetAxisRaw ("Mouse X") * force, 0);
				}
			}
		}
	}
	void CheckPosAnchorX()
	{
		if (selectMapObject.transform.position.x < tra_DownAnchor.position.x) {
			Vector3 posMap = selectMapObject.transform.position;
			selectMapObject.transform.position = new Vector3(tra_DownAnchor.position.x+0.1f,posMap.y,posMap.z);
		}else if (selectMapObject.transform.position.x > tra_UpAnchor.position.x) {
			Vector3 posMap = selectMapObject.transform.position;
			selectMapObject.transform.position = new Vector3(tra_UpAnchor.position.x-0.1f,posMap.y,posMap.z);
		}
	}

	/// <summary>
	/// Only one bound can be exceeded, so the map eases toward at most one target.
	/// </summary>
	void CheckPosMapX()
	{
		if(selectMapObject.transform.position.x < tra_DownMove.position.x)
		{
			
			MoveFlowPos(tra_DownMove.position);
			return;
		}
		if(selectMapObject.transform.position.x > tra_UpMove.position.x)
		{
			MoveFlowPos(tra_UpMove.position);
			return;
		}
	}
	void ScrollMapTouchY()
	{
		Vector3 posMouse = camera.ScreenToWorldPoint(Input.mousePosition);
		// Re-grabs the vertical offset on touch-count changes, as in the horizontal version.
		if(touchCountOld!=Input.touchCount)
		{
			touchCountOld=Input.touchCount;
			disMouseToMapY =  posMouse.y - selectMapObject.transform.position.y;
		}
		if(!Input.GetMouseButton(0))
		{
			disMouseToMapY =  posMouse.y - selectMapObject.transform.position.y;
			if(selectMapObject.transform.position.y> tra_UpMove.position.y || selectMapObject.transform.position.y< tra_DownMove.position.y)
			{
				CheckPosMapY();
			}
		}
		else
		{
			if(selectMapObject.transform.position.y< tra_UpAnchor.position.y)
			{
				if(selectMapObject.transform.position.y>tra_DownAnchor.transform.position.y)
				{
					selectMapObject.transform.position = new Vector3(selectMapObject.transform.position.x,posMouse.y - disMouseToMapY,selectMapObject.transform.transform.position.z);
				}
			}
		}
		CheckPosAnchorY();
		if(Input.GetMouseButtonUp(0))
		{
			if(selectMapObject.transform.position.y< tra_UpAnchor.position.y)
			{
				if(selectMapObject.transform.position.y>tra_DownAnchor.transform.position.y)
				{
					selectMapObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0,Input.GetAxisRaw("Mouse Y")*force); 
				}
			}
		}
	}
	void ScrollMapY()
	{
		Vector3 posMouse = camera.ScreenToWorldPoint(Input.mousePosition);

		if(!Input.GetMouseButton(0))
		{
			disMouseToMapY =  posMouse.y - selectMapObject.transform.position.y;
			if(selectMapObject.transform.position.y> tra_UpMove.position.y || selectMapObject.transform.position.y< tra_DownMove.position.y)
			{
				CheckPosMapY();
			}
		}
		else
		{
			if(selectMapObject.transform.position.y< tra_UpAnchor.position.y)
			{
				if(selectMapObject.transform.position.y>tra_DownAnchor.transform.position.y)
				{
					selectMapObject.transform.position = new Vector3(selectMapObject.transform.position.x,posMouse.y - disMouseToMapY,selectMapObject.transform.transform.position.z);
				}
			}
		}
		CheckPosAnchorY();
		if(Input.GetMouseButtonUp(0))
		{
			if(selectMapObject.transform.position.y< tra_UpAnchor.position.y)
			{
				if(selectMapObject.transform.position.y>tra_DownAnchor.transform.position.y)
				{
					selectMapObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0,Input.GetAxisRaw("Mouse Y")*force); 
				}
			}
		}
	}
	/// <summary>
	/// Same 0.1 inset as CheckPosAnchorX, for the vertical axis.
	/// </summary>
	void CheckPosAnchorY()
	{
		if (selectMapObject.transform.position.y > tra_UpAnchor.position.y) {
			Vector3 posMap = selectMapObject.transform.position;
			selectMapObject.transform.position = new Vector3(posMap.x,tra_UpAnchor.position.y - 0.1f,posMap.z);
		} else if (selectMapObject.transform.position.y < tra_DownAnchor.position.y) {
			Vector3 posMap = selectMapObject.transform.position;
			selectMapObject.transform.position = new Vector3(posMap.x,tra_DownAnchor.position.y + 0.1f,posMap.z);
		}
	}
	void CheckPosMapY()
	{
		if(selectMapObject.transform.position.y < tra_DownMove.position.y)
		{
			
			MoveFlowPos(tra_DownMove.position);
			return;
		}
		if(selectMapObject.transform.position.y > tra_UpMove.position.y)
		{
			MoveFlowPos(tra_UpMove.position);
			return;
		}
	}
	/// <summary>
	/// Velocity is zeroed first so the fling cannot fight the easing. Each call moves the map 0.02
	/// * speed of the remaining way on all axes: speed 5 gives 10% per frame, and speed 50 or more
	/// snaps at once because Lerp clamps t to 1.
	/// </summary>
	void MoveFlowPos(Vector3 posTarget)
	{
		selectMapObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0,0); 
		selectMapObject.transform.position = Vector3.Lerp(selectMapObject.transform.position,posTarget,0.02f*speed);
	}
	void CallSoundPlaySingle(AudioClip c)
	{
		SoundManager.instan.PlaySingle(c);
	}
}
