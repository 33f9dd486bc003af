using UnityEngine;

/// <summary>
/// Puts this renderer on the sorting layer named Text1 at start.
/// </summary>
public class SortingLayer : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		GetComponent<Renderer>().sortingLayerName = "Text1";
	}
}
