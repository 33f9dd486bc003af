/*
 * Keeps background music going while the saved "Mute" preference is 1: Update starts a random clip
 * whenever the source falls silent and stops it for any other value. startTheme and stopTheme,
 * called from Sound, do the same without checking the preference.
 */
using UnityEngine;

public class Music_Manager : MonoBehaviour {

	public AudioSource currentA;
	public Sound soundManager;

	public AudioClip background1;
	public AudioClip background2;
	public AudioClip background3;

	public void startTheme () {
		if (!currentA.isPlaying) {
			// Random.Range with ints excludes the upper bound, so this yields 0, 1 or 2, one per
			// clip.
			switch (Random.Range (0, 3)) {
			case 0:
				currentA.clip = background1;
				currentA.Play ();
				break;
			case 1:
				currentA.clip = background2;
				currentA.Play ();
				break;
			case 2:
				currentA.clip = background3;
				currentA.Play ();
				break;
			}
			currentA.Play ();
		}
	}

	public void stopTheme () {
		if (currentA.isPlaying) {
			currentA.Stop ();
		}
	}

	void Update () {
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			if (!currentA.isPlaying) {
				switch (Random.Range (0, 3)) {
				case 0:
					currentA.clip = background1;
					currentA.Play ();
					break;
				case 1:
					currentA.clip = background2;
					currentA.Play ();
					break;
				case 2:
					currentA.clip = background3;
					currentA.Play ();
					break;
				}
			}
		}
		else if (currentA.isPlaying) {
			currentA.Stop ();
		}
	}
}
