/*
 * Component that holds one Inspector-assigned Scrollbar reference and has an empty Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Content_Fix : MonoBehaviour {

	public Scrollbar brokenScrollbar;

    void Start()
    {
    }
}
