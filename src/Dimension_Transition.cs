/*
 * Plays the dirt-dimension headline scene. StartDimension shows its canvas, moves the main camera
 * and hides the main canvas, then a coroutine runs the newspaper animation and two sounds.
 * endDimension restores the main canvas, resets the UI and tells Transition_Controller that the
 * scene is over.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Dimension_Transition : MonoBehaviour {

	Transform mainCameraTransform;


	public Canvas mainCanvas;

	public GameObject dimensionCanvas;
	public Text dimensionText;

	public New_UI_Contoller currentUI;
	public Game_Controller currentGC;
	public Animator newspaperAnimator;
	public Sound soundManager;
	public Transition_Controller currentTC;


	// Use this for initialization
	void Start () {
		// Cached only here, so StartDimension needs Start to have run first.
		mainCameraTransform = Camera.main.transform;

	}
	
	public void StartDimension()
	{
		dimensionCanvas.SetActive (true);
		mainCameraTransform.position = new Vector3 (6.7f, 9.5f, mainCameraTransform.position.z);
		mainCanvas.enabled = false;
		StartCoroutine (dimensionTransition ());
	}

	IEnumerator dimensionTransition()
	{
		dimensionText.text = "Portal Opened to Dirt Dimension, Worker Proclaimed King!";
		newspaperAnimator.SetInteger ("Position", 1);
		// The sounds play 0.2 s and 2.0 s after the scene starts, and it closes at 4.5 s.
		yield return new WaitForSeconds (0.2f);
		soundManager.playBoost ();
		yield return new WaitForSeconds (1.8f);
		soundManager.playUpgradeSuccess ();
		yield return new WaitForSeconds (2.5f);
		endDimension ();
	}

	public void endDimension()
	{
		// Returns the newspaper animator to Position 0 before the canvas is hidden.
		newspaperAnimator.SetInteger ("Position", 0);
		dimensionText.text = string.Empty;
		dimensionCanvas.SetActive (false);
		mainCanvas.enabled = true;
		currentUI.resetAfterTransition (false);
		currentTC.endTransition ();


	}
}
