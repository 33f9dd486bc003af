/*
 * Plays the opening dig: a character steps through 48 dirt tiles one at a time, hiding each, then
 * disappears and hands over to Credits.movePolicy after half a second.
 */
using UnityEngine;
using System.Collections;

public class Start_Animation : MonoBehaviour {

	public Transform character;
	public Animator characterAnimator;
	public Transform startDirtObject;
	public bool created;
	public GameObject randomStuff;
	public Credits currentC;
	public Animator shovelAnim;
	int shovelAnimHash;


	Transform[] startDirt = new Transform[48];

	void Start () {
		shovelAnimHash = Animator.StringToHash ("Start");
		// Expects exactly 48 children stored in reverse, so child 47 lands at index 0 and child 0
		// at index 47.
		for (int i = startDirtObject.childCount - 1; i >= 0; i--) {
			startDirt [47 - i] = startDirtObject.GetChild (i);
		}
		created = true;
	}
	public void startAnimation () {

		StartCoroutine (playAnim ());
	}

	IEnumerator playAnim () {
		float t = 0;
		for (int i = 0; i < startDirt.Length; i++) {
			character.position = startDirt [i].position;
			characterAnimator.SetTrigger ("dig");
			startDirt [i].gameObject.SetActive (false);
			// Turns the character around at i = 6, 12, up to 42; the shovel trigger fires once at
			// i = 24.
			if (i != 0 && i % 6 == 0) {
				character.transform.Rotate (0, 180, 0);
			}
			if (i == startDirt.Length / 2) {
				shovelAnim.SetTrigger (shovelAnimHash);
			}
			t = 0;
			while (t < 0.05f) {
				t += Time.deltaTime;
				yield return null;
			}
		}

		t = 0;
		character.gameObject.SetActive (false);
		while (t < 0.5f) {
			t += Time.deltaTime;
			yield return null;
		}
		currentC.movePolicy ();
	}
	public void deleteStartAnimation () {
		Destroy (randomStuff);
		Destroy (this.gameObject);
	}
}
