/*
 * Runs the opening loading screen: it waits for the start animation, a minimum display time, save
 * loading and policy acceptance, then hands control to either the main tutorial or the game. Start
 * reads the saved EULA flag and asks the tutorial controller to check its variables, and
 * beginCreditsAterTutorialLoad starts creditsTime. The UI button handlers set policyAccepted and
 * canConfirm, which creditsTime polls each frame. The present screen is shown only while
 * presentOpened is false when creditsTime reaches that check.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/* 
 *  Credits controls the intial loading scene
 *  
 */

public class Credits : MonoBehaviour {
    public Game_Controller currentGC;
    public Save_Load currentSL;
    public Texture2D cursorT;
    public Sound currentSound;
    public Start_Animation currentSA;
    /// <summary>
    /// Set from the saved EULA flag, or by acceptPolicy and continueFromEULAScreen; creditsTime
    /// stays in its wait loop until it is true.
    /// </summary>
    bool policyAccepted;
    public GameObject darkenPanel;
    public GameObject privacyPolicy;
    /// <summary>
    /// True only if currentToggle was on at the last confirm call; otherwise acceptPolicy refuses
    /// and plays the fail sound.
    /// </summary>
    bool canConfirm;
    public Toggle currentToggle;
    public Sprite continueGrey;
    public Sprite continueGreen;
    public Image continueButton;
    public Tutorial_Controller currentTC;
    public Item_Manager currentIM;
    public CanvasGroup presentGroup;
    /// <summary>
    /// When false, creditsTime shows the present screen, and waitPresent holds the hand-off until
    /// endPresent sets it.
    /// </summary>
    bool presentOpened;
    bool presentAnimStarted;
    public Animator presentAnimator;
    /// <summary>
    /// Animator parameter hashes for the Open and Wiggle triggers, filled in Start before any
    /// trigger is fired.
    /// </summary>
    int presentHash;
    int wiggleHash;
    public GameObject presentParent;
    public GameObject endButton;

    public Text loadingText;

    public GameObject start1;
    public GameObject start2;

    public GameObject privacyPolicyUpdate;
    public GameObject EULAMessage;
    public Toggle EULAPrivacyPolicyToggle;
    public Button EULAContinueButton;


    public void Start ()
    {
        EULAPrivacyPolicyToggle.onValueChanged.AddListener(delegate {
            EULAPrivacyToggleValueChanged(EULAPrivacyPolicyToggle);
        });

        presentHash = Animator.StringToHash("Open");
        wiggleHash = Animator.StringToHash("Wiggle");

        // This setting is global, so it stays in force after this scene until something sets it
        // back.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // A saved EULA value of 1 skips the EULA wait; an unset key reads as 0.
        if (PlayerPrefs.GetInt("EULA") == 1)
        {
            policyAccepted = true;
        }

        // While this stays true, creditsTime skips the present screen and goes straight to the
        // tutorial or the game.
        presentOpened = true;

        currentTC.checkTutorialVarsOnStart();
        
    }
    public void beginCreditsAterTutorialLoad()
    {
        StartCoroutine(creditsTime());
    }

