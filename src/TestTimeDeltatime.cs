/*
 * Unity component holding an inspector-set integer, a counter and two float lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestTimeDeltatime : MonoBehaviour
{
	/// <summary>
	/// SerializeField exposes this private value to the Unity inspector.
	/// </summary>
	[SerializeField]
	private int maxTime;
	private int count;

	private List<float> lisTimeD = new List<float>();

	private List<float> lisTimeCheck = new List<float>();

	void Start()
	{
		
	}
}
