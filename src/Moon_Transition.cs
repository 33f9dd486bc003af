/*
 * Plays the moon headline scene that Transition_Controller starts through StartMoon. The moon
 * canvas replaces the main canvas and the camera moves. A coroutine runs the newspaper animation
 * and two sounds over 4.5 seconds, and endMoon then restores the main canvas, resets the UI and
 * clears the controller's flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Moon_Transition : MonoBehaviour {

	Transform mainCameraTransform;
	public Canvas mainCanvas;

	public GameObject moonCanvas;
	public Text moonText;

	public Game_Controller currentGC;
	public New_UI_Contoller currentUI;
	public Animator newspaperAnimator;
	public Sound soundManager;
	public Transition_Controller currentTC;

	// Use this for initialization
	void Start () {
		mainCameraTransform = Camera.main.transform;
	}
	
	public void StartMoon()
	{
		moonCanvas.SetActive (true);
		// Only x and y change; z keeps the camera's current depth.
		mainCameraTransform.position = new Vector3 (6.7f, 9.5f, mainCameraTransform.position.z);
		mainCanvas.enabled = false;
		StartCoroutine (moonTransition ());
	}

	IEnumerator moonTransition()
	{
		moonText.text = "Minerals Found On the Moon!";
		newspaperAnimator.SetInteger ("Position", 1);
		yield return new WaitForSeconds (0.2f);
		soundManager.playBoost ();
		yield return new WaitForSeconds (1.8f);
		soundManager.playUpgradeSuccess ();
		yield return new WaitForSeconds (2.5f);
		endMoon ();
	}

	public void endMoon()
	{
		moonText.text = string.Empty;
		moonCanvas.SetActive (false);
		mainCanvas.enabled = true;
		currentUI.resetAfterTransition (false);
		currentTC.endTransition ();

	}
}
