/*
 * Shows one tutorial message panel at a time and passes button presses on to Tutorial_Controller.
 * setNewtutorialMessage stores the tutorial type, button action, close flag and start-game flag,
 * and hides all buttons. It then shows both canvas groups and calls textDelay, which writes the
 * full message at once and turns on either the continue button or the two option buttons.
 * buttonClicked uses the stored type and action to choose one controller step. The option handlers
 * act only for the main tutorial. Each new message replaces the stored state, so a click always
 * follows the latest message.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial_Message : MonoBehaviour {

	[Header("Script Accessors")]
	public Tutorial_Controller currentTC;
	public Sound currentS;

	[Space(10)]
	[Header("UI Variables")]
	public CanvasGroup tutorialMessageGroup;
	public CanvasGroup tutorialGroup;
	public GameObject continueButtonObject;
	public GameObject button1Object;
	public GameObject button2Object;
	/// <summary>
	/// Chooses which buttons textDelay turns on.
	/// </summary>
	public buttonType currentBT;
	public buttonActions currentBA;
	public tutorialType currentTT;
	/// <summary>
	/// When true, any button press hides both groups before the controller is called.
	/// </summary>
	public bool closeAfterMessage;
	private bool startGameNow;

	private string tutorialMessage;

	[Space(10)]
	[Header("Text Animation Variables")]
	public char[] splitMessage;
	public string newString;
	public string fullString;

	[Space(10)]
	[Header("Object Variables")]
	public Text mainMessageText;
	public Text buttonMessageText;
	public Text button1MessageText;
	public Text button2MessageText;

	[Space(10)]
	[Header("Animation Variables")]
	public Animator scientistFace;
	/// <summary>
	/// Set in OnEnable, so SetBool gets a valid hash only after the object has been enabled.
	/// </summary>
	private int scientistAnimHash;

	[Space(10)]
	[Header("Sounds")]
	public AudioSource scienceAudio;
	public AudioClip map;

	public Sprite muted;
	public Sprite unMuted;
	public Image muteButton;

	private void OnEnable () {
		scientistAnimHash = Animator.StringToHash ("Talking");
	}

	/// <summary>
	/// Changes only the mute button's sprite; no audio setting is touched here.
	/// </summary>
	public void soundOnOff (bool soundOn) {
		if (soundOn){
			muteButton.sprite = unMuted;
		}
		else{
			muteButton.sprite = muted;
		}
	}

	/// <summary>
	/// sG is kept and passed on only through the main_End action.
	/// </summary>
	public void setNewtutorialMessage (string main_Message, string button1_Message, string button2_message, buttonType bT, buttonActions bA, tutorialType tT, bool closeAfter, bool sG) {
		tutorialMessage = main_Message;
		startGameNow = sG;

		closeAfterMessage = closeAfter;

		currentTT = tT;
		currentBA = bA;

		// All buttons are hidden first, so buttons from the previous message do not stay visible
		// alongside the new ones.
		button1Object.SetActive (false);
		button2Object.SetActive (false);
		continueButtonObject.SetActive (false);

		splitMessage = main_Message.ToCharArray();
		currentBT = bT;
		// The continue button shares button1_Message with the first option button.
		buttonMessageText.text = button1_Message;
		button1MessageText.text = button1_Message;
		button2MessageText.text = button2_message;
		setGroupActive (true, tutorialGroup);
		setGroupActive (true, tutorialMessageGroup);
		textDelay ();
	}

	/// <summary>
	/// Shows the whole message at once. one_button turns on the continue button, and two_button
	/// turns on both option buttons.
	/// </summary>
	private void textDelay () {
		scientistFace.SetBool (scientistAnimHash, true);
		mainMessageText.text = tutorialMessage;
		if (currentBT == buttonType.one_button) {
			continueButtonObject.SetActive (true);
		} else if (currentBT == buttonType.two_button) {
			button1Object.SetActive (true);
			button2Object.SetActive (true);
		}

		scientistFace.SetBool (scientistAnimHash, false);
		newString = string.Empty;
	}

	public void closeTutorial () {
		setGroupActive (false, tutorialGroup);
		setGroupActive (false, tutorialMessageGroup);
	}

	/// <summary>
	/// Alpha, interactable and blocksRaycasts change together, so a hidden group also stops
	/// catching clicks.
	/// </summary>
	private void setGroupActive (bool yesno, CanvasGroup g) {
		if (yesno) {
			g.blocksRaycasts = true;
			g.interactable = true;
			g.alpha = 1;
		} else {
			g.blocksRaycasts = false;
			g.interactable = false;
			g.alpha = 0;
		}
	}

	/// <summary>
	/// Random.Range with floats gives a pitch from 1 to 2 inclusive; the clip plays at half volume.
	/// </summary>
	public void playMap(){
		scienceAudio.pitch = Random.Range (1f, 2f);
		scienceAudio.PlayOneShot (map, 0.5f);
	}

	/// <summary>
	/// Closing happens before the controller is called, so a message the controller opens during
	/// that call stays visible.
	/// </summary>
	public void buttonClicked () {
		if (closeAfterMessage) {
			closeTutorial ();
		}
		// A type and action pair with no case does nothing, for example any _Option action or
		// research_Action.
		switch (currentTT) {
		case tutorialType.main:
			switch (currentBA) {
			case buttonActions.main_Next:
				currentTC.mainTutorialNext ();
				break;
			case buttonActions.main_Action:
				currentTC.mainTutorialAction ();
				break;
			case buttonActions.main_End:
				currentTC.mainTutorialEnd (startGameNow);
				break;
			}
            break;

		case tutorialType.contract:
			switch (currentBA) {
			case buttonActions.contract_Next:
				currentTC.contractsTutorialNext ();
				break;
			case buttonActions.contract_Action:
				currentTC.contractsTutorialAction ();
				break;
			case buttonActions.contract_End:
				currentTC.contractsTutotialEnd ();
				break;
			}
            break;

		case tutorialType.achievement:
			switch (currentBA) {
			case buttonActions.achievement_Next:
				currentTC.achievementsTutorialNext ();
				break;
			case buttonActions.achievement_Action:
				currentTC.achievementsTutorialAction ();
				break;
			case buttonActions.achievement_End:
				currentTC.achievementsTutotialEnd ();
				break;
			}
            break;

		case tutorialType.quarry:
			switch (currentBA) {
			case buttonActions.quarry_Next:
				currentTC.quarryTutorialNext ();
				break;
			case buttonActions.quarry_Action:
				currentTC.quarryTutorialAction ();
				break;
			case buttonActions.quarry_End:
				currentTC.quarryTutorialEnd ();
				break;
			}
            break;
		// The research and generator tutorials have only Next and End steps.
		case tutorialType.research:
			switch (currentBA) {
			case buttonActions.research_Next:
				currentTC.researchTutorialNext ();
				break;
			case buttonActions.research_End:
				currentTC.researchTutorialEnd ();
				break;
			}
            break;

		case tutorialType.crates:
			switch (currentBA) {
			case buttonActions.crates_Next:
				currentTC.itemCrateTutorialNext ();
				break;
			case buttonActions.crates_Action:
				currentTC.itemCrateTutorialAction ();
				break;
			case buttonActions.crates_End:
				currentTC.itemCrateTutorialEnd ();
				break;
			}
            break;

		case tutorialType.generator:
			switch (currentBA) {
			case buttonActions.generator_Next:
				currentTC.generatorTutorialNext ();
				break;
			case buttonActions.generator_End:
				currentTC.generatorTutorialEnd ();
				break;
			}
            break;

		case tutorialType.energy:
			switch (currentBA) {
			case buttonActions.energy_Next:
				currentTC.energyTutorialNext ();
				break;
			case buttonActions.energy_Action:
				currentTC.energyTutorialAction ();
				break;
			case buttonActions.energy_End:
				currentTC.energyTutorialEnd ();
				break;
			}
            break;
		}
	}

	/// <summary>
	/// Only the main tutorial reacts; it gets option 0, and the second button gets option 1.
	/// </summary>
	public void option1Clicked () {
		if (closeAfterMessage) {
			closeTutorial ();
		}
		switch (currentTT) {
		case tutorialType.main:
			currentTC.mainTutorialOption (0);
			break;
		}
	}

	public void option2Clicked () {
		if (closeAfterMessage) {
			closeTutorial ();
		}
		switch (currentTT) {
		case tutorialType.main:
			currentTC.mainTutorialOption (1);
			break;
		}
	}

	/// <summary>
	/// two_button is the first value, so a field left unset holds two_button.
	/// </summary>
	public enum buttonType {
		two_button,
		one_button
	}

	/// <summary>
	/// The _Option values never match a case in buttonClicked; option choices go through
	/// option1Clicked and option2Clicked.
	/// </summary>
	public enum buttonActions {
		main_Next,
		main_Action,
		main_Option,
		main_End,
		contract_Next,
		contract_Action,
		contract_Option,
		contract_End,
		quarry_Next,
		quarry_Action,
		quarry_Option,
		quarry_End,
		research_Next,
		research_Action,
		research_Option,
		research_End,
		crates_Next,
		crates_Action,
		crates_Option,
		crates_End,
		generator_Next,
		generator_Action,
		generator_Option,
		generator_End,
		achievement_Next,
		achievement_Action,
		achievement_Option,
		achievement_End,
		energy_Next,
		energy_Action,
		energy_Option,
		energy_End
	}

	/// <summary>
	/// Chooses which controller step family buttonClicked dispatches to.
	/// </summary>
	public enum tutorialType {
		main,
		contract,
		achievement,
		generator,
		quarry,
		research,
		crates,
		energy,
	}

}