    private void Update()
    {
        // Only the first touch, in the frame it begins, on a selected object tagged Present opens
        // it. presentAnimStarted stops the trigger from firing again.
        if (presentAnimStarted == false && Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began && EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.tag == "Present")
            {
                doPresentAnimation();
            }
        }
    }
    public void doPresentAnimation()
    {
        currentSound.playLandOnItem();
        presentAnimStarted = true;
        presentAnimator.SetTrigger(presentHash);
    }
    public void presentPressed()
    {
        endButton.SetActive(true);
    }

    public void endPresent()
    {
        currentSound.playTutorialArrow();
        presentOpened = true;
        // Grants 30 crates and saves the present key, so creditsTime skips the present on later
        // launches.
        currentIM.addCrateMultiple(30, false);
        PlayerPrefs.SetInt("Present2017", 1);
        PlayerPrefs.Save();
        presentGroup.alpha = 0;
        presentGroup.interactable = false;
        presentGroup.blocksRaycasts = false;

    }

    IEnumerator waitPresent()
    {
        // Polls once per frame until endPresent marks the present opened; the hand-off after the
        // loop matches the else branch of creditsTime.
        while (presentOpened == false)
        {
            yield return null;
        }

        Destroy(darkenPanel);

        if (currentTC.checkMainTutorial() == false)
        {
            Destroy(start1);
            Destroy(start2);
            currentTC.startMainTutorial();
        }
        else
        {
            Destroy(start1);
            Destroy(start2); 
            StartCoroutine(currentGC.startGameWithoutTutorial());
        }

    }

    public void confirm()
    {
        if (currentToggle.isOn == true)
        {
            canConfirm = true;
            continueButton.sprite = continueGreen;        
        }
        else
        {
            canConfirm = false;
            continueButton.sprite = continueGrey;
        }
    }

    IEnumerator creditsTime()
    {
        float i = 0;
        while (currentSA.created == false)
        {
            yield return null;
        }

        currentSA.startAnimation();

        // Exits only after at least 6 seconds, once the save has loaded and the policy is
        // accepted. For example, an accept at 10 seconds ends the wait at about 10 seconds, while
        // an accept at 2 seconds still waits until 6.
        while (i < 6 || currentSL.isLoading || !policyAccepted)
        {
            i += Time.deltaTime;
            yield return null;
        }
        
        // Writes and saves only when the stored value differs, so later launches only read the
        // key.
        if (PlayerPrefs.GetInt("Policy") != 2)
        {
            PlayerPrefs.SetInt("Policy", 2);
            PlayerPrefs.Save();
        }
        Destroy(privacyPolicy);
        // A saved present key overrides presentOpened, so once the present has been opened and
        // saved it is not shown again.
        if (PlayerPrefs.GetInt("Present2017") == 1)
        {
            presentOpened = true;
        }
        if (presentOpened == false)
        {
            loadingText.enabled = false;
            presentGroup.alpha = 1;
            presentGroup.interactable = true;
            presentGroup.blocksRaycasts = true;
            presentAnimator.SetTrigger(wiggleHash);
            StartCoroutine(waitPresent());
        }
        else
        {
            Destroy(darkenPanel);
            if (currentTC.checkMainTutorial() == false)
            {
                Destroy(start1);
                Destroy(start2);
                currentTC.startMainTutorial();
            }
            else
            {
                Destroy(start1);
                Destroy(start2);
                StartCoroutine(currentGC.startGameWithoutTutorial());
            }
        }
    }
    /// <summary>
    /// Removes the start animation first, which the hand-off in creditsTime does not do.
    /// </summary>
    public void startGameFromTut()
    {
        currentSA.deleteStartAnimation();
        StartCoroutine(currentGC.startGameWithoutTutorial());
    }

    public void acceptPolicy()
    {
        if (canConfirm)
        {
            // With the present still to show, the loading text comes back and the darken panel
            // stays up behind it.
            if (presentOpened == false)
            {
                loadingText.enabled = true;
            }
                
            policyAccepted = true;
            if (presentOpened == true)
            {
                darkenPanel.SetActive(false);
            }
            privacyPolicy.SetActive(false);
            currentSound.playTutorialArrow();
        }
        else
        {
            currentSound.playUpgradeFail();
        }
        
    }

    /// <summary>
    /// Shows the EULA message only while the policy is not yet accepted.
    /// </summary>
    public void movePolicy()
    {

        if (policyAccepted == false)
        {
            EULAMessage.SetActive(true);
        }
    }

    public void openWebpage()
    {
        Application.OpenURL("http://studio.example/?page_id=127");
    }

    public void openEULA()
    {
        Application.OpenURL("http://studio.example/dirt-inc-eula/");
    }

    /// <summary>
    /// Keeps the EULA continue button usable only while its toggle is on.
    /// </summary>
    public void EULAPrivacyToggleValueChanged(Toggle change)
    {
        if (change.isOn)
        {
            EULAContinueButton.interactable = true;
        }
        else
        {
            EULAContinueButton.interactable = false;
        }
    }

    /// <summary>
    /// Saves the EULA flag, so Start treats the policy as accepted on later launches.
    /// </summary>
    public void continueFromEULAScreen()
    {
        EULAMessage.SetActive(false);
        policyAccepted = true;
        PlayerPrefs.SetInt("EULA", 1);
        PlayerPrefs.Save();
    }

}
