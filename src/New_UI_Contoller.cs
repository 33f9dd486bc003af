/*
 * Switches the game's screens and menus by turning Unity canvases, GraphicRaycasters and
 * CanvasGroups on and off, and records where the player is in two fields: currentScreen for the
 * full screen the camera shows and currentMenu for the overlay open on top of it, with
 * currentState for the settings sub-page. The public open, close and moveTo methods each hide what
 * they replace before enabling their own target, and then hand the camera move to the matching
 * controller. Update reads the same state every frame to collapse open side tabs on a tap, to step
 * back one level on Escape, and to show or hide the background canvas. The check*Tutorial methods
 * lock or unlock buttons from the stages stored in currentTC.currentSave. The glow methods keep
 * parent tab highlights in step with their child buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Almost every field is an inspector-assigned reference, and no method here null-checks them, so
/// each field used by a method that runs must be set in the scene.
/// </summary>
public class New_UI_Contoller : MonoBehaviour
{
    /// <summary>
    /// Settings sub-page now shown. openGroup writes it and closeSettingsMenu reads it to decide
    /// whether Close leaves the settings menu (options) or steps back one page.
    /// </summary>
    public settingsState currentState;

    [Header("Script Accessors")]
    public Extras_Manager currentEM;
    public Game_Controller currentGC;
    public Generator_Manager currentGM;
    public Mine_Controller currentMC;
    public Upgrades currentU;
    public Percentage_Upgrades currentPU;
    public Research_Lab_Manager currentRLM;
    public Scroll_Items currentSM;
    public Achievement_Controller currentAC;
    public Contract_Controller currentCC;
    public Energy_Controller currentEC;
    public Tutorial_Controller currentTC;
    public Item_Manager currentIM;
    public Statistics currentS;
    public Transition_Controller currentTransistionC;
    public Save_Load currentSL;
    public Credits currentCredits;

    [Space(10)]
    [Header("Canvas Groups (Upgrades)")]
    public CanvasGroup allU;

    [Space(10)]
    [Header("Canvas Groups (Settings)")]
    public CanvasGroup allS;

    [Space(10)]
    [Header("Canvas Groups Energy")]
    public CanvasGroup energyMain;
    public CanvasGroup energySub;

    [Space(10)]
    [Header("Upgrade Tabs")]
    public Sprite tabActive;
    public Sprite tabInactive;

    [Space(10)]
    [Header("Close Button")]
    public Text closeButtonText;

    [Space(10)]
    [Header("Main Tabs")]
    public CanvasGroup upgradesMainGroup;
    public CanvasGroup settingsMainGroup;
    public CanvasGroup upgradesButtonsGroup;
    public CanvasGroup settingsButtonsGroup;

    [Space(10)]
    [Header("Screen Canvases")]
    public Canvas quarryCanvas;
    public Canvas researchCanvas;
    public Canvas itemScrollerCanvas;
    public Canvas itemEquipCanvas;
    public Canvas achievementCanvas;
    public Canvas contractCanvas;
    public Canvas skinsCanvas;
    public Canvas backgroundCanvas;

    [Space(10)]
    [Header("Home Button")]
    public Sprite homeButtonReplaceSprite;
    public Text homeButtonText;
    public Image homeButtonImage;
    public Sprite homeButtonDefaultSprite;

    [Space(10)]
    [Header("Canvas Groups (Skins)")]
    public CanvasGroup skinsMainGroup;
    public CanvasGroup adsLoadingGroup;
    public CanvasGroup adsFailedGroup;
    public CanvasGroup adsCompleteGroup;
    public CanvasGroup nameCompanyGroup;

    [Space(10)]
    [Header("Tab/Button Glow")]
    public Image settingsGlow;
    public Image upgradesGlow;
    public Image crateGlow;
    public Image achievementsGlow;
    public Image contractsGlow;

    [Space(10)]
    [Header("Tutorial Buttons")]
    public Button quarryButtonTutorial;
    public Button researchButtonTutorial;
    public Button cratesButtonTutorial;
    public Button settingsButtonTutorial;
    public Button closeButtonTutorial;

    public Button tab2Tutorial;
    public Button tab3Tutorial;
    public Button tab4Tutorial;

    public Button upgrade2Tutorial;
    public Button upgrade3Tutorial;
    public Button upgrade4Tutorial;
    public Button upgrade5Tutorial;

    public Button upgradesTabTutorial;
    public Button settingsInTabButtonTutorial;
    public Button achievementsButtonTutorial;
    public Button equipmentButtonTutorial;
    public Button contractsbuttonTutorial;

    public Button quarryUpgrade2Tutorial;
    public Button quarryUpgrade3Tutorial;
    public Button quarryUpgrade4Tutorial;
    public Button quarryUpgrade5Tutorial;
    public Button quarryUpgrade6Tutorial;
    public Button upgradesInTabButtonTutorial;

    public Button viewItemsButtonTutorial;
    public Button openCratesButtonTutorial;
    public Button itemsBackButtonTutorial;
    public Button itemsSellButtonTutorial;
    public Button itemsSellAllButtonTutorial;
    public Button toolButtonTutorial;
    public Button glovesButtonTutorial;
    public Button chestButtonTutorial;
    public Button bootsButtonTutorial;

    public Button energyTabButtonTutorial;

    [Space(10)]
    [Header("Raycasters")]
    public GraphicRaycaster quarryCanvasRays;
    public GraphicRaycaster researchCanvasRays;
    public GraphicRaycaster itemScrollerCanvasRays;
    public GraphicRaycaster itemEquipCanvasRays;
    public GraphicRaycaster achievementCanvasRays;
    public GraphicRaycaster contractCanvasRays;
    public GraphicRaycaster skinsCanvasRays;

    [Space(10)]
    [Header("Too Long Text Vars")]
    public Text hintsText;
    public string hints1;
    public string hints2;
    public string hints3;
    public int hintsPage;
    public Button hintsBackButton;
    public Button hintsNextButton;

    /// <summary>
    /// Number-names pager with two pages, values1 and values2, using the same Back/Next layout as
    /// the hints pager.
    /// </summary>
    public Text valuesText;
    public string values1;
    public string values2;

    /// <summary>
    /// Current number-names page, 0 or 1. It is changed only through changeValues and closeValues.
    /// </summary>
    int valuesPage;
    public Button valuesBackButton;
    public Button valuesNextButton;

    /// <summary>
    /// The full screen now showing. resetAfterTransition uses it to send the camera back there
    /// after a menu closes, and Update treats main with no menu as the top level.
    /// </summary>
    public activeScreen currentScreen;
    /// <summary>
    /// The overlay open on top of the screen. Update's Escape handler and background logic branch
    /// on it, and showMainTabs resets it to none.
    /// </summary>
    public activeMenu currentMenu;

    /// <summary>
    /// upgradesTab, settingsTab and energyTab are the expanded side tabs, while upgradesMenu and
    /// settingsMenu are the full menus. The items values are submenus closed through currentIM.
    /// advertSkins and advertContracts make the Escape handler do nothing.
    /// </summary>
    public enum activeMenu { none, upgradesTab, upgradesMenu, settingsTab, settingsMenu, energyTab, itemsEquip, itemsSell, itemsSellAll, advertSkins, advertContracts, nameCompany }
    public enum activeScreen { main, quarry, crates, items, skins, contracts, achievements, research }

    #region Canvases

    /// <summary>
    /// Six upgrade pages serve four tabs. changeTab shows page 1 for tab 0 and page 2 for tab 1,
    /// page 3 or 5 for tab 2, and page 4 or 6 for tab 3, each with its matching raycaster.
    /// </summary>
    public Canvas upgradeCanvasPage1, upgradeCanvasPage2, upgradeCanvasPage3, upgradeCanvasPage4, upgradeCanvasPage5, upgradeCanvasPage6;
    public GraphicRaycaster upgradeCanvasPage1Rays, upgradeCanvasPage2Rays, upgradeCanvasPage3Rays, upgradeCanvasPage4Rays, upgradeCanvasPage5Rays, upgradeCanvasPage6Rays;

    /// <summary>
    /// Enabled only by moveToQuarry. resetAllCanvases hides them, so moveQuarryNoTabs leaves them
    /// off.
    /// </summary>
    public Canvas mineBarCanvas;
    public Canvas mineTextCanvas;

    /// <summary>
    /// Ten settings sub-pages, each paired with the raycaster of the same name below. For the cases
    /// that switch canvases, openGroup enables one pair and disables the other nine.
    /// </summary>
    public Canvas SettingsSubOptionsCanvas;
    public Canvas SettingsSubGameSettingsCanvas;
    public Canvas SettingsSubGameValuesCanvas;
    public Canvas SettingsSubBackupConfirmCanvas;
    public Canvas SettingsSubBackupCanvas;
    public Canvas SettingsSubPrestigeCanvas;
    public Canvas SettingsSubPrestigeConfirmCanvas;
    public Canvas SettingsSubCreditsCanvas;
    public Canvas SettingsSubStatisticsCanvas;
    public Canvas SettingsSubHintsCanvas;

    public GraphicRaycaster SettingsSubOptionsRays;
    public GraphicRaycaster SettingsSubGameSettingsRays;
    public GraphicRaycaster SettingsSubGameValuesRays;
    public GraphicRaycaster SettingsSubBackupConfirmRays;
    public GraphicRaycaster SettingsSubBackupRays;
    public GraphicRaycaster SettingsSubPrestigeRays;
    public GraphicRaycaster SettingsSubPrestigeConfirmRays;
    public GraphicRaycaster SettingsSubCreditsRays;
    public GraphicRaycaster SettingsSubStatisticsRays;
    public GraphicRaycaster SettingsSubHintsRays;

    /// <summary>
    /// Root canvases of the two full menus. The open and close helpers and resetAllCanvases switch
    /// each root together with its raycaster.
    /// </summary>
    public Canvas upgradesMainCanvas;
    public Canvas settingsMainCanvas;
    public GraphicRaycaster upgradesMainRays;
    public GraphicRaycaster settingsMainRays;

    #endregion

    private bool showProgressButtons;

    // Happens once at the start
    void Start()
    {
        // Hints Text
        hints1 = "Basics\n- Tap the screen to dig dirt.\n- Spend dirt on upgrades.\n- Collect and equip items.\n- Complete achievements.\n- Complete Contracts.\n\t- Prestige to reset the game with a bonus.\n\n" +
            "Upgrades\n- Upgrades are found by pressing the upgrades tab to the right of the screen and then the upgrades button.\n" +
            "- Switch between tabs on the upgrades menu for more upgrades.\n- Build and upgrade mines, on the quarry screen, via the quarry button in the upgrades tab.\n" +
            "- More powerful upgrades are found via the upgrades tab and the research button.";

        hints2 = "Items\n- Items are found by tapping.\n- Equip items via the upgrades tab and then the items button.\n\n" +
            "Contracts\n- Keep an eye on the contracts menu, found via the menu tab to the left of the screen and then the contracts button.\n- Contracts are small goals for you to complete as you play. They reward you with dirt.\n\n" +
            "Achievements\n- Achievements will be awarded as you reach major milestones in the game.\n- Achievements will award you with dirt.";

        hints3 = "Prestige\n- You can reset your game with a bonus via the menu tab, the settings button and then the prestige button.\n- Prestige is a great way to progress in Dirt Inc when you feel like you have hit a wall.\n" +
            "- Prestige increases the base value of all dirt.\n\nMiscellaneous\n- Look out for glowing outlines, this means something is ready to collect or activate.\n- Backups can be loaded via the menu tab, game settings and then the load from backup button.\n" +
            "- Backups are saved every 30s and a total of 4 backups can exist at one time.";

        // Tables for the number-names pager. These and the hints strings must be assigned before
        // the closeHints and closeValues calls at the end of Start, because those calls copy
        // hints1 and values1 into the Text components.
        values1 = "m = Million (6 Zeros)\nb = Billion (9 Zeros)\nt = Trillion (12 Zeros)\nq = Quadrillion (15 Zeros)\nqnt = Quintillion " +
            "(18 Zeros)\ns = Sextillion (21 Zeros)\nspt = Septillion (24 Zeros)\noct = Octillion (27 Zeros)\n" +
            "n = Nonillion (30 Zeros)\nd = Decillion (33 Zeros)\nud = Undecillion (36 Zeros)\ndd = Duodecillion (39 Zeros)\n" +
            "td = Tredecillion (42 Zeros)\nqd = Quattuordecillion (45 Zeros)\nqnd = Quindecillion (48 Zeros)\nsd = Secdecillion (51 Zeros)\n" +
            "spd = Septendecillion (54 Zeros)\nod = Octodecillion (57 Zeros)\nnd = Novemdecillion (60 Zeros)\nv = Vigintillion (63 Zeros)\n" +
            "mv = Million Vigintillion (69 Zeros)";

        values2 = "qv = Quadrillion Vigintillion (75 Zeros)\nsv = Sextillion Vigintillion (81 Zeros)\n" +
            "ov = Octillion Vigintillion (87 Zeros)\ndv = Decillion Vigintillion (93 Zeros)\nddv = Duodecillion Vigintillion (99 Zeros)\n" +
            "g = Googol (100 Zeros)\ntg =Thousand Googol (103 Zeros)\nmg = Million Googol(106 Zeros)\nbg = Billion Googol(109 Zeros)\n" +
            "trg = Trillion Googol(112 Zeros)\nqg = Quadrillion Googol(115 Zeros)\nqntg = Quintillion Googol(118 Zeros)\nsg = Sextillion Googol(121 Zeros)\n" +
            "sptg = Septillion Googol(124 Zeros)\nog = Octillion Googol(127 Zeros)\nng = Nonillion Googol(130 Zeros)\ndg = Decilion Googol(133 Zeros)";

        // Begin at the top level with no overlay on the main screen. For this pair, Escape quits
        // the application and Update hides backgroundCanvas.
        currentMenu = activeMenu.none;
        currentScreen = activeScreen.main;

        // These screen canvases start hidden, and the moveTo methods enable them one at a time.
        // Their raycasters are not touched here, so they keep their scene state until
        // resetAllCanvases runs.
        itemScrollerCanvas.enabled = false;
        itemEquipCanvas.enabled = false;
        achievementCanvas.enabled = false;
        contractCanvas.enabled = false;
        skinsCanvas.enabled = false;

        // The hint and number-name pages open on their first page.
        closeHints();
        closeValues();
    }

    void OnGUI()
    {
        if (showProgressButtons)
        {
            if (GUI.Button(new Rect(10, 10, 200, 50), "Progress 1"))
            {
                currentGC.addDirt(1000000000);
            }

            if (GUI.Button(new Rect(10, 60, 200, 50), "Progress 2"))
            {
                currentGC.addDirt(1000000000000000);
            }

            if (GUI.Button(new Rect(10, 110, 200, 50), "Progress 3"))
            {
                currentGC.addDirt(1000000000000000000000.0);
            }

            if (GUI.Button(new Rect(10, 160, 200, 50), "Progress 4"))
            {
                currentGC.addDirt(1000000000000000000000000000.0);
            }
            if (GUI.Button(new Rect(10, 210, 200, 50), "Energy"))
            {
                currentEC.addEnergyToTap(100, false);
            }
        }
    }

    /// <summary>
    /// Moves one hints page forward. 2 is the last page index, so at page 2 the test 2 + 1 &lt;= 2
    /// fails and nothing changes. From page 1, 1 + 1 = 2 passes and hints3 is shown.
    /// </summary>
    public void hintsNext()
    {
        if (hintsPage + 1 <= 2)
        {
            changeHints(hintsPage + 1);
        }
    }
    /// <summary>
    /// Moves one page back and stops at 0. From page 0 the test 0 - 1 &gt;= 0 fails and nothing
    /// changes.
    /// </summary>
    public void hintsBack()
    {
        if (hintsPage - 1 >= 0)
        {
            changeHints(hintsPage - 1);
        }
    }
    /// <summary>
    /// Each case sets only the buttons that change when arriving from a neighbouring page. Page 0
    /// disables Back and relies on Next already being on from page 1, and page 2 disables Next and
    /// relies on Back being on from page 1. This holds because hintsNext and hintsBack step by one.
    /// A value outside 0 to 2 is stored, but the text and buttons stay as they were.
    /// </summary>
    void changeHints(int changeTo)
    {
        hintsPage = changeTo;
        switch (hintsPage)
        {
            case 0:
                hintsBackButton.interactable = false;
                hintsText.text = hints1;
                break;
            case 1:
                hintsText.text = hints2;
                hintsNextButton.interactable = true;
                hintsBackButton.interactable = true;
                break;
            case 2:
                hintsText.text = hints3; ;
                hintsNextButton.interactable = false;
                break;
        }
    }
    /// <summary>
    /// Resets to page 0 and sets both buttons itself, so it gives the same result from any page.
    /// changeHints(0) would instead leave Next as it was.
    /// </summary>
    public void closeHints()
    {
        hintsBackButton.interactable = false;
        hintsNextButton.interactable = true;

        hintsPage = 0;
        hintsText.text = hints1;
    }

    /// <summary>
    /// 1 is the last values page, so Next does nothing once page 1 is showing.
    /// </summary>
    public void valuesNext()
    {
        if (valuesPage + 1 <= 1)
        {
            changeValues(valuesPage + 1);
        }
    }
    public void valuesBack()
    {
        if (valuesPage - 1 >= 0)
        {
            changeValues(valuesPage - 1);
        }
    }
    /// <summary>
    /// Unlike changeHints, each case sets both buttons, so the buttons match the page whatever
    /// order the calls come in. A value other than 0 or 1 only changes valuesPage.
    /// </summary>
    void changeValues(int changeTo)
    {
        valuesPage = changeTo;
        switch (valuesPage)
        {
            case 0:
                valuesNextButton.interactable = true;
                valuesBackButton.interactable = false;
                valuesText.text = values1;
                break;
            case 1:
                valuesText.text = values2;
                valuesNextButton.interactable = false;
                valuesBackButton.interactable = true;
                break;
        }
    }
    /// <summary>
    /// Returns to page 0 with Back off and Next on. closeSettingsMenu calls it when leaving the
    /// values page, so the pager reopens at the start.
    /// </summary>
    public void closeValues()
    {
        valuesBackButton.interactable = false;
        valuesNextButton.interactable = true;

        valuesPage = 0;
        valuesText.text = values1;
    }

    #region Tutorial Buttons

    /// <summary>
    /// Writes interactable only when the button reports itself non-interactive. IsInteractable also
    /// reflects enclosing CanvasGroups, so a button inside a non-interactable group reports false
    /// even when its own flag is true.
    /// </summary>
    void enableTutorialButton(Button button)
    {
        if (!button.IsInteractable()) button.interactable = true;
    }
    /// <summary>
    /// Mirror of enableTutorialButton: the flag is cleared only when the button currently reports
    /// itself interactable.
    /// </summary>
    void disableTutorialButton(Button button)
    {
        if (button.IsInteractable()) button.interactable = false;
    }

    /// <summary>
    /// Applies the main tutorial's locks from tutorialMainStage. Once the tutorial is complete,
    /// every button it manages is unlocked. Before that, the quarry, research, crates, settings and
    /// energy buttons stay locked. The upgrades tab opens from stage 6, tabs 2 to 4 and upgrades 2
    /// to 5 are locked in stages 6 to 12 and unlocked from 13, and the close button unlocks at 17.
    /// At stage 14 the tabs and upgrades are unlocked, close stays locked, and the upgrades tab is
    /// not touched.
    /// </summary>
    public void checkMainTutorial()
    {
        if (currentTC.currentSave.mainTutorialComplete)
        {
            enableTutorialButton(quarryButtonTutorial);
            enableTutorialButton(researchButtonTutorial);
            enableTutorialButton(cratesButtonTutorial);
            enableTutorialButton(settingsButtonTutorial);
            enableTutorialButton(closeButtonTutorial);
            enableTutorialButton(tab2Tutorial);
            enableTutorialButton(tab3Tutorial);
            enableTutorialButton(tab4Tutorial);
            enableTutorialButton(upgrade2Tutorial);
            enableTutorialButton(upgrade3Tutorial);
            enableTutorialButton(upgrade4Tutorial);
            enableTutorialButton(upgrade5Tutorial);
            enableTutorialButton(energyTabButtonTutorial);
            enableTutorialButton(upgradesTabTutorial);
        }
        else
        {
            disableTutorialButton(quarryButtonTutorial);
            disableTutorialButton(researchButtonTutorial);
            disableTutorialButton(cratesButtonTutorial);
            disableTutorialButton(settingsButtonTutorial);
            disableTutorialButton(energyTabButtonTutorial);

            // Up to stage 5 the upgrades tab is locked, and the tab and upgrade buttons are left
            // as they are.
            if (currentTC.currentSave.tutorialMainStage <= 5)
            {
                disableTutorialButton(settingsButtonTutorial);
                disableTutorialButton(upgradesTabTutorial);
            }
            else if (currentTC.currentSave.tutorialMainStage < 13)
            {
                enableTutorialButton(upgradesTabTutorial);
                disableTutorialButton(tab2Tutorial);
                disableTutorialButton(tab3Tutorial);
                disableTutorialButton(tab4Tutorial);
                disableTutorialButton(upgrade2Tutorial);
                disableTutorialButton(upgrade3Tutorial);
                disableTutorialButton(upgrade4Tutorial);
                disableTutorialButton(upgrade5Tutorial);
            }
            else
            {
                enableTutorialButton(tab2Tutorial);
                enableTutorialButton(tab3Tutorial);
                enableTutorialButton(tab4Tutorial);
                enableTutorialButton(upgrade2Tutorial);
                enableTutorialButton(upgrade3Tutorial);
                enableTutorialButton(upgrade4Tutorial);
                enableTutorialButton(upgrade5Tutorial);
            }

            // The close button follows its own threshold, independent of the branches above:
            // locked below 17 and unlocked from 17.
            if (currentTC.currentSave.tutorialMainStage < 17)
            {
                disableTutorialButton(closeButtonTutorial);
            }
            else
            {
                enableTutorialButton(closeButtonTutorial);
            }
        }
    }

    /// <summary>
    /// Stage 0 means this tutorial has not started, so nothing changes. While it runs, the settings
    /// tab button stays usable while the energy tab, upgrades tab and the settings-row buttons for
    /// settings, achievements and equipment are locked. Completion unlocks them again.
    /// </summary>
    public void checkContractsTutorial()
    {
        if (currentTC.currentSave.contractsTutorialComplete)
        {
            enableTutorialButton(settingsButtonTutorial);
            enableTutorialButton(upgradesTabTutorial);
            enableTutorialButton(settingsInTabButtonTutorial);
            enableTutorialButton(achievementsButtonTutorial);
            enableTutorialButton(equipmentButtonTutorial);
            enableTutorialButton(energyTabButtonTutorial);
        }
        else if (currentTC.currentSave.contractsTutorialStage != 0)
        {
            disableTutorialButton(energyTabButtonTutorial);
            enableTutorialButton(settingsButtonTutorial);
            disableTutorialButton(upgradesTabTutorial);
            disableTutorialButton(settingsInTabButtonTutorial);
            disableTutorialButton(achievementsButtonTutorial);
            disableTutorialButton(equipmentButtonTutorial);
        }
    }

    /// <summary>
    /// Same pattern as checkContractsTutorial, with the contracts button locked in place of the
    /// achievements button, so the button for the running tutorial's own screen stays usable.
    /// </summary>
    public void checkAchievementsTutorial()
    {
        if (currentTC.currentSave.achievementsTutorialComplete)
        {
            enableTutorialButton(settingsButtonTutorial);
            enableTutorialButton(upgradesTabTutorial);
            enableTutorialButton(settingsInTabButtonTutorial);
            enableTutorialButton(contractsbuttonTutorial);
            enableTutorialButton(equipmentButtonTutorial);
            enableTutorialButton(energyTabButtonTutorial);
        }
        else if (currentTC.currentSave.achievementsTutorialStage != 0)
        {
            disableTutorialButton(energyTabButtonTutorial);
            enableTutorialButton(settingsButtonTutorial);
            disableTutorialButton(upgradesTabTutorial);
            disableTutorialButton(settingsInTabButtonTutorial);
            disableTutorialButton(contractsbuttonTutorial);
            disableTutorialButton(equipmentButtonTutorial);
        }
    }

    /// <summary>
    /// While the quarry tutorial runs, everything listed is locked except the upgrades tab, which
    /// is first enabled and then locked again from stage 5 on. At stage 3 the tab is left open; at
    /// stage 5 it is enabled and locked again within the same call. Completion unlocks all of them,
    /// including the five quarry upgrade buttons.
    /// </summary>
    public void checkQuarryTutorial()
    {
        if (currentTC.currentSave.quarryTutorialComplete)
        {
            enableTutorialButton(energyTabButtonTutorial);
            enableTutorialButton(upgradesTabTutorial);
            enableTutorialButton(upgradesInTabButtonTutorial);
            enableTutorialButton(researchButtonTutorial);
            enableTutorialButton(cratesButtonTutorial);
            enableTutorialButton(settingsButtonTutorial);
            enableTutorialButton(quarryUpgrade2Tutorial);
            enableTutorialButton(quarryUpgrade3Tutorial);
            enableTutorialButton(quarryUpgrade4Tutorial);
            enableTutorialButton(quarryUpgrade5Tutorial);
            enableTutorialButton(quarryUpgrade6Tutorial);
        }
        else if (currentTC.currentSave.quarryTutorialStage != 0)
        {
            disableTutorialButton(energyTabButtonTutorial);
            enableTutorialButton(upgradesTabTutorial);
            disableTutorialButton(settingsButtonTutorial);
            disableTutorialButton(upgradesInTabButtonTutorial);
            disableTutorialButton(researchButtonTutorial);
            disableTutorialButton(cratesButtonTutorial);
            disableTutorialButton(quarryUpgrade2Tutorial);
            disableTutorialButton(quarryUpgrade3Tutorial);
            disableTutorialButton(quarryUpgrade4Tutorial);
            disableTutorialButton(quarryUpgrade5Tutorial);
            disableTutorialButton(quarryUpgrade6Tutorial);

            if (currentTC.currentSave.quarryTutorialStage > 4)
            {
                disableTutorialButton(upgradesTabTutorial);
            }
        }
    }

    /// <summary>
    /// While the crates-and-items tutorial runs, the navigation and sell buttons are locked and
    /// single buttons open only at exact stages: open crates at stage 6 and view items at stage 8.
    /// The upgrades tab stays open up to stage 6 and locks from 7, and the four equipment slot
    /// buttons lock after stage 8. At stage 7 the tab, open crates and view items are all locked
    /// and the slot buttons are left as they were.
    /// </summary>
    public void checkItemsTutorial()
    {
        if (currentTC.currentSave.cratesAndItemsTutorialComplete)
        {
            enableTutorialButton(upgradesTabTutorial);
            enableTutorialButton(settingsButtonTutorial);
            enableTutorialButton(upgradesInTabButtonTutorial);
            enableTutorialButton(researchButtonTutorial);
            enableTutorialButton(quarryButtonTutorial);
            enableTutorialButton(itemsBackButtonTutorial);
            enableTutorialButton(itemsSellButtonTutorial);
            enableTutorialButton(itemsSellAllButtonTutorial);
            enableTutorialButton(viewItemsButtonTutorial);
            enableTutorialButton(openCratesButtonTutorial);
            enableTutorialButton(toolButtonTutorial);
            enableTutorialButton(glovesButtonTutorial);
            enableTutorialButton(bootsButtonTutorial);
            enableTutorialButton(chestButtonTutorial);
            enableTutorialButton(energyTabButtonTutorial);
        }
        else if (currentTC.currentSave.cratesAndItemsTutorialStage != 0)
        {
            disableTutorialButton(energyTabButtonTutorial);
            disableTutorialButton(settingsButtonTutorial);
            disableTutorialButton(upgradesInTabButtonTutorial);
            disableTutorialButton(researchButtonTutorial);
            disableTutorialButton(quarryButtonTutorial);
            disableTutorialButton(itemsBackButtonTutorial);
            disableTutorialButton(itemsSellButtonTutorial);
            disableTutorialButton(itemsSellAllButtonTutorial);

            if (currentTC.currentSave.cratesAndItemsTutorialStage > 6)
            {
                disableTutorialButton(upgradesTabTutorial);
            }
            else
            {
                enableTutorialButton(upgradesTabTutorial);
            }

            if (currentTC.currentSave.cratesAndItemsTutorialStage == 6)
            {
                enableTutorialButton(openCratesButtonTutorial);
            }
            else
            {
                disableTutorialButton(openCratesButtonTutorial);
            }

            if (currentTC.currentSave.cratesAndItemsTutorialStage == 8)
            {
                enableTutorialButton(viewItemsButtonTutorial);
            }
            else
            {
                disableTutorialButton(viewItemsButtonTutorial);
            }

            // Up to stage 8 the slot buttons are not touched, so they keep whatever state an
            // earlier call gave them.
            if (currentTC.currentSave.cratesAndItemsTutorialStage > 8)
            {
                disableTutorialButton(toolButtonTutorial);
                disableTutorialButton(glovesButtonTutorial);
                disableTutorialButton(bootsButtonTutorial);
                disableTutorialButton(chestButtonTutorial);
            }
        }
    }

    /// <summary>
    /// While the energy tutorial runs, only the upgrades and settings tab buttons are locked. The
    /// energy tab button, which the other checks lock, is left alone here.
    /// </summary>
    public void checkEnergyTutorial()
    {
        if (currentTC.currentSave.energyTutorialComplete)
        {
            enableTutorialButton(upgradesTabTutorial);
            enableTutorialButton(settingsButtonTutorial);
        }
        else if (currentTC.currentSave.energyTutorialStage != 0)
        {
            disableTutorialButton(upgradesTabTutorial);
            disableTutorialButton(settingsButtonTutorial);
        }
    }

    #endregion

    #region Main Tabs

    /// <summary>
    /// Returns the side tabs to their collapsed state: both tab buttons shown and usable, both
    /// expanded rows hidden. The energy pair is switched only while the energy tap is active;
    /// otherwise energyMain and energySub keep their state. It also clears currentMenu, so any
    /// close path that calls it ends with no menu recorded.
    /// </summary>
    public void showMainTabs()
    {
        upgradesMainGroup.alpha = 1;
        upgradesMainGroup.interactable = true;
        upgradesMainGroup.blocksRaycasts = true;

        settingsMainGroup.alpha = 1;
        settingsMainGroup.interactable = true;
        settingsMainGroup.blocksRaycasts = true;

        upgradesButtonsGroup.alpha = 0;
        upgradesButtonsGroup.interactable = false;
        upgradesButtonsGroup.blocksRaycasts = false;

        settingsButtonsGroup.alpha = 0;
        settingsButtonsGroup.interactable = false;
        settingsButtonsGroup.blocksRaycasts = false;

        if (currentEC.energyTapActive)
        {
            energyMain.alpha = 1;
            energyMain.interactable = true;
            energyMain.blocksRaycasts = true;

            energySub.alpha = 0;
            energySub.interactable = false;
            energySub.blocksRaycasts = false;
        }

        currentMenu = activeMenu.none;
    }
    /// <summary>
    /// Hides the two collapsed tab buttons, and energyMain while the energy tap is active, without
    /// showing anything. Callers then reveal the group they want. currentMenu is left unchanged.
    /// </summary>
    public void hideMainTabs()
    {
        upgradesMainGroup.alpha = 0;
        upgradesMainGroup.interactable = false;
        upgradesMainGroup.blocksRaycasts = false;

        settingsMainGroup.alpha = 0;
        settingsMainGroup.interactable = false;
        settingsMainGroup.blocksRaycasts = false;

        if (currentEC.energyTapActive)
        {
            energyMain.alpha = 0;
            energyMain.interactable = false;
            energyMain.blocksRaycasts = false;
        }
    }
    /// <summary>
    /// Expands the upgrades tab into its button row and records upgradesTab. Update then collapses
    /// it again on an outside tap or on Escape.
    /// </summary>
    public void showUpgradeMainScreen()
    {
        hideMainTabs();

        upgradesButtonsGroup.alpha = 1;
        upgradesButtonsGroup.interactable = true;
        upgradesButtonsGroup.blocksRaycasts = true;

        currentMenu = activeMenu.upgradesTab;
    }
    /// <summary>
    /// Settings counterpart of showUpgradeMainScreen, recording settingsTab for the same collapse
    /// handling.
    /// </summary>
    public void showSettingsMainScreen()
    {
        hideMainTabs();

        settingsButtonsGroup.alpha = 1;
        settingsButtonsGroup.interactable = true;
        settingsButtonsGroup.blocksRaycasts = true;

        currentMenu = activeMenu.settingsTab;
    }
    /// <summary>
    /// Hides every side-tab element, collapsed and expanded, plus both energy groups while the
    /// energy tap is active; a full menu uses this when it takes over the screen. It does not touch
    /// currentMenu, so the open methods set that themselves.
    /// </summary>
    public void hideAllMainScreen()
    {
        upgradesMainGroup.alpha = 0;
        upgradesMainGroup.interactable = false;
        upgradesMainGroup.blocksRaycasts = false;

        settingsMainGroup.alpha = 0;
        settingsMainGroup.interactable = false;
        settingsMainGroup.blocksRaycasts = false;

        upgradesButtonsGroup.alpha = 0;
        upgradesButtonsGroup.interactable = false;
        upgradesButtonsGroup.blocksRaycasts = false;

        settingsButtonsGroup.alpha = 0;
        settingsButtonsGroup.interactable = false;
        settingsButtonsGroup.blocksRaycasts = false;

        if (currentEC.energyTapActive)
        {
            energyMain.alpha = 0;
            energyMain.interactable = false;
            energyMain.blocksRaycasts = false;

            energySub.alpha = 0;
            energySub.interactable = false;
            energySub.blocksRaycasts = false;
        }
    }

    #endregion

    /// <summary>
    /// Runs three checks every frame: tap-to-collapse for open side tabs, Escape as a back button,
    /// and background canvas visibility.
    /// </summary>
    private void Update()
    {
        // Only the first touch, and only on the frame it begins, is considered, so a drag or a
        // second finger does not collapse the tabs.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // IsPointerOverGameObject(0) asks whether touch 0 is over a UI object. A tap away
                // from all UI collapses whichever tab row or energy panel is open. The alpha == 1
                // tests rely on the show and hide methods setting alpha to exactly 1 and 0.
                if (!EventSystem.current.IsPointerOverGameObject(0))
                {
                    if (settingsButtonsGroup.alpha == 1 || upgradesButtonsGroup.alpha == 1 || energySub.alpha == 1)
                    {
                        showMainTabs();
                    }
                }
                else if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.tag == "Menu_Block" && !currentTC.tutorialIsActive)
                {
                    // A tap on UI collapses the tabs only when the selected object is tagged
                    // Menu_Block and no tutorial is running. A tap on any other UI object leaves
                    // an open tab in place.
                    if (settingsButtonsGroup.alpha == 1 || upgradesButtonsGroup.alpha == 1 || energySub.alpha == 1)
                    {
                        showMainTabs();
                    }
                }
            }
        }
        
        // If escape is pressed we close the current menu
        if (!currentTC.tutorialIsActive)
        {
            // The whole Escape handler sits behind the tutorial check above, so Escape does
            // nothing during a tutorial. GetKeyDown fires once per press, and on Android Unity
            // reports the system back button as Escape.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // If we are on any of the main menu screens
                if (currentMenu != activeMenu.advertSkins && currentMenu != activeMenu.advertContracts)
                {
                    // At the top level, meaning no menu on the main screen, Escape quits.
                    // Application.Quit has no effect when running inside the editor.
                    if (currentScreen == activeScreen.main && currentMenu == activeMenu.none)
                    {
                        Application.Quit();
                    }
                    else if (currentMenu == activeMenu.settingsMenu)
                    {
                        // Steps back one settings page, or closes the menu from options. Passing
                        // false lets resetAfterTransition re-enter the skins screen if that is the
                        // current screen.
                        closeSettingsMenu(false);
                    }
                    else if(currentMenu == activeMenu.settingsTab)
                    {
                        showMainTabs();
                    }
                    else if (currentMenu == activeMenu.upgradesMenu)
                    {
                        // Leaving the upgrades menu with Escape also saves, through the same save
                        // entry point used when leaving the quarry below.
                        closeUpgradesMenu();
                        currentSL.saveFromExternalMethod();
                    }
                    else if (currentMenu == activeMenu.upgradesTab)
                    {
                        showMainTabs();
                    }
                    else if (currentMenu == activeMenu.energyTab)
                    {
                        // Closing the energy tab also ends in showMainTabs, which resets
                        // currentMenu.
                        closeEnergyTab();
                    }
                    else if (currentMenu == activeMenu.itemsEquip)
                    {
                        // Both item submenus are backed out through currentIM.animateOn, while the
                        // sell-all prompt has its own cancel call.
                        currentIM.animateOn();
                    }
                    else if (currentMenu == activeMenu.itemsSell)
                    {
                        currentIM.animateOn();
                    }
                    else if (currentMenu == activeMenu.itemsSellAll)
                    {
                        currentIM.sellAllCancel();
                    }
                    else if (currentMenu == activeMenu.nameCompany)
                    {
                        // From the naming panel on the skins screen, Escape returns to the main
                        // skins panel.
                        showSkins(false);
                    }
                    else
                    {
                        // Reached only with no menu open on a screen other than main. It saves
                        // first when leaving the quarry, restores the home button, sets main, and
                        // lets resetAfterTransition move the camera there.
                        if (currentScreen == activeScreen.quarry)
                        {
                            currentSL.saveFromExternalMethod();
                        }

                        if (homeButtonImage.sprite != homeButtonDefaultSprite)
                        {
                            homeButtonImage.sprite = homeButtonDefaultSprite;
                            homeButtonText.text = "Upgrades";
                        }
                        currentScreen = activeScreen.main;
                        resetAfterTransition(false);
                    }
                }
            }
        }
        

        // While no transition is running, backgroundCanvas is hidden at the top level and shown
        // for any other screen or menu, except that the three expanded side tabs leave it as it
        // is. During a transition it is always shown. Each write is guarded, so the canvas is only
        // toggled when its state changes.
        if (!currentTransistionC.doingTransisition)
        {
            if (currentMenu == activeMenu.none && currentScreen == activeScreen.main)
            {
                if (backgroundCanvas.enabled)
                {
                    backgroundCanvas.enabled = false;
                }
            }
            else if (currentMenu != activeMenu.upgradesTab && currentMenu != activeMenu.energyTab && currentMenu != activeMenu.settingsTab && !backgroundCanvas.enabled)
            {
                backgroundCanvas.enabled = true;
            }
        }
        else if(!backgroundCanvas.enabled)
        {
            backgroundCanvas.enabled = true;
        }
    }

    /// <summary>
    /// Tears down the upgrades menu. It hides its canvases, deactivates all four upgrade
    /// controllers and closes the energy menu whatever tab was open, restores the side tabs, and
    /// sends the camera back to currentScreen through moveToUpgradesSettings(false).
    /// </summary>
    public void closeUpgradesMenu()
    {
        lerpUpgradesCloseAlpha();
        currentU.setUpgradesInactive();
        currentPU.setPercentInactive();
        currentGM.setGenInactive();
        currentMC.setMineControllerInactive();
        currentEC.energyTapMenuClosed();

        allU.blocksRaycasts = false;
        allU.interactable = false;

        showMainTabs();
        moveToUpgradesSettings(false);
        currentMenu = activeMenu.none;
    }
    /// <summary>
    /// Opens only when currentGC.moveCamToMainNoTTC returns true; the menu then always starts on
    /// tab 0 and the camera is parked at the menu position. currentMenu is set first because
    /// hideAllMainScreen leaves it alone. When the call returns false, the UI is rebuilt on the
    /// main screen instead: home button restored, skins panels and screen canvases reset, tabs
    /// shown, and the game saved.
    /// </summary>
    public void openUpgradesMenu()
    {
        if (currentGC.moveCamToMainNoTTC())
        {
            currentMenu = activeMenu.upgradesMenu;
            changeTab(0);
            lerpUpgradesOpenAlpha();
            hideAllMainScreen();
            moveToUpgradesSettings(true);
        }
        else
        {
            currentScreen = activeScreen.main;
            if (homeButtonImage.sprite != homeButtonDefaultSprite)
            {
                homeButtonImage.sprite = homeButtonDefaultSprite;
                homeButtonText.text = "Upgrades";
            }
            resetSkinsGroups();
            resetAllCanvases();
            showMainTabs();
            currentSL.saveFromExternalMethod();
        }
    }

    /// <summary>
    /// true parks the camera at (-6, 10, -10), the position both openUpgradesMenu and
    /// openSettingsMenu use. false hands over to resetAfterTransition(false), which moves the
    /// camera to whatever currentScreen names, including the skins screen.
    /// </summary>
    void moveToUpgradesSettings(bool to)
    {
        if (to)
        {
            Camera.main.transform.position = new Vector3(-6, 10, -10);
        }
        else
        {
            resetAfterTransition(false);
        }
    }

    /// <summary>
    /// Switches instantly despite the name. It hides the root menu canvas and all six page canvases
    /// with their raycasters, then hides allU. Every page is disabled, not only the current one, so
    /// the next open starts from nothing before changeTab picks a page.
    /// </summary>
    void lerpUpgradesCloseAlpha()
    {
        upgradesMainCanvas.enabled = false;
        upgradesMainRays.enabled = false;

        upgradeCanvasPage1.enabled = false;
        upgradeCanvasPage2.enabled = false;
        upgradeCanvasPage3.enabled = false;
        upgradeCanvasPage4.enabled = false;
        upgradeCanvasPage5.enabled = false;
        upgradeCanvasPage6.enabled = false;

        upgradeCanvasPage1Rays.enabled = false;
        upgradeCanvasPage2Rays.enabled = false;
        upgradeCanvasPage3Rays.enabled = false;
        upgradeCanvasPage4Rays.enabled = false;
        upgradeCanvasPage5Rays.enabled = false;
        upgradeCanvasPage6Rays.enabled = false;

        allU.alpha = 0;
        allU.blocksRaycasts = false;
        allU.interactable = false;
    }
    /// <summary>
    /// Enables only the root canvas and allU. The page canvases are left to changeTab, which
    /// openUpgradesMenu calls just before this.
    /// </summary>
    void lerpUpgradesOpenAlpha()
    {
        upgradesMainCanvas.enabled = true;
        upgradesMainRays.enabled = true;

        allU.alpha = 1;
        allU.blocksRaycasts = true;
        allU.interactable = true;
    }

    /// <summary>
    /// Same order as openUpgradesMenu: record the menu, choose the options page with openGroup(0),
    /// which also sets the label to Close, show the root, hide the side tabs, then move the camera.
    /// </summary>
    public void openSettingsMenu()
    {
        currentMenu = activeMenu.settingsMenu;
        openGroup(0);
        lerpSettingsOpenAlpha();
        hideAllMainScreen();
        moveToUpgradesSettings(true);
    }
    /// <summary>
    /// Serves as the settings menu's Close/Back button. On the options page it closes the whole
    /// menu and returns the camera through resetAfterTransition(skins), where true skips
    /// re-entering the skins screen. On any other page it steps one level back. From
    /// prestigeConfirm it opens group 6 (prestige), from there group 0 (options), and a third call
    /// closes the menu.
    /// </summary>
    public void closeSettingsMenu(bool skins)
    {
        if(currentState == settingsState.options)
        {
            lerpSettingsCloseAlpha();
            allS.blocksRaycasts = false;
            allS.interactable = false;
            showMainTabs();
            resetAfterTransition(skins);
            currentMenu = activeMenu.none;
        }
        else
        {
            // Back targets are openGroup indices, not settingsState values. loadConfirm goes back
            // to the backup list (4), load and value to game settings (1), prestigeConfirm to
            // prestige (6), nameCompany to the skins state (5), and the others to options (0).
            if(currentState == settingsState.settings)
            {
                openGroup(0);
            }
            else if (currentState == settingsState.value)
            {
                openGroup(1);
                // Leaving the values page resets its pager here, and leaving hints does the same
                // through closeHints, so both reopen on their first page.
                closeValues();
            }
            else if (currentState == settingsState.loadConfirm)
            {
                openGroup(4);
            }
            else if (currentState == settingsState.load)
            {
                openGroup(1);
            }
            else if (currentState == settingsState.skins)
            {
                openGroup(0);
            }
            else if (currentState == settingsState.prestige)
            {
                openGroup(0);
            }
            else if (currentState == settingsState.prestigeConfirm)
            {
                openGroup(6);
            }
            else if (currentState == settingsState.nameCompany)
            {
                openGroup(5);
            }
            else if (currentState == settingsState.credits)
            {
                openGroup(0);
            }
            else if (currentState == settingsState.stats)
            {
                openGroup(0);
            }
            else if (currentState == settingsState.hints)
            {
                openGroup(0);
                closeHints();
            }
        }
    }

    /// <summary>
    /// Hides the settings root and all ten sub-pages with their raycasters at once. It sets only
    /// allS.alpha; closeSettingsMenu clears the group's raycast and interaction flags after calling
    /// it.
    /// </summary>
    void lerpSettingsCloseAlpha()
    {
        settingsMainCanvas.enabled = false;
        settingsMainRays.enabled = false;

        SettingsSubOptionsCanvas.enabled = false;
        SettingsSubGameSettingsCanvas.enabled = false;
        SettingsSubGameValuesCanvas.enabled = false;
        SettingsSubBackupConfirmCanvas.enabled = false;
        SettingsSubBackupCanvas.enabled = false;
        SettingsSubPrestigeCanvas.enabled = false;
        SettingsSubPrestigeConfirmCanvas.enabled = false;
        SettingsSubCreditsCanvas.enabled = false;
        SettingsSubStatisticsCanvas.enabled = false;
        SettingsSubHintsCanvas.enabled = false;

        SettingsSubOptionsRays.enabled = false;
        SettingsSubGameSettingsRays.enabled = false;
        SettingsSubGameValuesRays.enabled = false;
        SettingsSubBackupConfirmRays.enabled = false;
        SettingsSubBackupRays.enabled = false;
        SettingsSubPrestigeRays.enabled = false;
        SettingsSubPrestigeConfirmRays.enabled = false;
        SettingsSubCreditsRays.enabled = false;
        SettingsSubStatisticsRays.enabled = false;
        SettingsSubHintsRays.enabled = false;

        allS.alpha = 0;
    }
    /// <summary>
    /// Shows the root canvas and allS. The sub-page is chosen separately by openGroup, which
    /// openSettingsMenu calls first.
    /// </summary>
    void lerpSettingsOpenAlpha()
    {
        settingsMainCanvas.enabled = true;
        settingsMainRays.enabled = true;

        allS.alpha = 1;
        allS.blocksRaycasts = true;
        allS.interactable = true;
    }

    /// <summary>
    /// Unlike the other tab methods, this swaps energyMain for energySub without checking
    /// energyTapActive, then hides the other tab buttons. It records energyTab so Escape and
    /// outside taps can close the panel; Update leaves the background canvas as it is in this
    /// state.
    /// </summary>
    public void openEnergyTab()
    {
        currentMenu = activeMenu.energyTab;
        currentEC.energyTapMenuOpen();
        energyMain.alpha = 0;
        energyMain.interactable = false;
        energyMain.blocksRaycasts = false;
        energySub.alpha = 1;
        energySub.interactable = true;
        energySub.blocksRaycasts = true;
        hideMainTabs();
    }
    /// <summary>
    /// Reverses openEnergyTab and then calls showMainTabs, which also resets currentMenu to none.
    /// </summary>
    void closeEnergyTab()
    {
        currentEC.energyTapMenuClosed();
        energyMain.alpha = 1;
        energyMain.interactable = true;
        energyMain.blocksRaycasts = true;
        energySub.alpha = 0;
        energySub.interactable = false;
        energySub.blocksRaycasts = false;
        showMainTabs();
    }


    /// <summary>
    /// Selects one of four upgrade tabs. Each case activates one controller and deactivates the
    /// others, then enables exactly one page canvas and its raycaster. Tab 2 shows page 3 when
    /// currentGM.generatorInt is above 0 and page 5 otherwise. Tab 3 opens the energy menu and
    /// shows page 4 when the energy tap is inactive and page 6 when it is active. Any other value
    /// changes nothing.
    /// </summary>
    public void changeTab(int changeTo)
    {
        switch (changeTo)
        {
            case 0:
                currentU.setUpgradesActive();
                currentPU.setPercentInactive();
                currentGM.setGenInactive();
                currentMC.setMineControllerInactive();
                currentEC.energyTapMenuClosed();
                upgradeCanvasPage1.enabled = true;
                upgradeCanvasPage2.enabled = false;
                upgradeCanvasPage3.enabled = false;
                upgradeCanvasPage4.enabled = false;
                upgradeCanvasPage5.enabled = false;
                upgradeCanvasPage6.enabled = false;

                upgradeCanvasPage1Rays.enabled = true;
                upgradeCanvasPage2Rays.enabled = false;
                upgradeCanvasPage3Rays.enabled = false;
                upgradeCanvasPage4Rays.enabled = false;
                upgradeCanvasPage5Rays.enabled = false;
                upgradeCanvasPage6Rays.enabled = false;
                break;
            case 1:
                currentU.setUpgradesInactive();
                currentPU.setPercentActive();
                currentGM.setGenInactive();
                currentMC.setMineControllerInactive();
                currentEC.energyTapMenuClosed();
                upgradeCanvasPage1.enabled = false;
                upgradeCanvasPage2.enabled = true;
                upgradeCanvasPage3.enabled = false;
                upgradeCanvasPage4.enabled = false;
                upgradeCanvasPage5.enabled = false;
                upgradeCanvasPage6.enabled = false;

                upgradeCanvasPage1Rays.enabled = false;
                upgradeCanvasPage2Rays.enabled = true;
                upgradeCanvasPage3Rays.enabled = false;
                upgradeCanvasPage4Rays.enabled = false;
                upgradeCanvasPage5Rays.enabled = false;
                upgradeCanvasPage6Rays.enabled = false;
                break;
            case 2:
                currentU.setUpgradesInactive();
                currentPU.setPercentInactive();
                currentGM.setGenUpgradesActive();
                currentMC.setMineControllerInactive();
                currentEC.energyTapMenuClosed();
                // With generatorInt 0 the generator tab shows page 5. Once it reaches 1, the next
                // changeTab(2) shows page 3 instead.
                if (currentGM.generatorInt > 0)
                {
                    upgradeCanvasPage1.enabled = false;
                    upgradeCanvasPage2.enabled = false;
                    upgradeCanvasPage3.enabled = true;
                    upgradeCanvasPage4.enabled = false;
                    upgradeCanvasPage5.enabled = false;
                    upgradeCanvasPage6.enabled = false;

                    upgradeCanvasPage1Rays.enabled = false;
                    upgradeCanvasPage2Rays.enabled = false;
                    upgradeCanvasPage3Rays.enabled = true;
                    upgradeCanvasPage4Rays.enabled = false;
                    upgradeCanvasPage5Rays.enabled = false;
                    upgradeCanvasPage6Rays.enabled = false;
                }
                else
                {
                    upgradeCanvasPage1.enabled = false;
                    upgradeCanvasPage2.enabled = false;
                    upgradeCanvasPage3.enabled = false;
                    upgradeCanvasPage4.enabled = false;
                    upgradeCanvasPage5.enabled = true;
                    upgradeCanvasPage6.enabled = false;

                    upgradeCanvasPage1Rays.enabled = false;
                    upgradeCanvasPage2Rays.enabled = false;
                    upgradeCanvasPage3Rays.enabled = false;
                    upgradeCanvasPage4Rays.enabled = false;
                    upgradeCanvasPage5Rays.enabled = true;
                    upgradeCanvasPage6Rays.enabled = false;
                }
                break;
            case 3:
                currentU.setUpgradesInactive();
                currentPU.setPercentInactive();
                currentGM.setGenInactive();
                currentMC.setMineControllerInactive();
                // Tab 3 is the only case that calls energyTapMenuOpen, and every other case calls
                // energyTapMenuClosed, so moving to another tab closes the energy menu.
                currentEC.energyTapMenuOpen();
                if (!currentEC.energyTapActive)
                {
                    upgradeCanvasPage1.enabled = false;
                    upgradeCanvasPage2.enabled = false;
                    upgradeCanvasPage3.enabled = false;
                    upgradeCanvasPage4.enabled = true;
                    upgradeCanvasPage5.enabled = false;
                    upgradeCanvasPage6.enabled = false;

                    upgradeCanvasPage1Rays.enabled = false;
                    upgradeCanvasPage2Rays.enabled = false;
                    upgradeCanvasPage3Rays.enabled = false;
                    upgradeCanvasPage4Rays.enabled = true;
                    upgradeCanvasPage5Rays.enabled = false;
                    upgradeCanvasPage6Rays.enabled = false;
                }
                else
                {
                    upgradeCanvasPage1.enabled = false;
                    upgradeCanvasPage2.enabled = false;
                    upgradeCanvasPage3.enabled = false;
                    upgradeCanvasPage4.enabled = false;
                    upgradeCanvasPage5.enabled = false;
                    upgradeCanvasPage6.enabled = true;

                    upgradeCanvasPage1Rays.enabled = false;
                    upgradeCanvasPage2Rays.enabled = false;
                    upgradeCanvasPage3Rays.enabled = false;
                    upgradeCanvasPage4Rays.enabled = false;
                    upgradeCanvasPage5Rays.enabled = false;
                    upgradeCanvasPage6Rays.enabled = true;
                }
                break;
        }
    }

    /// <summary>
    /// Shows one settings sub-page by index and records it in currentState. The index is not the
    /// settingsState ordinal: 10 is credits and 11 is stats, the reverse of their enum order. Every
    /// case except 5, 8 and 9 enables one sub-page pair and disables the other nine. An index
    /// outside 0 to 12 changes nothing.
    /// </summary>
    public void openGroup(int state)
    {
        switch(state)
        {
            // Only the options page gets the Close label, because closeSettingsMenu leaves the
            // menu from there.
            case 0:
                closeButtonText.text = "Close";
                SettingsSubOptionsCanvas.enabled = true;
                SettingsSubGameSettingsCanvas.enabled = false;
                SettingsSubGameValuesCanvas.enabled = false;
                SettingsSubBackupConfirmCanvas.enabled = false;
                SettingsSubBackupCanvas.enabled = false;
                SettingsSubPrestigeCanvas.enabled = false;
                SettingsSubPrestigeConfirmCanvas.enabled = false;
                SettingsSubCreditsCanvas.enabled = false;
                SettingsSubStatisticsCanvas.enabled = false;
                SettingsSubHintsCanvas.enabled = false;

                SettingsSubOptionsRays.enabled = true;
                SettingsSubGameSettingsRays.enabled = false;
                SettingsSubGameValuesRays.enabled = false;
                SettingsSubBackupConfirmRays.enabled = false;
                SettingsSubBackupRays.enabled = false;
                SettingsSubPrestigeRays.enabled = false;
                SettingsSubPrestigeConfirmRays.enabled = false;
                SettingsSubCreditsRays.enabled = false;
                SettingsSubStatisticsRays.enabled = false;
                SettingsSubHintsRays.enabled = false;

                currentState = settingsState.options;
                break;
            case 1:
                closeButtonText.text = "Back";
                SettingsSubOptionsCanvas.enabled = false;
                SettingsSubGameSettingsCanvas.enabled = true;
                SettingsSubGameValuesCanvas.enabled = false;
                SettingsSubBackupConfirmCanvas.enabled = false;
                SettingsSubBackupCanvas.enabled = false;
                SettingsSubPrestigeCanvas.enabled = false;
                SettingsSubPrestigeConfirmCanvas.enabled = false;
                SettingsSubCreditsCanvas.enabled = false;
                SettingsSubStatisticsCanvas.enabled = false;
                SettingsSubHintsCanvas.enabled = false;

                SettingsSubOptionsRays.enabled = false;
                SettingsSubGameSettingsRays.enabled = true;
                SettingsSubGameValuesRays.enabled = false;
                SettingsSubBackupConfirmRays.enabled = false;
                SettingsSubBackupRays.enabled = false;
                SettingsSubPrestigeRays.enabled = false;
                SettingsSubPrestigeConfirmRays.enabled = false;
                SettingsSubCreditsRays.enabled = false;
                SettingsSubStatisticsRays.enabled = false;
                SettingsSubHintsRays.enabled = false;

                currentState = settingsState.settings;
                break;
            case 2:
                closeButtonText.text = "Back";
                SettingsSubOptionsCanvas.enabled = false;
                SettingsSubGameSettingsCanvas.enabled = false;
                SettingsSubGameValuesCanvas.enabled = true;
                SettingsSubBackupConfirmCanvas.enabled = false;
                SettingsSubBackupCanvas.enabled = false;
                SettingsSubPrestigeCanvas.enabled = false;
                SettingsSubPrestigeConfirmCanvas.enabled = false;
                SettingsSubCreditsCanvas.enabled = false;
                SettingsSubStatisticsCanvas.enabled = false;
                SettingsSubHintsCanvas.enabled = false;

                SettingsSubOptionsRays.enabled = false;
                SettingsSubGameSettingsRays.enabled = false;
                SettingsSubGameValuesRays.enabled = true;
                SettingsSubBackupConfirmRays.enabled = false;
                SettingsSubBackupRays.enabled = false;
                SettingsSubPrestigeRays.enabled = false;
                SettingsSubPrestigeConfirmRays.enabled = false;
                SettingsSubCreditsRays.enabled = false;
                SettingsSubStatisticsRays.enabled = false;
                SettingsSubHintsRays.enabled = false;

                currentState = settingsState.value;
                break;
            case 3:
                closeButtonText.text = "Back";
                SettingsSubOptionsCanvas.enabled = false;
                SettingsSubGameSettingsCanvas.enabled = false;
                SettingsSubGameValuesCanvas.enabled = false;
                SettingsSubBackupConfirmCanvas.enabled = true;
                SettingsSubBackupCanvas.enabled = false;
                SettingsSubPrestigeCanvas.enabled = false;
                SettingsSubPrestigeConfirmCanvas.enabled = false;
                SettingsSubCreditsCanvas.enabled = false;
                SettingsSubStatisticsCanvas.enabled = false;
                SettingsSubHintsCanvas.enabled = false;

                SettingsSubOptionsRays.enabled = false;
                SettingsSubGameSettingsRays.enabled = false;
                SettingsSubGameValuesRays.enabled = false;
                SettingsSubBackupConfirmRays.enabled = true;
                SettingsSubBackupRays.enabled = false;
                SettingsSubPrestigeRays.enabled = false;
                SettingsSubPrestigeConfirmRays.enabled = false;
                SettingsSubCreditsRays.enabled = false;
                SettingsSubStatisticsRays.enabled = false;
                SettingsSubHintsRays.enabled = false;

                currentState = settingsState.loadConfirm;
                break;
            case 4:
                closeButtonText.text = "Back";
                SettingsSubOptionsCanvas.enabled = false;
                SettingsSubGameSettingsCanvas.enabled = false;
                SettingsSubGameValuesCanvas.enabled = false;
                SettingsSubBackupConfirmCanvas.enabled = false;
                SettingsSubBackupCanvas.enabled = true;
                SettingsSubPrestigeCanvas.enabled = false;
                SettingsSubPrestigeConfirmCanvas.enabled = false;
                SettingsSubCreditsCanvas.enabled = false;
                SettingsSubStatisticsCanvas.enabled = false;
                SettingsSubHintsCanvas.enabled = false;

                SettingsSubOptionsRays.enabled = false;
                SettingsSubGameSettingsRays.enabled = false;
                SettingsSubGameValuesRays.enabled = false;
                SettingsSubBackupConfirmRays.enabled = false;
                SettingsSubBackupRays.enabled = true;
                SettingsSubPrestigeRays.enabled = false;
                SettingsSubPrestigeConfirmRays.enabled = false;
                SettingsSubCreditsRays.enabled = false;
                SettingsSubStatisticsRays.enabled = false;
                SettingsSubHintsRays.enabled = false;

                currentState = settingsState.load;
                break;
            // Cases 5, 8 and 9 leave the sub-page canvases as they were and change only the label
            // and currentState.
            case 5:
                closeButtonText.text = "Back";
                currentState = settingsState.skins;
                break;
            case 6:
                closeButtonText.text = "Back";
                SettingsSubOptionsCanvas.enabled = false;
                SettingsSubGameSettingsCanvas.enabled = false;
                SettingsSubGameValuesCanvas.enabled = false;
                SettingsSubBackupConfirmCanvas.enabled = false;
                SettingsSubBackupCanvas.enabled = false;
                SettingsSubPrestigeCanvas.enabled = true;
                SettingsSubPrestigeConfirmCanvas.enabled = false;
                SettingsSubCreditsCanvas.enabled = false;
                SettingsSubStatisticsCanvas.enabled = false;
                SettingsSubHintsCanvas.enabled = false;

                SettingsSubOptionsRays.enabled = false;
                SettingsSubGameSettingsRays.enabled = false;
                SettingsSubGameValuesRays.enabled = false;
                SettingsSubBackupConfirmRays.enabled = false;
                SettingsSubBackupRays.enabled = false;
                SettingsSubPrestigeRays.enabled = true;
                SettingsSubPrestigeConfirmRays.enabled = false;
                SettingsSubCreditsRays.enabled = false;
                SettingsSubStatisticsRays.enabled = false;
                SettingsSubHintsRays.enabled = false;

                currentState = settingsState.prestige;
                break;
            case 7:
                closeButtonText.text = "Back";
                SettingsSubOptionsCanvas.enabled = false;
                SettingsSubGameSettingsCanvas.enabled = false;
                SettingsSubGameValuesCanvas.enabled = false;
                SettingsSubBackupConfirmCanvas.enabled = false;
                SettingsSubBackupCanvas.enabled = false;
                SettingsSubPrestigeCanvas.enabled = false;
                SettingsSubPrestigeConfirmCanvas.enabled = true;
                SettingsSubCreditsCanvas.enabled = false;
                SettingsSubStatisticsCanvas.enabled = false;
                SettingsSubHintsCanvas.enabled = false;

                SettingsSubOptionsRays.enabled = false;
                SettingsSubGameSettingsRays.enabled = false;
                SettingsSubGameValuesRays.enabled = false;
                SettingsSubBackupConfirmRays.enabled = false;
                SettingsSubBackupRays.enabled = false;
                SettingsSubPrestigeRays.enabled = false;
                SettingsSubPrestigeConfirmRays.enabled = true;
                SettingsSubCreditsRays.enabled = false;
                SettingsSubStatisticsRays.enabled = false;
                SettingsSubHintsRays.enabled = false;

                currentState = settingsState.prestigeConfirm;
                break;
            case 8:
                closeButtonText.text = "Back";
                currentState = settingsState.nameCompany;
                break;
            case 9:
                closeButtonText.text = "Back";
                currentState = settingsState.advert;
                break;
            case 10:
                closeButtonText.text = "Back";
                SettingsSubOptionsCanvas.enabled = false;
                SettingsSubGameSettingsCanvas.enabled = false;
                SettingsSubGameValuesCanvas.enabled = false;
                SettingsSubBackupConfirmCanvas.enabled = false;
                SettingsSubBackupCanvas.enabled = false;
                SettingsSubPrestigeCanvas.enabled = false;
                SettingsSubPrestigeConfirmCanvas.enabled = false;
                SettingsSubCreditsCanvas.enabled = true;
                SettingsSubStatisticsCanvas.enabled = false;
                SettingsSubHintsCanvas.enabled = false;

                SettingsSubOptionsRays.enabled = false;
                SettingsSubGameSettingsRays.enabled = false;
                SettingsSubGameValuesRays.enabled = false;
                SettingsSubBackupConfirmRays.enabled = false;
                SettingsSubBackupRays.enabled = false;
                SettingsSubPrestigeRays.enabled = false;
                SettingsSubPrestigeConfirmRays.enabled = false;
                SettingsSubCreditsRays.enabled = true;
                SettingsSubStatisticsRays.enabled = false;
                SettingsSubHintsRays.enabled = false;

                currentState = settingsState.credits;
                break;
            case 11:
                closeButtonText.text = "Back";
                SettingsSubOptionsCanvas.enabled = false;
                SettingsSubGameSettingsCanvas.enabled = false;
                SettingsSubGameValuesCanvas.enabled = false;
                SettingsSubBackupConfirmCanvas.enabled = false;
                SettingsSubBackupCanvas.enabled = false;
                SettingsSubPrestigeCanvas.enabled = false;
                SettingsSubPrestigeConfirmCanvas.enabled = false;
                SettingsSubCreditsCanvas.enabled = false;
                SettingsSubStatisticsCanvas.enabled = true;
                SettingsSubHintsCanvas.enabled = false;

                SettingsSubOptionsRays.enabled = false;
                SettingsSubGameSettingsRays.enabled = false;
                SettingsSubGameValuesRays.enabled = false;
                SettingsSubBackupConfirmRays.enabled = false;
                SettingsSubBackupRays.enabled = false;
                SettingsSubPrestigeRays.enabled = false;
                SettingsSubPrestigeConfirmRays.enabled = false;
                SettingsSubCreditsRays.enabled = false;
                SettingsSubStatisticsRays.enabled = true;
                SettingsSubHintsRays.enabled = false;

                // The statistics text is refreshed through currentS each time this page opens.
                currentS.setStatsText();
                currentState = settingsState.stats;
                break;
            case 12:
                closeButtonText.text = "Back";
                SettingsSubOptionsCanvas.enabled = false;
                SettingsSubGameSettingsCanvas.enabled = false;
                SettingsSubGameValuesCanvas.enabled = false;
                SettingsSubBackupConfirmCanvas.enabled = false;
                SettingsSubBackupCanvas.enabled = false;
                SettingsSubPrestigeCanvas.enabled = false;
                SettingsSubPrestigeConfirmCanvas.enabled = false;
                SettingsSubCreditsCanvas.enabled = false;
                SettingsSubStatisticsCanvas.enabled = false;
                SettingsSubHintsCanvas.enabled = true;

                SettingsSubOptionsRays.enabled = false;
                SettingsSubGameSettingsRays.enabled = false;
                SettingsSubGameValuesRays.enabled = false;
                SettingsSubBackupConfirmRays.enabled = false;
                SettingsSubBackupRays.enabled = false;
                SettingsSubPrestigeRays.enabled = false;
                SettingsSubPrestigeConfirmRays.enabled = false;
                SettingsSubCreditsRays.enabled = false;
                SettingsSubStatisticsRays.enabled = false;
                SettingsSubHintsRays.enabled = true;

                currentState = settingsState.hints;
                break;
        }
    }

    /// <summary>
    /// Values held by currentState. closeSettingsMenu maps each one back to the openGroup index of
    /// its parent page.
    /// </summary>
    [System.Serializable]
    public enum settingsState { options, settings, value, loadConfirm, load, skins, prestige, prestigeConfirm, nameCompany, advert, stats, credits, hints}
    #region Functions Called From Screen/Menu Switching

    /// <summary>
    /// Sends the camera and canvases back to currentScreen by calling that screen's moveTo method,
    /// or currentGC.moveCamToMain for main. notSkins true suppresses only the skins case, so
    /// nothing at all is done for that screen. Used after Escape and when the upgrades or settings
    /// menu closes.
    /// </summary>
    public void resetAfterTransition(bool notSkins)
    {
        if(currentScreen == activeScreen.main)
        {
            currentGC.moveCamToMain();
        }
        else if (currentScreen == activeScreen.quarry)
        {
            moveToQuarry();
        }
        else if (currentScreen == activeScreen.research)
        {
            moveToResearch();
        }
        else if (currentScreen == activeScreen.crates)
        {
            moveToItemScroller();
        }
        else if (currentScreen == activeScreen.items)
        {
            moveToEquipmentManager();
        }
        else if (currentScreen == activeScreen.skins)
        {
            if (!notSkins)
            {
                moveToSkins();
            }
        }
        else if (currentScreen == activeScreen.achievements)
        {
            moveToAchievements();
        }
        else if (currentScreen == activeScreen.contracts)
        {
            moveToContracts();
        }
    }

    /// <summary>
    /// Every moveTo method follows this order: record the screen, switch the home button to its
    /// Main Screen look, call currentIM, collapse the side tabs, hide all screens, enable this
    /// screen's canvas and raycaster, then let the screen's controller move the camera.
    /// resetAllCanvases must run before the enable, or it would switch the new screen off again.
    /// </summary>
    public void moveToSkins()
    {
        currentScreen = activeScreen.skins;
        if (homeButtonImage.sprite != homeButtonReplaceSprite)
        {
            homeButtonImage.sprite = homeButtonReplaceSprite;
            homeButtonText.text = "Main Screen";
        }

        currentIM.animateOn();

        showMainTabs();
        resetAllCanvases();

        skinsCanvas.enabled = true;
        skinsCanvasRays.enabled = true;

        currentEM.moveCameraToSkinsScreen();
    }

    /// <summary>
    /// startContractsGlow checks currentScreen, so setting contracts here first keeps that glow
    /// from lighting while the player is on this screen. currentCC performs the camera move.
    /// </summary>
    public void moveToContracts()
    {
        currentScreen = activeScreen.contracts;
        if (homeButtonImage.sprite != homeButtonReplaceSprite)
        {
            homeButtonImage.sprite = homeButtonReplaceSprite;
            homeButtonText.text = "Main Screen";
        }

        currentIM.animateOn();

        showMainTabs();
        resetAllCanvases();

        contractCanvas.enabled = true;
        contractCanvasRays.enabled = true;

        currentCC.moveToContractsScreen();
    }

    /// <summary>
    /// Besides the quarry canvas, this enables the mine bar and text canvases and reactivates the
    /// mine controller through activateQuarry(true). resetAllCanvases deactivated it a moment
    /// earlier through activateQuarry(false).
    /// </summary>
    public void moveToQuarry()
    {
        currentScreen = activeScreen.quarry;
        if (homeButtonImage.sprite != homeButtonReplaceSprite)
        {
            homeButtonImage.sprite = homeButtonReplaceSprite;
            homeButtonText.text = "Main Screen";
        }
        
        currentIM.animateOn();

        showMainTabs();
        resetAllCanvases();

        quarryCanvas.enabled = true;
        quarryCanvasRays.enabled = true;
        mineBarCanvas.enabled = true;
        mineTextCanvas.enabled = true;
        activateQuarry(true);

        currentMC.moveCamToQuarry();
    }
    /// <summary>
    /// Quarry move that skips showMainTabs and the mine bar and text canvases. resetAllCanvases
    /// leaves those canvases off, and the side tabs keep whatever state they had.
    /// </summary>
    public void moveQuarryNoTabs()
    {
        currentScreen = activeScreen.quarry;
        if (homeButtonImage.sprite != homeButtonReplaceSprite)
        {
            homeButtonImage.sprite = homeButtonReplaceSprite;
            homeButtonText.text = "Main Screen";
        }

        currentIM.animateOn();

        resetAllCanvases();

        quarryCanvas.enabled = true;
        quarryCanvasRays.enabled = true;
        activateQuarry(true);

        currentMC.moveCamToQuarry();
    }
    /// <summary>
    /// true only activates the mine controller and leaves the canvases to the caller. false also
    /// hides the quarry canvas but not its raycaster, which resetAllCanvases switches itself.
    /// </summary>
    void activateQuarry(bool active)
    {
        if (active)
        {
            currentMC.setMineControllerActive();
        }
        else
        {
            quarryCanvas.enabled = false;
            currentMC.setMineControllerInactive();
        }
    }

    /// <summary>
    /// Crates screen. Camera movement is delegated to currentSM.moveToItemScroller.
    /// </summary>
    public void moveToItemScroller()
    {
        currentScreen = activeScreen.crates;
        if (homeButtonImage.sprite != homeButtonReplaceSprite)
        {
            homeButtonImage.sprite = homeButtonReplaceSprite;
            homeButtonText.text = "Main Screen";
        }

        currentIM.animateOn();

        showMainTabs();
        resetAllCanvases();

        itemScrollerCanvas.enabled = true;
        itemScrollerCanvasRays.enabled = true;

        currentSM.moveToItemScroller();
    }
    /// <summary>
    /// Items screen. The same controller, currentSM, moves the camera here as for the crates
    /// screen.
    /// </summary>
    public void moveToEquipmentManager()
    {
        currentScreen = activeScreen.items;
        if (homeButtonImage.sprite != homeButtonReplaceSprite)
        {
            homeButtonImage.sprite = homeButtonReplaceSprite;
            homeButtonText.text = "Main Screen";
        }

        showMainTabs();
        resetAllCanvases();

        itemEquipCanvas.enabled = true;
        itemEquipCanvasRays.enabled = true;

        currentSM.moveToEquipmentManager();
    }
    /// <summary>
    /// Switches off the screen canvases and their raycasters, the mine canvases and both full-menu
    /// roots, and deactivates the mine controller. Every moveTo method calls it, and so does
    /// openUpgradesMenu's fallback, so any screen change also closes an open upgrades or settings
    /// root canvas.
    /// </summary>
    void resetAllCanvases()
    {
        achievementCanvas.enabled = false;
        researchCanvas.enabled = false;
        itemScrollerCanvas.enabled = false;
        itemEquipCanvas.enabled = false;
        skinsCanvas.enabled = false;
        activateQuarry(false);

        quarryCanvasRays.enabled = false;
        researchCanvasRays.enabled = false;
        itemScrollerCanvasRays.enabled = false;
        itemEquipCanvasRays.enabled = false;
        achievementCanvasRays.enabled = false;
        contractCanvasRays.enabled = false;
        skinsCanvasRays.enabled = false;

        mineBarCanvas.enabled = false;
        mineTextCanvas.enabled = false;

        settingsMainCanvas.enabled = false;
        settingsMainRays.enabled = false;

        upgradesMainCanvas.enabled = false;
        upgradesMainRays.enabled = false;
    }

    /// <summary>
    /// Research screen, following the same sequence as the other moveTo methods; currentRLM moves
    /// the camera.
    /// </summary>
    public void moveToResearch()
    {
        currentScreen = activeScreen.research;
        if (homeButtonImage.sprite != homeButtonReplaceSprite)
        {
            homeButtonImage.sprite = homeButtonReplaceSprite;
            homeButtonText.text = "Main Screen";
        }
        
        currentIM.animateOn();

        showMainTabs();
        resetAllCanvases();

        researchCanvas.enabled = true;
        researchCanvasRays.enabled = true;

        currentRLM.moveCamToResearch();
    }

    /// <summary>
    /// Achievements screen. Setting currentScreen first stops startAchievementGlow from lighting
    /// while the player is here; currentAC moves the camera.
    /// </summary>
    public void moveToAchievements()
    {
        currentScreen = activeScreen.achievements;
        if (homeButtonImage.sprite != homeButtonReplaceSprite)
        {
            homeButtonImage.sprite = homeButtonReplaceSprite;
            homeButtonText.text = "Main Screen";
        }

        currentIM.animateOn();

        showMainTabs();
        resetAllCanvases();

        achievementCanvas.enabled = true;
        achievementCanvasRays.enabled = true;

        currentAC.moveCamToAchievements();
    }

    /// <summary>
    /// Switches the skins screen to the loading panel and records advertSkins, so Escape does
    /// nothing until showSkins resets currentMenu. The side tabs are hidden as well.
    /// </summary>
    public void showADLoading()
    {
        currentMenu = activeMenu.advertSkins;
        hideMainTabs();

        skinsMainGroup.alpha = 0;
        skinsMainGroup.interactable = false;
        skinsMainGroup.blocksRaycasts = false;

        adsLoadingGroup.alpha = 1;
        adsLoadingGroup.interactable = true;
        adsLoadingGroup.blocksRaycasts = true;

        adsFailedGroup.alpha = 0;
        adsFailedGroup.interactable = false;
        adsFailedGroup.blocksRaycasts = false;

        adsCompleteGroup.alpha = 0;
        adsCompleteGroup.interactable = false;
        adsCompleteGroup.blocksRaycasts = false;

        nameCompanyGroup.alpha = 0;
        nameCompanyGroup.interactable = false;
        nameCompanyGroup.blocksRaycasts = false;
    }
    /// <summary>
    /// Failed panel. currentMenu stays advertSkins, so Escape is still ignored and showSkins is the
    /// way back.
    /// </summary>
    public void showAdFailed()
    {
        currentMenu = activeMenu.advertSkins;
        hideMainTabs();

        skinsMainGroup.alpha = 0;
        skinsMainGroup.interactable = false;
        skinsMainGroup.blocksRaycasts = false;

        adsLoadingGroup.alpha = 0;
        adsLoadingGroup.interactable = false;
        adsLoadingGroup.blocksRaycasts = false;

        adsFailedGroup.alpha = 1;
        adsFailedGroup.interactable = true;
        adsFailedGroup.blocksRaycasts = true;

        adsCompleteGroup.alpha = 0;
        adsCompleteGroup.interactable = false;
        adsCompleteGroup.blocksRaycasts = false;

        nameCompanyGroup.alpha = 0;
        nameCompanyGroup.interactable = false;
        nameCompanyGroup.blocksRaycasts = false;
    }
    /// <summary>
    /// Complete panel, with the same advertSkins state as the loading and failed panels.
    /// </summary>
    public void showAdComplete()
    {
        currentMenu = activeMenu.advertSkins;
        hideMainTabs();

        skinsMainGroup.alpha = 0;
        skinsMainGroup.interactable = false;
        skinsMainGroup.blocksRaycasts = false;

        skinsMainGroup.alpha = 0;
        skinsMainGroup.interactable = false;
        skinsMainGroup.blocksRaycasts = false;

        adsLoadingGroup.alpha = 0;
        adsLoadingGroup.interactable = false;
        adsLoadingGroup.blocksRaycasts = false;

        adsFailedGroup.alpha = 0;
        adsFailedGroup.interactable = false;
        adsFailedGroup.blocksRaycasts = false;

        adsCompleteGroup.alpha = 1;
        adsCompleteGroup.interactable = true;
        adsCompleteGroup.blocksRaycasts = true;

        nameCompanyGroup.alpha = 0;
        nameCompanyGroup.interactable = false;
        nameCompanyGroup.blocksRaycasts = false;
    }
    /// <summary>
    /// Returns to the main skins panel. It clears currentMenu and restores the side tabs, so Escape
    /// and outside taps work normally again.
    /// </summary>
    public void showSkins(bool fromAd)
    {
        currentMenu = activeMenu.none;
        showMainTabs();

        skinsMainGroup.alpha = 1;
        skinsMainGroup.interactable = true;
        skinsMainGroup.blocksRaycasts = true;

        adsLoadingGroup.alpha = 0;
        adsLoadingGroup.interactable = false;
        adsLoadingGroup.blocksRaycasts = false;

        adsFailedGroup.alpha = 0;
        adsFailedGroup.interactable = false;
        adsFailedGroup.blocksRaycasts = false;

        adsCompleteGroup.alpha = 0;
        adsCompleteGroup.interactable = false;
        adsCompleteGroup.blocksRaycasts = false;

        nameCompanyGroup.alpha = 0;
        nameCompanyGroup.interactable = false;
        nameCompanyGroup.blocksRaycasts = false;
    }
    /// <summary>
    /// Shows the naming panel and records nameCompany, so Escape returns through showSkins(false).
    /// The side tabs are left as they are.
    /// </summary>
    public void showName()
    {
        currentMenu = activeMenu.nameCompany;
        skinsMainGroup.alpha = 0;
        skinsMainGroup.interactable = false;
        skinsMainGroup.blocksRaycasts = false;

        adsLoadingGroup.alpha = 0;
        adsLoadingGroup.interactable = false;
        adsLoadingGroup.blocksRaycasts = false;

        adsFailedGroup.alpha = 0;
        adsFailedGroup.interactable = false;
        adsFailedGroup.blocksRaycasts = false;

        adsCompleteGroup.alpha = 0;
        adsCompleteGroup.interactable = false;
        adsCompleteGroup.blocksRaycasts = false;

        nameCompanyGroup.alpha = 1;
        nameCompanyGroup.interactable = true;
        nameCompanyGroup.blocksRaycasts = true;
    }
    /// <summary>
    /// Same panel layout as showSkins, but currentMenu and the side tabs are not touched.
    /// openUpgradesMenu's fallback uses it while rebuilding the main screen.
    /// </summary>
    public void resetSkinsGroups()
    {
        skinsMainGroup.alpha = 1;
        skinsMainGroup.interactable = true;
        skinsMainGroup.blocksRaycasts = true;

        adsLoadingGroup.alpha = 0;
        adsLoadingGroup.interactable = false;
        adsLoadingGroup.blocksRaycasts = false;

        adsFailedGroup.alpha = 0;
        adsFailedGroup.interactable = false;
        adsFailedGroup.blocksRaycasts = false;

        adsCompleteGroup.alpha = 0;
        adsCompleteGroup.interactable = false;
        adsCompleteGroup.blocksRaycasts = false;

        nameCompanyGroup.alpha = 0;
        nameCompanyGroup.interactable = false;
        nameCompanyGroup.blocksRaycasts = false;
    }
    #endregion

    #region Close/Home Button Glow
    /// <summary>
    /// Lights the shared settings highlight. Called when either the achievements glow or the
    /// contracts glow starts.
    /// </summary>
    void startSettingsGlow()
    {
        if(!settingsGlow.enabled) settingsGlow.enabled = true;
    }
    /// <summary>
    /// Turns the settings highlight off only when neither child glow is on. With both lit,
    /// endAchievementGlow clears achievementsGlow, this method sees contractsGlow still on and
    /// keeps settingsGlow lit, and a later endContractsGlow turns it off.
    /// </summary>
    void endSettingsGlow()
    {
        if (!achievementsGlow.enabled && !contractsGlow.enabled) settingsGlow.enabled = false;
    }
    void startUpgradesGlow()
    {
        if (!upgradesGlow.enabled) upgradesGlow.enabled = true;
    }
    /// <summary>
    /// upgradesGlow has a single child, crateGlow, so it is cleared without checking.
    /// </summary>
    void endUpgradesGlow()
    {
        upgradesGlow.enabled = false;
    }
    /// <summary>
    /// Lights the crate button and its parent upgrades tab. The guard makes a repeated call do
    /// nothing.
    /// </summary>
    public void startCrateGlow()
    {
        if (!crateGlow.enabled)
        {
            crateGlow.enabled = true;
            startUpgradesGlow();
        }
    }
    /// <summary>
    /// Clears both glows without checking, so calling it when neither is lit has no visible effect.
    /// </summary>
    public void endCrateGlow()
    {
        crateGlow.enabled = false;
        endUpgradesGlow();
    }
    /// <summary>
    /// Skipped while the player is already on the achievements screen; otherwise it lights the
    /// achievements button and the settings tab.
    /// </summary>
    public void startAchievementGlow()
    {
        if (!achievementsGlow.enabled && currentScreen != activeScreen.achievements)
        {
            achievementsGlow.enabled = true;
            startSettingsGlow();
        }
    }
    /// <summary>
    /// The child flag is cleared before endSettingsGlow runs, because that method reads it to
    /// decide whether the parent can go dark.
    /// </summary>
    public void endAchievementGlow()
    {
        if (achievementsGlow.enabled)
        {
            achievementsGlow.enabled = false;
            endSettingsGlow();
        }
    }
    /// <summary>
    /// Skipped while the contracts screen is showing; otherwise it lights the contracts button and
    /// the settings tab.
    /// </summary>
    public void startContractsGlow()
    {
        if (!contractsGlow.enabled && currentScreen != activeScreen.contracts)
        {
            contractsGlow.enabled = true;
            startSettingsGlow();
        }
    }
    /// <summary>
    /// Same order as endAchievementGlow: clear contractsGlow first, then let endSettingsGlow check
    /// whether achievementsGlow still needs the parent lit.
    /// </summary>
    public void endContractsGlow()
    {
        if (contractsGlow.enabled)
        {
            contractsGlow.enabled = false;
            endSettingsGlow();
        }
    }
    #endregion
}
