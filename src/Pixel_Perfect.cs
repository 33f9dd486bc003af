/*
 * Sets the main camera's orthographic size to 5 on start.
 */
using UnityEngine;

public class Pixel_Perfect : MonoBehaviour {

	void Start () {
        Camera.main.orthographicSize = 5.0f;
	}
}
