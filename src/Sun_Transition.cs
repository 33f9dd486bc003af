/*
 * Plays the sun headline scene when Transition_Controller calls StartSun. The sun canvas replaces
 * the main canvas and the camera moves to a fixed x and y. A coroutine times the newspaper
 * animation and sounds, and after 4.5 seconds endSun restores the main canvas and UI.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Sun_Transition : MonoBehaviour {

	Transform mainCameraTransform;
	public Canvas mainCanvas;

	public GameObject sunCanvas;
	public Text sunText;

	public New_UI_Contoller currentUI;
	public Game_Controller currentGC;
	public Animator newspaperAnimator;
	public Sound soundManager;
	public Transition_Controller currentTC;

	// Use this for initialization
	void Start () {
		// Cached once here, so StartSun needs Start to have run first.
		mainCameraTransform = Camera.main.transform;

	}
	
	public void StartSun()
	{
		sunCanvas.SetActive (true);
		mainCameraTransform.position = new Vector3 (6.7f, 9.5f, mainCameraTransform.position.z);
		mainCanvas.enabled = false;
		StartCoroutine (sunTransition ());
	}

	IEnumerator sunTransition()
	{
		sunText.text = "World Demand for Sun Minerals at all Time High!";
		newspaperAnimator.SetInteger ("Position", 1);
		yield return new WaitForSeconds (0.2f);
		soundManager.playBoost ();
		yield return new WaitForSeconds (1.8f);
		soundManager.playUpgradeSuccess ();
		yield return new WaitForSeconds (2.5f);
		endSun ();
	}

	public void endSun()
	{
		sunText.text = string.Empty;
		sunCanvas.SetActive (false);
		mainCanvas.enabled = true;
		currentUI.resetAfterTransition (false);
		// Clears doingTransisition so that the controller stops reporting a running scene.
		currentTC.endTransition ();

	}
}
