using UnityEngine;

/// <summary>
/// Assigns sorting layer ID 2 to this renderer at start.
/// </summary>
public class High_Sorting_Layer : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GetComponent<Renderer>().sortingLayerID = 2;
    }
}
