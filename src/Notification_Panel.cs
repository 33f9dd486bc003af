/*
 * Queues short text notices and shows them one at a time, each with an icon and a faded
 * background. addTextToQueue appends a notice and starts a waiting coroutine. That coroutine shows
 * the front of the queue only when notifying is false, canNotify has been set, and neither the
 * settings menu nor the upgrades menu is open. closeNotify plays the close animation and waits
 * about a second. It then drops the front notice and starts another wait so the next notice can
 * appear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Notification_Panel : MonoBehaviour {

	public Game_Controller currentGC;

	public Text currentNT;
	public Image currentNI;

	/// <summary>
	/// True from the moment a notice is shown until its close wait ends, so only one notice is
	/// shown at a time.
	/// </summary>
	private bool notifying;

	public Animator currentAnimator;

	public bool canNotify;

	public New_UI_Contoller currentNUI;

	public GameObject fadedBlack;

	public Sprite diggerImage;
	public Sprite defaultImage;
	public Sprite mineImage;

	/// <summary>
	/// The front entry is always the notice on show, or the next one to show.
	/// </summary>
	public List<notify> notificationQueue = new List<notify>();

	/// <summary>
	/// notifyImage picks the icon: 0 is default, 1 is digger and 2 is mine.
	/// </summary>
	public struct notify {
		public string notifyText;
		public int notifyImage;
	}

	public void addTextToQueue (string s, int i) {
		notify n = new notify();
		n.notifyText = s;
		n.notifyImage = i;
		notificationQueue.Add (n);
		StartCoroutine (UpdateNotify ());
	}

	public void setCanNotify () {
		canNotify = true;
	}

	IEnumerator UpdateNotify() {
		// Each queued notice has its own waiting coroutine, but the notifying check lets only one
		// of them show a notice.
		while ((!canNotify) || (currentNUI.currentMenu == New_UI_Contoller.activeMenu.settingsMenu) || (currentNUI.currentMenu == New_UI_Contoller.activeMenu.upgradesMenu)) {
			yield return null;
		}
		if ((!notifying) && (notificationQueue.Count > 0)) {
			notifying = true;
			doAnimation();
		}
	}

	void doAnimation () {
		currentNT.text = notificationQueue[0].notifyText;
		// Any other image code leaves the previous sprite in place.
		switch (notificationQueue[0].notifyImage) {
		case 0: currentNI.sprite = defaultImage; break;
		case 1: currentNI.sprite = diggerImage; break;
		case 2: currentNI.sprite = mineImage; break;
		}
		fadedBlack.SetActive (true);
		currentAnimator.SetInteger("Move", 1);
	}

	public void closeNotify () {
		// Only a notice on show closes: the faded background goes at the start of its close, so a
		// second press during the close wait, or a press with none on show, takes no notice away.
		if (notifying && fadedBlack.activeSelf) {
			StartCoroutine (doCloseNotify ());
		}
	}

	IEnumerator doCloseNotify () {
		float f = 0.0f;

		currentAnimator.SetInteger("Move", 2);

		fadedBlack.SetActive (false);
		// Time.deltaTime adds up each frame, so the wait lasts about one second.
		while (f < 1f) {
			f += Time.deltaTime;
			yield return null;
		}

		// The front entry is removed after the wait, so the text stays set during the close
		// animation.
		notificationQueue.Remove(notificationQueue[0]);

		notifying = false;

		StartCoroutine (UpdateNotify ());
	}

}
