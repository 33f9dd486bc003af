using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

/// <summary>
/// Settings screen: frame counter toggle, max-block limit and company name, each confirmed through
/// the announcement panel.
/// </summary>
public class Settings_Manager : MonoBehaviour {

	public Extras_Manager currentEM;
	public Text currentIFT; //CurrentInputFieldText
	public Game_Controller currentGC;
	public Announcement_Panel currentAP;
	public InputField currentIPF; // Current Input Field
	int previousMb;
	public Toggle currentFPST;

	public InputField companyNameInputField;


	void Start () {
		// Only a stored 1 turns the toggle on; a missing key reads as 0 and leaves the toggle as
		// set in the scene.
		if (PlayerPrefs.GetInt ("FPS") == 1) {
			currentFPST.isOn = true;
		}
	}

	/// <summary>
	/// Remembers the value so a rejected entry in textChanged can restore it; "n0" adds digit
	/// grouping, e.g. 12000 shows as "12,000".
	/// </summary>
	public void setBlocks (int b) {
		previousMb = b;
		currentIPF.text = b.ToString ("n0");
	}


	public void textChanged () {
		int m_i;
		// Reads the grouping that setBlocks writes ("12,000"); text that is no number reads as 0.
		int.TryParse (currentIFT.text, NumberStyles.Integer | NumberStyles.AllowThousands, null, out m_i);
		// Zero, negatives and text that is no number are refused: the field reverts to the last
		// accepted value and the limit is not passed on.
		if (m_i < 1) {
			currentIPF.text = previousMb.ToString ("n0");
			currentAP.addAnnouncement ("Value less than 1!");
		}
		else {
			previousMb = m_i;
			currentAP.addAnnouncement ("Max blocks set at " + m_i.ToString ("n0") + "!" );
			currentGC.setMaxBlocks (m_i);


		}
	}




	public void fpsToggleChanged () {
		if (currentFPST.isOn) {
			// Saved at once so the choice survives the app closing without a normal exit.
			PlayerPrefs.SetInt ("FPS", 1);
			PlayerPrefs.Save ();
		} else {
			PlayerPrefs.SetInt ("FPS", 0);
			PlayerPrefs.Save ();
		}
	}

	public void setCompanyInputString (string s) {
		if (companyNameInputField != null) {
			companyNameInputField.text = s;
		} else {
			Debug.Log ("UH OH");
		}
	}

	public void setCompanyName () {
		Debug.Log (companyNameInputField.text);
		currentEM.setCompanyName (companyNameInputField.text);
		currentAP.addAnnouncement ("Company name set!");
	}
}
