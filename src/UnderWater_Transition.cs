/*
 * Plays the underwater headline scene when Transition_Controller calls StartUnderwater. The
 * underwater canvas is shown, the main canvas is hidden and the camera moves. A coroutine plays
 * the newspaper animation and sounds at set delays, and endUnderwater then restores the main
 * canvas, resets the UI and ends the controller's transition.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UnderWater_Transition : MonoBehaviour {

	Transform mainCameraTransform;
	public Canvas mainCanvas;

	public GameObject underwaterCanvas;
	public Text underwaterText;

	public New_UI_Contoller currentUI;
	public Game_Controller currentGC;
	public Animator newspaperAnimator;
	public Sound soundManager;
	public Transition_Controller currentTC;

	// Use this for initialization
	void Start () {
		mainCameraTransform = Camera.main.transform;

	}
	
	public void StartUnderwater()
	{
		underwaterCanvas.SetActive (true);
		// Only x and y change; z keeps the camera's current depth.
		mainCameraTransform.position = new Vector3 (6.7f, 9.5f, mainCameraTransform.position.z);
		mainCanvas.enabled = false;
		StartCoroutine (underwaterTransition ());
	}

	IEnumerator underwaterTransition()
	{
		underwaterText.text = "World Powers Fight for Undersea Minerals!";
		newspaperAnimator.SetInteger ("Position", 1);
		yield return new WaitForSeconds (0.2f);
		soundManager.playBoost ();
		yield return new WaitForSeconds (1.8f);
		soundManager.playUpgradeSuccess ();
		yield return new WaitForSeconds (2.5f);
		endUnderwater ();
	}

	public void endUnderwater()
	{
		underwaterText.text = string.Empty;
		underwaterCanvas.SetActive (false);
		mainCanvas.enabled = true;
		currentUI.resetAfterTransition (false);
		// Clears doingTransisition so that the controller stops reporting a running scene.
		currentTC.endTransition ();

	}
}
