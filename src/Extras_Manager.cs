/*
 * Manages cosmetic skins and a timed five-crate reward for the scene. The state is split in two.
 * Foreman, digger, factory and company-name unlocks are fields that are copied into
 * currentQS.currentData. The six character skins, the active character skin and the five-crate
 * cooldown live in the serializable skinsSave struct, which is written to SkinsData.dat with
 * BinaryFormatter. OnEnable picks the storage directory, loads or creates that file, then shows
 * the active character and starts the cooldown display. UI callbacks unlock or switch skins, then
 * refresh button sprites through setLockedUnlocked and highlights through setSelected, which is
 * also where skinsSave is usually written back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;


public class Extras_Manager : MonoBehaviour
{
    /// <summary>
    /// Persisted character-skin state. The six has flags record ownership, currentActiveSkin the
    /// one shown, and fiveCrateCooldown the remaining seconds of the five-crate wait. A freshly
    /// constructed struct has every flag false, a cooldown of 0 and the skin set to none.
    /// </summary>
    [Serializable]
    public struct skinsSave
    {
        public bool hasDiverSkin;
        public bool hasSpaceSkin;
        public bool hasSunSkin;
        public bool hasRoboSkin;
        public bool hasCowboySkin;
        public bool hasKingSkin;

        /// <summary>
        /// Remaining wait in seconds, reduced by frame time; 0 or less means the crate is
        /// available, and setFiveCooldown sets it to 300.
        /// </summary>
        public float fiveCrateCooldown;

        public activeSkin currentActiveSkin;
    }

    /// <summary>
    /// BinaryFormatter stores an enum member by its underlying number, so reordering or inserting
    /// members would change what existing saves decode to; none is 0 and is also the default of a
    /// new skinsSave.
    /// </summary>
    public enum activeSkin
    {
        none,
        diver,
        space,
        sun,
        robo,
        cowboy,
        king
    }

    /// <summary>
    /// Limits deserialization of the skins file to the two types it should contain, matching on
    /// full type name and ignoring the assembly name. Any other type in the stream raises
    /// SerializationException, which the loading code lets propagate after closing the file.
    /// </summary>
    private sealed class SkinsSaveBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(skinsSave).FullName)
            {
                return typeof(skinsSave);
            }
            if (typeName == typeof(activeSkin).FullName)
            {
                return typeof(activeSkin);
            }
            throw new SerializationException("Unexpected type in skins save: " + typeName);
        }
    }
    
    [Header("Save File")]
    public skinsSave currentSave;

    /// <summary>
    /// Full path of SkinsData.dat, rebuilt from path before each write.
    /// </summary>
    private string filePath;
    private FileInfo saveFile;

    [Space(10f)]
    [Header("Script Accessors")]

    public Quarry_Save currentQS;
    public Settings_Manager currentSM;
    public Item_Manager currentIM;
    public Save_Load currentSL;
    
    [Space(10f)]
    [Header("Skins Checks")]

    public bool hasDemonSkin;
    public bool hasDiggerSkin;
    public bool hasFactorySkin;
    public bool hasNameCompany;

    /// <summary>
    /// 1 means the alternative model is shown and 0 the default. The display methods treat any
    /// value other than 1 as default, while the activate methods treat any value other than 0 as on
    /// and switch it off.
    /// </summary>
    public int demonSkinActive;
    public int diggerskinActive;
    public int factorySkinActive;
    public string nameCompany;

    [Space(10f)]
    [Header("Skin Objects")]

    public Renderer demonForeman;
    public Renderer defaultForeman;

    public Renderer hotRodDigger;
    public Renderer defaultDigger;

    public Renderer defaultFactory;
    public Renderer newFactory;

    public TextMesh currentCompanySign;
    public Renderer companyNameBase;

    [Space(10f)]
    [Header("Old UI ?")]

    //Not USED OLD
    public Text foremanButtonText;
    public Text diggerButtonText;
    public Text refineryButtonText;
    public Text nameButtonText;

    public Text getSkinsText;

    private bool extrasActive;

    public New_UI_Contoller currentUI;

    [Space(10f)]
    [Header("Highlights")]

    public GameObject skinNoneButtonHighlight;
    public GameObject underwaterSkinButtonHighlight;
    public GameObject spaceSkinButtonHighlight;
    public GameObject sunSkinButtonHighlight;
    public GameObject roboSkinButtonHighlight;
    public GameObject cowBoySkinButtonHighlight;
    public GameObject kingSkinButtonHighlight;

    public GameObject refinerySkinButtonHighlight;
    public GameObject foremanSkinButtonHighlight;
    public GameObject diggerSkinButtonHighlight;

    [Space(10f)]
    [Header("Skin Base Images")]

    public Image skinNone;
    public Image underwaterSkin;
    public Image spaceSkin;
    public Image sunSkin;
    public Image roboSkin;
    public Image cowBoySkin;
    public Image kingSkin;

    [Space(10f)]
    [Header("Skin Male Images")]

    public Sprite skinNoneMale;
    public Sprite underwaterSkinMale;
    public Sprite spaceSkinMale;
    public Sprite sunSkinMale;
    public Sprite roboSkinMale;
    public Sprite cowBoySkinMale;
    public Sprite kingSkinMale;

    [Space(10f)]
    [Header("Skin Female Images")]

    public Sprite skinNoneFemale;
    public Sprite underwaterSkinFemale;
    public Sprite spaceSkinFemale;
    public Sprite sunSkinFemale;
    public Sprite roboSkinFemale;
    public Sprite cowBoySkinFemale;
    public Sprite kingSkinFemale;

    [Space(10f)]
    [Header("Button Colours")]

    public Sprite buttonGreen;
    public Sprite buttonRed;

    [Space(10f)]
    [Header("Button Transforms")]

    public RectTransform skinNoneTransform;
    public RectTransform underwaterSkinTransform;
    public RectTransform spaceSkinTransform;
    public RectTransform sunSkinTransform;
    public RectTransform roboSkinTransform;
    public RectTransform cowBoySkinTransform;
    public RectTransform kingSkinTransform;

    [Space(10f)]
    [Header("Base Button Images")]
    
    public Image skinNoneButton;
    public Image underwaterSkinButton;
    public Image spaceSkinButton;
    public Image sunSkinButton;
    public Image roboSkinButton;
    public Image cowBoySkinButton;
    public Image kingSkinButton;

    public Image refinerySkinButton;
    public Image foremanSkinButton;
    public Image nameSkinButton;
    public Image diggerSkinButton;

    [Space(10f)]
    [Header("Main Screen Skins")]

    public SpriteRenderer diverObj;

    public SpriteRenderer spaceMaleObj;
    public SpriteRenderer spaceFemaleObj;

    public SpriteRenderer sunObj;

    public SpriteRenderer roboObj;

    public SpriteRenderer cowboyObj;
    public SpriteRenderer cowgirlObj;
    public SpriteRenderer kingObj;
    public SpriteRenderer queenObj;

    [Space(10f)]
    [Header("Five Crate Ad Variables")]

    public Text fiveCrateAvailableText;

    [Space(10f)]
    [Header("Company Name Change Text")]

    public Text companyNameTapToChangeText;
    public Text companyNamePlaceholderText;

    IEnumerator waitForFileSpace()
    {
        while (!currentSL.updatedFileSpace)
        {
            yield return null;
        }

        //Loading
        filePath = Application.persistentDataPath + "/LorleTraDirtInc/SkinsData.dat";
        saveFile = new FileInfo(filePath);
        if (!saveFile.Exists)
        {
            File.Create(filePath).Close();

            skinsSave newSave = new skinsSave();

            newSave.hasDiverSkin = false;
            newSave.hasSpaceSkin = false;
            newSave.hasSunSkin = false;
            newSave.hasRoboSkin = false;
            newSave.hasCowboySkin = false;
            newSave.hasKingSkin = false;
            newSave.currentActiveSkin = activeSkin.none;

            currentSave = newSave;

            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = new FileStream(filePath, FileMode.Create);

            bf.Serialize(file, currentSave);
            file.Close();
        }
        else
        {
            saveFile = new FileInfo(filePath);

            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SkinsSaveBinder();
            FileStream file = new FileStream(filePath, FileMode.Open);

            try
            {
                currentSave = (skinsSave)bf.Deserialize(file);
            }
            finally
            {
                file.Close();
            }
        }
        setMainSkinGender();
        checkAdTimer();
    }

    /// <summary>
    /// Storage directory chosen in OnEnable; saveExtras and loadFromAutosave build the file path
    /// from it, so they depend on OnEnable having run first.
    /// </summary>
    string path;

    /// <summary>
    /// Asks the Android activity for its internal files directory through JNI, then creates or
    /// loads SkinsData.dat there and applies the loaded state to the scene. It runs each time the
    /// component is enabled, so re-enabling reloads the file and replaces whatever currentSave held
    /// in memory.
    /// </summary>
    private void OnEnable()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // getFilesDir returns a java.io.File and getCanonicalPath turns it into a string;
                // the using blocks dispose the JNI references once that string is copied out.
                path = currentActivity.Call<AndroidJavaObject>("getFilesDir").Call<string>("getCanonicalPath");
            }
        }
        // Falls back to Unity's persistent data path when the Java call yields no usable
        // directory.
        if (path == null || path == String.Empty)
        {
            path = Application.persistentDataPath;
        }

        filePath = path + "/SkinsData.dat";
        saveFile = new FileInfo(filePath);
        // First run: creates the file and writes a default save into it (nothing owned, none
        // active, cooldown 0), so later loads find a struct to deserialize.
        if (!saveFile.Exists)
        {
            File.Create(filePath).Close();

            skinsSave newSave = new skinsSave();

            newSave.hasDiverSkin = false;
            newSave.hasSpaceSkin = false;
            newSave.hasSunSkin = false;
            newSave.hasRoboSkin = false;
            newSave.hasCowboySkin = false;
            newSave.hasKingSkin = false;
            newSave.currentActiveSkin = activeSkin.none;

            currentSave = newSave;

            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = new FileStream(filePath, FileMode.Create);

            bf.Serialize(file, currentSave);
            file.Close();
        }
        else
        {
            saveFile = new FileInfo(filePath);

            BinaryFormatter bf = new BinaryFormatter();
            // The binder is set only on the read path, since that is where type names come from
            // the file.
            bf.Binder = new SkinsSaveBinder();
            FileStream file = new FileStream(filePath, FileMode.Open);

            // The try/finally closes the stream even when deserialization throws; the exception
            // still leaves OnEnable, so the display and timer setup below are skipped in that
            // case.
            try
            {
                currentSave = (skinsSave)bf.Deserialize(file);
            }
            finally
            {
                file.Close();
            }
        }
        // Runs only after currentSave is loaded, because both the visible character and the
        // countdown decision read it.
        setMainSkinGender();
        checkAdTimer();
    }

    /// <summary>
    /// Starts a 300-second wait and writes it to disk at once, so the full wait survives a restart,
    /// before the countdown display begins.
    /// </summary>
    public void setFiveCooldown()
    {
        currentSave.fiveCrateCooldown = 300f;
        saveExtras();
        checkAdTimer();
    }

    /// <summary>
    /// Chooses between the live countdown and the available label; with a cooldown of 0 or less the
    /// coroutine is not started.
    /// </summary>
    void checkAdTimer()
    {
        if (currentSave.fiveCrateCooldown > 0f)
        {
            StartCoroutine(startFiveCooldown());
        }
        else
        {
            fiveCrateAvailableText.text = "Available";
            fiveCrateAvailableText.color = Color.green;
        }
    }

    /// <summary>
    /// Counts the cooldown down by frame time and shows whole seconds. F0 rounds, so 299.6
    /// remaining shows as 300s and the label reads 0s during the last half second. The shrinking
    /// value stays in memory until the loop ends or another save writes currentSave, so a restart
    /// resumes from whatever was last saved.
    /// </summary>
    IEnumerator startFiveCooldown()
    {
        fiveCrateAvailableText.color = Color.red;
        while (currentSave.fiveCrateCooldown > 0f)
        {
            currentSave.fiveCrateCooldown -= Time.deltaTime;
            fiveCrateAvailableText.text = "Available in " + currentSave.fiveCrateCooldown.ToString("F0") + "s";
            yield return null;
        }

        // The last subtraction usually leaves the value slightly below zero; resetting it makes
        // the saved state read exactly 0.
        currentSave.fiveCrateCooldown = 0f;
        fiveCrateAvailableText.text = "Available";
        fiveCrateAvailableText.color = Color.green;

        saveExtras();
    }

    /// <summary>
    /// Takes the three skin unlock flags and the name-unlock flag, then the three active ints, then
    /// the name, and stores them before anything reads them. The name is applied only when
    /// unlocked, because setCompanyName ignores calls otherwise. doItemLoad runs last, after these
    /// fields are set.
    /// </summary>
    public void setupExtras
        (bool hds, bool hdggrs, bool hfcts, bool hncmp, 
        int dsa, int dggrsa, int fctsa,
        string ncmps)
    {
        hasDemonSkin = hds;
        hasDiggerSkin = hdggrs;
        hasFactorySkin = hfcts;
        hasNameCompany = hncmp;

        demonSkinActive = dsa;
        diggerskinActive = dggrsa;
        factorySkinActive = fctsa;
        nameCompany = ncmps;

        if (hasNameCompany)
        {
            setCompanyName(nameCompany);
        }

        currentIM.doItemLoad();
    }

    public bool getExtras()
    {
        return extrasActive;
    }

    /// <summary>
    /// Applies the stored demonSkinActive to the foreman renderers without changing it; only the
    /// value 1 shows the alternative model.
    /// </summary>
    public void foremanOn()
    {
        if (demonSkinActive == 1)
        {
            defaultForeman.enabled = false;
            demonForeman.enabled = true;
            setSelected(false);
        }
        else
        {
            defaultForeman.enabled = true;
            demonForeman.enabled = false;
            setSelected(false);
        }
    }

    /// <summary>
    /// Digger counterpart of foremanOn: the hot rod model is shown only for the value 1.
    /// </summary>
    public void diggerOn()
    {
        if (diggerskinActive == 1)
        {
            hotRodDigger.enabled = true;
            defaultDigger.enabled = false;
            setSelected(false);
        }
        else
        {
            hotRodDigger.enabled = false;
            defaultDigger.enabled = true;
            setSelected(false);
        }
    }

    /// <summary>
    /// Factory counterpart of foremanOn: the new factory is shown only for the value 1.
    /// </summary>
    public void refineryOn()
    {
        if(factorySkinActive == 1)
        {
            defaultFactory.enabled = false;
            newFactory.enabled = true;
            setSelected(false);
        }
        else
        {
            defaultFactory.enabled = true;
            newFactory.enabled = false;
            setSelected(false);
        }
    }

    /// <summary>
    /// Marks the foreman skin owned here and in the quarry save data, then calls the toggle. If
    /// demonSkinActive were already nonzero, that toggle would switch the skin off rather than on.
    /// </summary>
    public void unlockDemonSkin()
    {
        hasDemonSkin = true;
        currentQS.currentData.hasDemonSkin = hasDemonSkin;
        activateDemonSkin();
        setLockedUnlocked();
        setSelected(false);
    }

    /// <summary>
    /// Toggle: 0 shows the alternative foreman and records 1; any other value goes back to default
    /// through deActivateDemonSkin. setSelected(false) refreshes highlights without writing
    /// SkinsData.dat, because this state lives in currentQS.currentData.
    /// </summary>
    public void activateDemonSkin()
    {
        if (demonSkinActive == 0)
        {
            demonForeman.enabled = true;
            defaultForeman.enabled = false;
            demonSkinActive = 1;
            currentQS.currentData.demonSkinActive = demonSkinActive;
            setSelected(false);
        }
        else
        {
            deActivateDemonSkin();
            setSelected(false);
        }
    }

    /// <summary>
    /// Shows the default foreman and records 0 in both places; it does not refresh highlights
    /// itself, so callers follow it with setSelected.
    /// </summary>
    public void deActivateDemonSkin()
    {
        demonSkinActive = 0;
        currentQS.currentData.demonSkinActive = demonSkinActive;
        demonForeman.enabled = false;
        defaultForeman.enabled = true;
    }

    /// <summary>
    /// Same unlock-then-toggle sequence as unlockDemonSkin, applied to the digger.
    /// </summary>
    public void unlockDiggerSkin()
    {
        hasDiggerSkin = true;
        currentQS.currentData.hasDiggerSkin = hasDiggerSkin;
        activateDiggerSkin();
        setLockedUnlocked();
        setSelected(false);
    }

    public void activateDiggerSkin()
    {
        if(diggerskinActive == 0)
        {
            hotRodDigger.enabled = true;
            defaultDigger.enabled = false;
            diggerskinActive = 1;
            currentQS.currentData.diggerskinActive = diggerskinActive;
            setSelected(false);
        }
        else
        {
            deActivateDiggerSkin();
            setSelected(false);
        }
    }

    public void deActivateDiggerSkin()
    {
        diggerskinActive = 0;
        currentQS.currentData.diggerskinActive = diggerskinActive;
        hotRodDigger.enabled = false;
        defaultDigger.enabled = true;
        setSelected(false);
    }

    /// <summary>
    /// Same unlock-then-toggle sequence as unlockDemonSkin, applied to the factory renderers.
    /// </summary>
    public void unlockFactorySkin()
    {
        hasFactorySkin = true;
        currentQS.currentData.hasFactorySkin = hasFactorySkin;
        activateFactorySkin();
        setLockedUnlocked();
        setSelected(false);
    }

    public void activateFactorySkin()
    {
        if(factorySkinActive == 0)
        {
            newFactory.enabled = true;
            defaultFactory.enabled = false;
            factorySkinActive = 1;
            currentQS.currentData.factorySkinActive = factorySkinActive;
            setSelected(false);
        }
        else
        {
            deActivateFactorySkin();
            setSelected(false);
        }
    }

    public void deActivateFactorySkin()
    {
        factorySkinActive = 0;
        currentQS.currentData.factorySkinActive = factorySkinActive;
        newFactory.enabled = false;
        defaultFactory.enabled = true;
        setSelected(false);
    }

    /// <summary>
    /// Puts the name on the sign and the input placeholder, makes the sign and its base visible,
    /// and copies the name into the quarry save data. Nothing happens while hasNameCompany is
    /// false, so unlocking must set that flag first.
    /// </summary>
    public void setCompanyName(string toName)
    {
        if (hasNameCompany)
        {
            nameCompany = toName;
            currentQS.currentData.nameCompany = nameCompany;
            currentCompanySign.text = nameCompany;
            companyNamePlaceholderText.text = nameCompany;
            currentCompanySign.GetComponent<Renderer>().enabled = true;
            companyNameBase.enabled = true;
        }
    }

    public void showSkinsUIAfterCompanyNameConfirm()
    {
        currentUI.showSkins(false);
    }

    /// <summary>
    /// hasNameCompany is set before setCompanyName runs, since that method ignores calls while the
    /// flag is false. Each call resets the name to a fixed default before handing over to
    /// currentUI.showName.
    /// </summary>
    public void unlockCompanyName()
    {
        hasNameCompany = true;
        currentQS.currentData.hasNameCompany = hasNameCompany;

        currentQS.currentData.nameCompany = "Dirt Inc";
        nameCompany = currentQS.currentData.nameCompany;

        setCompanyName(nameCompany);
        currentUI.showName();
        setLockedUnlocked();
    }

    /// <summary>
    /// Refreshes the gender previews, button sprites and highlights before moving the main camera
    /// to the fixed point where the skins screen is viewed.
    /// </summary>
    public void moveCameraToSkinsScreen()
    {
        setGenderImages();
        setLockedUnlocked();
        setSelected(false);
        Camera.main.transform.position = new Vector3(27.04f, 8.79f, -10f);
    }

    /// <summary>
    /// Unlocks and selects the diver. The none check must run before currentActiveSkin changes,
    /// because only leaving none hides the main non-skin items. setSelected(true) writes the new
    /// ownership and selection to disk.
    /// </summary>
    public void unlockDiverSkin()
    {
        if(currentSave.currentActiveSkin == activeSkin.none)
        {
            currentIM.disableMainNonSkins();
        }
        currentSave.hasDiverSkin = true;
        currentSave.currentActiveSkin = activeSkin.diver;
        setLockedUnlocked();
        setSelected(true);
        saveExtras();
        setMainSkinGender();
        checkRobotsOnSkinActivation();
    }

    /// <summary>
    /// Same sequence as unlockDiverSkin; the write to disk here happens through setSelected(true).
    /// </summary>
    public void unlockSpaceMan()
    {
        if (currentSave.currentActiveSkin == activeSkin.none)
        {
            currentIM.disableMainNonSkins();
        }
        currentSave.hasSpaceSkin = true;
        currentSave.currentActiveSkin = activeSkin.space;
        setLockedUnlocked();
        setSelected(true);
        setMainSkinGender();
        checkRobotsOnSkinActivation();
    }

    public void unlockSunMan()
    {
        if (currentSave.currentActiveSkin == activeSkin.none)
        {
            currentIM.disableMainNonSkins();
        }
        currentSave.hasSunSkin = true;
        currentSave.currentActiveSkin = activeSkin.sun;
        setLockedUnlocked();
        setSelected(true);
        setMainSkinGender();
        checkRobotsOnSkinActivation();
    }

    public void unlockRoboMan()
    {
        if (currentSave.currentActiveSkin == activeSkin.none)
        {
            currentIM.disableMainNonSkins();
        }
        currentSave.hasRoboSkin = true;
        currentSave.currentActiveSkin = activeSkin.robo;
        setLockedUnlocked();
        setSelected(true);
        setMainSkinGender();
        checkRobotsOnSkinActivation();
    }

    public void unlockCowboy()
    {
        if (currentSave.currentActiveSkin == activeSkin.none)
        {
            currentIM.disableMainNonSkins();
        }
        currentSave.hasCowboySkin = true;
        currentSave.currentActiveSkin = activeSkin.cowboy;
        setLockedUnlocked();
        setSelected(true);
        setMainSkinGender();
        checkRobotsOnSkinActivation();
    }

    public void unlockKing()
    {
        if (currentSave.currentActiveSkin == activeSkin.none)
        {
            currentIM.disableMainNonSkins();
        }
        currentSave.hasKingSkin = true;
        currentSave.currentActiveSkin = activeSkin.king;
        setLockedUnlocked();
        setSelected(true);
        setMainSkinGender();
        checkRobotsOnSkinActivation();
    }

    /// <summary>
    /// Any selected character skin hides both main-screen robots; activateNoSkin does not call
    /// this.
    /// </summary>
    void checkRobotsOnSkinActivation()
    {
        if (currentIM.mainRedRobot.enabled)
        {
            currentIM.mainRedRobot.enabled = false;
        }
        if (currentIM.mainGreenRobot.enabled)
        {
            currentIM.mainGreenRobot.enabled = false;
        }
    }

    /// <summary>
    /// Selects a skin without checking or changing ownership flags; it uses the same none check,
    /// save-through-setSelected and robot hiding as the unlock methods.
    /// </summary>
    public void activateDiver()
    {
        if (currentSave.currentActiveSkin == activeSkin.none)
        {
            currentIM.disableMainNonSkins();
        }
        currentSave.currentActiveSkin = activeSkin.diver;
        setSelected(true);
        setMainSkinGender();
        checkRobotsOnSkinActivation();
    }
    public void activateSpace()
    {
        if (currentSave.currentActiveSkin == activeSkin.none)
        {
            currentIM.disableMainNonSkins();
        }
        currentSave.currentActiveSkin = activeSkin.space;
        setSelected(true);
        setMainSkinGender();
        checkRobotsOnSkinActivation();
    }
    public void activateSun()
    {
        if (currentSave.currentActiveSkin == activeSkin.none)
        {
            currentIM.disableMainNonSkins();
        }
        currentSave.currentActiveSkin = activeSkin.sun;
        setSelected(true);
        setMainSkinGender();
        checkRobotsOnSkinActivation();
    }
    public void activateRobo()
    {
        if (currentSave.currentActiveSkin == activeSkin.none)
        {
            currentIM.disableMainNonSkins();
        }
        currentSave.currentActiveSkin = activeSkin.robo;
        setSelected(true);
        setMainSkinGender();
        checkRobotsOnSkinActivation();
    }
    public void activateCowboy()
    {
        if (currentSave.currentActiveSkin == activeSkin.none)
        {
            currentIM.disableMainNonSkins();
        }
        currentSave.currentActiveSkin = activeSkin.cowboy;
        setSelected(true);
        setMainSkinGender();
        checkRobotsOnSkinActivation();
    }
    public void activateKing()
    {
        if (currentSave.currentActiveSkin == activeSkin.none)
        {
            currentIM.disableMainNonSkins();
        }
        currentSave.currentActiveSkin = activeSkin.king;
        setSelected(true);
        setMainSkinGender();
        checkRobotsOnSkinActivation();
    }
    /// <summary>
    /// Goes back to no skin: redoMainNonSkins restores what the other methods hid when leaving
    /// none, and setMainSkinGender then leaves every character object disabled.
    /// </summary>
    public void activateNoSkin()
    {
        currentSave.currentActiveSkin = activeSkin.none;
        currentIM.redoMainNonSkins();
        setSelected(true);
        setMainSkinGender();
    }

    /// <summary>
    /// Disables every character object, then enables the one for currentActiveSkin. For space,
    /// cowboy and king, gender 1 in the item manager's save picks the female variant and any other
    /// value the male. Diver, sun and robo have one object each, and none enables nothing.
    /// </summary>
    public void setMainSkinGender()
    {
        resetAllCharacterskins();
        switch(currentSave.currentActiveSkin)
        {
            case activeSkin.diver:
                diverObj.enabled = true;
                break;
            case activeSkin.space:
                if(currentIM.currentSave.gender == 1)
                {
                    spaceFemaleObj.enabled = true;
                }
                else
                {
                    spaceMaleObj.enabled = true;
                }
                break;
            case activeSkin.sun:
                sunObj.enabled = true;
                break;
            case activeSkin.robo:
                roboObj.enabled = true;
                break;
            case activeSkin.cowboy:
                if(currentIM.currentSave.gender == 1)
                {
                    cowgirlObj.enabled = true;
                }
                else
                {
                    cowboyObj.enabled = true;
                }
                break;
            case activeSkin.king:
                if(currentIM.currentSave.gender == 1)
                {
                    queenObj.enabled = true;
                }
                else
                {
                    kingObj.enabled = true;
                }
                break;
        }
    }

    /// <summary>
    /// Clears all nine renderers so that setMainSkinGender can enable just one.
    /// </summary>
    private void resetAllCharacterskins()
    {
        diverObj.enabled = false;
        spaceMaleObj.enabled = false;
        spaceFemaleObj.enabled = false;
        sunObj.enabled = false;
        roboObj.enabled = false;
        cowboyObj.enabled = false;
        cowgirlObj.enabled = false;
        kingObj.enabled = false;
        queenObj.enabled = false;
    }

    /// <summary>
    /// Swaps the seven preview images to the female set when gender is 1 and to the male set for
    /// any other value; the main-screen character is not touched here.
    /// </summary>
    public void setGenderImages()
    {
        if(currentIM.currentSave.gender == 1)
        {
            skinNone.sprite = skinNoneFemale;
            underwaterSkin.sprite = underwaterSkinFemale;
            spaceSkin.sprite = spaceSkinFemale;
            sunSkin.sprite = sunSkinFemale;
            roboSkin.sprite = roboSkinFemale;
            cowBoySkin.sprite = cowBoySkinFemale;
            kingSkin.sprite = kingSkinFemale;
        }
        else
        {
            skinNone.sprite = skinNoneMale;
            underwaterSkin.sprite = underwaterSkinMale;
            spaceSkin.sprite = spaceSkinMale;
            sunSkin.sprite = sunSkinMale;
            roboSkin.sprite = roboSkinMale;
            cowBoySkin.sprite = cowBoySkinMale;
            kingSkin.sprite = kingSkinMale;
        }
    }

    /// <summary>
    /// Turns a button green for each owned item. It only ever sets green, so buttons for unowned
    /// items keep whatever sprite they already had; the name unlock also reveals the tap-to-change
    /// hint.
    /// </summary>
    void setLockedUnlocked()
    {
        if (hasNameCompany)
        {
            nameSkinButton.sprite = buttonGreen;
            companyNameTapToChangeText.enabled = true;
        }
        if (hasDemonSkin)
        {
            foremanSkinButton.sprite = buttonGreen;
        }
        if (hasDiggerSkin)
        {
            diggerSkinButton.sprite = buttonGreen;
        }
        if (hasFactorySkin)
        {
            refinerySkinButton.sprite = buttonGreen;
        }
        if (currentSave.hasDiverSkin)
        {
            underwaterSkinButton.sprite = buttonGreen;
        }
        if (currentSave.hasSpaceSkin)
        {
            spaceSkinButton.sprite = buttonGreen;
        }
        if (currentSave.hasSunSkin)
        {
            sunSkinButton.sprite = buttonGreen;
        }
        if (currentSave.hasRoboSkin)
        {
            roboSkinButton.sprite = buttonGreen;
        }
        if (currentSave.hasCowboySkin)
        {
            cowBoySkinButton.sprite = buttonGreen;
        }
        if (currentSave.hasKingSkin)
        {
            kingSkinButton.sprite = buttonGreen;
        }
    }

    /// <summary>
    /// Syncs every highlight with the current state: each of the three int flags drives its own
    /// highlight, and the switch enables exactly one of the seven character highlights. With save
    /// true it also writes SkinsData.dat; callers pass false when only quarry-save fields changed.
    /// </summary>
    void setSelected(bool save)
    {
        if(demonSkinActive == 1)
        {
            foremanSkinButtonHighlight.SetActive(true);
        }
        else
        {
            foremanSkinButtonHighlight.SetActive(false);
        }
        if(diggerskinActive == 1)
        {
            diggerSkinButtonHighlight.SetActive(true);
        }
        else
        {
            diggerSkinButtonHighlight.SetActive(false);
        }
        if(factorySkinActive == 1)
        {
            refinerySkinButtonHighlight.SetActive(true);
        }
        else
        {
            refinerySkinButtonHighlight.SetActive(false);
        }
        // A currentActiveSkin outside the seven enum members matches no case and leaves these
        // highlights as they were.
        switch (currentSave.currentActiveSkin)
        {
            case activeSkin.none:
                skinNoneButtonHighlight.SetActive(true);
                underwaterSkinButtonHighlight.SetActive(false);
                spaceSkinButtonHighlight.SetActive(false);
                sunSkinButtonHighlight.SetActive(false);
                roboSkinButtonHighlight.SetActive(false);
                cowBoySkinButtonHighlight.SetActive(false);
                kingSkinButtonHighlight.SetActive(false);
                break;
            case activeSkin.diver:
                skinNoneButtonHighlight.SetActive(false);
                underwaterSkinButtonHighlight.SetActive(true);
                spaceSkinButtonHighlight.SetActive(false);
                sunSkinButtonHighlight.SetActive(false);
                roboSkinButtonHighlight.SetActive(false);
                cowBoySkinButtonHighlight.SetActive(false);
                kingSkinButtonHighlight.SetActive(false);
                break;
            case activeSkin.space:
                skinNoneButtonHighlight.SetActive(false);
                underwaterSkinButtonHighlight.SetActive(false);
                spaceSkinButtonHighlight.SetActive(true);
                sunSkinButtonHighlight.SetActive(false);
                roboSkinButtonHighlight.SetActive(false);
                cowBoySkinButtonHighlight.SetActive(false);
                kingSkinButtonHighlight.SetActive(false);
                break;
            case activeSkin.sun:
                skinNoneButtonHighlight.SetActive(false);
                underwaterSkinButtonHighlight.SetActive(false);
                spaceSkinButtonHighlight.SetActive(false);
                sunSkinButtonHighlight.SetActive(true);
                roboSkinButtonHighlight.SetActive(false);
                cowBoySkinButtonHighlight.SetActive(false);
                kingSkinButtonHighlight.SetActive(false);
                break;
            case activeSkin.robo:
                skinNoneButtonHighlight.SetActive(false);
                underwaterSkinButtonHighlight.SetActive(false);
                spaceSkinButtonHighlight.SetActive(false);
                sunSkinButtonHighlight.SetActive(false);
                roboSkinButtonHighlight.SetActive(true);
                cowBoySkinButtonHighlight.SetActive(false);
                kingSkinButtonHighlight.SetActive(false);
                break;
            case activeSkin.cowboy:
                skinNoneButtonHighlight.SetActive(false);
                underwaterSkinButtonHighlight.SetActive(false);
                spaceSkinButtonHighlight.SetActive(false);
                sunSkinButtonHighlight.SetActive(false);
                roboSkinButtonHighlight.SetActive(false);
                cowBoySkinButtonHighlight.SetActive(true);
                kingSkinButtonHighlight.SetActive(false);
                break;
            case activeSkin.king:
                skinNoneButtonHighlight.SetActive(false);
                underwaterSkinButtonHighlight.SetActive(false);
                spaceSkinButtonHighlight.SetActive(false);
                sunSkinButtonHighlight.SetActive(false);
                roboSkinButtonHighlight.SetActive(false);
                cowBoySkinButtonHighlight.SetActive(false);
                kingSkinButtonHighlight.SetActive(true);
                break;
        }
        if (save)
        {
            saveExtras();
        }
    }

    /// <summary>
    /// FileMode.Create truncates the file, so each write replaces it with the whole current struct;
    /// path must already have been set by OnEnable.
    /// </summary>
    void saveExtras()
    {
        filePath = path + "/SkinsData.dat";
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = new FileStream(filePath, FileMode.Create);

        bf.Serialize(file, currentSave);
        file.Close();
    }

    /// <summary>
    /// Replaces the in-memory save with the given struct and writes it straight to disk. The
    /// visible character, buttons and cooldown display are not refreshed here.
    /// </summary>
    public void loadFromAutosave(skinsSave sf)
    {
        currentSave = sf;
        filePath = path + "/SkinsData.dat";
        FileInfo autosaveFile = new FileInfo(filePath);
        if (!autosaveFile.Exists)
        {
            File.Create(filePath).Close();
        }
        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = new FileStream(filePath, FileMode.Create);

        bf.Serialize(file, currentSave);
        file.Close();
    }

    /// <summary>
    /// skinsSave is a struct, so callers get a copy; changing it does not affect currentSave.
    /// </summary>
    public skinsSave getSkinsSave()
    {
        return currentSave;
    }
}
