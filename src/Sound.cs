/*
 * Plays the game's sound effects and switches the music, all keyed on the "Mute" preference, where
 * 1 means sound is on and 0 means off. The toggle writes that preference, tells the tutorial
 * message and starts or stops the theme through Music_Manager. Each effect method reads the
 * preference again at play time, so a change takes effect on the next call. Every effect goes
 * through one AudioSource as a one-shot, which lets effects overlap.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sound : MonoBehaviour {

	public AudioClip upgradeSuccess;
	public AudioClip upgradeFail;
	public AudioClip tutorialArrow;
	public AudioClip boost;
	public AudioClip achievement;
	public AudioClip cometEntrance;
	public AudioClip crateOpen;
	public AudioClip gnomeLand;
	public AudioClip gnomeThrow;
	public AudioClip landOnItem;
	public AudioClip laserCharge;
	public AudioClip laserMain;
	public AudioClip laserStart;
	public AudioClip quarryBoost;
	public AudioClip sliderClick;
	public AudioClip tapGuyEnd;
	public AudioClip tapGuyMain;
	public AudioClip gnomeLeave;

	public AudioSource backgroundAS;

	public Music_Manager currentMM;

	public Toggle soundT;

	public Tutorial_Message currentTM;

	public AudioSource currentAS;

	void Start () {
		// An unset preference reads as 0, so sound starts off until the toggle is turned on; the
		// toggle is only set here for the off case and otherwise keeps its scene value.
		if (PlayerPrefs.GetInt ("Mute") == 0) {
			soundT.isOn = false;
			currentTM.soundOnOff (soundT.isOn);
		} else {
			currentMM.startTheme ();
			currentTM.soundOnOff (soundT.isOn);
		}
	}

	/// <summary>
	/// Flips the toggle and then applies the new state through toggleChanged, so the preference,
	/// tutorial message and music follow it.
	/// </summary>
	public void toggleSoundFromtutorial () {
		if (soundT.isOn) {
			soundT.isOn = false;
			toggleChanged ();
		} else {
			soundT.isOn = true;
			toggleChanged ();
		}
	}

	/// <summary>
	/// Turning the toggle on stores 1 and starts the theme; off stores 0 and stops it. Save writes
	/// at once so the choice survives a quit.
	/// </summary>
	public void toggleChanged () {
		if (soundT.isOn) {
			PlayerPrefs.SetInt ("Mute", 1);
			PlayerPrefs.Save ();
			currentTM.soundOnOff (soundT.isOn);
			currentMM.startTheme ();
		} else {
			PlayerPrefs.SetInt ("Mute", 0);
			PlayerPrefs.Save ();
			currentTM.soundOnOff (soundT.isOn);
			currentMM.stopTheme ();
		}
	}

	public void muteSound () {
	}

	public void playUpgradeSuccess () {
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			currentAS.PlayOneShot (upgradeSuccess, 0.25f);
		}
	}

	public void playUpgradeFail () {
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			currentAS.PlayOneShot (upgradeFail, 0.25f);
		}
	}

	public void playTutorialArrow () {
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			currentAS.PlayOneShot (tutorialArrow, 0.25f);
		}
	}

	public void playBoost () {
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			currentAS.PlayOneShot (boost, 0.25f);
		}
	}

	public void playAchivement () {
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			currentAS.PlayOneShot (achievement, 0.5f);
		}
	}

	public void playCometEntrance () {
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			currentAS.PlayOneShot (cometEntrance, 0.75f);
		}
	}

	public void playCrateOpen () {
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			currentAS.PlayOneShot (crateOpen, 0.5f);
		}
	}

	public void playGnomeLand () {
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			currentAS.PlayOneShot (gnomeLand, 0.75f);
		}
	}

	public void playGnomeLeave () {
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			currentAS.PlayOneShot (gnomeLeave, 0.9f);
		}
	}

	public void playGnomeThrow () {
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			// Volume scales above 1, as here and for the laser and quarry clips, make the clip
			// louder than the source volume.
			currentAS.PlayOneShot (gnomeThrow, 1.25f);
		}
	}

	public void playLandOnItem () {
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			currentAS.PlayOneShot (landOnItem, 0.5f);
		}
	}

	public void playLaserCharge () {
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			currentAS.PlayOneShot (laserCharge, 1.25f);
		}
	}

	public void playLaserMain () {
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			currentAS.PlayOneShot (laserMain, 1.75f);
		}
	}

	/// <summary>
	/// Stop on this source also cuts off every one-shot still playing on it, not just the latest.
	/// </summary>
	public void stopCurrent () {
		currentAS.Stop ();
	}

	public void playLaserStart () {
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			currentAS.PlayOneShot (laserStart, 1.25f);
		}
	}

	public void playQuaryBoost () {
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			currentAS.PlayOneShot (quarryBoost, 1.75f);
		}
	}

	public void playsliderClick () {
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			currentAS.PlayOneShot (sliderClick, 0.5f);
		}
	}

	public void playTapGuyEnd () {
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			currentAS.PlayOneShot (tapGuyEnd, 0.75f);
		}
	}

	public void playTapGuyMain () {
		if (PlayerPrefs.GetInt ("Mute") == 1) {
			currentAS.PlayOneShot (tapGuyMain, 0.75f);
		}
	}







}
