/*
 * Queues one of four headline scenes until the game is ready to show it. Each public trigger sets
 * transistioning and starts waitForGame with a land code, and any trigger is ignored while a
 * request waits. doingTransisition stays true from the scene's start until its class calls
 * endTransition.
 */
using UnityEngine;
using System.Collections;

public class Transition_Controller : MonoBehaviour {

	public Game_Controller currentGC;

	public Moon_Transition currentMT;
	public UnderWater_Transition currentUT;
	public Sun_Transition currentST;
	public Dimension_Transition currentDT;
	public Notification_Panel currentNP;
	public Announcement_Panel currentAP;

	public bool transistioning;
	public bool doingTransisition;




	public void trasitionMoon()
	{
		if (!transistioning) {
			transistioning = true;
			StartCoroutine (waitForGame (0));
		}
	}

	public void transitionUnderwater()
	{
		if (!transistioning) {
			transistioning = true;
			StartCoroutine (waitForGame (1));
		}
	}

	public void transitionSun()
	{
		if (!transistioning) {
			transistioning = true;
			StartCoroutine (waitForGame (2));
		}
	}

	public void transisionDirtDimension()
	{
		if (!transistioning) {
			transistioning = true;
			StartCoroutine (waitForGame (3));
		}
	}

	IEnumerator waitForGame(int land)
	{
		// Checks once per frame until tapToContinue is set and both the notification and
		// announcement queues are empty.
		while (!currentGC.tapToContinue || (currentNP.notificationQueue.Count > 0 || currentAP.announceQueue.Count > 0)) {
			yield return null;
		}
		doingTransisition = true;
		switch (land) {
		case 0:
			currentMT.StartMoon ();
			break;
		case 1:
			currentUT.StartUnderwater ();
			break;
		case 2:
			currentST.StartSun ();
			break;
		case 3:
			currentDT.StartDimension ();
			break;
		}
		// Cleared only after the scene starts, so a new request may be queued while it plays.
		transistioning = false;
	}

	public void endTransition(){
		doingTransisition = false;
	}

}
