/*
 * Deactivates its own GameObject during its first Start.
 */
using UnityEngine;

public class Preload_Gameobject : MonoBehaviour {

	void Start () {
		gameObject.SetActive (false);
	}
}
