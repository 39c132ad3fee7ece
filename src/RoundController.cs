/*
 * Builds a pool of jittered road paths once, in Start. The first instance becomes instan.
 * CreatRandomRoads wraps each child road in a new "RoadN" parent and adds numberRoadRandom
 * jittered copies of it. Every DrawPath under those parents then computes its path and is appended
 * to the static list. The first and last sea paths are recorded, and the object deactivates
 * itself. The getters read path data by flat index.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoundController : MonoBehaviour 
{
	public static RoundController instan;

	/// <summary>
	/// Static, so other instances share it. It is cleared in Start, and its order is road parent by
	/// road parent, each block holding the original followed by its copies.
	/// </summary>
	public static List<DrawPath> drawPathScript_Lis = new List<DrawPath>();
	[HideInInspector]public int numberRoadRandom = 20;
	/// <summary>
	/// Half-width of the random x,y offset applied to copied points; values below 0.02 are reset to
	/// 0.44.
	/// </summary>
	[SerializeField]float epsilon = 0.44f;

	[HideInInspector] public List<Transform> roadParent_Lis = new List<Transform>();

	public int roadSeaIndexMax;
	public int roadSeaIndexMin;
	void Start () 
	{
		if (instan == null) {
			instan = this;
		}

		// Forced to 20 regardless of the serialized value.
		numberRoadRandom = 20;
		if (epsilon < 0.02f) {
			epsilon = 0.44f;
		}
		CreatRandomRoads ();

		// -10 means "none found". Min becomes the first sea path; Max becomes the last sea path
		// after it and stays -10 when there is only one.
		roadSeaIndexMin = -10;
		roadSeaIndexMax = -10;
		drawPathScript_Lis.Clear();
		
		for (int index1 = 0; index1 < roadParent_Lis.Count; index1++) {
			for (int index2 = 0; index2 < roadParent_Lis [index1].transform.childCount; index2++) {
				// Each child of a road parent must carry DrawPath, since it is used without a null
				// check.
				DrawPath drawPath = roadParent_Lis [index1].transform.GetChild (index2).GetComponent<DrawPath> ();
				drawPath.DrawPathNew();
				drawPathScript_Lis.Add(drawPath);
				if (drawPath.isSea) {
					if (roadSeaIndexMin == -10) {
						roadSeaIndexMin = drawPathScript_Lis.Count-1;
					} else {
						roadSeaIndexMax = drawPathScript_Lis.Count-1;
					}
				}
			}
		}
		//--disable Round
		gameObject.SetActive(false);
	}

	/// <summary>
	/// An index past the end yields a new empty list; a valid one returns the DrawPath's live list.
	/// </summary>
	public List<Vector3> GetPointOnRoad(int i)
	{
		if (i < drawPathScript_Lis.Count) {
			return drawPathScript_Lis [i].pointMoves_Lis;
		}
		return new List<Vector3>();
	}

	public List<float> GetRotateZ(int i)
	{
		if (i < drawPathScript_Lis.Count) {
			return drawPathScript_Lis [i].angleZ_Lis;
		}
		return new List<float>();
	}

	/// <summary>
	/// Falls back to 5 for an index past the end.
	/// </summary>
	public int GetAlarmIndex(int i)
	{
		if (i < drawPathScript_Lis.Count) {
			return drawPathScript_Lis [i].alarmIndex;
		}
		return 5;
	}

	void CreatRandomRoads()
	{
		int roadCount = gameObject.transform.childCount;
		if (roadCount > 0) {
			//--creat Road parrents
			for (int index = 0; index < roadCount; index++) {
				GameObject newRoad = new GameObject ("Road" + index);
				roadParent_Lis.Add (newRoad.transform);
			}
			//--creat road child of Parrents
			for (int index = roadCount - 1; index >= 0 ; index--) {
				// Walks backward so that each reparent, which removes a child, does not shift the
				// indices still to visit. Child i goes to Road i.
				gameObject.transform.GetChild (index).transform.SetParent (roadParent_Lis [index].transform);
			}
			//--creat more random road
			for (int index1 = 0; index1 < roadParent_Lis.Count; index1++) {
				// Child 0 is the original road, the only child at this point.
				GameObject childRoad = roadParent_Lis [index1].transform.GetChild (0).gameObject;

				for (int index = 0; index < numberRoadRandom; index++) {
					GameObject childRoadRaDom = Instantiate (childRoad, childRoad.transform.position, transform.rotation);

					Transform posChildOfRoundParent = childRoadRaDom.GetComponent<DrawPath>().tranPosInRoundParent;
					// With fewer than two children under tranPosInRoundParent, the path comes from
					// the copy's own children (matching PosArray), so those are jittered. Index 0
					// is left in place, so all copies keep the original's first point.
					if (posChildOfRoundParent.childCount < 2) {
						for (int index2 = 1; index2 < childRoadRaDom.transform.childCount; index2++) {
							Vector3 pos = childRoadRaDom.transform.GetChild(index2).position;
							// With epsilon 0.44, x and y each shift by up to ±0.44 while z is
							// kept.
							pos = new Vector3 (pos.x + Random.Range (-epsilon, epsilon), pos.y + Random.Range (-epsilon, epsilon), pos.z);
							childRoadRaDom.transform.GetChild(index2).position = pos;
						}
					}else{
						// Otherwise the point parent is cloned under the copy, its points from
						// index 1 on are jittered, and the copy's DrawPath is pointed at the
						// clone.
						GameObject posParent = Instantiate(posChildOfRoundParent.gameObject, posChildOfRoundParent.position, posChildOfRoundParent.rotation);
						posParent.transform.SetParent (childRoadRaDom.transform);

						for (int index2 = 1; index2 < posChildOfRoundParent.childCount; index2++) {
							Vector3 pos = posParent.transform.GetChild(index2).position;
							pos = new Vector3 (pos.x + Random.Range (-epsilon, epsilon), pos.y + Random.Range (-epsilon, epsilon), pos.z);
							posParent.transform.GetChild(index2).position = pos;
						}
						childRoadRaDom.GetComponent<DrawPath>().tranPosInRoundParent = posParent.transform;
					}

					childRoadRaDom.transform.SetParent (roadParent_Lis [index1].transform);

				}
			}

			//--sap xep Parrent dua da vao root
			for (int index1 = 0; index1 < roadParent_Lis.Count; index1++) {
				// Afterwards the controller's direct children are exactly the road parents.
				roadParent_Lis [index1].transform.SetParent (gameObject.transform);
			}
		} else {
			// Logs a setup message and builds nothing when there are no child roads.
			print ("Ban can Add Road (Co component class <DrawPath>) lam con cua doi tuong chua class RoundController");
		}
	}

}
