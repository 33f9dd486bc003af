/*
 * Deactivates its own GameObject during its first Start.
 */
using UnityEngine;

public class Preload_GameObject_Late : MonoBehaviour {

	void Start () {
		gameObject.SetActive (false);
	}
}
