using UnityEngine;

/// <summary>
/// Applies an inspector-set sorting layer ID to this renderer at start.
/// </summary>
public class Custom_Sorting_Layer : MonoBehaviour
{
	public int newLayer;

	// Use this for initialization
	void Start()
	{
		GetComponent<Renderer>().sortingLayerID = newLayer;
	}
}
