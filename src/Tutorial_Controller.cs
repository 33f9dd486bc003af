/*
 * Drives the game's guided tutorials: a main tutorial plus separate contracts, achievements,
 * quarry, research, crates-and-items, generator and energy tutorials. Each one is tracked by a
 * stage counter and a completion flag in the serializable tutorialSave struct. A start method
 * claims the shared tutorialIsActive flag, and each Next method shows the message for the current
 * stage through Tutorial_Message and then increments the stage. Action methods read that advanced
 * stage to point an animated hand at a UI element and set a waitingFor flag, which UI callbacks
 * check before advancing. End methods release the flag, mark completion and write the struct to
 * DirtTutorial.dat with BinaryFormatter.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

/// <summary>
/// A MonoBehaviour so it can run coroutines (the waits for dirt, for menus to close and for save
/// space) and receive OnEnable. The script references below are used without null checks, so each
/// must be assigned before any tutorial method that uses it runs.
/// </summary>
public class Tutorial_Controller : MonoBehaviour
{
    #region Public Variables

    [Header("Save Variables")]
    public tutorialSave currentSave;

    [Space(10)]
    [Header("Script Accessors")]
    public Tutorial_Message currentTM;
    public Game_Controller currentGC;
    /// <summary>
    /// Receives a check call (checkMainTutorial, checkContractsTutorial and so on) after most stage
    /// changes. The wait coroutines poll its currentMenu each frame.
    /// </summary>
    public New_UI_Contoller currentUIC;
    public Item_Manager currentIM;
    /// <summary>
    /// Read for updatedFileSpace and for currentSaveDirtTwo, whose dirt figures decide whether a
    /// player is treated as returning.
    /// </summary>
    public Save_Load currentSL;
    /// <summary>
    /// Told to begin once the tutorial save has been loaded or freshly created.
    /// </summary>
    public Credits currentC;

    [Space(10)]
    [Header("Hand Pointer Variables")]
    public Animator tutorialHand;
    public Animator tutorialHandQuarry;
    public Animator tutorialHandCrates;
    public Animator tutorialHandEquipment;
    public Animator tutorialHandMain;
    /// <summary>
    /// Hash of the Animator bool "Moving", filled in OnEnable. Until then it stays 0, so a hand
    /// started earlier would set a parameter by hash 0 instead.
    /// </summary>
    public int tutorialHandHash = 0;

    /// <summary>
    /// Each image is enabled only while its hand is pointing. startHand moves, rotates and shows
    /// it, and endHand hides it.
    /// </summary>
    public Image handImage;
    public Image handImageQuarry;
    public Image handImageCrates;
    public Image handImageEquipment;
    public Image handImageMain;

    // Main Tutorial
    public RectTransform mainHandPos1;
    /// <summary>
    /// Main-tutorial targets: pos1 at stage 7, pos2 when upgradesTabPreReq runs, pos3 at stage 11,
    /// pos4 at stage 13 and pos5 at stage 17.
    /// </summary>
    public RectTransform mainHandPos2;
    public RectTransform mainHandPos3;
    public RectTransform mainHandPos4;
    public RectTransform mainHandPos5;

    // Contracts Tutorial
    public RectTransform contractHandPos1;
    /// <summary>
    /// pos1 is used when contractsTutorialAction runs at stage 4; pos2 is used after
    /// contractsMenuPressed.
    /// </summary>
    public RectTransform contractHandPos2;

    // Achivemnts Tutorial
    public RectTransform achievementsHandPos1;
    /// <summary>
    /// pos1 is used when achievementsTutorialAction runs at stage 3; pos2 is used after
    /// achievementsMenuPressed.
    /// </summary>
    public RectTransform achievementsHandPos2;

    // Quarry Tutorial
    public RectTransform quarryHandPos1;
    /// <summary>
    /// pos1 and pos2 guide the tutorial hand to the quarry menu from stage 4. pos3 is used with the
    /// separate quarry hand at stage 6.
    /// </summary>
    public RectTransform quarryHandPos2;
    public RectTransform quarryHandPos3;

    // Items Tutorial
    public RectTransform itemCrateHandPos1;
    /// <summary>
    /// pos1 is used at stages 3 and 6 and pos2 after the upgrades tab. pos4 is used with the crate
    /// hand at stage 8, and pos5 and pos6 with the equipment hand at stage 9 and after
    /// helmetPressed.
    /// </summary>
    public RectTransform itemCrateHandPos2;
    public RectTransform itemCrateHandPos3;
    public RectTransform itemCrateHandPos4;
    public RectTransform itemCrateHandPos5;
    public RectTransform itemCrateHandPos6;

    // Energy Tutorial
    public RectTransform energyHandPos1;
    /// <summary>
    /// pos1 is used at energy stage 8 with no rotation; pos2 is used after closeMenuEnergyPressed
    /// with the right-pointing rotation.
    /// </summary>
    public RectTransform energyHandPos2;

    /// <summary>
    /// Lock shared by all tutorials. Every start method except startMainTutorial refuses to begin
    /// while it is true, and waitingForQuarryDirt waits on it, so the guarded tutorials run one at
    /// a time. Start methods set it and only the End methods clear it.
    /// </summary>
    public bool tutorialIsActive;

    #endregion
    #region BooleanVariables

    /// <summary>
    /// Each flag marks the one UI event the current step waits for. The matching callback does
    /// nothing unless its flag is set and clears it before moving on, so presses at other times
    /// cannot advance a tutorial. None of these flags is saved, so a pending wait is lost on
    /// restart.
    /// </summary>
    private bool waitingForUpgradesTab;
    private bool waitingForFirstUpgrade;
    private bool waitingForPercentageTab;
    private bool waitingForUpgradesClose;
    private bool waitingForContractsButton;
    private bool waitingForContractsMenu;
    private bool waitingForAchievementsButton;
    private bool waitingForAchievementsMenu;
    private bool waitingForQuarryUpgradeTab;
    private bool waitingForQuarryButton;
    private bool waitingForQuarryUpgrade;
    private bool waitingForUpgradesTabCrates;
    private bool waitingForCratesButton;
    private bool waitingForOpenCrate;
    private bool waitingForViewItems;
    private bool waitingForHelmet;
    private bool waitingForItemEquip;
    private bool waitingForMenuCloseEnergy;
    private bool waitingForEnergyTab;

    #endregion
    #region SavingVariables

    /// <summary>
    /// Rebuilt from path by each save and load method before the file is opened.
    /// </summary>
    private string filePath;
    /// <summary>
    /// Used only for the existence check that chooses between freshTutorial and loadTutorial.
    /// </summary>
    private FileInfo saveFile;

    #endregion

    #region HandVariables

    /// <summary>
    /// Z-axis Euler angles passed to startHand: 270 degrees for targets on the right of the screen,
    /// such as the upgrades tab, and 90 for targets on the left, such as the menu tab.
    /// </summary>
    private Vector3 handPointRight = new Vector3(0, 0, 270);
    private Vector3 handPointLeft = new Vector3(0, 0, 90);
    /// <summary>
    /// Base directory for DirtTutorial.dat, set by checkTutorialVarsOnStart. Every save and load
    /// method appends the file name to it, so it must be set first.
    /// </summary>
    private string path;

    #endregion

    /// <summary>
    /// Shown when the main tutorial starts. It is hidden at stage 5, when play begins, and in
    /// mainTutorialEnd.
    /// </summary>
    public GameObject colouredPanel;

    #region Tutorial1Strings

    [Space(10)]
    [Header("Main Tutorial Variables")]
    private string tutorial1Message = "Would you like to play with the tutorial on?";
    private string tutorial1Message2 = "We have updated Dirt Inc with new features. Would you like to play with the tutorial on?";
    /// <summary>
    /// Shown by mainTutorialOption. 2Message1 follows No, 2Message3 follows Yes when dirtAmount is
    /// non-zero, and 2Message2 follows Yes for a player with no dirt.
    /// </summary>
    private string tutorial2Message1 = "If you need help, at any point, you can view hints on how to play. Just press MENU, SETTINGS and then HINTS.";
    private string tutorial2Message3 = "Tutorials will pop up as you find new features in the game. Have fun!";
    private string tutorial2Message2 = "Hello and welcome to Dirt Inc! A game about digging dirt.";
    /// <summary>
    /// Each tutorialNMessage with N from 3 to 21 is shown by mainTutorialNext when
    /// tutorialMainStage equals N.
    /// </summary>
    private string tutorial3Message = "The game is simple, just tap the screen 3 times to dig a block of dirt.";
    private string tutorial4Message = "Each dirt block is worth 1 dirt. Tap the screen until you have collected 100 dirt.";
    private string tutorial5Message = "Now that you have 100 dirt let's talk about UPGRADES.";
    private string tutorial6Message = "Press the UPGRADES TAB on the RIGHT side of the screen, then the UPGRADES BUTTON.";
    private string tutorial7Message = "From this panel you can buy UPGRADES to dig even more dirt!";
    private string tutorial8Message = "You can see the cost of the UPGRADE on the left and its description on the right.";
    private string tutorial9Message = "UPGRADES are colour coded. Green means you can afford them and red means you cannot.";
    private string tutorial10Message = "Let's buy the TAP UPGRADE so it only takes 2 taps to dig a dirt block.";
    private string tutorial11Message = "The TABS along the top of this panel will take you to different UPGRADES.";
    private string tutorial12Message = "Tapping on the second TAB will take you to the PERCENTAGE UPGRADES panel, let's do this now.";
    private string tutorial13Message = "PERCENTAGE UPGRADES are expensive, but are more valuable later in the game.";
    private string tutorial14Message = "The other TABS give you access to new features of the game, however they are expensive.";
    private string tutorial15Message = "Remember to come back to these TABS when you have more dirt.";
    private string tutorial16Message = "Pressing the CLOSE BUTTON will close this menu, let's do this now.";
    private string tutorial17Message = "There are SPECIAL BLOCKS, in Dirt Inc, that are worth more than a standard dirt block.";
    private string tutorial18Message = "These 5 SPECIAL BLOCKS will give higher amounts of dirt based on how rare they are.";
    private string tutorial19Message = "Coal gives 2 times the value of a dirt block, Copper gives 4x, Silver gives 6x, Gold gives 11x and Diamonds give 100x.";
    private string tutorial20Message = "While mining you may also find GNOME BLOCKS. A GNOME BLOCK will hire a gnome worker to bring you dirt equal to 5 random blocks.";
    private string tutorial21Message = "Now you know the basics of Dirt Inc! Tutorials will pop up as you find new features in the game, have fun!";

    #endregion
    #region Tutorial2Strings

    [Space(10)]
    private string tutorial22Message = "Looks like you've completed a CONTRACT, when a contract completes the MENU TAB will glow.";
    private string tutorial23Message = "Let's go to the CONTRACTS MENU and learn about them.";
    private string tutorial24Message = "Press the MENU TAB on the LEFT of the screen, then the CONTRACTS BUTTON.";
    private string tutorial25Message = "Welcome to the CONTRACTS MENU, CONTRACTS are small goals for you to complete as you play.";
    private string tutorial26Message = "You will always have 3 CONTRACTS available.";
    private string tutorial27Message = "CONTRACTS will refresh and reward you with ITEMS when you complete them.";
    private string tutorial28Message = "When a CONTRACT is complete, come to this screen and claim your reward to refresh it.";
    private string tutorial29Message = "Be sure to check this screen frequently to see your progress for each CONTRACT.";
    private string tutorial30Message = "Now you know all about CONTRACTS, be sure to check back to this menu frequently.";
    private string tutorial31Message = "You can return to the main screen by tapping the UPGRADES TAB and then the MAIN SCREEN BUTTON.";

    #endregion
    #region Tutorial3Strings

    // Tutorial variables for achievements
    private string tutorial32Message = "Congratulations you just earned an ACHIEVEMENT!";
    /// <summary>
    /// With tutorial32Message above, achievements stages 1 to 7 show in order tutorial32Message,
    /// tutorial33Message, tutorial33Message2, tutorial34Message, tutorial34Message2,
    /// tutorial34Message3 and tutorial35Message.
    /// </summary>
    private string tutorial33Message = "To view all of the ACHIEVEMENTS, tap the MENU TAB on the left side of the screen and then the ACHIEVMENTS BUTTON.";
    private string tutorial33Message2 = "Welcome to the ACHIEVEMENTS MENU, here you can view all of the ACHIEVEMENTS in Dirt Inc.";
    private string tutorial34Message = "You can tap any ACHIEVEMENT ICON for a description on how to complete it.";
    private string tutorial34Message2 = "Completing any ACHIEVEMENT will reward you with ITEMS.";
    private string tutorial34Message3 = "Now you know all about ACHIEVEMENTS, have fun trying to unlock them all!";
    private string tutorial35Message = "To return to the main screen, tap the UPGRADES TAB and then the MAIN SCREEN BUTTON.";

    #endregion
    #region Tutorial4Strings

    [Header("Quarry Tutorial Variables")]
    // Tutorial variables for quarry
    private string tutorial36Message = "It's time to talk about another big part of collecting dirt in Dirt Inc, the QUARRY.";
    /// <summary>
    /// With tutorial36Message above, quarryTutorialNext shows tutorial36Message to
    /// tutorial42Message at stages 1 to 7 and tutorial42Message2 at stage 8.
    /// </summary>
    private string tutorial37Message = "The QUARRY collects dirt automatically as you play the game.";
    private string tutorial38Message = "Let's go to the QUARRY MENU now. Press the MENU TAB to the RIGHT of the screen and then the QUARRY BUTTON.";
    private string tutorial39Message = "Welcome to the QUARRY menu. This menu allows you to BUILD and UPGRADE 6 different MINES.";
    private string tutorial40Message = "Let's build the DIRT MINE. Press the UPGRADE BUTTON next to the DIRT MINE icon.";
    private string tutorial41Message = "Once you have built a MINE, it will begin to collect dirt over time.";
    private string tutorial42Message = "Come back to this screen regularly to UPGRADE and BUILD MINES.";
    private string tutorial42Message2 = "To return to the main screen, tap the UPGRADES TAB and then the MAIN SCREEN BUTTON.";

    #endregion
    #region Tutorial5Strings

    [Space(10)]
    // Tutorial variables for research
    private string tutorial43Message = "Welcome to the RESEARCH screen, here you can buy very powerful one-time upgrades.";
    private string tutorial44Message = "These upgrades are expensive so it is best periodically check back as you play.";
    private string tutorial44Message2 = "To return to the main screen, tap the UPGRADES TAB and then the MAIN SCREEN BUTTON.";

    #endregion
    #region Tutorial6Strings

    // Tutorial variables for items
    private string tutorial45Message = "You have found an ITEM CRATE! This can be opened for special ITEMS.";
    /// <summary>
    /// With tutorial45Message at stage 1, itemCrateTutorialNext shows tutorial46Message at 2,
    /// tutorial46Message2 at 3, tutorial47Message at 4 and tutorial48Message2 at 5. It then shows
    /// tutorial49Message at 6 and runs through tutorial55Message3 at stage 16.
    /// </summary>
    private string tutorial46Message = "Let's open your ITEM CRATE! Press the UPGRADES TAB on the RIGHT of the screen and then the CRATES BUTTON.";
    private string tutorial46Message2 = "Welcome to the ITEM CRATE menu. Here you can open ITEM CRATES.";
    private string tutorial47Message = "ITEMS come in different types. HELMETS, JACKETS, GLOVES, BOOTS and TOOLS.";
    private string tutorial48Message = "To open your ITEM CRATE press the CRATE BUTTON. Let's do this now.";
    private string tutorial48Message2 = "You have found an ITEM! To equip your ITEM press the ITEM BUTTON. Let's do this now.";
    private string tutorial49Message = "Welcome to the EQUIPMENT SCREEN here you can equip any ITEMS you find.";
    private string tutorial50Message = "You have found a new HELMET ITEM! Let's equip it now.";
    private string tutorial51Message = "Press the HELMET BUTTON and then press your new HELMET ITEM to EQUIP it.";
    private string tutorial52Message = "Equiped ITEMS give you passive BONUSES, each ITEM will display a description of it's BONUS.";
    private string tutorial53Message = "ITEMS have a stronger BONUS based on their rarity.";
    private string tutorial53Message2 = "ITEMS come in WHITE, GREEN, BLUE, PURPLE, YELLOW and RED. WHITE is the weakest and RED is the strongest.";
    private string tutorial54Message = "RED ITEMS are extremely rare but come in two different sets, \'OF PRODUCTION\' and \'OF DIGGING\'.";
    private string tutorial54Message2 = "Collecting all 5 RED ITEMS in a set will activate a very powerful ability.";
    private string tutorial55Message = "You can sell redundant ITEMS for dirt. To do this, view the list of equippable ITEMS you want to sell e.g. HELMETS.";
    private string tutorial55Message2 = "Then press the SELL MODE button, highlight non-equipped ITEMS to sell, then press the SELL BUTTON.";
    private string tutorial55Message3 = "To return to the main screen, tap the UPGRADES TAB and then the MAIN SCREEN BUTTON.";

    #endregion
    #region Tutorial7Strings

    // Tutorial variables for generator
    private string tutorial56Message = "Congratulations on building the GENERATOR. The GENERATOR will charge up, passively, over time.";
    /// <summary>
    /// With tutorial56Message above, these are shown by generatorTutorialNext at stages 1 to 4.
    /// </summary>
    private string tutorial57Message = "Once the GENERATOR is fully charged it will power up the DIGGER.";
    private string tutorial58Message = "Once the DIGGER is powered up it will GLOW. Tap the DIGGER when it's GLOWING to super charge it.";
    private string tutorial59Message = "You can upgrade the GENERATOR to power other upgrades in the same way.";

    #endregion
    #region Tutorial8Strings

    // Tutorial variables for energy
    private string tutorial60Message = "Congratulations on building the ENERGY TAP, this gives you access to a special EVENT.";
    /// <summary>
    /// With tutorial60Message above, tutorial61Message to tutorial70Message are shown by
    /// energyTutorialNext at stages 2 to 11; each message number is the stage plus 59.
    /// </summary>
    private string tutorial61Message = "EVENTS can be activated by spending ENERGY. You can UPGRADE the ENERGY TAP to unlock more powerful EVENTS.";
    private string tutorial62Message = "The ENERGY TAP will absorb 5 ENERGY every 15s as you play.";
    private string tutorial63Message = "Absorbed ENERGY will be stored in the ENERGY TAP up to 1000.";
    private string tutorial64Message = "You can find an UPGRADE in the RESEARCH LAB to unlock the ENERGY BLOCK to collect ENERGY faster.";
    private string tutorial65Message = "By purchasing the ENERGY TAP you have unlocked the ENERGY TAB. Let's go to the ENERGY TAB now.";
    private string tutorial66Message = "Press the CLOSE BUTTON and then press the ENERGY TAB to the RIGHT of the screen.";
    private string tutorial67Message = "At the top of this menu you can see your current ENERGY out of 1,000.";
    private string tutorial68Message = "You can spend your ENERGY to activate your unlocked EVENTS here.";
    private string tutorial69Message = "The ENERGY COST of each unlocked EVENT is displayed, in purple, on it's icon.";
    private string tutorial70Message = "Now you know all about ENERGY and the ENERGY TAP. Have Fun!";

    #endregion

    #region Override & Setting Basic Functions

    /// <summary>
    /// Selects which of the five image and Animator pairs startHand and endHand act on. The
    /// tutorial value maps to handImage and tutorialHand.
    /// </summary>
    public enum handType
    {
        main,
        quarry,
        crate,
        equipment,
        tutorial
    }

    [Serializable]
    public struct tutorialSave
    {
        /// <summary>
        /// Set by startMainTutorial, mainTutorialOption and mainTutorialNext. It runs from 1 up to
        /// 22, and stage 2 is skipped because Yes jumps straight to 3.
        /// </summary>
        public int tutorialMainStage;
        public bool mainTutorialComplete;

        public bool contractsTutorialComplete;
        public int contractsTutorialStage;

        public bool quarryTutorialComplete;
        public int quarryTutorialStage;

        public bool researchTutorialComplete;
        public int researchTutorialStage;

        public bool cratesAndItemsTutorialComplete;
        public int cratesAndItemsTutorialStage;

        public bool generatorTutorialComplete;
        public int generatorTutorialStage;

        public bool achievementsTutorialComplete;
        public int achievementsTutorialStage;

        public bool energyTutorialComplete;
        public int energyTutorialStage;
    }

    /// <summary>
    /// Caches the parameter hash so startHand and endHand can set the Moving bool without a string
    /// lookup on every call.
    /// </summary>
    void OnEnable()
    {
        tutorialHandHash = Animator.StringToHash("Moving");
    }

    /// <summary>
    /// Builds a Rect whose y is measured down from the top of the screen. Size is rect.size scaled
    /// by lossyScale, x is position.x plus anchoredPosition.x, and y is Screen.height minus both y
    /// terms. For example, on a 1920-pixel-high screen, position.y 400 and anchoredPosition.y 100
    /// give y = 1420.
    /// </summary>
    public Rect RectTransformToScreenSpace(RectTransform transform)
    {
        Vector2 size = Vector2.Scale(transform.rect.size, transform.lossyScale);
        float x = transform.position.x + transform.anchoredPosition.x;
        float y = Screen.height - transform.position.y - transform.anchoredPosition.y;
        return new Rect(x, y, size.x, size.y);
    }

    /// <summary>
    /// Polls once per frame until Save_Load reports updatedFileSpace, then creates or loads the
    /// tutorial save. The existence check here looks in a subfolder of persistentDataPath, while
    /// freshTutorial and loadTutorial rebuild filePath from the path field before opening the file.
    /// </summary>
    IEnumerator waitforSaveSpace()
    {
        while(!currentSL.updatedFileSpace)
        {
            yield return null;
        }

        filePath = Application.persistentDataPath + "/LorleTraDirtInc/DirtTutorial.dat";
        saveFile = new FileInfo(filePath);

        if(!saveFile.Exists)
        {
            freshTutorial();
        }
        else
        {
            loadTutorial();
        }
    }

    /// <summary>
    /// Sets path and so must run before any save or load. Through JNI it asks the current Android
    /// activity for getFilesDir and its canonical path. It falls back to
    /// Application.persistentDataPath when that gives null or an empty string, then creates a fresh
    /// save on first play or loads the existing one.
    /// </summary>
    public void checkTutorialVarsOnStart()
    {
        // The using blocks dispose both JNI references once the path string has been copied out.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject androidContext = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                path = androidContext.Call<AndroidJavaObject>("getFilesDir").Call<string>("getCanonicalPath");
            }
        }

        if (path == null || path == string.Empty)
        {
            path = Application.persistentDataPath;
        }

        filePath = path + "/DirtTutorial.dat";
        saveFile = new FileInfo(filePath);

        if (!saveFile.Exists)
        {
            // First time play
            freshTutorial();
        }
        else
        {
            // Not first time play
            loadTutorial();
        }
    }

    /// <summary>
    /// Starts the quarry watcher only while that tutorial is neither complete nor started. Each
    /// call that passes the check starts another watcher; the stage and tutorialIsActive guards in
    /// startQuarryTutorial decide whether any of them opens the tutorial.
    /// </summary>
    void startTutorial()
    {
        if(!currentSave.quarryTutorialComplete && currentSave.quarryTutorialStage == 0)
        {
            StartCoroutine(waitingForQuarryDirt());
        }
    }

    /// <summary>
    /// Rotates the chosen hand by rot in Euler degrees, places it at pos's world position plus
    /// offset, shows it and sets its Animator's Moving bool. Vector2 arguments convert to Vector3
    /// with z = 0, so Vector2.zero means no rotation and an offset of (-0.2, 0) shifts the hand 0.2
    /// left in world space. A second call for a hand already showing just moves it.
    /// </summary>
    public void startHand(RectTransform pos, Vector3 rot, Vector3 offset, handType ht)
    {
        switch (ht)
        {
            case handType.tutorial:
                handImage.rectTransform.localRotation = Quaternion.Euler(rot);
                handImage.rectTransform.position = pos.position + offset;

                handImage.enabled = true;
                tutorialHand.SetBool(tutorialHandHash, true);
                break;
            case handType.quarry:
                handImageQuarry.rectTransform.localRotation = Quaternion.Euler(rot);
                handImageQuarry.rectTransform.position = pos.position + offset;

                handImageQuarry.enabled = true;
                tutorialHandQuarry.SetBool(tutorialHandHash, true);
                break;
            case handType.crate:
                handImageCrates.rectTransform.localRotation = Quaternion.Euler(rot);
                handImageCrates.rectTransform.position = pos.position + offset;

                handImageCrates.enabled = true;
                tutorialHandCrates.SetBool(tutorialHandHash, true);
                break;
            case handType.equipment:
                handImageEquipment.rectTransform.localRotation = Quaternion.Euler(rot);
                handImageEquipment.rectTransform.position = pos.position + offset;

                handImageEquipment.enabled = true;
                tutorialHandEquipment.SetBool(tutorialHandHash, true);
                break;
            case handType.main:
                handImageMain.rectTransform.localRotation = Quaternion.Euler(rot);
                handImageMain.rectTransform.position = pos.position + offset;

                handImageMain.enabled = true;
                tutorialHandMain.SetBool(tutorialHandHash, true);
                break;
        }
    }

    /// <summary>
    /// Hides the chosen hand and clears its Moving bool. Position and rotation stay as they were
    /// until the next startHand overwrites them.
    /// </summary>
    public void endHand(handType ht)
    {
        switch (ht)
        {
            case handType.tutorial:
                handImage.enabled = false;
                tutorialHand.SetBool(tutorialHandHash, false);
                break;
            case handType.quarry:
                handImageQuarry.enabled = false;
                tutorialHandQuarry.SetBool(tutorialHandHash, false);
                break;
            case handType.crate:
                handImageCrates.enabled = false;
                tutorialHandCrates.SetBool(tutorialHandHash, false);
                break;
            case handType.equipment:
                handImageEquipment.enabled = false;
                tutorialHandEquipment.SetBool(tutorialHandHash, false);
                break;
            case handType.main:
                handImageMain.enabled = false;
                tutorialHandMain.SetBool(tutorialHandHash, false);
                break;
        }
    }

    #endregion
    #region Saving & Loading

    /// <summary>
    /// Writes currentSave to path plus /DirtTutorial.dat and depends on checkTutorialVarsOnStart
    /// having set path. Every End method calls it, so it is the only point where stage progress
    /// reaches disk after the first save.
    /// </summary>
    void saveTutorial()
    {
        filePath = path + "/DirtTutorial.dat";
        // Creating and closing the file first truncates any earlier contents. The FileMode.Open
        // below then succeeds and serializes into an empty file, so no trailing bytes from a
        // longer earlier payload remain.
        FileStream newFile = File.Create(filePath);
        newFile.Close();

        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = new FileStream(filePath, FileMode.Open);
        bf.Serialize(file, currentSave);
        file.Close();
    }

    /// <summary>
    /// Replaces currentSave with the stored struct, then starts the credits. The finally block
    /// closes the stream even if Deserialize throws; the exception still propagates, so
    /// beginCreditsAterTutorialLoad is skipped in that case.
    /// </summary>
    void loadTutorial()
    {
        filePath = path + "/DirtTutorial.dat";

        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = new FileStream(filePath, FileMode.Open);
        try
        {
            currentSave = (tutorialSave)bf.Deserialize(file);
        }
        finally
        {
            file.Close();
        }

        currentC.beginCreditsAterTutorialLoad();
    }

    /// <summary>
    /// Creates the first tutorial save. A player whose Save_Load data already holds dirt has the
    /// quarry and research tutorials marked complete, and the generator one too when
    /// generatorUpgradeCount is non-zero. For example, dirtAmount 5000 with generatorUpgradeCount 0
    /// marks two tutorials complete. The struct is then written the same create-then-open way as
    /// saveTutorial and the credits begin.
    /// </summary>
    void freshTutorial()
    {
        if (currentSL.currentSaveDirtTwo.dirtAmount != 0)
        {
            currentSave.quarryTutorialComplete = true;
            currentSave.researchTutorialComplete = true;

            if (currentSL.currentSaveDirtTwo.generatorUpgradeCount != 0)
            {
                currentSave.generatorTutorialComplete = true;
            }
        }

        filePath = path + "/DirtTutorial.dat";
        FileStream newFile = File.Create(filePath);
        newFile.Close();

        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = new FileStream(filePath, FileMode.Open);
        bf.Serialize(file, currentSave);
        file.Close();

        currentC.beginCreditsAterTutorialLoad();
    }

    #endregion
    #region Main Tutorial

    /// <summary>
    /// Besides reporting whether the main tutorial is done, it calls startTutorial, so calling it
    /// is what arms the quarry watcher.
    /// </summary>
    public bool checkMainTutorial()
    {
        startTutorial();
        return currentSave.mainTutorialComplete;
    }

    /// <summary>
    /// Raises tutorialMainStage by one, from 0 to 1 on a fresh save; 1 is the stage that
    /// mainTutorialOption answers. It also sets the lock, shows the coloured panel and asks whether
    /// to play with the tutorial. It checks neither tutorialIsActive nor mainTutorialComplete
    /// itself.
    /// </summary>
    public void startMainTutorial()
    {
        tutorialIsActive = true;
        currentSave.tutorialMainStage++;

        colouredPanel.SetActive(true);

        // Setup Tutorial Messages
        if (currentSL.currentSaveDirtTwo.overallDirt != 0)
        {
            // Initialise tutorial 1 message box for returning player
            currentTM.setNewtutorialMessage(tutorial1Message2,
                                            "Yes<Color=Lime>\n(Recommended)</Color>",
                                            "No",
                                            Tutorial_Message.buttonType.two_button,
                                            Tutorial_Message.buttonActions.main_Option,
                                            Tutorial_Message.tutorialType.main,
                                            false, 
                                            false);
        }
        else
        {
            // Initialise tutorial 1 message box for new game
            currentTM.setNewtutorialMessage(tutorial1Message,
                                            "Yes<Color=Lime>\n(Recommended)</Color>",
                                            "No",
                                            Tutorial_Message.buttonType.two_button,
                                            Tutorial_Message.buttonActions.main_Option,
                                            Tutorial_Message.tutorialType.main,
                                            false,
                                            false);
        }
    }

    /// <summary>
    /// Shows the message whose number matches the current stage, then increments the stage, so
    /// afterwards the stage is one past the message on screen. Messages with a main_Action button
    /// (stages 4, 6, 10, 12 and 16) leave stages 5, 7, 11, 13 and 17 for mainTutorialAction. Stage
    /// 21 carries main_End. Stages outside 3 to 21 show nothing but still increment.
    /// </summary>
    public void mainTutorialNext()
    {
        // Check which tutorial message needs to display next
        switch (currentSave.tutorialMainStage)
        {
            case 3:

                // Initialise tutorial 3 message box
                currentTM.setNewtutorialMessage(tutorial3Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.main_Next,
                                                Tutorial_Message.tutorialType.main,
                                                false, false);

                break;
            // The main_Action button here leads into stage 5, where play starts and the tutorial
            // waits for 100 dirt before showing tutorial5Message.
            case 4:

                // Initialise tutorial 4 message box
                currentTM.setNewtutorialMessage(tutorial4Message,
                                                "Let's Go",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.main_Action,
                                                Tutorial_Message.tutorialType.main,
                                                true, false);

                break;
            case 5:

                // Initialise tutorial 5 message box
                currentTM.setNewtutorialMessage(tutorial5Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.main_Next,
                                                Tutorial_Message.tutorialType.main,
                                                false, false);

                break;
            case 6:

                // Initialise tutorial 6 message box
                currentTM.setNewtutorialMessage(tutorial6Message,
                                                "OK",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.main_Action,
                                                Tutorial_Message.tutorialType.main,
                                                true, false);

                break;
            case 7:

                // Initialise tutorial 7 message box
                currentTM.setNewtutorialMessage(tutorial7Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.main_Next,
                                                Tutorial_Message.tutorialType.main,
                                                false, false);

                break;
            case 8:

                // Initialise tutorial 8 message box

                currentTM.setNewtutorialMessage(tutorial8Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.main_Next,
                                                Tutorial_Message.tutorialType.main,
                                                false, false);

                break;
            case 9:

                // Initialise tutorial 9 message box
                currentTM.setNewtutorialMessage(tutorial9Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.main_Next,
                                                Tutorial_Message.tutorialType.main,
                                                false, false);

                break;
            case 10:

                // Initialise tutorial 10 message box
                currentTM.setNewtutorialMessage(tutorial10Message,
                                                "OK",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.main_Action,
                                                Tutorial_Message.tutorialType.main,
                                                true, false);

                break;
            case 11:

                // Initialise tutorial 11 message box
                currentTM.setNewtutorialMessage(tutorial11Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.main_Next,
                                                Tutorial_Message.tutorialType.main,
                                                false, false);

                break;
            case 12:

                // Initialise tutorial 12 message box
                currentTM.setNewtutorialMessage(tutorial12Message,
                                                "OK",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.main_Action,
                                                Tutorial_Message.tutorialType.main,
                                                true, false);

                break;
            case 13:

                // Initialise tutorial 13 message box
                currentTM.setNewtutorialMessage(tutorial13Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.main_Next,
                                                Tutorial_Message.tutorialType.main,
                                                false, false);

                break;
            case 14:

                // Initialise tutorial 14 message box
                currentTM.setNewtutorialMessage(tutorial14Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.main_Next,
                                                Tutorial_Message.tutorialType.main,
                                                false, false);

                break;
            case 15:

                // Initialise tutorial 15 message box
                currentTM.setNewtutorialMessage(tutorial15Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.main_Next,
                                                Tutorial_Message.tutorialType.main,
                                                false, false);

                break;
            case 16:

                // Initialise tutorial 16 message box
                currentTM.setNewtutorialMessage(tutorial16Message,
                                                "OK",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.main_Action,
                                                Tutorial_Message.tutorialType.main,
                                                true, false);

                break;
            case 17:

                // Initialise tutorial 17 message box
                currentTM.setNewtutorialMessage(tutorial17Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.main_Next,
                                                Tutorial_Message.tutorialType.main,
                                                false, false);

                break;
            case 18:

                // Initialise tutorial 18 message box
                currentTM.setNewtutorialMessage(tutorial18Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.main_Next,
                                                Tutorial_Message.tutorialType.main,
                                                false, false);

                break;
            case 19:

                // Initialise tutorial 19 message box
                currentTM.setNewtutorialMessage(tutorial19Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.main_Next,
                                                Tutorial_Message.tutorialType.main,
                                                false, false);

                break;
            case 20:

                // Initialise tutorial 20 message box
                currentTM.setNewtutorialMessage(tutorial20Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.main_Next,
                                                Tutorial_Message.tutorialType.main,
                                                false, false);

                break;
            case 21:

                // Initialise tutorial 21 message box
                currentTM.setNewtutorialMessage(tutorial21Message,
                                                "OK",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.main_End,
                                                Tutorial_Message.tutorialType.main,
                                                false, false);

                break;

        }

        // Increase tutorial progress stage
        currentSave.tutorialMainStage++;
        currentUIC.checkMainTutorial();
    }

    /// <summary>
    /// Answers the opening question: option 0 is Yes and any other value is No. Only stage 1 is
    /// handled, so a call at any other stage just refreshes the UI. Yes for a player with no dirt
    /// shows the welcome and sets stage 3, which the welcome's Next then shows. Yes for a player
    /// with dirt jumps to stage 21 with a closing message whose button is main_End.
    /// </summary>
    public void mainTutorialOption(int option)
    {
        // Check answer or first tutorial question
        if (option == 0)
        {
            switch (currentSave.tutorialMainStage)
            {
                case 1:

                    // If player selects yes, do tutorial
                    if (currentSL.currentSaveDirtTwo.dirtAmount != 0)
                    {
                        // Setup ending for old player
                        currentTM.setNewtutorialMessage(tutorial2Message3,
                                                        "OK",
                                                        string.Empty,
                                                        Tutorial_Message.buttonType.one_button,
                                                        Tutorial_Message.buttonActions.main_End,
                                                        Tutorial_Message.tutorialType.main,
                                                        true, true);

                        // Skip to end
                        currentSave.tutorialMainStage = 21;
                    }
                    else
                    {
                        // Setup welcome for new player
                        currentTM.setNewtutorialMessage(tutorial2Message2,
                                                        "Next",
                                                        string.Empty,
                                                        Tutorial_Message.buttonType.one_button,
                                                        Tutorial_Message.buttonActions.main_Next,
                                                        Tutorial_Message.tutorialType.main,
                                                        false, false);

                        // Skip to 3rd message
                        currentSave.tutorialMainStage = 3;
                    }

                    break;
            }
        }
        else
        {
            switch (currentSave.tutorialMainStage)
            {
                case 1:

                    // If player selects no, don't do tutorial
                    currentTM.setNewtutorialMessage(tutorial2Message1,
                                                    "Ok",
                                                    string.Empty,
                                                    Tutorial_Message.buttonType.one_button,
                                                    Tutorial_Message.buttonActions.main_End,
                                                    Tutorial_Message.tutorialType.main,
                                                    true, true);

                    // Skip to end and turn off all in-app messages
                    currentSave.tutorialMainStage = 21;
                    // No also marks every other tutorial complete, so none of their start methods
                    // will open them, and stage 21 means the closing message's main_End ends the
                    // main tutorial.
                    currentSave.quarryTutorialComplete = true;
                    currentSave.contractsTutorialComplete = true;
                    currentSave.cratesAndItemsTutorialComplete = true;
                    currentSave.achievementsTutorialComplete = true;
                    currentSave.researchTutorialComplete = true;
                    currentSave.generatorTutorialComplete = true;
                    currentSave.energyTutorialComplete = true;

                    break;
            }
        }

        currentUIC.checkMainTutorial();
    }

    /// <summary>
    /// Runs the step tied to the current, already advanced stage. At 5 it hides the panel, starts
    /// the game and the 100-dirt wait. At 7, 11, 13 and 17 it shows the hand and sets the flag
    /// whose callback calls mainTutorialNext. Any other stage only refreshes the UI.
    /// </summary>
    public void mainTutorialAction()
    {
        // Set progress for questions that have an action to start
        switch(currentSave.tutorialMainStage)
        {
            case 5:
                colouredPanel.SetActive(false);
                StartCoroutine(currentGC.startGameWithoutTutorial());
                StartCoroutine(waitingFor100Dirt());
                break;
            case 7:
                // The hand points right at the tab and is nudged 0.2 to the left of the target so
                // it does not cover it.
                startHand(mainHandPos1, handPointRight, new Vector2(-0.2f, 0), handType.tutorial);
                waitingForUpgradesTab = true;
                break;
            case 11:
                startHand(mainHandPos3, Vector2.zero, new Vector2(0.1f, -0.25f), handType.tutorial);
                waitingForFirstUpgrade = true;
                break;
            case 13:
                startHand(mainHandPos4, Vector2.zero, new Vector2(0.1f, -0.25f), handType.tutorial);
                waitingForPercentageTab = true;
                break;
            case 17:
                startHand(mainHandPos5, Vector2.zero, new Vector2(.1f, -0.25f), handType.tutorial);
                waitingForUpgradesClose = true;
                break;
        }

        currentUIC.checkMainTutorial();
    }

    /// <summary>
    /// Completes the stage-7 wait. The hand is hidden and mainTutorialNext shows tutorial7Message,
    /// which leaves stage 8.
    /// </summary>
    public void upgradesTabPressed()
    {
        if (waitingForUpgradesTab)
        {
            endHand(handType.tutorial);
            waitingForUpgradesTab = false;
            mainTutorialNext();
        }
    }

    /// <summary>
    /// Moves the hand to mainHandPos2 while the stage-7 wait is pending. It leaves
    /// waitingForUpgradesTab set, so upgradesTabPressed can still complete the step.
    /// </summary>
    public void upgradesTabPreReq()
    {
        if (waitingForUpgradesTab)
        {
            startHand(mainHandPos2, handPointRight, new Vector2(-0.25f, -0.1f), handType.tutorial);
            currentUIC.checkMainTutorial();
        }
    }

    /// <summary>
    /// Completes the stage-11 wait. Any purchase reported while the flag is set counts, and Next
    /// then shows tutorial11Message.
    /// </summary>
    public void upgradePurchased()
    {
        if (waitingForFirstUpgrade)
        {
            endHand(handType.tutorial);
            waitingForFirstUpgrade = false;
            mainTutorialNext();
        }
    }

    /// <summary>
    /// Completes the stage-13 wait. Next shows tutorial13Message and leaves stage 14.
    /// </summary>
    public void percentageTabPressed()
    {
        if (waitingForPercentageTab)
        {
            endHand(handType.tutorial);
            waitingForPercentageTab = false;
            mainTutorialNext();
        }
    }

    /// <summary>
    /// Completes the stage-17 wait. Next shows tutorial17Message, and the plain Next steps from 18
    /// to 21 follow.
    /// </summary>
    public void upgradesPanelClose()
    {
        if (waitingForUpgradesClose)
        {
            endHand(handType.tutorial);
            waitingForUpgradesClose = false;
            mainTutorialNext();
        }
    }

    /// <summary>
    /// Polls currentGC.dirt once per frame. mainTutorialAction left the stage at 5, so once dirt
    /// reaches 100 mainTutorialNext shows tutorial5Message; for example, 99 keeps waiting and 100
    /// advances.
    /// </summary>
    IEnumerator waitingFor100Dirt()
    {
        while(currentGC.dirt < 100)
        {
            yield return null;
        }

        mainTutorialNext();
    }

    /// <summary>
    /// Releases the lock, hides the panel and message box, marks the main tutorial complete and
    /// saves. When startGame is true it also starts currentGC.startGameWithoutTutorial, which the
    /// full tutorial path already started at stage 5.
    /// </summary>
    public void mainTutorialEnd(bool startGame)
    {
        tutorialIsActive = false;
        colouredPanel.SetActive(false);
        currentTM.closeTutorial();

        currentSave.mainTutorialComplete = true;

        saveTutorial();

        if(startGame)
        {
            StartCoroutine(currentGC.startGameWithoutTutorial());
        }

        currentUIC.checkMainTutorial();
    }

    #endregion
    #region Contracts Tutorial

    public bool checkContractsTutorial()
    {
        return currentSave.contractsTutorialComplete;
    }

    public int checkContractsTutorialStage()
    {
        return currentSave.contractsTutorialStage;
    }

    /// <summary>
    /// Opens the contracts tutorial only when it is unfinished and unstarted, no tutorial holds the
    /// lock and the main tutorial is done. While any of the six listed menus is open, the start is
    /// handed to waitForContractsTutorial. cameFromMenu sets stage 4, so Next shows
    /// tutorial25Message and skips the steps that lead to the menu; otherwise stage 0 becomes 1 and
    /// tutorial22Message shows.
    /// </summary>
    public void startContractsTutorial(bool cameFromMenu)
    {
        if (!currentSave.contractsTutorialComplete 
            && this.checkContractsTutorialStage() == 0 
            && !tutorialIsActive 
            && currentSave.mainTutorialComplete)
        {
            tutorialIsActive = true;

            // The same six-menu test is the loop condition of waitForContractsTutorial and
            // waitForAdToClose.
            if(currentUIC.currentMenu == New_UI_Contoller.activeMenu.advertContracts 
                || currentUIC.currentMenu == New_UI_Contoller.activeMenu.advertSkins
                || currentUIC.currentMenu == New_UI_Contoller.activeMenu.settingsMenu
                || currentUIC.currentMenu == New_UI_Contoller.activeMenu.settingsTab
                || currentUIC.currentMenu == New_UI_Contoller.activeMenu.upgradesMenu
                || currentUIC.currentMenu == New_UI_Contoller.activeMenu.upgradesTab)
            {
                StartCoroutine(waitForContractsTutorial(cameFromMenu));
            }
            else
            {
                if(cameFromMenu)
                {
                    currentSave.contractsTutorialStage = 4;
                    contractsTutorialNext();
                }
                else
                {
                    currentSave.contractsTutorialStage++;
                    contractsTutorialNext();
                }

                currentUIC.checkContractsTutorial();
            }
        }
    }

    /// <summary>
    /// Polls once per frame until none of the six menus is open, then makes the same stage choice
    /// as startContractsTutorial. The lock is already taken, so start methods that test
    /// tutorialIsActive refuse while this waits.
    /// </summary>
    IEnumerator waitForContractsTutorial(bool m)
    {
        while(currentUIC.currentMenu == New_UI_Contoller.activeMenu.advertContracts
            || currentUIC.currentMenu == New_UI_Contoller.activeMenu.advertSkins
            || currentUIC.currentMenu == New_UI_Contoller.activeMenu.settingsMenu
            || currentUIC.currentMenu == New_UI_Contoller.activeMenu.settingsTab
            || currentUIC.currentMenu == New_UI_Contoller.activeMenu.upgradesMenu
            || currentUIC.currentMenu == New_UI_Contoller.activeMenu.upgradesTab)
        {
            yield return null;
        }

        if (m)
        {
            currentSave.contractsTutorialStage = 4;
            contractsTutorialNext();
        }
        else
        {
            currentSave.contractsTutorialStage++;
            contractsTutorialNext();
        }

        currentUIC.checkContractsTutorial();
    }

    /// <summary>
    /// Shows the message for the current stage, then increments it. Stage 3's contract_Action
    /// button leaves stage 4 for contractsTutorialAction, and stage 10's button uses contract_End.
    /// </summary>
    public void contractsTutorialNext()
    {
        switch (currentSave.contractsTutorialStage)
        {
            case 1:

                currentTM.setNewtutorialMessage(tutorial22Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.contract_Next,
                                                Tutorial_Message.tutorialType.contract,
                                                false, false);

                break;
            case 2:

                currentTM.setNewtutorialMessage(tutorial23Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.contract_Next,
                                                Tutorial_Message.tutorialType.contract,
                                                false, false);

                break;
            case 3:

                currentTM.setNewtutorialMessage(tutorial24Message,
                                                "OK",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.contract_Action,
                                                Tutorial_Message.tutorialType.contract,
                                                true, false);

                break;
            case 4:

                currentTM.setNewtutorialMessage(tutorial25Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.contract_Next,
                                                Tutorial_Message.tutorialType.contract,
                                                false, false);

                break;
            case 5:

                currentTM.setNewtutorialMessage(tutorial26Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.contract_Next,
                                                Tutorial_Message.tutorialType.contract,
                                                false, false);

                break;
            case 6:

                currentTM.setNewtutorialMessage(tutorial27Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.contract_Next,
                                                Tutorial_Message.tutorialType.contract,
                                                false, false);

                break;
            case 7:

                currentTM.setNewtutorialMessage(tutorial28Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.contract_Next,
                                                Tutorial_Message.tutorialType.contract,
                                                false, false);

                break;
            case 8:

                currentTM.setNewtutorialMessage(tutorial29Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.contract_Next,
                                                Tutorial_Message.tutorialType.contract,
                                                false, false);

                break;
            case 9:

                currentTM.setNewtutorialMessage(tutorial30Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.contract_Next,
                                                Tutorial_Message.tutorialType.contract,
                                                false, false);

                break;
            case 10:

                currentTM.setNewtutorialMessage(tutorial31Message,
                                                "OK",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.contract_End,
                                                Tutorial_Message.tutorialType.contract,
                                                true, false);

                break;
        }

        // Increase tutorial stage
        currentSave.contractsTutorialStage++;
        currentUIC.checkContractsTutorial();
    }

    /// <summary>
    /// At stage 4, which tutorial24Message leaves, points the hand left at contractHandPos1 and
    /// waits for contractsMenuPressed. Other stages do nothing, not even a UI refresh.
    /// </summary>
    public void contractsTutorialAction()
    {
        switch(currentSave.contractsTutorialStage)
        {
            case 4:

                startHand(contractHandPos1, handPointLeft, new Vector2(0.2f, 0), handType.tutorial);
                waitingForContractsMenu = true;

                currentUIC.checkContractsTutorial();

                break;
        }
    }
    
    /// <summary>
    /// First of two presses: moves the hand to contractHandPos2 and switches the wait to the
    /// contracts button without changing the stage.
    /// </summary>
    public void contractsMenuPressed()
    {
        if(waitingForContractsMenu)
        {
            endHand(handType.tutorial);

            startHand(contractHandPos2, handPointLeft, new Vector2(0.2f, 0), handType.tutorial);

            waitingForContractsMenu = false;
            waitingForContractsButton = true;

            currentUIC.checkContractsTutorial();
        }
    }

    /// <summary>
    /// Second press: hides the hand and calls Next at stage 4. Next shows tutorial25Message, the
    /// same point a start with cameFromMenu reaches directly.
    /// </summary>
    public void contractButtonPressed()
    {
        if (waitingForContractsButton)
        {
            endHand(handType.tutorial);

            waitingForContractsButton = false;

            contractsTutorialNext();
        }
    }

    /// <summary>
    /// Releases the lock, closes the message box, marks contracts complete and saves the whole
    /// struct.
    /// </summary>
    public void contractsTutotialEnd()
    {
        tutorialIsActive = false;
        currentTM.closeTutorial();

        currentSave.contractsTutorialComplete = true;

        saveTutorial();

        currentUIC.checkContractsTutorial();
    }

    #endregion
    #region Achievements Tutotial

    /// <summary>
    /// Uses the same guards as the contracts start but always goes through waitForAdToClose.
    /// StartCoroutine runs the coroutine up to its first yield at once, so when none of the six
    /// menus is open the first message appears within this call.
    /// </summary>
    public void startAchievementsTutorial(bool cameFromMenu)
    {
        if (!currentSave.achievementsTutorialComplete 
            && this.getAchievementsStage() == 0 
            && !tutorialIsActive
            && currentSave.mainTutorialComplete)
        {
            tutorialIsActive = true;

            StartCoroutine(waitForAdToClose(cameFromMenu));
        }
    }

    /// <summary>
    /// cameFromMenu sets stage 3, where Next shows tutorial33Message2 inside the achievements menu.
    /// Otherwise stage 0 becomes 1 and tutorial32Message shows.
    /// </summary>
    IEnumerator waitForAdToClose(bool cameFromMenu)
    {
        while (currentUIC.currentMenu == New_UI_Contoller.activeMenu.advertContracts
            || currentUIC.currentMenu == New_UI_Contoller.activeMenu.advertSkins
            || currentUIC.currentMenu == New_UI_Contoller.activeMenu.settingsMenu
            || currentUIC.currentMenu == New_UI_Contoller.activeMenu.settingsTab
            || currentUIC.currentMenu == New_UI_Contoller.activeMenu.upgradesMenu
            || currentUIC.currentMenu == New_UI_Contoller.activeMenu.upgradesTab)
        {
            yield return null;
        }

        if (cameFromMenu)
        {
            currentSave.achievementsTutorialStage = 3;
            achievementsTutorialNext();
        }
        else
        {
            currentSave.achievementsTutorialStage++;
            achievementsTutorialNext();
        }

        currentUIC.checkAchievementsTutorial();
    }

    public int getAchievementsStage()
    {
        return currentSave.achievementsTutorialStage;
    }

    /// <summary>
    /// Shows the message for the current stage, then increments it. Stage 2's achievement_Action
    /// button leaves stage 3 for achievementsTutorialAction, and stage 7's button uses
    /// achievement_End.
    /// </summary>
    public void achievementsTutorialNext()
    {
        switch(getAchievementsStage())
        {
            case 1:

                currentTM.setNewtutorialMessage(tutorial32Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.achievement_Next,
                                                Tutorial_Message.tutorialType.achievement,
                                                false, false);

                break;
            case 2:

                currentTM.setNewtutorialMessage(tutorial33Message,
                                                "OK",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.achievement_Action,
                                                Tutorial_Message.tutorialType.achievement,
                                                true, false);

                break;
            case 3:

                currentTM.setNewtutorialMessage(tutorial33Message2,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.achievement_Next,
                                                Tutorial_Message.tutorialType.achievement,
                                                false, false);

                break;
            case 4:

                currentTM.setNewtutorialMessage(tutorial34Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.achievement_Next,
                                                Tutorial_Message.tutorialType.achievement,
                                                false, false);

                break;
            case 5:

                currentTM.setNewtutorialMessage(tutorial34Message2,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.achievement_Next,
                                                Tutorial_Message.tutorialType.achievement,
                                                false, false);

                break;
            case 6:

                currentTM.setNewtutorialMessage(tutorial34Message3,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.achievement_Next,
                                                Tutorial_Message.tutorialType.achievement,
                                                false, false);

                break;
            case 7:

                currentTM.setNewtutorialMessage(tutorial35Message,
                                                "OK",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.achievement_End,
                                                Tutorial_Message.tutorialType.achievement,
                                                true, false);

                break;
        }

        // Increase tutorial stage
        currentSave.achievementsTutorialStage++;
        currentUIC.checkAchievementsTutorial();
    }

    /// <summary>
    /// At stage 3 points the hand left at achievementsHandPos1 and waits for
    /// achievementsMenuPressed. Other stages are ignored.
    /// </summary>
    public void achievementsTutorialAction()
    {
        switch(this.getAchievementsStage())
        {
            case 3:

                startHand(achievementsHandPos1, handPointLeft, new Vector2(0.2f, 0), handType.tutorial);
                waitingForAchievementsMenu = true;

                currentUIC.checkAchievementsTutorial();

                break;
        }
    }

    /// <summary>
    /// First of two presses: moves the hand to achievementsHandPos2 and switches the wait to the
    /// achievements button, with the stage unchanged.
    /// </summary>
    public void achievementsMenuPressed()
    {
        if (waitingForAchievementsMenu)
        {
            endHand(handType.tutorial);

            startHand(achievementsHandPos2, handPointLeft, new Vector2(0.2f, 0), handType.tutorial);

            waitingForAchievementsMenu = false;
            waitingForAchievementsButton = true;

            currentUIC.checkAchievementsTutorial();
        }
    }

    /// <summary>
    /// Second press: hides the hand and calls Next at stage 3, which shows tutorial33Message2, the
    /// message a start from the menu begins with.
    /// </summary>
    public void achievementButtonPressed()
    {
        if (waitingForAchievementsButton)
        {
            endHand(handType.tutorial);

            waitingForAchievementsButton = false;

            achievementsTutorialNext();
        }
    }

    /// <summary>
    /// Releases the lock, closes the message box, marks achievements complete and saves.
    /// </summary>
    public void achievementsTutotialEnd()
    {
        tutorialIsActive = false;
        currentTM.closeTutorial();

        currentSave.achievementsTutorialComplete = true;

        saveTutorial();

        currentUIC.checkAchievementsTutorial();
    }

    #endregion
    #region Quarry Tutorial

    /// <summary>
    /// Uses the same guards as the other start methods. From gameplay, stage 0 becomes 1 and
    /// tutorial36Message shows. From the menu, stage 4 shows tutorial39Message and skips the
    /// directions to the quarry.
    /// </summary>
    public void startQuarryTutorial(bool fromMenu)
    {
        if (!currentSave.quarryTutorialComplete 
            && this.getTuroialQuarryStage() == 0 
            && currentSave.mainTutorialComplete 
            && !tutorialIsActive)
        {
            if (!fromMenu)
            {
                // Set tutorial active
                tutorialIsActive = true;

                currentSave.quarryTutorialStage++;
                quarryTutorialNext();

                // A player under 2000 dirt gets addDirt(2000): one at 1640 gets the call and one
                // at 2500 does not. The menu branch applies the same rule.
                if (currentGC.dirt < 2000)
                {
                    currentGC.addDirt(2000);
                }
            }
            else
            {
                tutorialIsActive = true;
                currentSave.quarryTutorialStage = 4;
                quarryTutorialNext();

                if(currentGC.dirt < 2000)
                {
                    currentGC.addDirt(2000);
                }
            }

            currentUIC.checkQuarryTutorial();
        }
    }

    public int getTuroialQuarryStage()
    {
        return currentSave.quarryTutorialStage;
    }

    /// <summary>
    /// Shows the message for the current stage, then increments it. Stages 3 and 5 carry
    /// quarry_Action, leaving stages 4 and 6 for quarryTutorialAction, and stage 8 carries
    /// quarry_End.
    /// </summary>
    public void quarryTutorialNext()
    {
        switch(currentSave.quarryTutorialStage)
        {
            case 1:

                currentTM.setNewtutorialMessage(tutorial36Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.quarry_Next,
                                                Tutorial_Message.tutorialType.quarry,
                                                false, false);

                break;
            case 2:

                currentTM.setNewtutorialMessage(tutorial37Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.quarry_Next,
                                                Tutorial_Message.tutorialType.quarry,
                                                false, false);

                break;
            case 3:

                currentTM.setNewtutorialMessage(tutorial38Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.quarry_Action,
                                                Tutorial_Message.tutorialType.quarry,
                                                true, false);
                break;
            case 4:

                currentTM.setNewtutorialMessage(tutorial39Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.quarry_Next,
                                                Tutorial_Message.tutorialType.quarry,
                                                false, false);

                break;
            case 5:

                currentTM.setNewtutorialMessage(tutorial40Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.quarry_Action,
                                                Tutorial_Message.tutorialType.quarry,
                                                true, false);

                break;
            case 6:

                currentTM.setNewtutorialMessage(tutorial41Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.quarry_Next,
                                                Tutorial_Message.tutorialType.quarry,
                                                false, false);

                break;
            case 7:

                currentTM.setNewtutorialMessage(tutorial42Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.quarry_Next,
                                                Tutorial_Message.tutorialType.quarry,
                                                false, false);

                break;
            case 8:

                currentTM.setNewtutorialMessage(tutorial42Message2,
                                                "OK",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.quarry_End,
                                                Tutorial_Message.tutorialType.quarry,
                                                true, false);

                break;
        }

        // Increase tutorial stage
        currentSave.quarryTutorialStage++;
        currentUIC.checkQuarryTutorial();
    }

    /// <summary>
    /// Stage 4 starts the two-press route to the quarry menu: the hand goes on the upgrade tab,
    /// then quarryUpgradeTabPressed and quarryButtonPressed follow. Stage 6 uses the separate
    /// quarry hand on quarryHandPos3 and waits for quarryUpgradePressed. Both cases first hide the
    /// tutorial hand in case one is still showing.
    /// </summary>
    public void quarryTutorialAction()
    {
        switch(currentSave.quarryTutorialStage)
        {
            case 4:
                endHand(handType.tutorial);

                startHand(quarryHandPos1, handPointRight, new Vector2(-0.2f, 0), handType.tutorial);
                waitingForQuarryUpgradeTab = true;

                currentUIC.checkQuarryTutorial();
                break;
            case 6:
                endHand(handType.tutorial);

                startHand(quarryHandPos3, Vector2.zero, new Vector2(0.1f, -0.25f), handType.quarry);
                waitingForQuarryUpgrade = true;

                currentUIC.checkQuarryTutorial();
                break;
        }
    }

    /// <summary>
    /// Completes the stage-4 route. Next shows tutorial39Message and leaves stage 5.
    /// </summary>
    public void quarryButtonPressed()
    {
        if (waitingForQuarryButton)
        {
            endHand(handType.tutorial);
            waitingForQuarryButton = false;
            quarryTutorialNext();
        }
    }

    /// <summary>
    /// Completes the stage-6 wait by hiding the quarry hand. Next shows tutorial41Message.
    /// </summary>
    public void quarryUpgradePressed()
    {
        if (waitingForQuarryUpgrade)
        {
            endHand(handType.quarry);
            waitingForQuarryUpgrade = false;
            quarryTutorialNext();
        }
    }

    /// <summary>
    /// First of two presses: moves the tutorial hand to quarryHandPos2 and switches the wait to the
    /// quarry button, with the stage unchanged.
    /// </summary>
    public void quarryUpgradeTabPressed()
    {
        if (waitingForQuarryUpgradeTab)
        {
            endHand(handType.tutorial);

            startHand(quarryHandPos2, handPointRight, new Vector2(-0.25f, -0.1f), handType.tutorial);

            waitingForQuarryUpgradeTab = false;
            waitingForQuarryButton = true;

            currentUIC.checkQuarryTutorial();
        }
    }

    /// <summary>
    /// Releases the lock, closes the message box, marks the quarry tutorial complete and saves.
    /// </summary>
    public void quarryTutorialEnd()
    {
        tutorialIsActive = false;
        currentTM.closeTutorial();

        currentSave.quarryTutorialComplete = true;

        saveTutorial();

        currentUIC.checkQuarryTutorial();
    }

    /// <summary>
    /// Started by startTutorial. It waits for the game to start, then for dirt to reach 1640, then
    /// for any active tutorial to finish, and finally rechecks the guard before starting the
    /// tutorial from gameplay.
    /// </summary>
    IEnumerator waitingForQuarryDirt()
    {
        // Wait until game has begun
        while(!currentGC.gameStarted)
        {
            yield return null;
        }

        // Wait for dirt to reach amount
        while (!currentSave.quarryTutorialComplete && currentSave.quarryTutorialStage == 0 && currentGC.dirt < 1640)
        {
            yield return null;
        }

        // Wait if an other tutorial is active
        while(tutorialIsActive)
        {
            yield return null;
        }

        // Start tutorial
        if (!currentSave.quarryTutorialComplete && currentSave.quarryTutorialStage == 0)
        {
            startQuarryTutorial(false);
        }
    }

    #endregion
    #region Research Tutorial

    /// <summary>
    /// Guards on completion, the lock and the main tutorial. It has no stage-0 test, so it
    /// increments whatever stage is stored before showing a message.
    /// </summary>
    public void startResearchTutorial()
    {
        if(!this.checkResearchTutorial()
            && !tutorialIsActive 
            && currentSave.mainTutorialComplete)
        {
            tutorialIsActive = true;
            currentSave.researchTutorialStage++;
            researchTutorialNext();
        }
    }

    public bool checkResearchTutorial()
    {
        return currentSave.researchTutorialComplete;
    }

    /// <summary>
    /// Shows the message for the current stage, then increments it, and stage 3 carries
    /// research_End. Unlike most Next methods, it does not refresh currentUIC.
    /// </summary>
    public void researchTutorialNext()
    {
        switch (currentSave.researchTutorialStage)
        {
            case 1:

                currentTM.setNewtutorialMessage(tutorial43Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.research_Next,
                                                Tutorial_Message.tutorialType.research,
                                                false, false);

                break;
            case 2:

                currentTM.setNewtutorialMessage(tutorial44Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.research_Next,
                                                Tutorial_Message.tutorialType.research,
                                                false, false);

                break;
            case 3:

                currentTM.setNewtutorialMessage(tutorial44Message2,
                                                "OK",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.research_End,
                                                Tutorial_Message.tutorialType.research,
                                                true, false);

                break;
        }

        // Increase tutorial stage
        currentSave.researchTutorialStage++;
    }

    /// <summary>
    /// Releases the lock, marks research complete and saves. It calls neither
    /// currentTM.closeTutorial nor currentUIC.
    /// </summary>
    public void researchTutorialEnd()
    {
        tutorialIsActive = false;
        currentSave.researchTutorialComplete = true;

        saveTutorial();
    }

    #endregion
    #region Items Tutorial

    /// <summary>
    /// Uses the same guards as the other start methods and claims the lock. It then starts
    /// waitForAdToCloseItems, which waits only on the two advert menus.
    /// </summary>
    public void startItemCrateTutorial(bool fromMenu)
    {
        if(!tutorialIsActive 
            && currentSave.cratesAndItemsTutorialStage == 0 
            && !currentSave.cratesAndItemsTutorialComplete 
            && currentSave.mainTutorialComplete)
        {
            tutorialIsActive = true;

            StartCoroutine(waitForAdToCloseItems(fromMenu));
        }
    }

    /// <summary>
    /// Both routes call currentIM.currentSI.giveTutorialHat before the first message. From
    /// gameplay, stage 5 shows tutorial48Message2, whose action leads into stage 6. From the menu,
    /// stage 6 shows tutorial49Message directly.
    /// </summary>
    IEnumerator waitForAdToCloseItems(bool fromMenu)
    {
        while (currentUIC.currentMenu == New_UI_Contoller.activeMenu.advertContracts
            || currentUIC.currentMenu == New_UI_Contoller.activeMenu.advertSkins)
        {
            yield return null;
        }

        if (!fromMenu)
        {
            currentIM.currentSI.giveTutorialHat();
            currentSave.cratesAndItemsTutorialStage = 5;
            itemCrateTutorialNext();
        }
        else
        {
            currentIM.currentSI.giveTutorialHat();
            currentSave.cratesAndItemsTutorialStage = 6;
            itemCrateTutorialNext();
        }
    }

    /// <summary>
    /// Shows the message for the current stage, then increments it. Stages 2, 5 and 8 carry
    /// crates_Action, leaving stages 3, 6 and 9 for itemCrateTutorialAction. Stage 7 uses
    /// crates_Next and stage 16 carries crates_End.
    /// </summary>
    public void itemCrateTutorialNext()
    {
        switch(currentSave.cratesAndItemsTutorialStage)
        {
            case 1:

                currentTM.setNewtutorialMessage(tutorial45Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.crates_Next,
                                                Tutorial_Message.tutorialType.crates,
                                                false, false);

                break;
            case 2:

                currentTM.setNewtutorialMessage(tutorial46Message,
                                                "OK",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.crates_Action,
                                                Tutorial_Message.tutorialType.crates,
                                                true, false);

                break;
            case 3:

                currentTM.setNewtutorialMessage(tutorial46Message2,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.crates_Next,
                                                Tutorial_Message.tutorialType.crates,
                                                false, false);

                break;
            case 4:

                currentTM.setNewtutorialMessage(tutorial47Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.crates_Next,
                                                Tutorial_Message.tutorialType.crates,
                                                false, false);

                break;
            case 5:

                currentTM.setNewtutorialMessage(tutorial48Message2,
                                                "OK",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.crates_Action,
                                                Tutorial_Message.tutorialType.crates,
                                                true, false);

                break;
            case 6:

                currentTM.setNewtutorialMessage(tutorial49Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.crates_Next,
                                                Tutorial_Message.tutorialType.crates,
                                                false, false);

                break;
            case 7:

                currentTM.setNewtutorialMessage(tutorial50Message,
                                                "OK",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.crates_Next,
                                                Tutorial_Message.tutorialType.crates,
                                                true, false);

                break;
            case 8:

                currentTM.setNewtutorialMessage(tutorial51Message,
                                                "OK",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.crates_Action,
                                                Tutorial_Message.tutorialType.crates,
                                                true, false);

                break;
            case 9:

                currentTM.setNewtutorialMessage(tutorial52Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.crates_Next,
                                                Tutorial_Message.tutorialType.crates,
                                                false, false);

                break;
            case 10:

                currentTM.setNewtutorialMessage(tutorial53Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.crates_Next,
                                                Tutorial_Message.tutorialType.crates,
                                                false, false);

                break;
            case 11:

                currentTM.setNewtutorialMessage(tutorial53Message2,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.crates_Next,
                                                Tutorial_Message.tutorialType.crates,
                                                false, false);

                break;
            case 12:

                currentTM.setNewtutorialMessage(tutorial54Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.crates_Next,
                                                Tutorial_Message.tutorialType.crates,
                                                false, false);

                break;
            case 13:

                currentTM.setNewtutorialMessage(tutorial54Message2,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.crates_Next,
                                                Tutorial_Message.tutorialType.crates,
                                                false, false);

                break;
            case 14:

                currentTM.setNewtutorialMessage(tutorial55Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.crates_Next,
                                                Tutorial_Message.tutorialType.crates,
                                                false, false);

                break;
            case 15:

                currentTM.setNewtutorialMessage(tutorial55Message2,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.crates_Next,
                                                Tutorial_Message.tutorialType.crates,
                                                false, false);

                break;
            case 16:

                currentTM.setNewtutorialMessage(tutorial55Message3,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.crates_End,
                                                Tutorial_Message.tutorialType.crates,
                                                true, false);

                break;
        }

        // Increase tutorial stage
        currentSave.cratesAndItemsTutorialStage++;
        currentUIC.checkItemsTutorial();
    }

    /// <summary>
    /// Stages 3 and 6 share the two-press route to the crates menu: upgrades tab, then crates
    /// button. Stage 8 points the crate hand at itemCrateHandPos4 for viewItemsPressed. Stage 9
    /// puts the equipment hand on itemCrateHandPos5 for helmetPressed. The UI refresh runs for
    /// every stage.
    /// </summary>
    public void itemCrateTutorialAction()
    {
        switch(currentSave.cratesAndItemsTutorialStage)
        {
            case 3:
                startHand(itemCrateHandPos1, handPointRight, new Vector2(-0.2f, 0), handType.tutorial);
                waitingForUpgradesTabCrates = true;
                break;
            case 6:
                startHand(itemCrateHandPos1, handPointRight, new Vector2(-0.2f, 0), handType.tutorial);
                waitingForUpgradesTabCrates = true;
                break;
            case 8:
                startHand(itemCrateHandPos4, Vector2.zero, new Vector2(0.09f, -0.2f), handType.crate);
                waitingForViewItems = true;
                break;
            case 9:
                startHand(itemCrateHandPos5, Vector2.zero, new Vector2(0.09f, -0.2f), handType.equipment);
                waitingForHelmet = true;
                break;
        }

        currentUIC.checkItemsTutorial();
    }

    /// <summary>
    /// First of two presses: moves the tutorial hand to itemCrateHandPos2 and switches the wait to
    /// the crates button, with the stage unchanged.
    /// </summary>
    public void upgradesTabPressedCrates()
    {
        if(waitingForUpgradesTabCrates)
        {
            endHand(handType.tutorial);

            startHand(itemCrateHandPos2, handPointRight, new Vector2(-0.25f, 0), handType.tutorial);

            waitingForUpgradesTabCrates = false;
            waitingForCratesButton = true;

            currentUIC.checkItemsTutorial();
        }
    }

    /// <summary>
    /// Completes the route. At stage 6 Next shows tutorial49Message, the message a menu start
    /// begins with.
    /// </summary>
    public void cratesButtonPressed()
    {
        if(waitingForCratesButton)
        {
            endHand(handType.tutorial);

            waitingForCratesButton = false;

            itemCrateTutorialNext();
        }
    }

    /// <summary>
    /// Acts only while waitingForOpenCrate is set: hides the crate hand and calls Next.
    /// </summary>
    public void crateOpened()
    {
        if(waitingForOpenCrate)
        {
            endHand(handType.crate);

            waitingForOpenCrate = false;

            itemCrateTutorialNext();
        }
    }

    /// <summary>
    /// Completes the stage-8 wait by hiding the crate hand. Next at stage 8 shows
    /// tutorial51Message.
    /// </summary>
    public void viewItemsPressed()
    {
        if(waitingForViewItems)
        {
            endHand(handType.crate);

            waitingForViewItems = false;

            itemCrateTutorialNext();
        }
    }
    
    /// <summary>
    /// Leaves the equipment hand visible but moves it to itemCrateHandPos6, since startHand
    /// repositions an image that is already shown. The wait switches to the equip step.
    /// </summary>
    public void helmetPressed()
    {
        if(waitingForHelmet)
        {
            startHand(itemCrateHandPos6, Vector2.zero, new Vector2(0.15f, 0), handType.equipment);

            waitingForHelmet = false;
            waitingForItemEquip = true;
            currentUIC.checkItemsTutorial();
        }
    }

    /// <summary>
    /// Hides the equipment hand and calls Next at stage 9, which shows tutorial52Message and begins
    /// the plain Next steps up to stage 16.
    /// </summary>
    public void helmetEquipped()
    {
        if(waitingForItemEquip)
        {
            endHand(handType.equipment);
            waitingForItemEquip = false;
            itemCrateTutorialNext();
        }
    }

    /// <summary>
    /// Releases the lock, marks crates and items complete, saves and refreshes the UI. It does not
    /// call currentTM.closeTutorial.
    /// </summary>
    public void itemCrateTutorialEnd()
    {
        tutorialIsActive = false;

        currentSave.cratesAndItemsTutorialComplete = true;

        //Save Here
        saveTutorial();

        currentUIC.checkItemsTutorial();
    }

    #endregion
    #region Generator

    /// <summary>
    /// Uses the same guards as the other start methods. Stage 0 becomes 1 and tutorial56Message
    /// shows.
    /// </summary>
    public void startGeneratorTutorial()
    {
        if(!tutorialIsActive 
            && currentSave.generatorTutorialStage == 0 
            && !currentSave.generatorTutorialComplete 
            && currentSave.mainTutorialComplete)
        {
            tutorialIsActive = true;
            currentSave.generatorTutorialStage++;
            generatorTutorialNext();
        }
    }

    /// <summary>
    /// Stages 1 to 4 are plain messages with no action step, and stage 4 carries generator_End. No
    /// UI refresh happens here.
    /// </summary>
    public void generatorTutorialNext()
    {
        switch(currentSave.generatorTutorialStage)
        {
            case 1:

                currentTM.setNewtutorialMessage(tutorial56Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.generator_Next,
                                                Tutorial_Message.tutorialType.generator,
                                                false, false);

                break;
            case 2:

                currentTM.setNewtutorialMessage(tutorial57Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.generator_Next,
                                                Tutorial_Message.tutorialType.generator,
                                                false, false);

                break;
            case 3:

                currentTM.setNewtutorialMessage(tutorial58Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.generator_Next,
                                                Tutorial_Message.tutorialType.generator,
                                                false, false);

                break;
            case 4:

                currentTM.setNewtutorialMessage(tutorial59Message,
                                                "OK",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.generator_End,
                                                Tutorial_Message.tutorialType.generator,
                                                true, false);

                break;
        }

        // Increase tutorial stage
        currentSave.generatorTutorialStage++;
    }

    /// <summary>
    /// Releases the lock, marks the generator tutorial complete and saves. It calls neither
    /// currentTM nor currentUIC.
    /// </summary>
    public void generatorTutorialEnd()
    {
        tutorialIsActive = false;

        currentSave.generatorTutorialComplete = true;

        //Save Here
        saveTutorial();
    }

    #endregion
    #region Energy TUtorial

    /// <summary>
    /// Uses the same guards as the other start methods. Stage 0 becomes 1, tutorial60Message shows
    /// and the UI is refreshed.
    /// </summary>
    public void startEnergyTapTutorial()
    {
        if(!tutorialIsActive 
            && currentSave.energyTutorialStage == 0 
            && !currentSave.energyTutorialComplete 
            && currentSave.mainTutorialComplete)
        {
            tutorialIsActive = true;
            currentSave.energyTutorialStage++;

            energyTutorialNext();
            currentUIC.checkEnergyTutorial();
        }
    }

    /// <summary>
    /// Shows the message for the current stage, then increments it. Only stage 7 carries
    /// energy_Action, leaving stage 8 for energyTutorialAction, and stage 11 carries energy_End.
    /// </summary>
    public void energyTutorialNext()
    {
        switch(currentSave.energyTutorialStage)
        {
            case 1:

                currentTM.setNewtutorialMessage(tutorial60Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.energy_Next,
                                                Tutorial_Message.tutorialType.energy,
                                                false, false);

                break;
            case 2:

                currentTM.setNewtutorialMessage(tutorial61Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.energy_Next,
                                                Tutorial_Message.tutorialType.energy,
                                                false, false);

                break;
            case 3:

                currentTM.setNewtutorialMessage(tutorial62Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.energy_Next,
                                                Tutorial_Message.tutorialType.energy,
                                                false, false);

                break;
            case 4:

                currentTM.setNewtutorialMessage(tutorial63Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.energy_Next,
                                                Tutorial_Message.tutorialType.energy,
                                                false, false);

                break;
            case 5:

                currentTM.setNewtutorialMessage(tutorial64Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.energy_Next,
                                                Tutorial_Message.tutorialType.energy,
                                                false, false);

                break;
            case 6:

                currentTM.setNewtutorialMessage(tutorial65Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.energy_Next,
                                                Tutorial_Message.tutorialType.energy,
                                                false, false);

                break;
            case 7:

                currentTM.setNewtutorialMessage(tutorial66Message,
                                                "OK",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.energy_Action,
                                                Tutorial_Message.tutorialType.energy,
                                                true, false);

                break;
            case 8:

                currentTM.setNewtutorialMessage(tutorial67Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.energy_Next,
                                                Tutorial_Message.tutorialType.energy,
                                                false, false);

                break;
            case 9:

                currentTM.setNewtutorialMessage(tutorial68Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.energy_Next,
                                                Tutorial_Message.tutorialType.energy,
                                                false, false);

                break;
            case 10:

                currentTM.setNewtutorialMessage(tutorial69Message,
                                                "Next",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.energy_Next,
                                                Tutorial_Message.tutorialType.energy,
                                                false, false);

                break;
            case 11:

                currentTM.setNewtutorialMessage(tutorial70Message,
                                                "OK",
                                                string.Empty,
                                                Tutorial_Message.buttonType.one_button,
                                                Tutorial_Message.buttonActions.energy_End,
                                                Tutorial_Message.tutorialType.energy,
                                                true, false);

                break;
        }

        currentSave.energyTutorialStage++;
        currentUIC.checkEnergyTutorial();
    }

    /// <summary>
    /// At stage 8 points the unrotated hand at energyHandPos1 and waits for closeMenuEnergyPressed.
    /// The stage stays at 8 until energyTabPressed.
    /// </summary>
    public void energyTutorialAction()
    {
        switch(currentSave.energyTutorialStage)
        {
            case 8:

                startHand(energyHandPos1, Vector2.zero, new Vector2(0.1f, -0.25f), handType.tutorial);
                waitingForMenuCloseEnergy = true;

                currentUIC.checkEnergyTutorial();

                break;
        }
    }

    /// <summary>
    /// First of two presses: moves the hand, now pointing right, to energyHandPos2 and switches the
    /// wait to the energy tab.
    /// </summary>
    public void closeMenuEnergyPressed()
    {
        if (waitingForMenuCloseEnergy)
        {
            endHand(handType.tutorial);

            startHand(energyHandPos2, handPointRight, new Vector2(-0.2f, 0), handType.tutorial);

            waitingForMenuCloseEnergy = false;
            waitingForEnergyTab = true;

            currentUIC.checkEnergyTutorial();
        }
    }

    /// <summary>
    /// Second press: hides the hand and calls Next at stage 8, which shows tutorial67Message.
    /// </summary>
    public void energyTabPressed()
    {
        if(waitingForEnergyTab)
        {
            endHand(handType.tutorial);
            
            waitingForEnergyTab = false;
            
            energyTutorialNext();
        }
    }

    /// <summary>
    /// Releases the lock, marks the energy tutorial complete, saves and refreshes the UI.
    /// </summary>
    public void energyTutorialEnd()
    {
        tutorialIsActive = false;

        currentSave.energyTutorialComplete = true;

        saveTutorial();

        currentUIC.checkEnergyTutorial();
    }

    #endregion
}
