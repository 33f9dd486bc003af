/*
 * Runs an energy tap that gains 5 energy every 15 seconds up to a cap, and lets the player spend
 * that energy on timed effects and spend dirt on one-time unlocks. All tap state lives in a single
 * energyTapSave value that is binary-serialized to EnergyData.dat. OnEnable picks the save folder,
 * then either creates a new save with a 1000 cap or reads the existing one through a binder that
 * only admits the save struct. If the tap is owned, OnEnable shows it, starts the collect loop and
 * repaints the buttons. Changes to currentSave are followed by saveEnergy, which writes to
 * whatever filePath was last set to. Effects only start when canUseEffect finds no other effect
 * running in the linked controllers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;

public class Energy_Controller : MonoBehaviour {
    /// <summary>
    /// The whole persisted tap state as one value type, serialized as a unit. Changing its fields
    /// affects whether existing EnergyData.dat files can still be deserialized into it.
    /// </summary>
    [Serializable]
    public struct energyTapSave
    {
        /// <summary>
        /// A separate pool that only updateEnergyTapFunctionality fills, moving tap energy into it
        /// and capping it at 1000.
        /// </summary>
        public int currentEnergy;
        public float tapRemainingCooldown;
        public float quarryRemainingCooldown;
        public float laserDrillCooldown;
        public float gnomeCooldown;
        /// <summary>
        /// Zero means the tap is not bought. OnEnable and addEnergyToTap treat any value above zero
        /// as owned, and upgradeEnergyTap only ever raises it from 0 to 1.
        /// </summary>
        public int energyTapUpgrades;
        /// <summary>
        /// Energy held by the tap. addEnergyToTap clamps it to maxTapEnergy, and the effect methods
        /// spend from it.
        /// </summary>
        public int currentTapEnergy;
        public int maxTapEnergy;
        /// <summary>
        /// Unlock flags that the buy methods set once. checkEnergyCosts and
        /// checkEnergyUpgradeAmounts read them to pick sprites, lock icons and Purchased labels.
        /// </summary>
        public bool quarryUpgrade;
        public bool drillUpgrade;
        public bool gnomeUpgrade;
        public bool tapUpgrade;

    };

    /// <summary>
    /// Used only when reading a save. BinaryFormatter asks BindToType for each type named in the
    /// stream. This binder answers only for energyTapSave, matched by full type name with the
    /// assembly name ignored, and throws for anything else, so the read fails instead of building
    /// another type.
    /// </summary>
    sealed class EnergySaveBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(energyTapSave).FullName)
            {
                return typeof(energyTapSave);
            }
            throw new SerializationException("Unexpected type in energy save: " + typeName);
        }
    }



    /// <summary>
    /// Scene references set in the inspector. Many methods, OnEnable included, call straight into
    /// them, so they must be assigned before the component is enabled.
    /// </summary>
    [Header("Accessors")]
    public Ground_Generator_Optimised currentG;
    public Gnome_Throw currentGT;
    public Mine_Controller currentMC;
    public Laser_Drill_Effect currentLD;
    public New_UI_Contoller currentUI;
    public Tap_Effect currentTE;
    public Game_Controller currentGC;
    public Announcement_Panel currentAP;
    public Boost_Controller currentBC;
    public Tutorial_Controller currentTC;
    public Sound currentS;
    public Item_Manager currentIM;
    public Save_Load currentSL;

    [Space(10)]
    [Header("Base Variables")]
    public bool energyTapActive;
    public int maxEnergy;
    /// <summary>
    /// Toggled by energyTapMenuOpen and energyTapMenuClosed. It limits the per-frame button refresh
    /// in Update to when the menu is showing.
    /// </summary>
    bool energyMenuOpen;


    [Space(10)]
    [Header("Energy Text Announce")]
    public Text energyAddToTapText;
    /// <summary>
    /// These two fields drive energyTapTextDisplay. While energyTapTextActive is true,
    /// addEnergyToTap does not start a second popup, so only the first of several overlapping gains
    /// is shown.
    /// </summary>
    float energyTapTextTimer;
    bool energyTapTextActive;
    public Color32 energyTextBegin;
    public Color32 energyTextEnd;

    [Space(10)]
    [Header("Energy Tap Save")]
    string filePath;
    FileInfo saveFile;
    public energyTapSave currentSave;


    [Space(10)]
    [Header("Energy UI")]
    public Text energyText;


    [Space(10)]
    [Header("Energy Objects")]
    public GameObject energyTap;
    public Transform energyBarMain;
    public Transform energyBarSmallLeft;
    public Transform energyBarSmallRight;
    public Transform energyBubbleAnimation;
    /// <summary>
    /// These are the full-scale Y values of the bar transforms and the base height of the bubble
    /// effect. updateEnergyTapBars multiplies them by the fraction of 1000 that the tap holds.
    /// </summary>
    float maxMainBarY = 1.054f;
    float maxSideBarY = .5f;
    float bubbleAnimStartY = .0185f;


    [Space(10)]
    [Header("Energy Animation")]
    public Animator energyTapAniamtor;
    /// <summary>
    /// Filled in OnEnable from the parameter name, so any value set in the inspector is
    /// overwritten.
    /// </summary>
    public int energyTapAnimationHash;
    public Animator energyPlusController;
    int energyPlusAnimHash;
    public Animator energyBubbleMoveAnimator;
    int energyBubbleMoveAnimHash;
    public Animator energyGlowAnimator;
    int energyGlowHash;


    [Space(10)]
    [Header("Energy Upgrade Button Sprites")]
    public Sprite greenSprite;
    public Sprite redSprite;
    public Sprite greySprite;
    public Sprite defaultSprite;
    public Sprite upgradeRed;
    public Sprite upgradeGreen;


    [Space(10)]
    [Header("Energy Button Objects")]
    public Image megaBlockActivateButton;
    public Image hyperQuarryActivateButton;
    public Image laserDrillActivateButton;
    public Image powerGnomeActivateButton;
    public Image tapLordActivateButton;

    [Space(10)]
    public Image mainEnergyTapUpgrade;
    public Image hyperQuarryUpgradeButton;
    public Image laserDrillUpgradeButton;
    public Image powerGnomeUpgradeButton;
    public Image tapLordUpgradeButton;

    [Space(10)]
    public Text quarryText;
    public Text drillText;
    public Text gnomeText;
    public Text tapText;

    


    [Space(10)]
    [Header("Costs")]
    double tapLordCost = 400000000000;
    double laserDrillCost = 1000000000000;
    double gnomeCost = 50000000000000;
    double quarryCost = 200000000000000;

    [Space(10)]
    [Header("Locked Icons")]
    public Image lockedTapLord;
    public Image lockedLaser;
    public Image lockedQuarry;
    public Image lockedgnome;

    [Space(10)]
    [Header("Button/Tab Highlights")]
    public Image energyTabHighlight;
    public Image laserButtonHighLight;
    public Image quarryButtonHighlight;
    /// <summary>
    /// Set by doQuarryNoEnergyCost and doLaserNoEnergyCost, and cleared when the free activation is
    /// used. They sit outside currentSave, so saveEnergy does not write them.
    /// </summary>
    public bool freeQuarry;
    public bool freeLaser;
    public Text quarryEnergyText;
    public Text laserEnergyText;

    /// <summary>
    /// Base folder resolved in OnEnable. deleteEergySave and loadFromAutosave build their file path
    /// from this folder, not from the LorleTraDirtInc folder that waitForFileSpace uses.
    /// </summary>
    string path;



    public bool fileDeleted;

    /// <summary>
    /// Both refreshes read dirt and tap energy, which can change between frames, so they run every
    /// frame, but only while the energy menu is open.
    /// </summary>
    void Update()
    {
        if (energyMenuOpen)
        {
            checkEnergyUpgradeAmounts();
            checkEnergyCosts();
        }
    }

    public void energyTapMenuOpen()
    {
        energyMenuOpen = true;
    }

    public void energyTapMenuClosed()
    {
        energyMenuOpen = false;
    }

    public void OnEnable()
    {


        // Parameter names are hashed once so the animator calls below can pass ints. The names
        // must match parameters in the animator controllers.
        energyTapAnimationHash = Animator.StringToHash("Bubbling");
        energyPlusAnimHash = Animator.StringToHash("Show");
        energyBubbleMoveAnimHash = Animator.StringToHash("Move_Bubbles");
        energyGlowHash = Animator.StringToHash("On");

        // Asks the current Android activity for its internal files folder over JNI. The using
        // blocks dispose the Java object references once the path string has been read.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                path = jo.Call<AndroidJavaObject>("getFilesDir")
                    .Call<string>("getCanonicalPath");
            }
        }

        // Falls back to Unity's persistent data folder if the activity returned no path.
        if (path == null || path == string.Empty)
        {
            path = Application.persistentDataPath;
        }

        filePath = path + "/EnergyData.dat";
        saveFile = new FileInfo(filePath);

        // First run. The empty file is created first because saveEnergy opens it with
        // FileMode.Open, which throws if the file is missing. The defaults are then written: a
        // 1000 cap, an empty tap and zero upgrades.
        if (!saveFile.Exists)
        {

            File.Create(filePath).Close();

            currentSave = new energyTapSave();
            currentSave.maxTapEnergy = 1000;
            currentSave.currentTapEnergy = 0;

            saveEnergy();
        }
        else
        {

            saveFile = new FileInfo(filePath);

            // The binder limits what Deserialize may build to energyTapSave.
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new EnergySaveBinder();

            FileStream file = new FileStream(filePath, FileMode.Open);

            // finally closes the stream even when corrupt data makes Deserialize throw. That
            // exception still propagates out of OnEnable.
            try
            {
                currentSave = (energyTapSave)bf.Deserialize(file);
            }
            finally
            {
                file.Close();
            }

            // Only an owned tap is set up. A save whose cap reads exactly 100 goes through
            // updateEnergyTapFunctionality instead, which raises the cap to 1000 and then does the
            // same setup as the else branch.
            if (currentSave.energyTapUpgrades > 0)
            {
                if(currentSave.maxTapEnergy == 100)
                {
                    updateEnergyTapFunctionality();
                }
                else
                {
                    energyTapActive = true;
                    showEnergyTapOnMainScreen();
                    updateEnergyUI();
                    StartCoroutine(energyCollectLoop());

                    checkEnergyCosts();

                    // addEnergyToTap only turns the glow on in the step that reaches the cap, so a
                    // tap loaded already full needs the glow set here.
                    if (currentSave.currentTapEnergy == currentSave.maxTapEnergy && !energyGlowAnimator.GetBool(energyGlowHash))
                    {
                        energyGlowAnimator.SetBool(energyGlowHash, true);
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Waits one frame at a time until currentSL reports updatedFileSpace, then loads or creates
    /// the save in the LorleTraDirtInc subfolder. It uses the same steps as OnEnable.
    /// </summary>
    IEnumerator waitForFileSpace()
    {
        // Polls once per frame. If updatedFileSpace never becomes true, the coroutine never gets
        // to the load.
        while (!currentSL.updatedFileSpace)
        {
            yield return null;
        }

        // This path is built from persistentDataPath, not from path, and adds a subfolder.
        // File.Create below needs that subfolder to already exist.
        filePath = Application.persistentDataPath + "/LorleTraDirtInc/EnergyData.dat";
        saveFile = new FileInfo(filePath);

        if (!saveFile.Exists)
        {

            File.Create(filePath).Close();

            currentSave = new energyTapSave();
            currentSave.maxTapEnergy = 1000;
            currentSave.currentTapEnergy = 0;

            saveEnergy();
        }
        else
        {

            saveFile = new FileInfo(filePath);

            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new EnergySaveBinder();

            FileStream file = new FileStream(filePath, FileMode.Open);

            try
            {
                currentSave = (energyTapSave)bf.Deserialize(file);
            }
            finally
            {
                file.Close();
            }

            if (currentSave.energyTapUpgrades > 0)
            {
                if (currentSave.maxTapEnergy == 100)
                {
                    updateEnergyTapFunctionality();
                }
                else
                {
                    energyTapActive = true;
                    showEnergyTapOnMainScreen();
                    updateEnergyUI();
                    StartCoroutine(energyCollectLoop());

                    checkEnergyCosts();

                    if (currentSave.currentTapEnergy == currentSave.maxTapEnergy && !energyGlowAnimator.GetBool(energyGlowHash))
                    {
                        energyGlowAnimator.SetBool(energyGlowHash, true);
                    }
                }

                
            }
        }
    }

    /// <summary>
    /// Moves whatever the tap holds into currentEnergy, capping that pool at 1000, then empties the
    /// tap, sets the cap to 1000 and saves. After that it runs the same setup OnEnable uses.
    /// Example: tap 80 with pool 950 sums to 1030, which is over 1000, so the pool becomes 1000 and
    /// the 30 over is dropped. Tap 80 with pool 100 leaves the pool at 180. Either way the tap ends
    /// at 0.
    /// </summary>
    void updateEnergyTapFunctionality()
    {
        currentSave.maxTapEnergy = 1000;
        if(currentSave.currentTapEnergy != 0)
        {
            if(currentSave.currentTapEnergy + currentSave.currentEnergy > 1000)
            {
                currentSave.currentTapEnergy = 0;
                currentSave.currentEnergy = 1000;
            }
            else
            {
                currentSave.currentEnergy += currentSave.currentTapEnergy;
                currentSave.currentTapEnergy = 0;
            }
        }
        saveEnergy();

        energyTapActive = true;
        showEnergyTapOnMainScreen();
        updateEnergyUI();
        StartCoroutine(energyCollectLoop());

        checkEnergyCosts();

        if (currentSave.currentTapEnergy == currentSave.maxTapEnergy && !energyGlowAnimator.GetBool(energyGlowHash))
        {
            energyGlowAnimator.SetBool(energyGlowHash, true);
        }
    }

    /// <summary>
    /// Deletes only the file under path. The LorleTraDirtInc copy used by waitForFileSpace is left
    /// as it is. fileDeleted is set whether or not a file was there to remove.
    /// </summary>
    public void deleteEergySave()
    {
        // Also repoints filePath at this file, so later saves target it.
        filePath = path + "/EnergyData.dat";

        saveFile = new FileInfo(filePath);

        if (saveFile.Exists)
        {
            saveFile.Delete();
        }
        fileDeleted = true;
    }

    /// <summary>
    /// Serializes all of currentSave into filePath. FileMode.Open throws if the file is missing,
    /// which is why every creation path calls File.Create first. No binder is needed here, because
    /// a binder only affects reading.
    /// </summary>
    void saveEnergy()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = new FileStream(filePath, FileMode.Open);

        bf.Serialize(file, currentSave);

        file.Close();

    }

    /// <summary>
    /// Replaces the live save with sf and writes it to the file under path, creating that file
    /// first if needed. The tap object, bars, text and collect loop are not touched here, so they
    /// show the old state until something else refreshes them.
    /// </summary>
    public void loadFromAutosave(energyTapSave sf)
    {
        currentSave = sf;

        filePath = path + "/EnergyData.dat";

        FileInfo loadFileInfo = new FileInfo(filePath);

        if (!loadFileInfo.Exists)
        {
            File.Create(filePath).Close();
        }

        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = new FileStream(filePath, FileMode.Open);

        bf.Serialize(file, currentSave);
        file.Close();
    }

    /// <summary>
    /// energyTapSave is a struct, so the caller gets a copy. Changing the returned value does not
    /// change currentSave.
    /// </summary>
    public energyTapSave getEnergySaveFile()
    {
        return (currentSave);
    }

    /// <summary>
    /// Buying is only possible from zero upgrades with at least 250,000,000,000 dirt.
    /// checkEnergyCosts runs after the increment so the mega block button is painted for the owned
    /// tap. The inner test for 1 always passes, since the count has just gone from 0 to 1.
    /// </summary>
    public void upgradeEnergyTap()
    {
        if (currentSave.energyTapUpgrades == 0 && currentGC.dirt >= 250000000000)
        {
            currentSave.energyTapUpgrades++;

            checkEnergyCosts();

            if (currentSave.energyTapUpgrades == 1)
            {
                energyTapActive = true;
                showEnergyTapOnMainScreen();
                updateEnergyUI();
                currentUI.changeTab(3);
                StartCoroutine(energyCollectLoop());
                // Dirt is charged only after the tab switch and the loop start. The save, the
                // tutorial and the success sound then run for every successful purchase.
                currentGC.removeDirt(250000000000);
            }
            saveEnergy();
            currentTC.startEnergyTapTutorial();
            currentS.playUpgradeSuccess();
        }
        else
        {
            currentS.playUpgradeFail();
            currentAP.addAnnouncement("Not enough dirt!");
        }
    }



    public void addEnergyToPool(int amount)
    {
    }

    /// <summary>
    /// Spends tap energy only when at least amount is held. Otherwise it returns without a message,
    /// so callers check the balance first. A spend turns the full glow off and plays the bubble
    /// move.
    /// </summary>
    public void removeEnergyFromPool(int amount)
    {
        if (currentSave.currentTapEnergy >= amount)
        {
            currentSave.currentTapEnergy -= amount;
            updateEnergyUI();
            updateEnergyTapBars();
            saveEnergy();
            if (energyGlowAnimator.GetBool(energyGlowHash))
            {
                energyGlowAnimator.SetBool(energyGlowHash, false);
            }
            energyBubbleMoveAnimator.SetTrigger(energyBubbleMoveAnimHash);
        }
    }

    /// <summary>
    /// Ignores non-positive amounts and a tap that is not owned. A gain that keeps the total under
    /// the cap is added whole. Otherwise the tap is filled to the cap, and the popup shows only the
    /// part that fit. Example: cap 1000, tap 990, amount 25 gives 1015, which is not under 1000, so
    /// added is 10, the tap becomes 1000, the glow turns on and the text reads +10.
    /// </summary>
    public void addEnergyToTap(int amount, bool displayText)
    {
        if (amount > 0 && currentSave.energyTapUpgrades > 0)
        {
            if (currentSave.currentTapEnergy + amount < currentSave.maxTapEnergy)
            {
                currentSave.currentTapEnergy += amount;
                if (displayText && !energyTapTextActive)
                {
                    energyAddToTapText.text = "+" + amount;
                    StartCoroutine(energyTapTextDisplay());
                }
                saveEnergy();
                updateEnergyTapBars();
                updateEnergyUI();
            }
            else
            {
                // A tap that is already at the cap is left alone: no glow call, no save and no UI
                // refresh.
                if(currentSave.currentTapEnergy != currentSave.maxTapEnergy)
                {
                    energyGlowAnimator.SetBool(energyGlowHash, true);
                    int added = currentSave.maxTapEnergy - currentSave.currentTapEnergy;
                    currentSave.currentTapEnergy = currentSave.maxTapEnergy;

                    if (displayText && !energyTapTextActive)
                    {
                        energyAddToTapText.text = "+" + added;
                        StartCoroutine(energyTapTextDisplay());
                    }
                    saveEnergy();
                    updateEnergyTapBars();
                    updateEnergyUI();
                }
            }


        }

    }

    /// <summary>
    /// Fades the popup from energyTextBegin to energyTextEnd over about a quarter of a second,
    /// because the timer gains 4 per second of deltaTime and stops at 1. Color32.Lerp clamps t, so
    /// an overshoot on the last frame still yields the end color.
    /// </summary>
    IEnumerator energyTapTextDisplay()
    {
        energyTapTextTimer = 0f;

        energyTapTextActive = true;
        energyAddToTapText.enabled = true;

        while (energyTapTextTimer < 1)
        {
            energyTapTextTimer += Time.deltaTime * 4;
            energyAddToTapText.color = Color32.Lerp(energyTextBegin, energyTextEnd, energyTapTextTimer);
            yield return null;
        }

        energyTapTextTimer = 0f;
        energyAddToTapText.enabled = false;
        energyTapTextActive = false;
    }


    /// <summary>
    /// Empties the tap, redraws the bars and saves.
    /// </summary>
    public void removeAllEnergyFromTap()
    {
        currentSave.currentTapEnergy = 0;
        updateEnergyTapBars();
        saveEnergy();
    }

    /// <summary>
    /// Callers must make sure amount does not exceed currentTapEnergy, because nothing here checks
    /// the balance.
    /// </summary>
    public void removeEnergyFromTap(int amount)
    {
        currentSave.currentTapEnergy -= amount;
        updateEnergyTapBars();
        saveEnergy();
    }

    void updateEnergyUI()
    {
        // Example output: "Energy\n250/1000".
        energyText.text = "Energy\n" + currentSave.currentTapEnergy + "/" + currentSave.maxTapEnergy;
    }

    void showEnergyTapOnMainScreen()
    {
        energyTap.SetActive(true);
        energyTapAniamtor.SetBool(energyTapAnimationHash, true);

        updateEnergyTapBars();
    }

    void updateEnergyTapBars()
    {
        // The fill fraction is taken against a fixed 1000, not maxTapEnergy. Example: 250 energy
        // gives 0.25, so the main bar Y is 1.054 × 0.25 = 0.2635 and each side bar is 0.5 × 0.25 =
        // 0.125.
        float percent = currentSave.currentTapEnergy / 1000f;
        float newMainY = maxMainBarY * percent;
        float newSideY = maxSideBarY * percent;

        energyBarMain.localScale = new Vector3(energyBarMain.localScale.x, newMainY, 1);
        energyBarSmallLeft.localScale = new Vector3(energyBarSmallLeft.localScale.x, newSideY, 1);
        energyBarSmallRight.localScale = new Vector3(energyBarSmallRight.localScale.x, newSideY, 1);

        // Places the bubbles at the top of the main bar, using the rescaled sprite's bounds height
        // plus the start offset. energyBarMain must carry a SpriteRenderer, or GetComponent
        // returns null and this line throws.
        energyBubbleAnimation.localPosition = new Vector3(0.00491f, bubbleAnimStartY + energyBarMain.GetComponent<SpriteRenderer>().bounds.size.y, 0);
    }

    /// <summary>
    /// Every effect method follows the same pattern: refuse while any effect runs, check the
    /// energy, and charge only when the effect's own starter returns true, so a refused start costs
    /// nothing. The prices are 100 here, 250 for the tap effect, 500 for the laser, 700 for the
    /// gnome and 1000 for the quarry.
    /// </summary>
    public void superBlocks()
    {
        
        if (canUseEffect())
        {
            if (currentSave.currentTapEnergy >= 100)
            {
                if (currentG.doSuperBoost())
                {
                    removeEnergyFromPool(100);
                    currentUI.showMainTabs();
                }
            }
            else
            {
                currentAP.addAnnouncement("Not enough energy!");
            }
        }
        else
        {
            currentAP.addAnnouncement("Effect currently active!");
        }
    }

    public void hyperQuarry()
    {
        if (canUseEffect())
        {
            // Neither path here checks quarryUpgrade. That flag only affects how the buttons are
            // painted.
            if (!freeQuarry)
            {

                if (currentSave.currentTapEnergy >= 1000)
                {
                    if (currentMC.reduceMineTimeBoost())
                    {
                        removeEnergyFromPool(1000);
                        currentUI.showMainTabs();
                    }
                }
                else
                {
                    currentAP.addAnnouncement("Not enough energy!");
                }
            }
            else
            {
                // A free activation skips both the energy check and the charge. It restores the
                // cost label, clears the flag and the highlight, and starts currentIM's
                // autoQuarryCooldown as a coroutine on this component.
                if (currentMC.reduceMineTimeBoost())
                {
                    quarryEnergyText.text = "1000";
                    currentUI.showMainTabs();

                    freeQuarry = false;

                    energyTabQuarryHighlight(false);
                    StartCoroutine(currentIM.autoQuarryCooldown());
                }
                else
                {
                    currentAP.addAnnouncement("Effect currently active!");
                }
            }
        }
        else
        {
            currentAP.addAnnouncement("Effect currently active!");
        }

    }

    /// <summary>
    /// Charges quarryCost only once. The flag is saved, so later calls report Already purchased.
    /// </summary>
    public void buyQuarryUpgrade()
    {
        if (!currentSave.quarryUpgrade)
        {
            if (currentGC.dirt >= quarryCost)
            {
                currentS.playUpgradeSuccess();
                currentSave.quarryUpgrade = true;
                currentGC.removeDirt(quarryCost);
                saveEnergy();
            }
            else
            {
                currentS.playUpgradeFail();
                currentAP.addAnnouncement("Not enough dirt!");
            }

        }
        else
        {
            currentS.playUpgradeFail();
            currentAP.addAnnouncement("Already purchased!");
        }
    }

    public void laserDrill()
    {
        if (canUseEffect())
        {

            if (!freeLaser)
            {
                if (currentSave.currentTapEnergy >= 500)
                {
                    if (currentLD.fireLaser())
                    {
                        removeEnergyFromPool(500);
                        currentUI.showMainTabs();
                    }
                }
                else
                {
                    currentAP.addAnnouncement("Not enough energy!");
                }
            }
            else
            {
                // Same free-use handling as the quarry: no energy is spent, the label goes back to
                // 500, and currentIM's autoLaserCooldown runs as a coroutine on this component.
                if (currentLD.fireLaser())
                {
                    laserEnergyText.text = "500";
                    currentUI.showMainTabs();

                    freeLaser = false;

                    energyTabLaserhighlight(false);
                    StartCoroutine(currentIM.autoLaserCooldown());
                }
                else
                {
                    currentAP.addAnnouncement("Effect currently active!");
                }
            }

        }
        else
        {
            currentAP.addAnnouncement("Effect currently active!");
        }

    }

    /// <summary>
    /// Charges laserDrillCost only once. The saved flag makes later calls report Already purchased.
    /// </summary>
    public void buyDrillUpgrade()
    {

        if (!currentSave.drillUpgrade)
        {
            if (!currentSave.drillUpgrade && currentGC.dirt >= laserDrillCost)
            {
                currentS.playUpgradeSuccess();
                currentSave.drillUpgrade = true;
                currentGC.removeDirt(laserDrillCost);
                saveEnergy();
            }
            else
            {
                currentS.playUpgradeFail();
                currentAP.addAnnouncement("Not enough dirt!");
            }

        }
        else
        {
            currentS.playUpgradeFail();
            currentAP.addAnnouncement("Already purchased!");
        }

    }

    /// <summary>
    /// Costs 700, charged only when doGnomeAnimation reports that it started.
    /// </summary>
    public void powerGnome()
    {
        if (canUseEffect())
        {
            if (currentSave.currentTapEnergy >= 700)
            {
                if (currentGT.doGnomeAnimation())
                {
                    removeEnergyFromPool(700);
                    currentUI.showMainTabs();
                }
            }
            else
            {
                currentAP.addAnnouncement("Not enough energy!");
            }
        }
        else
        {
            currentAP.addAnnouncement("Effect currently active!");
        }

    }

    /// <summary>
    /// Charges gnomeCost only once. The saved flag makes later calls report Already purchased.
    /// </summary>
    public void buyGnomeUpgrade()
    {
        if (!currentSave.gnomeUpgrade)
        {
            if (!currentSave.gnomeUpgrade && currentGC.dirt >= gnomeCost)
            {
                currentS.playUpgradeSuccess();
                currentSave.gnomeUpgrade = true;
                currentGC.removeDirt(gnomeCost);
                saveEnergy();

            }
            else
            {
                currentS.playUpgradeFail();
                currentAP.addAnnouncement("Not enough dirt!");
            }

        }
        else
        {
            currentS.playUpgradeFail();
            currentAP.addAnnouncement("Already purchased!");
        }
    }

    /// <summary>
    /// Costs 250, charged only when activateTapEffect reports that it started.
    /// </summary>
    public void tapEffect()
    {
        if (canUseEffect())
        {
            if (currentSave.currentTapEnergy >= 250)
            {
                if (currentTE.activateTapEffect())
                {
                    removeEnergyFromPool(250);
                    currentUI.showMainTabs();
                }
            }
            else
            {
                currentAP.addAnnouncement("Not enough energy!");
            }
        }
        else
        {
            currentAP.addAnnouncement("Effect currently active!");
        }

    }

    /// <summary>
    /// Charges tapLordCost only once. The saved flag makes later calls report Already purchased.
    /// </summary>
    public void buyTapUpgrade()
    {

        if (!currentSave.tapUpgrade)
        {
            if (currentGC.dirt >= tapLordCost)
            {
                currentS.playUpgradeSuccess();
                currentSave.tapUpgrade = true;
                currentGC.removeDirt(tapLordCost);
                saveEnergy();
            }
            else
            {
                currentS.playUpgradeFail();
                currentAP.addAnnouncement("Not enough dirt!");
            }

        }
        else
        {
            currentS.playUpgradeFail();
            currentAP.addAnnouncement("Already purchased!");
        }

    }

    /// <summary>
    /// Grants one free laser use once the tap is owned. Further calls while a free use is pending
    /// do nothing.
    /// </summary>
    public void doLaserNoEnergyCost()
    {
        if (energyTapActive && !freeLaser)
        {
            laserEnergyText.text = "Free";
            freeLaser = true;
            saveEnergy();

            energyTabLaserhighlight(true);
        }
    }

    public void doQuarryNoEnergyCost()
    {
        if (energyTapActive && !freeQuarry)
        {
            quarryEnergyText.text = "Free";
            freeQuarry = true;
            saveEnergy();
            energyTabQuarryHighlight(true);
        }
    }

    /// <summary>
    /// Both highlight helpers share energyTabHighlight, so turning one off also hides the tab
    /// highlight the other may have lit.
    /// </summary>
    void energyTabLaserhighlight(bool on)
    {
        if (on)
        {
            energyTabHighlight.enabled = true;
            laserButtonHighLight.enabled = true;
        }
        else
        {
            energyTabHighlight.enabled = false;
            laserButtonHighLight.enabled = false;
        }
    }

    void energyTabQuarryHighlight(bool on)
    {
        if (on)
        {
            energyTabHighlight.enabled = true;
            quarryButtonHighlight.enabled = true;
        }
        else
        {
            energyTabHighlight.enabled = false;
            quarryButtonHighlight.enabled = false;
        }
    }

    /// <summary>
    /// Returns true only when none of the six linked controllers reports an active effect. Each
    /// effect method checks this first, so effects started through these methods do not overlap.
    /// </summary>
    public bool canUseEffect()
    {
        if (currentTE.tapEffectActive || currentLD.pewing || currentGT.throwing || currentMC.mineReduced || currentG.superBoostActive || currentBC.specialBoostActive)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Waits 15 seconds of scaled time, adds 5 energy with no popup and fires the plus animation,
    /// then starts a new copy of itself instead of looping. The animation fires even when the tap
    /// was full and nothing was added. Each place that starts this coroutine creates its own
    /// independent loop.
    /// </summary>
    IEnumerator energyCollectLoop()
    {
        float counter = 0;
        while (counter < 15f)
        {
            counter += Time.deltaTime;
            yield return null;
        }

        addEnergyToTap(5, false);
        energyPlusController.SetTrigger(energyPlusAnimHash);

        StartCoroutine(energyCollectLoop());
    }

    /// <summary>
    /// Greys out activate buttons the player cannot afford. The four unlockable effects also stay
    /// grey until bought, and buying one hides its lock icon. A pending free use makes the quarry
    /// or laser button look ready whatever the energy. The mega block button is not touched until
    /// the tap is owned.
    /// </summary>
    public void checkEnergyCosts()
    {
        if(currentSave.energyTapUpgrades >= 1)
        {
            if (currentSave.currentTapEnergy >= 100)
            {
                megaBlockActivateButton.sprite = defaultSprite;
            }
            else
            {
                megaBlockActivateButton.sprite = greySprite;
            }
        }
        

        if (currentSave.tapUpgrade)
        {
            if (currentSave.currentTapEnergy >= 250)
            {
                tapLordActivateButton.sprite = defaultSprite;
            }
            else
            {
                tapLordActivateButton.sprite = greySprite;
            }
            lockedTapLord.enabled = false;
        }

        else
        {
            tapLordActivateButton.sprite = greySprite;

        }

        if (currentSave.quarryUpgrade)
        {
            if ((currentSave.currentTapEnergy >= 1000 || freeQuarry))
            {
                hyperQuarryActivateButton.sprite = defaultSprite;
            }
            else
            {
                hyperQuarryActivateButton.sprite = greySprite;
            }
            lockedQuarry.enabled = false;
        }
        else
        {
            hyperQuarryActivateButton.sprite = greySprite;

        }

        if (currentSave.drillUpgrade)
        {
            if ((currentSave.currentTapEnergy >= 500 || freeLaser))
            {
                laserDrillActivateButton.sprite = defaultSprite;
            }
            else
            {
                laserDrillActivateButton.sprite = greySprite;
            }
            lockedLaser.enabled = false;
        }

        else
        {
            laserDrillActivateButton.sprite = greySprite;

        }

        if (currentSave.gnomeUpgrade)
        {
            if ((currentSave.currentTapEnergy >= 700))
            {
                powerGnomeActivateButton.sprite = defaultSprite;
            }
            else
            {
                powerGnomeActivateButton.sprite = greySprite;
            }
            lockedgnome.enabled = false;
        }
        else
        {
            powerGnomeActivateButton.sprite = greySprite;

        }
    }

    /// <summary>
    /// Before the tap is bought, only the main upgrade button is painted: green once dirt reaches
    /// 250,000,000,000, red otherwise. After that, the four unlock buttons follow the same rule
    /// against their own costs, and once bought they show red with a Purchased label. The != checks
    /// avoid reassigning an unchanged sprite every frame.
    /// </summary>
    public void checkEnergyUpgradeAmounts()
    {
        if (currentSave.energyTapUpgrades == 0)
        {
            if (currentGC.dirt >= 250000000000)
            {
                if (mainEnergyTapUpgrade.sprite != upgradeGreen)
                {
                    mainEnergyTapUpgrade.sprite = upgradeGreen;
                }

            }
            else
            {
                if (mainEnergyTapUpgrade.sprite != upgradeRed)
                {
                    mainEnergyTapUpgrade.sprite = upgradeRed;
                }

            }
        }
        else
        {
            if (!currentSave.tapUpgrade)
            {
                if (currentGC.dirt >= tapLordCost)
                {
                    if (tapLordUpgradeButton.sprite != upgradeGreen)
                    {
                        tapLordUpgradeButton.sprite = upgradeGreen;
                    }

                }
                else
                {
                    if (tapLordUpgradeButton.sprite != upgradeRed)
                    {
                        tapLordUpgradeButton.sprite = upgradeRed;
                    }

                }
            }
            else
            {
                if (tapLordUpgradeButton.sprite != upgradeRed)
                {
                    tapLordUpgradeButton.sprite = upgradeRed;
                }

                tapText.text = "Tap Lord\nPurchased";
            }

            if (!currentSave.quarryUpgrade)
            {
                if (currentGC.dirt >= quarryCost)
                {
                    if (hyperQuarryUpgradeButton.sprite != upgradeGreen)
                    {
                        hyperQuarryUpgradeButton.sprite = upgradeGreen;
                    }

                }
                else
                {
                    if (hyperQuarryUpgradeButton.sprite != upgradeRed)
                    {
                        hyperQuarryUpgradeButton.sprite = upgradeRed;
                    }

                }
            }
            else
            {
                if (hyperQuarryUpgradeButton.sprite != upgradeRed)
                {
                    hyperQuarryUpgradeButton.sprite = upgradeRed;
                }

                quarryText.text = "Hyper Quarry\nPurchased";
            }

            if (!currentSave.drillUpgrade)
            {
                if (currentGC.dirt >= laserDrillCost)
                {
                    if (laserDrillUpgradeButton.sprite != upgradeGreen)
                    {
                        laserDrillUpgradeButton.sprite = upgradeGreen;
                    }

                }
                else
                {
                    if (laserDrillUpgradeButton.sprite != upgradeRed)
                    {
                        laserDrillUpgradeButton.sprite = upgradeRed;
                    }

                }
            }
            else
            {
                if (laserDrillUpgradeButton.sprite != upgradeRed)
                {
                    laserDrillUpgradeButton.sprite = upgradeRed;
                }

                drillText.text = "Laser Drill\nPurchased";
            }

            if (!currentSave.gnomeUpgrade)
            {
                if (currentGC.dirt >= gnomeCost)
                {
                    if (powerGnomeUpgradeButton.sprite != upgradeGreen)
                    {
                        powerGnomeUpgradeButton.sprite = upgradeGreen;
                    }

                }
                else
                {
                    if (powerGnomeUpgradeButton.sprite != upgradeRed)
                    {
                        powerGnomeUpgradeButton.sprite = upgradeRed;
                    }

                }
            }
            else
            {
                if (powerGnomeUpgradeButton.sprite != upgradeRed)
                {
                    powerGnomeUpgradeButton.sprite = upgradeRed;
                }

                gnomeText.text = "Power Gnome\nPurchased";
            }

        }

    }
    public void collectEnergy()
    {
    }
}
