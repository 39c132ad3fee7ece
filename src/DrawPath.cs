/*
 * Turns a set of control positions into an evenly stepped movement path with a heading for each
 * step. PosArray collects the points, PathControlPointGenerator pads them for a Catmull-Rom
 * spline, and DrawPathHelper samples the spline with Interp, then resamples that polyline at a
 * fixed step. The results go into lisPointSmoot and lisAngle, which the two properties hand out,
 * and alarmIndex is set from them. DrawPathNew must run before those lists are read; until then
 * they are empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DrawPath : MonoBehaviour {
	public bool isSea;
	[SerializeField]private bool isDrawRoad = false;
	public Transform tranPosInRoundParent;
	[HideInInspector] public int alarmIndex;

	[SerializeField]private Color pathColor;

	private List<float> lisAngle = new List<float>();
	private List<Vector3> lisPointSmoot = new List<Vector3>();
	private List<Vector3> lisPointMove = new List<Vector3>();
	/// <summary>
	/// Distance between consecutive resampled points, in world units; a straight stretch of 0.078
	/// units gives 10 steps.
	/// </summary>
	private float smootPoitMove = 0.0078f;

	public List<Vector3> pointMoves_Lis
	{
		get{ return lisPointSmoot; }
	}

	public List<float> angleZ_Lis
	{
		get{ return lisAngle;}
	}

	public void DrawPathNew()
	{
		Vector3[] path = PosArray();
		DrawPathHelper (path, pathColor, true);
	}

	void OnDrawGizmos()
	{
		if (isDrawRoad == false) {
			return;
		}
	}

	/// <summary>
	/// Uses the children of tranPosInRoundParent, in child order, when it has at least two;
	/// otherwise it falls back to this object's own children. tranPosInRoundParent must be
	/// assigned, because its childCount is read first.
	/// </summary>
	Vector3[] PosArray()
	{
		if (tranPosInRoundParent.childCount > 1) {
			List<Vector3> lis = new List<Vector3> ();
			lis.Clear ();
			for (int index = 0; index < tranPosInRoundParent.childCount; index++) {
				lis.Add (tranPosInRoundParent.GetChild (index).transform.position);
			}
			return lis.ToArray ();
		}

		return ChildsToPosArray();
	}

	Vector3[] ChildsToPosArray()
	{
		List<Vector3> lis = new List<Vector3>();
		lis.Clear();

		// Guarantees at least two points by adding empty children at the world origin, so with one
		// existing child the path gets three points.
		if (transform.childCount < 2)
		{
			GameObject poi1 = new GameObject("Point1");
			poi1.transform.SetParent(transform);

			GameObject poi2 = new GameObject("Point2");
			poi2.transform.SetParent(transform);
		}

		for (int index = 0; index < transform.childCount; index++)
		{
			lis.Add(transform.GetChild(index).transform.position);
		}
		return lis.ToArray();
	}

	private void DrawPathHelper(Vector3[] path, Color color, bool isPlayGame ) 
	{
		Vector3[] vector3s = PathControlPointGenerator(path);

		// Draw
		lisPointMove.Clear();
		Vector3 prev = Interp(vector3s, 0);

		lisPointMove.Add(prev);
		Gizmos.color = color;
		// Twenty samples per input point, so 4 points give 80 steps and 81 entries in
		// lisPointMove.
		int SmoothAmount = path.Length * 20;
		for (int i = 1; i <= SmoothAmount; i++) {
			float pm = (float)i / SmoothAmount;
			Vector3 currPt = Interp (vector3s, pm);
			lisPointMove.Add (currPt);
			if (isPlayGame == false) {
				Gizmos.DrawLine (currPt, prev);
			}
			prev = currPt;
		}

		if (isPlayGame == true) {
			//--- move point
			lisPointSmoot.Clear ();
			lisAngle.Clear ();

			float angleZ2 = 0;

			// lisPointSmoot and lisAngle each get one entry here and one more per step below, so
			// they always have the same length and can be indexed together.
			Vector3 goPoint = lisPointMove [0];
			lisPointSmoot.Add (goPoint);

			// Heading in degrees from Atan2, measured from the first sample toward the second.
			float angleZ = Mathf.Atan2(lisPointMove[1].y - goPoint.y, lisPointMove[1].x - goPoint.x) * 180 / Mathf.PI;
			lisAngle.Add(angleZ);
			angleZ2 = angleZ;

			for (int i = 0; i < lisPointMove.Count - 1; i++) 
			{
				// MoveTowards moves at most smootPoitMove and lands exactly on the target once it
				// is within one step, so each inner loop ends at that sample.
				while (goPoint != lisPointMove [i + 1]) {
					goPoint = Vector3.MoveTowards (goPoint, lisPointMove [i + 1], smootPoitMove);

					angleZ = Mathf.Atan2(lisPointMove[i + 1].y - goPoint.y, lisPointMove[i + 1].x - goPoint.x) * 180 / Mathf.PI;
					// Exact axis-aligned results reuse the last other angle. This includes the
					// final step onto a sample, where the offset is zero and Atan2 gives 0.
					if (angleZ != 0 && angleZ != 90 && angleZ != -90 && angleZ != 180 && angleZ != 270 && angleZ != 360) {
						lisAngle.Add (angleZ);
						angleZ2 = angleZ;
					} else {
						lisAngle.Add (angleZ2);
					}

					lisPointSmoot.Add (goPoint);
				}
			}

			alarmIndex = lisPointSmoot.Count - 2;
			// Walks back from the second-to-last point to the first one at least 4.68 units (in
			// x,y) from the end point, or stops at 0.
			while (alarmIndex > 0 && Vector2.Distance(lisPointSmoot[alarmIndex], lisPointSmoot [lisPointSmoot.Count - 1]) < 4.68f) {
				alarmIndex--;
			}
		}


	}

	//adds a control node at the start and at the end of the path for the Catmull-Rom spline
	private Vector3[] PathControlPointGenerator(Vector3[] path)
	{
		Vector3[] vector3s = path, points;
		int nPath = 2;       //number of nodes to add at start and end
		points = new Vector3[(vector3s.Length + nPath)];      //total number of path nodes

		// Real points are shifted one slot right, so path [A,B,C] becomes [2A-B, A, B, C, 2C-B],
		// mirroring the neighbours to form end tangents. At least two path points are needed for
		// points[2] to exist.
		Array.Copy(vector3s, 0, points, 1, vector3s.Length);

		//spline adjustments at start and end nodes
		points[0] = points[1] + (points[1] - points[2]);
		points[points.Length - 1] = points[points.Length - 2] + (points[points.Length - 2] - points[points.Length - 3]);

		//spline adjustments if start node == end node
		if (points[1] == points[points.Length - 2])
		{
			// When the first and last points coincide, the outer control points wrap to the
			// second-to-last and second real points, which makes the loop smooth at the join.
			Vector3[] tmpLoopSpline = new Vector3[points.Length];
			Array.Copy(points, tmpLoopSpline, points.Length);
			tmpLoopSpline[0] = tmpLoopSpline[tmpLoopSpline.Length - 3];
			tmpLoopSpline[tmpLoopSpline.Length - 1] = tmpLoopSpline[2];
			points = new Vector3[tmpLoopSpline.Length];
			Array.Copy(tmpLoopSpline, points, tmpLoopSpline.Length);
		}
		return (points);
	}

	//gets the position in the spline at given t
	//t normalized [0,1]
	private Vector3 Interp(Vector3[] pts, float t)
	{
		// One section per pair of real points. With 3 path points, pts has 5 entries and 2
		// sections; t=0.75 gives currPt 1 and u=0.5. Min keeps t=1 on the last section with u=1.
		int numSections = pts.Length - 3;
		int currPt = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
		float u = t * numSections - currPt;

		Vector3 a = pts[currPt];
		Vector3 b = pts[currPt + 1];
		Vector3 c = pts[currPt + 2];
		Vector3 d = pts[currPt + 3];

		// Catmull-Rom blend of the four points: it returns b at u=0 and c at u=1.
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}
}
