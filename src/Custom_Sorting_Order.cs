using UnityEngine;

/// <summary>
/// Applies an inspector-set sorting order to this renderer at start.
/// </summary>
public class Custom_Sorting_Order : MonoBehaviour
{
	public int layer;

	// Use this for initialization
	void Start()
	{
		GetComponent<Renderer>().sortingOrder = layer;
	}
}
