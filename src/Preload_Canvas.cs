/*
 * Hides this object's Canvas component each time it is enabled.
 */
using UnityEngine;

public class Preload_Canvas : MonoBehaviour {

	void OnEnable () {
		GetComponent<Canvas> ().enabled = false;
	}
}
