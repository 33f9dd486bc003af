/*
 * Tracks seven tiered achievement tracks, paints their tier icons and line images, grants rewards,
 * shows tier descriptions and announces new tiers, and keeps all progress in one binary save file.
 * beginAchievements must run first. It picks the storage folder and sets the banner trigger hash.
 * It then loads the file or writes a zeroed one, and both paths end in
 * checkAllAchievementsFirstRun, which paints every panel and silently awards tiers that are
 * already met. During play, the add and collect methods and the check methods raise a tier counter
 * in currentSave, write the whole struct back through updateAchievements, give 3 crates through
 * currentIM and queue a banner text. The description panels share descPanelActive and bufferActive
 * with Update, which hides any open panel on the next single touch.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Component whose public fields are wired in the Unity inspector; the Header and Space attributes
/// only group them there and have no effect at run time. The seven tracks are numbered 1 to 7
/// throughout: dirt, blocks, upgrades, crates, contracts, items and quarries.
/// </summary>
public class Achievement_Controller : MonoBehaviour 
{
    //Replacement Images
    [Space(10)]
    [Header("Visual Replacement Images")]
    public Sprite greyedImage;
    /// <summary>
    /// greyedImage is shown on any tier icon that has not been earned. The coloured sprites replace
    /// it tier by tier: white for tier 1, then green, blue, purple, yellow and red for tier 6.
    /// </summary>
    public Sprite whiteImage;
    public Sprite greenImage;
    public Sprite blueImage;
    public Sprite purpleImage;
    public Sprite yellowImage;
    public Sprite redImage;

    [Space(10)]
    [Header("Achievement 1 Visuals")]
    public Image Achi1WhiteImage;                                      
    /// <summary>
    /// Tier icons for the dirt track. checkDirtCount repaints all six on every call, coloured up to
    /// the earned tier and greyedImage after it, so their look always follows dirtCountAchievement.
    /// </summary>
    public Image Achi1GreenImage;                                         
    public Image Achi1BlueImage;
    public Image Achi1PurpleImage;
    public Image Achi1YellowImage;
    public Image Achi1RedImage;

    //Lines
    public Image Achi1no1Image;
    /// <summary>
    /// Line images for the dirt track, one per tier. Each is swapped to dirtCountReplace once its
    /// tier is earned, and this class never assigns them any other sprite.
    /// </summary>
    public Image Achi1no2Image;
    public Image Achi1no3Image;
    public Image Achi1no4Image;
    public Image Achi1no5Image;
    public Image Achi1no6Image;

    [Space(10)]
    [Header("Achievement 2 Visuals")]
    public Image Achi2WhiteImage;
    /// <summary>
    /// Block track icons and lines, laid out like track 1; checkBlockCount paints them and puts
    /// blockCountReplace on the lines.
    /// </summary>
    public Image Achi2GreenImage;
    public Image Achi2BlueImage;
    public Image Achi2PurpleImage;
    public Image Achi2YellowImage;
    public Image Achi2RedImage;

    public Image Achi2no1Image;
    public Image Achi2no2Image;
    public Image Achi2no3Image;
    public Image Achi2no4Image;
    public Image Achi2no5Image;
    public Image Achi2no6Image;

    [Space(10)]
    [Header("Achievement 3 Visuals")]
    public Image Achi3WhiteImage;
    /// <summary>
    /// Upgrade track icons and lines; checkUpgradeCount paints them and puts upgradeCountReplace on
    /// the lines.
    /// </summary>
    public Image Achi3GreenImage;
    public Image Achi3BlueImage;
    public Image Achi3PurpleImage;
    public Image Achi3YellowImage;
    public Image Achi3RedImage;

    public Image Achi3no1Image;
    public Image Achi3no2Image;
    public Image Achi3no3Image;
    public Image Achi3no4Image;
    public Image Achi3no5Image;
    public Image Achi3no6Image;
    
    [Space(10)]
    [Header("Achievement 4 Visuals")]
    public Image Achi4WhiteImage;
    /// <summary>
    /// Crate track icons and lines; checkCrateCount paints them and puts crateCountReplace on the
    /// lines.
    /// </summary>
    public Image Achi4GreenImage;
    public Image Achi4BlueImage;
    public Image Achi4PurpleImage;
    public Image Achi4YellowImage;
    public Image Achi4RedImage;

    public Image Achi4no1Image;
    public Image Achi4no2Image;
    public Image Achi4no3Image;
    public Image Achi4no4Image;
    public Image Achi4no5Image;
    public Image Achi4no6Image;

    [Space(10)]
    [Header("Achievement 5 Visuals")]
    public Image Achi5WhiteImage;
    /// <summary>
    /// Contract track icons and lines; checkContractCount paints them and puts contractCountReplace
    /// on the lines.
    /// </summary>
    public Image Achi5GreenImage;
    public Image Achi5BlueImage;
    public Image Achi5PurpleImage;
    public Image Achi5YellowImage;
    public Image Achi5RedImage;

    public Image Achi5no1Image;
    public Image Achi5no2Image;
    public Image Achi5no3Image;
    public Image Achi5no4Image;
    public Image Achi5no5Image;
    public Image Achi5no6Image;

    [Space(10)]
    [Header("Achievement 6 Visuals")]
    public Image Achi6WhiteImage; //Tier 1
    public Image Achi6GreenImage; //Tier 2
    public Image Achi6BlueImage; //Tier 3
    public Image Achi6PurpleImage; //Tier 4
    public Image Achi6YellowImage; //Tier 5
    public Image Achi6RedImage; //Tier 6

    public Image Achi6no1Image; //Tier 1
    public Image Achi6no2Image; //Tier 2
    public Image Achi6no3Image; //Tier 3
    public Image Achi6no4Image; //Tier 4
    public Image Achi6no5Image; //Tier 5
    public Image Achi6no6Image; //Tier 6

    [Space(10)]
    [Header("Achievement 7 Visuals")]
    public Image Achi7WhiteImage; //Tier 1
    public Image Achi7GreenImage; //Tier 2
    public Image Achi7BlueImage; //Tier 3
    public Image Achi7PurpleImage; //Tier 4
    public Image Achi7YellowImage; //Tier 5
    public Image Achi7RedImage; //Tier 6

    public Image Achi7no1Image; //Tier 1
    public Image Achi7no2Image; //Tier 2
    public Image Achi7no3Image; //Tier 3
    public Image Achi7no4Image; //Tier 4
    public Image Achi7no5Image; //Tier 5
    public Image Achi7no6Image; //Tier 6

    //External Scripts
    [Header("Script Acessors")]
    public Game_Controller currentGC;
    /// <summary>
    /// The Game_Controller above supplies overallDirt, overallBlocks and the dirt formatter used in
    /// descriptions. Upgrades, Percentage_Upgrades and Mine_Controller supply the counters summed
    /// by recalculateUpgradeCount, and the Mine_Controller counters also drive the quarry track.
    /// The item manager receives crate rewards, the UI controller the glow, the tutorial controller
    /// gates banners, and the sound component plays the banner sound.
    /// </summary>
    public Upgrades currentU;
    public Percentage_Upgrades currentPU;
    public Mine_Controller currentMC;
    public Item_Manager currentIM;
    public New_UI_Contoller currentNUI;
    public Tutorial_Controller currentTC;
    public Sound currentS;
    public Save_Load currentSL;

    //Description Stuff
    [Space(10)]
    [Header("Description Variables")]
    public GameObject descriptionPanel1;
    /// <summary>
    /// There is one panel and one text per track. showAchievementNDescription fills the text and
    /// activates the matching panel, and resetPanels hides all seven of them together.
    /// </summary>
    public Text descriptionText1;

    public GameObject descriptionPanel2;
    public Text descriptionText2;

    public GameObject descriptionPanel3;
    public Text descriptionText3;

    public GameObject descriptionPanel4;
    public Text descriptionText4;

    public GameObject descriptionPanel5;
    public Text descriptionText5;

    public GameObject descriptionPanel6;
    public Text descriptionText6;

    public GameObject descriptionPanel7;
    public Text descriptionText7;

    /// <summary>
    /// True from the moment a description is shown until 0.1 seconds after it is dismissed. While
    /// it is set, every show method returns without doing anything, and Update watches for a touch
    /// that will close the panel.
    /// </summary>
    private bool descPanelActive;
    /// <summary>
    /// Set by Update on the dismissing touch so that further Began touches during the 0.1 second
    /// wait do not call resetPanels again. waitBuffer clears it together with descPanelActive.
    /// </summary>
    private bool bufferActive;

    //Notification Panel
    [Space(10)]
    [Header("Notifications")]
    public Announcement_Panel currentAP;

    //Save File
    [Space(10)]
    [Header("Save Variables")]
    public achievementSave currentSave;
    /// <summary>
    /// The full save path, rebuilt as path plus the fixed file name before each read or write. It
    /// only points at the right folder after beginAchievements has filled path, which starts as an
    /// empty string.
    /// </summary>
    public string filePath;

    //Serialization
    public FileInfo currentFile;

    //Replacement Sprites
    [Space(10)]
    [Header("Replacement Sprites")]
    public Sprite dirtCountReplace;                                             
    /// <summary>
    /// Like dirtCountReplace above, this sprite goes onto a track's line images as tiers are
    /// earned; it serves the block track.
    /// </summary>
    public Sprite blockCountReplace;

    //Variables
    int upgradeCount;

    /// <summary>
    /// Line replacement sprites for tracks 3 to 7. itemReplace is used on all six item lines, and
    /// quarryCountReplace on the quarry lines.
    /// </summary>
    public Sprite upgradeCountReplace;                                             
    public Sprite crateCountReplace;                                              
    public Sprite contractCountReplace;
    public Sprite quarryCountReplace;
    public Sprite itemReplace;

    //Achievement Banner
    [Space(10)]
    [Header("Achievement Banner")]
    public Animator achievementBannerAnimator;
    /// <summary>
    /// Hash of the Show trigger. beginAchievements computes it once; until then it is 0, and
    /// checkAchievementQueue uses it to fire the banner animation.
    /// </summary>
    private int achievementAnimHash;
    public Text achievementBannerText;

    //Achievement Queue
    private List<string> achievementQueue = new List<string>();
    /// <summary>
    /// True while the banner queue is being worked through. addAchiementToQueue only starts
    /// checkAchievementQueue itself when this is false, so a second text added mid-banner waits in
    /// the list.
    /// </summary>
    private bool checkingQueue;

    //Save Variables
    private string path = "";

    /// <summary>
    /// Set to true by deleteAchievementSave whether or not a file was removed; nothing in this
    /// class sets it back to false.
    /// </summary>
    public bool fileDeleted;

    //Save Functions
    //Serialization
    BinaryFormatter currentBF;
    /// <summary>
    /// A formatter and a stream are created fresh for each read or write, and each stream is opened
    /// and closed within the same method.
    /// </summary>
    FileStream currentFS;

    /// <summary>
    /// Every persisted achievement value lives in this one struct. Serializable lets
    /// BinaryFormatter write it, and achievementSaveBinder accepts only this type when reading it
    /// back.
    /// </summary>
    [System.Serializable]
    public struct achievementSave
    {
        //TIER 1 Achievements
        public int dirtCountAchievement; //1
        /// <summary>
        /// The tier counters run from 0, meaning nothing earned, to 6, meaning all six tiers
        /// earned. Each check method switches on one of them and advances it one step per award.
        /// </summary>
        public int dirtBlockAchievement; //2
        public int upgradeCountAchievement; //3
        public int crateCountAchievement; //4
		public int completeContractCount; //5
		/// <summary>
		/// There is no tier counter for track 6; its state is the six per-colour flags below.
		/// </summary>
		public int quarrySameLevelAchievement; //7

        //Achievement Values
        public long overallCrateCount; //4
        /// <summary>
        /// Crate and contract totals are counted by this class itself and saved. Dirt, blocks and
        /// upgrades are instead read from other components each time they are checked.
        /// </summary>
        public long overallContractCount; //5
        /// <summary>
        /// Per-rarity flags: each is 0 until an item of that colour is collected, after which
        /// collectedItem sets it to 1.
        /// </summary>
        public int whiteItemProgress; //6
        public int greenItemProgress; //6
        public int blueItemProgress; //6
        public int purpleItemProgress; //6
        public int yellowItemProgress; //6
        public int redItemProgress; //6
    }

    //Only allows the achievement save type to be read back
    private sealed class achievementSaveBinder : SerializationBinder
    {
        /// <summary>
        /// BinaryFormatter asks the binder for each type recorded in the stream. The assembly name
        /// is ignored and only the full type name is compared, so that name from any assembly binds
        /// to this struct, and any other name raises SerializationException, which makes
        /// loadAchievements fail.
        /// </summary>
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(achievementSave).FullName)
            {
                return typeof(achievementSave);
            }

            throw new SerializationException("Unexpected type in achievement save: " + typeName);
        }
    }

    /// <summary>
    /// Must run before any other method here, since it sets path, the banner hash and currentSave.
    /// The folder comes from the Android activity's files directory, with
    /// Application.persistentDataPath as the fallback. The save is then loaded if it exists;
    /// otherwise a zeroed save is written. Either way, every panel is painted and every tier that
    /// has already been met is awarded.
    /// </summary>
    public void beginAchievements()
    {
        //Pull filepath
        using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using(AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Asks the Unity player's current Android activity for its files directory and
                // turns the returned Java File into a canonical path string. The using blocks
                // release both Java references once the string has been read.
                path = activity.Call<AndroidJavaObject>("getFilesDir").Call<string> ("getCanonicalPath");
            }
        }
        
        // A null or empty answer falls back to Unity's persistent data folder, so path is never
        // left empty after this point.
        if (path == null || path == "")
        {
            path = Application.persistentDataPath;
        }

        // Needed before the first banner can play, since checkAchievementQueue fires the animator
        // with this hash.
        achievementAnimHash = Animator.StringToHash("Show");

        filePath = path + "/DirtAchievements.dat";
        // The FileInfo is used only to test for the file's existence right below.
        currentFile = new FileInfo(filePath);
            
        // Exactly one branch runs, and both end in checkAllAchievementsFirstRun, so the panels are
        // painted whether or not a save existed.
        if (!currentFile.Exists)
        {
            setFreshAchievements();
        }
        else
        {
            loadAchievements();
        }
    }

    /// <summary>
    /// fileDeleted is set whether or not a file was there to remove.
    /// </summary>
    public void deleteAchievementSave()
    {
        // The path is rebuilt here from the current folder. Once the file is gone,
        // updateAchievements cannot open it, because FileMode.Open needs an existing file;
        // setFreshAchievements or loadFromAutosave must create it again before further saves.
        filePath = path + "/DirtAchievements.dat";
        currentFile = new FileInfo(filePath);
            
        if (currentFile.Exists)
        {
            currentFile.Delete();
        }
        fileDeleted = true;
    }

    /// <summary>
    /// Reads the struct back through the restricting binder. FileMode.Open needs the file to exist,
    /// and beginAchievements checks that before calling here. If reading or the cast fails, the
    /// exception leaves after the finally block has closed the stream, currentSave keeps its old
    /// value and the repaint below is skipped.
    /// </summary>
    public void loadAchievements()
    {
        currentBF = new BinaryFormatter();
        // Without this binder the formatter would build whatever types the file names; with it,
        // only achievementSave is accepted.
        currentBF.Binder = new achievementSaveBinder();
        currentFS = new FileStream(filePath, FileMode.Open);
        try
        {
            currentSave = (achievementSave)currentBF.Deserialize(currentFS);
        }
        finally
        {
            // Closing in finally releases the file even when Deserialize throws, so a later write
            // can open it again.
            currentFS.Close();
        }

        // Repaints every panel from the loaded tiers and awards any tier that the live totals have
        // already passed, without banners.
        checkAllAchievementsFirstRun();
    }

    /// <summary>
    /// Starts a zeroed save and writes it to disk at once, because every later write opens the file
    /// with FileMode.Open and needs it to exist.
    /// </summary>
    public void setFreshAchievements()
    {
        // new on a struct zeroes every field; the assignments below set the starting value of each
        // track to 0.
        currentSave = new achievementSave();

        //Save Variables
        currentSave.dirtCountAchievement = 0; //1
        currentSave.dirtBlockAchievement = 0; //2
        currentSave.upgradeCountAchievement = 0; //3
        currentSave.crateCountAchievement = 0; //4
        currentSave.completeContractCount = 0; //5
        currentSave.quarrySameLevelAchievement = 0; //7

        //Achievement Values
        currentSave.overallCrateCount = 0; //4
        currentSave.overallContractCount = 0; //5
        currentSave.whiteItemProgress = 0; //6
        currentSave.greenItemProgress = 0; //6
        currentSave.blueItemProgress = 0; //6
        currentSave.purpleItemProgress = 0; //6
        currentSave.yellowItemProgress = 0; //6
        currentSave.redItemProgress = 0; //6

        // File.Create makes an empty file, or empties an existing one, and the handle is closed at
        // once so the FileStream below can open the same path.
        File.Create(filePath).Close();
        currentBF = new BinaryFormatter();
        currentFS = new FileStream(filePath, FileMode.Open);
        currentBF.Serialize(currentFS, currentSave);
        currentFS.Close();

        // With every tier at 0, this awards whatever the current totals already meet. For example,
        // a player with 150 blocks and no save file receives Block tier 1 and 3 crates here,
        // without a banner.
        checkAllAchievementsFirstRun();
    }

    public void moveCamToAchievements()
    {
        // Moves Camera.main to one fixed world position; only the position is changed.
        Camera.main.transform.position = new Vector3(13.403f, 8.81f, -10f);
    }

    /// <summary>
    /// Paints every panel and awards any tiers already met.
    /// </summary>
    public void checkAllAchievementsFirstRun()
    {
        // Passing true still raises tiers, saves, grants crates and starts the glow, but queues no
        // banner text. Dirt and block totals are read from currentGC here, so it must already be
        // assigned, and the upgrade and quarry checks need currentU, currentPU and currentMC.
        checkDirtCount(currentGC.overallDirt, true);
        checkBlockCount(currentGC.overallBlocks, true);
        checkUpgradeCount(true);
        checkCrateCount(true);
        checkContractCount(true);
        checkItems(true);
        checkQuarryLevels(true);
    }

    /// <summary>
    /// Reads only the saved dirt tier. If overallDirt meets that tier's threshold, it colours the
    /// icons up to the new tier, raises the counter, saves, grants 3 crates, starts the glow,
    /// queues a banner unless firstCheck is set, and calls itself to test the next tier. If not, it
    /// repaints the current state and stops. One call can therefore climb several tiers, and it
    /// always ends in the failing case or the complete case.
    /// </summary>
    public void checkDirtCount(double overallDirt, bool firstCheck)
    {
        // Example: at tier 0 with overallDirt of 2,000,000, case 0 passes 10,000 and recurses,
        // case 1 passes 1,000,000 and recurses, and case 2 fails 1e12 and paints white and green
        // with the first two lines replaced. The call ends at tier 2 after two saves and 6 crates.
        switch (currentSave.dirtCountAchievement)
        {
            //Tier 1
            case 0:
                // Tier 1 needs 10,000 dirt. overallDirt is a double, so the later tiers can use
                // thresholds far beyond the range of long.
                if (overallDirt >= 10000)
                {
                    Achi1WhiteImage.sprite = whiteImage;
                    Achi1GreenImage.sprite = greyedImage;
                    Achi1BlueImage.sprite = greyedImage;
                    Achi1PurpleImage.sprite = greyedImage;
                    Achi1YellowImage.sprite = greyedImage;
                    Achi1RedImage.sprite = greyedImage;
                    // The counter is raised before the recursive call below, so that call enters
                    // the next case instead of matching this one again without end.
                    currentSave.dirtCountAchievement = 1;
                    // The new tier is written to disk before the crate reward and glow are
                    // started.
                    updateAchievements();
                    // Every tier of every track gives the same reward of 3 crates through the item
                    // manager.
                    currentIM.addCrateMultiple(3, true);
                    currentNUI.startAchievementGlow();

                    // Only live play announces. The first-run pass recurses the same way but
                    // queues nothing, so loading a save does not replay banners for tiers earned
                    // earlier.
                    if (!firstCheck) 
                    {
                        addAchiementToQueue("Tier 1 Dirt Collecter!");
                        checkDirtCount(overallDirt, firstCheck);
                    }

                    else
                    {
                        checkDirtCount(overallDirt, firstCheck);
                    }

                    // This runs after the whole cascade above has returned, so the first line
                    // image is set after any higher ones.
                    Achi1no1Image.sprite = dirtCountReplace;
                } 

                else
                {
                    // Below 10,000, all six icons stay grey and no line image is changed.
                    Achi1WhiteImage.sprite = greyedImage;
                    Achi1GreenImage.sprite = greyedImage;
                    Achi1BlueImage.sprite = greyedImage;
                    Achi1PurpleImage.sprite = greyedImage;
                    Achi1YellowImage.sprite = greyedImage;
                    Achi1RedImage.sprite = greyedImage;
                }

                break;

                //Tier 2
                case 1:
                    // Tier 2 needs 1,000,000 dirt and is only tested once tier 1 is recorded.
                    if (overallDirt >= 1000000)
                    {
                        Achi1WhiteImage.sprite = whiteImage;
                        Achi1GreenImage.sprite = greenImage;
                        Achi1BlueImage.sprite = greyedImage;
                        Achi1PurpleImage.sprite = greyedImage;
                        Achi1YellowImage.sprite = greyedImage;
                        Achi1RedImage.sprite = greyedImage;
                        currentSave.dirtCountAchievement = 2;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 2 Dirt Collecter!");
                            checkDirtCount(overallDirt, firstCheck);
                        }

                        else
                        {
                            checkDirtCount(overallDirt, firstCheck);
                        }

                        Achi1no2Image.sprite = dirtCountReplace;
                    }

                    else
                    {
                        // Not yet at 1,000,000: only the white icon is coloured, and the first
                        // line image shows the earned tier.
                        Achi1WhiteImage.sprite = whiteImage;
                        Achi1GreenImage.sprite = greyedImage;
                        Achi1BlueImage.sprite = greyedImage;
                        Achi1PurpleImage.sprite = greyedImage;
                        Achi1YellowImage.sprite = greyedImage;
                        Achi1RedImage.sprite = greyedImage;
                        Achi1no1Image.sprite = dirtCountReplace;
                    }

                    break;

                //Tier 3
                case 2:
                    // Tier 3 needs 1e12 dirt.
                    if (overallDirt >= 1000000000000.0)
                    {
                        Achi1WhiteImage.sprite = whiteImage;
                        Achi1GreenImage.sprite = greenImage;
                        Achi1BlueImage.sprite = blueImage;
                        Achi1PurpleImage.sprite = greyedImage;
                        Achi1YellowImage.sprite = greyedImage;
                        Achi1RedImage.sprite = greyedImage;
                        currentSave.dirtCountAchievement = 3;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 3 Dirt Collecter!");
                            checkDirtCount(overallDirt, firstCheck);
                        }

                        else
                        {
                            checkDirtCount(overallDirt, firstCheck);
                        }

                        Achi1no3Image.sprite = dirtCountReplace;
                    }

                    else
                    {
                        // Two tiers are earned: white and green are coloured, and the first two
                        // line images are replaced.
                        Achi1WhiteImage.sprite = whiteImage;
                        Achi1GreenImage.sprite = greenImage;
                        Achi1BlueImage.sprite = greyedImage;
                        Achi1PurpleImage.sprite = greyedImage;
                        Achi1YellowImage.sprite = greyedImage;
                        Achi1RedImage.sprite = greyedImage;
                        Achi1no1Image.sprite = dirtCountReplace;
                        Achi1no2Image.sprite = dirtCountReplace;
                    }

                    break;

                //Tier 4
                case 3:
                    // Tier 4 needs 1e21 dirt.
                    if (overallDirt >= 1e21)
                    {
                        Achi1WhiteImage.sprite = whiteImage;
                        Achi1GreenImage.sprite = greenImage;
                        Achi1BlueImage.sprite = blueImage;
                        Achi1PurpleImage.sprite = purpleImage;
                        Achi1YellowImage.sprite = greyedImage;
                        Achi1RedImage.sprite = greyedImage;
                        currentSave.dirtCountAchievement = 4;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 4 Dirt Collecter!");
                            checkDirtCount(overallDirt, firstCheck);
                            }

                        else
                        {
                            checkDirtCount(overallDirt, firstCheck);
                        }

                        Achi1no4Image.sprite = dirtCountReplace;
                    }

                    else
                    {
                        // Three tiers are earned: white, green and blue are coloured, and three
                        // lines are replaced.
                        Achi1WhiteImage.sprite = whiteImage;
                        Achi1GreenImage.sprite = greenImage;
                        Achi1BlueImage.sprite = blueImage;
                        Achi1PurpleImage.sprite = greyedImage;
                        Achi1YellowImage.sprite = greyedImage;
                        Achi1RedImage.sprite = greyedImage;
                        Achi1no1Image.sprite = dirtCountReplace;
                        Achi1no2Image.sprite = dirtCountReplace;
                        Achi1no3Image.sprite = dirtCountReplace;
                    }

                    break;

                //Tier 5
                case 4:
                    // Tier 5 needs 1e33 dirt.
                    if (overallDirt >= 1e33)
                    {
                        Achi1WhiteImage.sprite = whiteImage;
                        Achi1GreenImage.sprite = greenImage;
                        Achi1BlueImage.sprite = blueImage;
                        Achi1PurpleImage.sprite = purpleImage;
                        Achi1YellowImage.sprite = yellowImage;
                        Achi1RedImage.sprite = greyedImage;
                        currentSave.dirtCountAchievement = 5;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 5 Dirt Collecter!");
                            checkDirtCount(overallDirt, firstCheck);
                        }

                        else
                        {
                            checkDirtCount(overallDirt, firstCheck);
                        }

                        Achi1no5Image.sprite = dirtCountReplace;
                    }

                    else
                    {
                        // Four tiers are earned: everything up to purple is coloured, and four
                        // lines are replaced.
                        Achi1WhiteImage.sprite = whiteImage;
                        Achi1GreenImage.sprite = greenImage;
                        Achi1BlueImage.sprite = blueImage;
                        Achi1PurpleImage.sprite = purpleImage;
                        Achi1YellowImage.sprite = greyedImage;
                        Achi1RedImage.sprite = greyedImage;
                        Achi1no1Image.sprite = dirtCountReplace;
                        Achi1no2Image.sprite = dirtCountReplace;
                        Achi1no3Image.sprite = dirtCountReplace;
                        Achi1no4Image.sprite = dirtCountReplace;
                    }

                    break;

                //Tier 6
                case 5:
                    // Tier 6 needs 1e63 dirt, the last threshold. Reaching it sets the counter to
                    // 6, so the recursive call lands in the complete case and the cascade stops
                    // there.
                    if (overallDirt >= 1e63)
                    {
                        Achi1WhiteImage.sprite = whiteImage;
                        Achi1GreenImage.sprite = greenImage;
                        Achi1BlueImage.sprite = blueImage;
                        Achi1PurpleImage.sprite = purpleImage;
                        Achi1YellowImage.sprite = yellowImage;
                        Achi1RedImage.sprite = redImage;
                        currentSave.dirtCountAchievement = 6;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 6 Dirt Collecter!");
                            checkDirtCount(overallDirt, firstCheck);
                        }

                        else
                        {
                            checkDirtCount(overallDirt, firstCheck);
                        }

                        Achi1no6Image.sprite = dirtCountReplace;
                    }

                    else
                    {
                        // Five tiers are earned: all but the red icon are coloured, and five lines
                        // are replaced.
                        Achi1WhiteImage.sprite = whiteImage;
                        Achi1GreenImage.sprite = greenImage;
                        Achi1BlueImage.sprite = blueImage;
                        Achi1PurpleImage.sprite = purpleImage;
                        Achi1YellowImage.sprite = yellowImage;
                        Achi1RedImage.sprite = greyedImage;
                        Achi1no1Image.sprite = dirtCountReplace;
                        Achi1no2Image.sprite = dirtCountReplace;
                        Achi1no3Image.sprite = dirtCountReplace;
                        Achi1no4Image.sprite = dirtCountReplace;
                        Achi1no5Image.sprite = dirtCountReplace;
                    }

                    break;

                //Complete
                case 6:
                    // All six tiers are earned, so every icon is coloured. Only the icons are
                    // painted here; the line images keep whatever sprites they already have, and
                    // there is no reward or save.
                    Achi1WhiteImage.sprite = whiteImage;
                    Achi1GreenImage.sprite = greenImage;
                    Achi1BlueImage.sprite = blueImage;
                    Achi1PurpleImage.sprite = purpleImage;
                    Achi1YellowImage.sprite = yellowImage;
                    Achi1RedImage.sprite = redImage;

                    break;
             }
        }

    /// <summary>
    /// The same cascade as checkDirtCount, driven by dirtBlockAchievement and the overallBlocks
    /// total passed in. The thresholds rise tenfold: 100, 1,000, 10,000, 100,000, 1,000,000 and
    /// 10,000,000 blocks.
    /// </summary>
    public void checkBlockCount(double overallBlocks, bool firstCheck)
    {
        // Example: at tier 0 with 12,345 blocks, the 100, 1,000 and 10,000 tiers pass in turn,
        // giving three saves and 9 crates. The call at tier 3 then fails 100,000 and leaves white,
        // green and blue coloured.
        switch (currentSave.dirtBlockAchievement)
        {
            //Tier 1
            case 0:
                // Tier 1 needs 100 blocks. A fresh save with no blocks falls to the else branch
                // and paints six grey icons.
                if (overallBlocks >= 100)
                {
                    Achi2WhiteImage.sprite = whiteImage;
                    Achi2GreenImage.sprite = greyedImage;
                    Achi2BlueImage.sprite = greyedImage;
                    Achi2PurpleImage.sprite = greyedImage;
                    Achi2YellowImage.sprite = greyedImage;
                    Achi2RedImage.sprite = greyedImage;
                    // The counter is raised before recursing, as in the dirt track, so the next
                    // call tests 1,000.
                    currentSave.dirtBlockAchievement = 1;
                    updateAchievements();
                    currentIM.addCrateMultiple(3, true);
                    currentNUI.startAchievementGlow();

                    // The banner text names the tier just earned and is only queued during live
                    // play.
                    if (!firstCheck) 
                    {
                        addAchiementToQueue("Tier 1 Block Destroyer!");
                        checkBlockCount(overallBlocks, firstCheck);
                    }

                    else
                    {
                        checkBlockCount(overallBlocks, firstCheck);
                    }

                    Achi2no1Image.sprite = blockCountReplace;
                }

                else
                {
                    // Below 100 blocks, nothing is earned, so all six icons are grey and the lines
                    // are left alone.
                    Achi2WhiteImage.sprite = greyedImage;
                    Achi2GreenImage.sprite = greyedImage;
                    Achi2BlueImage.sprite = greyedImage;
                    Achi2PurpleImage.sprite = greyedImage;
                    Achi2YellowImage.sprite = greyedImage;
                    Achi2RedImage.sprite = greyedImage;
                }

                break;

            //Tier 2
            case 1:
                // Tier 2 needs 1,000 blocks.
                if (overallBlocks >= 1000)
                {
                    Achi2WhiteImage.sprite = whiteImage;
                    Achi2GreenImage.sprite = greenImage;
                    Achi2BlueImage.sprite = greyedImage;
                    Achi2PurpleImage.sprite = greyedImage;
                    Achi2YellowImage.sprite = greyedImage;
                    Achi2RedImage.sprite = greyedImage;
                    currentSave.dirtBlockAchievement = 2;
                    updateAchievements();
                    currentIM.addCrateMultiple(3, true);
                    currentNUI.startAchievementGlow();

                    if (!firstCheck) 
                    {
                        addAchiementToQueue("Tier 2 Block Destroyer!");
                        checkBlockCount(overallBlocks, firstCheck);
                    }

                    else
                    {
                        checkBlockCount(overallBlocks, firstCheck);
                    }

                    Achi2no2Image.sprite = blockCountReplace;
                }

                else
                {
                    // Tier 1 only: the white icon is coloured and the first line replaced.
                    Achi2WhiteImage.sprite = whiteImage;
                    Achi2GreenImage.sprite = greyedImage;
                    Achi2BlueImage.sprite = greyedImage;
                    Achi2PurpleImage.sprite = greyedImage;
                    Achi2YellowImage.sprite = greyedImage;
                    Achi2RedImage.sprite = greyedImage;
                    Achi2no1Image.sprite = blockCountReplace;
                }

                break;

            //Tier 3
            case 2:
                // Tier 3 needs 10,000 blocks.
                if (overallBlocks >= 10000)
                {
                    Achi2WhiteImage.sprite = whiteImage;
                    Achi2GreenImage.sprite = greenImage;
                    Achi2BlueImage.sprite = blueImage;
                    Achi2PurpleImage.sprite = greyedImage;
                    Achi2YellowImage.sprite = greyedImage;
                    Achi2RedImage.sprite = greyedImage;
                    currentSave.dirtBlockAchievement = 3;
                    updateAchievements();
                    currentIM.addCrateMultiple(3, true);
                    currentNUI.startAchievementGlow();

                    if (!firstCheck) 
                    {
                        addAchiementToQueue("Tier 3 Block Destroyer!");
                        checkBlockCount(overallBlocks, firstCheck);
                    }

                    else
                    {
                        checkBlockCount(overallBlocks, firstCheck);
                    }

                    Achi2no3Image.sprite = blockCountReplace;
                }

                else
                {
                    // Two tiers are earned: white and green are coloured, and two lines are
                    // replaced.
                    Achi2WhiteImage.sprite = whiteImage;
                    Achi2GreenImage.sprite = greenImage;
                    Achi2BlueImage.sprite = greyedImage;
                    Achi2PurpleImage.sprite = greyedImage;
                    Achi2YellowImage.sprite = greyedImage;
                    Achi2RedImage.sprite = greyedImage;
                    Achi2no1Image.sprite = blockCountReplace;
                    Achi2no2Image.sprite = blockCountReplace;
                }

                break;

            //Tier 4
            case 3:
                // Tier 4 needs 100,000 blocks.
                if (overallBlocks >= 100000)
                {
                    Achi2WhiteImage.sprite = whiteImage;
                    Achi2GreenImage.sprite = greenImage;
                    Achi2BlueImage.sprite = blueImage;
                    Achi2PurpleImage.sprite = purpleImage;
                    Achi2YellowImage.sprite = greyedImage;
                    Achi2RedImage.sprite = greyedImage;
                    currentSave.dirtBlockAchievement = 4;
                    updateAchievements();
                    currentIM.addCrateMultiple(3, true);
                    currentNUI.startAchievementGlow();

                    if (!firstCheck) 
                    {
                        addAchiementToQueue("Tier 4 Block Destroyer!");
                        checkBlockCount(overallBlocks, firstCheck);
                    }

                    else
                    {
                        checkBlockCount(overallBlocks, firstCheck);
                    }

                    Achi2no4Image.sprite = blockCountReplace;
                }

                else
                {
                    // Three tiers are earned: up to blue is coloured, and three lines are
                    // replaced.
                    Achi2WhiteImage.sprite = whiteImage;
                    Achi2GreenImage.sprite = greenImage;
                    Achi2BlueImage.sprite = blueImage;
                    Achi2PurpleImage.sprite = greyedImage;
                    Achi2YellowImage.sprite = greyedImage;
                    Achi2RedImage.sprite = greyedImage;
                    Achi2no1Image.sprite = blockCountReplace;
                    Achi2no2Image.sprite = blockCountReplace;
                    Achi2no3Image.sprite = blockCountReplace;
                }

                break;

            //Tier 5
            case 4:
                // Tier 5 needs 1,000,000 blocks.
                if (overallBlocks >= 1000000)
                {
                    Achi2WhiteImage.sprite = whiteImage;
                    Achi2GreenImage.sprite = greenImage;
                    Achi2BlueImage.sprite = blueImage;
                    Achi2PurpleImage.sprite = purpleImage;
                    Achi2YellowImage.sprite = yellowImage;
                    Achi2RedImage.sprite = greyedImage;
                    currentSave.dirtBlockAchievement = 5;
                    updateAchievements();
                    currentIM.addCrateMultiple(3, true);
                    currentNUI.startAchievementGlow();

                    if (!firstCheck) 
                    {
                        addAchiementToQueue("Tier 5 Block Destroyer!");
                        checkBlockCount(overallBlocks, firstCheck);
                    }

                    else
                    {
                        checkBlockCount(overallBlocks, firstCheck);
                    }

                    Achi2no5Image.sprite = blockCountReplace;
                }

                else
                {
                    // Four tiers are earned: up to purple is coloured, and four lines are
                    // replaced.
                    Achi2WhiteImage.sprite = whiteImage;
                    Achi2GreenImage.sprite = greenImage;
                    Achi2BlueImage.sprite = blueImage;
                    Achi2PurpleImage.sprite = purpleImage;
                    Achi2YellowImage.sprite = greyedImage;
                    Achi2RedImage.sprite = greyedImage;
                    Achi2no1Image.sprite = blockCountReplace;
                    Achi2no2Image.sprite = blockCountReplace;
                    Achi2no3Image.sprite = blockCountReplace;
                    Achi2no4Image.sprite = blockCountReplace;
                }

                break;

            //Tier 6
            case 5:
                // Tier 6 needs 10,000,000 blocks. Afterwards the counter is 6, and later calls
                // only run the complete case.
                if (overallBlocks >= 10000000)
                {
                    Achi2WhiteImage.sprite = whiteImage;
                    Achi2GreenImage.sprite = greenImage;
                    Achi2BlueImage.sprite = blueImage;
                    Achi2PurpleImage.sprite = purpleImage;
                    Achi2YellowImage.sprite = yellowImage;
                    Achi2RedImage.sprite = redImage;
                    currentSave.dirtBlockAchievement = 6;
                    updateAchievements();
                    currentIM.addCrateMultiple(3, true);
                    currentNUI.startAchievementGlow();

                    if (!firstCheck) 
                    {
                        addAchiementToQueue("Tier 6 Block Destroyer!");
                        checkBlockCount(overallBlocks, firstCheck);
                    }

                    else
                    {
                        checkBlockCount(overallBlocks, firstCheck);
                    }

                    Achi2no6Image.sprite = blockCountReplace;
                }

                else
                {
                    // Five tiers are earned: only red stays grey.
                    Achi2WhiteImage.sprite = whiteImage;
                    Achi2GreenImage.sprite = greenImage;
                    Achi2BlueImage.sprite = blueImage;
                    Achi2PurpleImage.sprite = purpleImage;
                    Achi2YellowImage.sprite = yellowImage;
                    Achi2RedImage.sprite = greyedImage;
                    Achi2no1Image.sprite = blockCountReplace;
                    Achi2no2Image.sprite = blockCountReplace;
                    Achi2no3Image.sprite = blockCountReplace;
                    Achi2no4Image.sprite = blockCountReplace;
                    Achi2no5Image.sprite = blockCountReplace;
                }

                break;

            //Complete
            case 6:
                // All six block tiers are earned; this repaints the icons only, so repeated calls
                // at tier 6 cause no writes and no rewards.
                Achi2WhiteImage.sprite = whiteImage;
                Achi2GreenImage.sprite = greenImage;
                Achi2BlueImage.sprite = blueImage;
                Achi2PurpleImage.sprite = purpleImage;
                Achi2YellowImage.sprite = yellowImage;
                Achi2RedImage.sprite = redImage;

                break;
        }
    }

    /// <summary>
    /// The same cascade on upgradeCountAchievement, but the total is not passed in. It is
    /// recomputed from the upgrade components on entry and again on each recursive call. The
    /// thresholds are 10, 100, 300, 700, 1,200 and 2,000 upgrades.
    /// </summary>
    public void checkUpgradeCount(bool firstCheck)
    {
        // Refreshing here means callers need not pass a count, and any purchase made since the
        // last call is included.
        recalculateUpgradeCount();

        // Example: at tier 2 with a sum of 320, case 2 passes 300, the counter becomes 3, and the
        // recursive call fails 700 and paints white, green and blue with three lines replaced.
        switch (currentSave.upgradeCountAchievement)
        {
            //Tier 1
            case 0:
                // Tier 1 needs 10 purchases summed across all sixteen upgrade counters.
                if (upgradeCount >= 10)
                {
                    Achi3WhiteImage.sprite = whiteImage;
                    Achi3GreenImage.sprite = greyedImage;
                    Achi3BlueImage.sprite = greyedImage;
                    Achi3PurpleImage.sprite = greyedImage;
                    Achi3YellowImage.sprite = greyedImage;
                    Achi3RedImage.sprite = greyedImage;
                    // The counter is raised before recursing, so the next call compares against
                    // 100.
                    currentSave.upgradeCountAchievement = 1;
                    updateAchievements();
                    currentIM.addCrateMultiple(3, true);
                    currentNUI.startAchievementGlow();

                    // Banners appear only outside the first-run pass; both branches continue the
                    // cascade.
                    if (!firstCheck) 
                    {
                        addAchiementToQueue("Tier 1 Upgrader!");
                        checkUpgradeCount(firstCheck);
                    }

                    else
                    {
                        checkUpgradeCount(firstCheck);
                    }

                    Achi3no1Image.sprite = upgradeCountReplace;
                }

                else
                {
                    // Under 10 upgrades, all six icons are grey.
                    Achi3WhiteImage.sprite = greyedImage;
                    Achi3GreenImage.sprite = greyedImage;
                    Achi3BlueImage.sprite = greyedImage;
                    Achi3PurpleImage.sprite = greyedImage;
                    Achi3YellowImage.sprite = greyedImage;
                    Achi3RedImage.sprite = greyedImage;
                }

                break;

                //Tier 2
                case 1:
                    // Tier 2 needs 100 upgrades.
                    if (upgradeCount >= 100)
                    {
                        Achi3WhiteImage.sprite = whiteImage;
                        Achi3GreenImage.sprite = greenImage;
                        Achi3BlueImage.sprite = greyedImage;
                        Achi3PurpleImage.sprite = greyedImage;
                        Achi3YellowImage.sprite = greyedImage;
                        Achi3RedImage.sprite = greyedImage;
                        currentSave.upgradeCountAchievement = 2;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 2 Upgrader!");
                            checkUpgradeCount(firstCheck);
                        }

                        else
                        {
                            checkUpgradeCount(firstCheck);
                        }

                        Achi3no2Image.sprite = upgradeCountReplace;
                    }

                    else
                    {
                        // One tier is earned: white and the first line.
                        Achi3WhiteImage.sprite = whiteImage;
                        Achi3GreenImage.sprite = greyedImage;
                        Achi3BlueImage.sprite = greyedImage;
                        Achi3PurpleImage.sprite = greyedImage;
                        Achi3YellowImage.sprite = greyedImage;
                        Achi3RedImage.sprite = greyedImage;
                        Achi3no1Image.sprite = upgradeCountReplace;
                    }

                    break;

                //Tier 3
                case 2:
                    // Tier 3 needs 300 upgrades.
                    if (upgradeCount >= 300)
                    {
                        Achi3WhiteImage.sprite = whiteImage;
                        Achi3GreenImage.sprite = greenImage;
                        Achi3BlueImage.sprite = blueImage;
                        Achi3PurpleImage.sprite = greyedImage;
                        Achi3YellowImage.sprite = greyedImage;
                        Achi3RedImage.sprite = greyedImage;
                        currentSave.upgradeCountAchievement = 3;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 3 Upgrader!");
                            checkUpgradeCount(firstCheck);
                        }

                        else
                        {
                            checkUpgradeCount(firstCheck);
                        }

                        Achi3no3Image.sprite = upgradeCountReplace;
                    }

                    else
                    {
                        // Two tiers are earned: white, green and the first two lines.
                        Achi3WhiteImage.sprite = whiteImage;
                        Achi3GreenImage.sprite = greenImage;
                        Achi3BlueImage.sprite = greyedImage;
                        Achi3PurpleImage.sprite = greyedImage;
                        Achi3YellowImage.sprite = greyedImage;
                        Achi3RedImage.sprite = greyedImage;
                        Achi3no1Image.sprite = upgradeCountReplace;
                        Achi3no2Image.sprite = upgradeCountReplace;
                    }

                    break;

                //Tier 4
                case 3:
                    // Tier 4 needs 700 upgrades.
                    if (upgradeCount >= 700)
                    {
                        Achi3WhiteImage.sprite = whiteImage;
                        Achi3GreenImage.sprite = greenImage;
                        Achi3BlueImage.sprite = blueImage;
                        Achi3PurpleImage.sprite = purpleImage;
                        Achi3YellowImage.sprite = greyedImage;
                        Achi3RedImage.sprite = greyedImage;
                        currentSave.upgradeCountAchievement = 4;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 4 Upgrader!");
                            checkUpgradeCount(firstCheck);
                        }

                        else
                        {
                            checkUpgradeCount(firstCheck);
                        }

                        Achi3no4Image.sprite = upgradeCountReplace;
                    }

                    else
                    {
                        // Three tiers are earned: up to blue and three lines.
                        Achi3WhiteImage.sprite = whiteImage;
                        Achi3GreenImage.sprite = greenImage;
                        Achi3BlueImage.sprite = blueImage;
                        Achi3PurpleImage.sprite = greyedImage;
                        Achi3YellowImage.sprite = greyedImage;
                        Achi3RedImage.sprite = greyedImage;
                        Achi3no1Image.sprite = upgradeCountReplace;
                        Achi3no2Image.sprite = upgradeCountReplace;
                        Achi3no3Image.sprite = upgradeCountReplace;
                    }

                    break;

                //Tier 5
                case 4:
                    // Tier 5 needs 1,200 upgrades.
                    if (upgradeCount >= 1200)
                    {
                        Achi3WhiteImage.sprite = whiteImage;
                        Achi3GreenImage.sprite = greenImage;
                        Achi3BlueImage.sprite = blueImage;
                        Achi3PurpleImage.sprite = purpleImage;
                        Achi3YellowImage.sprite = yellowImage;
                        Achi3RedImage.sprite = greyedImage;
                        currentSave.upgradeCountAchievement = 5;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 5 Upgrader!");
                            checkUpgradeCount(firstCheck);
                        }

                        else
                        {
                            checkUpgradeCount(firstCheck);
                        }

                        Achi3no5Image.sprite = upgradeCountReplace;
                    }

                    else
                    {
                        // Four tiers are earned: up to purple and four lines.
                        Achi3WhiteImage.sprite = whiteImage;
                        Achi3GreenImage.sprite = greenImage;
                        Achi3BlueImage.sprite = blueImage;
                        Achi3PurpleImage.sprite = purpleImage;
                        Achi3YellowImage.sprite = greyedImage;
                        Achi3RedImage.sprite = greyedImage;
                        Achi3no1Image.sprite = upgradeCountReplace;
                        Achi3no2Image.sprite = upgradeCountReplace;
                        Achi3no3Image.sprite = upgradeCountReplace;
                        Achi3no4Image.sprite = upgradeCountReplace;
                    }

                    break;

                //Tier 6
                case 5:
                    // Tier 6 needs 2,000 upgrades, the last one.
                    if (upgradeCount >= 2000)
                    {
                        Achi3WhiteImage.sprite = whiteImage;
                        Achi3GreenImage.sprite = greenImage;
                        Achi3BlueImage.sprite = blueImage;
                        Achi3PurpleImage.sprite = purpleImage;
                        Achi3YellowImage.sprite = yellowImage;
                        Achi3RedImage.sprite = redImage;
                        currentSave.upgradeCountAchievement = 6;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 6 Upgrader!");
                            checkUpgradeCount(firstCheck);
                        }

                        else
                        {
                            checkUpgradeCount(firstCheck);
                        }

                        Achi3no6Image.sprite = upgradeCountReplace;
                    }

                    else
                    {
                        // Five tiers are earned: everything but red.
                        Achi3WhiteImage.sprite = whiteImage;
                        Achi3GreenImage.sprite = greenImage;
                        Achi3BlueImage.sprite = blueImage;
                        Achi3PurpleImage.sprite = purpleImage;
                        Achi3YellowImage.sprite = yellowImage;
                        Achi3RedImage.sprite = greyedImage;
                        Achi3no1Image.sprite = upgradeCountReplace;
                        Achi3no2Image.sprite = upgradeCountReplace;
                        Achi3no3Image.sprite = upgradeCountReplace;
                        Achi3no4Image.sprite = upgradeCountReplace;
                        Achi3no5Image.sprite = upgradeCountReplace;
                    }

                    break;

                //Complete
                case 6:
                    // All upgrade tiers are earned; only the icons are repainted, with no reward
                    // or save.
                    Achi3WhiteImage.sprite = whiteImage;
                    Achi3GreenImage.sprite = greenImage;
                    Achi3BlueImage.sprite = blueImage;
                    Achi3PurpleImage.sprite = purpleImage;
                    Achi3YellowImage.sprite = yellowImage;
                    Achi3RedImage.sprite = redImage;

                    break;
            }
        }

    /// <summary>
    /// Same cascade over the saved crate total. Thresholds: 5, 50, 175, 350, 700 and 2,000.
    /// </summary>
    public void checkCrateCount(bool firstCheck)
    {
        // The crate total lives in the save itself. addOverallCrateCount and
        // addOverallCrateCountMultiple raise it and call this with firstCheck false, while
        // checkAllAchievementsFirstRun calls it with true.
        switch (currentSave.crateCountAchievement)
        {
            //Tier 1
            case 0:
                // Tier 1 needs 5 crates; the comparison is against the saved long counter.
                if (currentSave.overallCrateCount >= 5)
                {
                    Achi4WhiteImage.sprite = whiteImage;
                    Achi4GreenImage.sprite = greyedImage;
                    Achi4BlueImage.sprite = greyedImage;
                    Achi4PurpleImage.sprite = greyedImage;
                    Achi4YellowImage.sprite = greyedImage;
                    Achi4RedImage.sprite = greyedImage;
                    // The counter is raised before recursing, so the cascade moves on to the
                    // 50-crate tier.
                    currentSave.crateCountAchievement = 1;
                    updateAchievements();
                    currentIM.addCrateMultiple(3, true);
                    currentNUI.startAchievementGlow();

                    // During play, the banner for this tier is queued before the next tier is
                    // tested, so several tiers earned in one step queue in rising order.
                    if (!firstCheck) 
                    {
                        addAchiementToQueue("Tier 1 Looter!");
                        checkCrateCount(firstCheck);
                    }

                    else
                    {
                        checkCrateCount(firstCheck);
                    }

                    Achi4no1Image.sprite = crateCountReplace;
                }

                else
                {
                    // Under 5 crates, every icon is grey and no line changes.
                    Achi4WhiteImage.sprite = greyedImage;
                    Achi4GreenImage.sprite = greyedImage;
                    Achi4BlueImage.sprite = greyedImage;
                    Achi4PurpleImage.sprite = greyedImage;
                    Achi4YellowImage.sprite = greyedImage;
                    Achi4RedImage.sprite = greyedImage;
                }

                break;

                //Tier 2
                case 1:
                    // Tier 2 needs 50 crates.
                    if (currentSave.overallCrateCount >= 50)
                    {
                        Achi4WhiteImage.sprite = whiteImage;
                        Achi4GreenImage.sprite = greenImage;
                        Achi4BlueImage.sprite = greyedImage;
                        Achi4PurpleImage.sprite = greyedImage;
                        Achi4YellowImage.sprite = greyedImage;
                        Achi4RedImage.sprite = greyedImage;
                        currentSave.crateCountAchievement = 2;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 2 Looter!");
                            checkCrateCount(firstCheck);
                        }

                        else
                        {
                            checkCrateCount(firstCheck);
                        }

                        Achi4no2Image.sprite = crateCountReplace;
                    }

                    else
                    {
                        // Only tier 1 is earned: the white icon and the first line.
                        Achi4WhiteImage.sprite = whiteImage;
                        Achi4GreenImage.sprite = greyedImage;
                        Achi4BlueImage.sprite = greyedImage;
                        Achi4PurpleImage.sprite = greyedImage;
                        Achi4YellowImage.sprite = greyedImage;
                        Achi4RedImage.sprite = greyedImage;
                        Achi4no1Image.sprite = crateCountReplace;
                    }

                    break;

                //Tier 3
                case 2:
                    // Tier 3 needs 175 crates. Example: going from 170 to 180 crates with
                    // addOverallCrateCountMultiple(10) at tier 2 awards tier 3, then stops at 350.
                    if (currentSave.overallCrateCount >= 175)
                    {
                        Achi4WhiteImage.sprite = whiteImage;
                        Achi4GreenImage.sprite = greenImage;
                        Achi4BlueImage.sprite = blueImage;
                        Achi4PurpleImage.sprite = greyedImage;
                        Achi4YellowImage.sprite = greyedImage;
                        Achi4RedImage.sprite = greyedImage;
                        currentSave.crateCountAchievement = 3;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 3 Looter!");
                            checkCrateCount(firstCheck);
                        }

                        else
                        {
                            checkCrateCount(firstCheck);
                        }

                        Achi4no3Image.sprite = crateCountReplace;
                    }

                    else
                    {
                        // Two tiers are earned: white, green and two lines.
                        Achi4WhiteImage.sprite = whiteImage;
                        Achi4GreenImage.sprite = greenImage;
                        Achi4BlueImage.sprite = greyedImage;
                        Achi4PurpleImage.sprite = greyedImage;
                        Achi4YellowImage.sprite = greyedImage;
                        Achi4RedImage.sprite = greyedImage;
                        Achi4no1Image.sprite = crateCountReplace;
                        Achi4no2Image.sprite = crateCountReplace;
                    }

                    break;

                //Tier 4
                case 3:
                    // Tier 4 needs 350 crates.
                    if (currentSave.overallCrateCount >= 350)
                    {
                        Achi4WhiteImage.sprite = whiteImage;
                        Achi4GreenImage.sprite = greenImage;
                        Achi4BlueImage.sprite = blueImage;
                        Achi4PurpleImage.sprite = purpleImage;
                        Achi4YellowImage.sprite = greyedImage;
                        Achi4RedImage.sprite = greyedImage;
                        currentSave.crateCountAchievement = 4;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 4 Looter!");
                            checkCrateCount(firstCheck);
                        }

                        else
                        {
                            checkCrateCount(firstCheck);
                        }

                        Achi4no4Image.sprite = crateCountReplace;
                    }

                    else
                    {
                        // Three tiers are earned: up to blue and three lines.
                        Achi4WhiteImage.sprite = whiteImage;
                        Achi4GreenImage.sprite = greenImage;
                        Achi4BlueImage.sprite = blueImage;
                        Achi4PurpleImage.sprite = greyedImage;
                        Achi4YellowImage.sprite = greyedImage;
                        Achi4RedImage.sprite = greyedImage;
                        Achi4no1Image.sprite = crateCountReplace;
                        Achi4no2Image.sprite = crateCountReplace;
                        Achi4no3Image.sprite = crateCountReplace;
                    }

                    break;

                //Tier 5
                case 4:
                    // Tier 5 needs 700 crates.
                    if (currentSave.overallCrateCount >= 700)
                    {
                        Achi4WhiteImage.sprite = whiteImage;
                        Achi4GreenImage.sprite = greenImage;
                        Achi4BlueImage.sprite = blueImage;
                        Achi4PurpleImage.sprite = purpleImage;
                        Achi4YellowImage.sprite = yellowImage;
                        Achi4RedImage.sprite = greyedImage;
                        currentSave.crateCountAchievement = 5;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 5 Looter!");
                            checkCrateCount(firstCheck);
                        }

                        else
                        {
                            checkCrateCount(firstCheck);
                        }

                        Achi4no5Image.sprite = crateCountReplace;
                    }

                    else
                    {
                        // Four tiers are earned: up to purple and four lines.
                        Achi4WhiteImage.sprite = whiteImage;
                        Achi4GreenImage.sprite = greenImage;
                        Achi4BlueImage.sprite = blueImage;
                        Achi4PurpleImage.sprite = purpleImage;
                        Achi4YellowImage.sprite = greyedImage;
                        Achi4RedImage.sprite = greyedImage;
                        Achi4no1Image.sprite = crateCountReplace;
                        Achi4no2Image.sprite = crateCountReplace;
                        Achi4no3Image.sprite = crateCountReplace;
                        Achi4no4Image.sprite = crateCountReplace;
                    }

                    break;

                //Tier 6
                case 5:
                    // Tier 6 needs 2,000 crates.
                    if (currentSave.overallCrateCount >= 2000)
                    {
                        Achi4WhiteImage.sprite = whiteImage;
                        Achi4GreenImage.sprite = greenImage;
                        Achi4BlueImage.sprite = blueImage;
                        Achi4PurpleImage.sprite = purpleImage;
                        Achi4YellowImage.sprite = yellowImage;
                        Achi4RedImage.sprite = redImage;
                        currentSave.crateCountAchievement = 6;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 6 Looter!");
                            checkCrateCount(firstCheck);
                        }

                        else
                        {
                            checkCrateCount(firstCheck);
                        }

                        Achi4no6Image.sprite = crateCountReplace;
                    }

                    else
                    {
                        // Five tiers are earned: only the red icon stays grey.
                        Achi4WhiteImage.sprite = whiteImage;
                        Achi4GreenImage.sprite = greenImage;
                        Achi4BlueImage.sprite = blueImage;
                        Achi4PurpleImage.sprite = purpleImage;
                        Achi4YellowImage.sprite = yellowImage;
                        Achi4RedImage.sprite = greyedImage;
                        Achi4no1Image.sprite = crateCountReplace;
                        Achi4no2Image.sprite = crateCountReplace;
                        Achi4no3Image.sprite = crateCountReplace;
                        Achi4no4Image.sprite = crateCountReplace;
                        Achi4no5Image.sprite = crateCountReplace;
                    }

                    break;

                //Complete
                case 6:
                    // All crate tiers are earned; icons only, with no reward or save.
                    Achi4WhiteImage.sprite = whiteImage;
                    Achi4GreenImage.sprite = greenImage;
                    Achi4BlueImage.sprite = blueImage;
                    Achi4PurpleImage.sprite = purpleImage;
                    Achi4YellowImage.sprite = yellowImage;
                    Achi4RedImage.sprite = redImage;

                    break;
            }
        }

    /// <summary>
    /// The contract cascade on completeContractCount compares the saved overallContractCount
    /// against 3, 15, 50, 300, 700 and 2,000. addOverallContractComplete raises the count by one
    /// and calls this with firstCheck false.
    /// </summary>
    public void checkContractCount(bool firstCheck)
    {
        // Example: at tier 1 with 14 contracts, case 1 fails 15 and repaints white plus the first
        // line. The next completed contract makes 15, case 1 passes, the tier becomes 2, and the
        // recursive call stops at 50.
        switch (currentSave.completeContractCount)
        {
            //Tier 1
            case 0:
                // Tier 1 needs 3 contracts.
                if (currentSave.overallContractCount >= 3)
                {
                    Achi5WhiteImage.sprite = whiteImage;
                    Achi5GreenImage.sprite = greyedImage;
                    Achi5BlueImage.sprite = greyedImage;
                    Achi5PurpleImage.sprite = greyedImage;
                    Achi5YellowImage.sprite = greyedImage;
                    Achi5RedImage.sprite = greyedImage;
                    // The counter is raised before recursing, so the same case is not matched
                    // twice.
                    currentSave.completeContractCount = 1;
                    updateAchievements();
                    currentIM.addCrateMultiple(3, true);
                    currentNUI.startAchievementGlow();

                    // The banner text only goes out in live play; the first-run pass awards
                    // silently.
                    if (!firstCheck) 
                    {
                        addAchiementToQueue("Tier 1 Contracter!");
                        checkContractCount(firstCheck);
                    }

                    else
                    {
                        checkContractCount(firstCheck);
                    }

                    Achi5no1Image.sprite = contractCountReplace;
                }

                else
                {
                    // Under 3 contracts, every icon is grey.
                    Achi5WhiteImage.sprite = greyedImage;
                    Achi5GreenImage.sprite = greyedImage;
                    Achi5BlueImage.sprite = greyedImage;
                    Achi5PurpleImage.sprite = greyedImage;
                    Achi5YellowImage.sprite = greyedImage;
                    Achi5RedImage.sprite = greyedImage;
                }

                break;

                //Tier 2
                case 1:
                    // Tier 2 needs 15 contracts.
                    if (currentSave.overallContractCount >= 15)
                    {
                        Achi5WhiteImage.sprite = whiteImage;
                        Achi5GreenImage.sprite = greenImage;
                        Achi5BlueImage.sprite = greyedImage;
                        Achi5PurpleImage.sprite = greyedImage;
                        Achi5YellowImage.sprite = greyedImage;
                        Achi5RedImage.sprite = greyedImage;
                        currentSave.completeContractCount = 2;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 2 Contracter!");
                            checkContractCount(firstCheck);
                        }

                        else
                        {
                            checkContractCount(firstCheck);
                        }

                        Achi5no2Image.sprite = contractCountReplace;
                    }

                    else
                    {
                        // One tier is earned: white and the first line.
                        Achi5WhiteImage.sprite = whiteImage;
                        Achi5GreenImage.sprite = greyedImage;
                        Achi5BlueImage.sprite = greyedImage;
                        Achi5PurpleImage.sprite = greyedImage;
                        Achi5YellowImage.sprite = greyedImage;
                        Achi5RedImage.sprite = greyedImage;
                        Achi5no1Image.sprite = contractCountReplace;
                    }

                    break;

                //Tier 3
                case 2:
                    // Tier 3 needs 50 contracts.
                    if (currentSave.overallContractCount >= 50)
                    {
                        Achi5WhiteImage.sprite = whiteImage;
                        Achi5GreenImage.sprite = greenImage;
                        Achi5BlueImage.sprite = blueImage;
                        Achi5PurpleImage.sprite = greyedImage;
                        Achi5YellowImage.sprite = greyedImage;
                        Achi5RedImage.sprite = greyedImage;
                        currentSave.completeContractCount = 3;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 3 Contracter!");
                            checkContractCount(firstCheck);
                        }

                        else
                        {
                            checkContractCount(firstCheck);
                        }

                        Achi5no3Image.sprite = contractCountReplace;
                    }

                    else
                    {
                        // Two tiers are earned: white, green and two lines.
                        Achi5WhiteImage.sprite = whiteImage;
                        Achi5GreenImage.sprite = greenImage;
                        Achi5BlueImage.sprite = greyedImage;
                        Achi5PurpleImage.sprite = greyedImage;
                        Achi5YellowImage.sprite = greyedImage;
                        Achi5RedImage.sprite = greyedImage;
                        Achi5no1Image.sprite = contractCountReplace;
                        Achi5no2Image.sprite = contractCountReplace;
                    }

                    break;

                //Tier 4
                case 3:
                    // Tier 4 needs 300 contracts.
                    if (currentSave.overallContractCount >= 300)
                    {
                        Achi5WhiteImage.sprite = whiteImage;
                        Achi5GreenImage.sprite = greenImage;
                        Achi5BlueImage.sprite = blueImage;
                        Achi5PurpleImage.sprite = purpleImage;
                        Achi5YellowImage.sprite = greyedImage;
                        Achi5RedImage.sprite = greyedImage;
                        currentSave.completeContractCount = 4;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 4 Contracter!");
                            checkContractCount(firstCheck);
                        }

                        else
                        {
                            checkContractCount(firstCheck);
                        }

                        Achi5no4Image.sprite = contractCountReplace;
                    }

                    else
                    {
                        // Three tiers are earned: up to blue and three lines.
                        Achi5WhiteImage.sprite = whiteImage;
                        Achi5GreenImage.sprite = greenImage;
                        Achi5BlueImage.sprite = blueImage;
                        Achi5PurpleImage.sprite = greyedImage;
                        Achi5YellowImage.sprite = greyedImage;
                        Achi5RedImage.sprite = greyedImage;
                        Achi5no1Image.sprite = contractCountReplace;
                        Achi5no2Image.sprite = contractCountReplace;
                        Achi5no3Image.sprite = contractCountReplace;
                    }

                    break;

                //Tier 5
                case 4:
                    // Tier 5 needs 700 contracts.
                    if (currentSave.overallContractCount >= 700)
                    {
                        Achi5WhiteImage.sprite = whiteImage;
                        Achi5GreenImage.sprite = greenImage;
                        Achi5BlueImage.sprite = blueImage;
                        Achi5PurpleImage.sprite = purpleImage;
                        Achi5YellowImage.sprite = yellowImage;
                        Achi5RedImage.sprite = greyedImage;
                        currentSave.completeContractCount = 5;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 5 Contracter!");
                            checkContractCount(firstCheck);
                        }

                        else
                        {
                            checkContractCount(firstCheck);
                        }

                        Achi5no5Image.sprite = contractCountReplace;
                    }

                    else
                    {
                        // Four tiers are earned: up to purple and four lines.
                        Achi5WhiteImage.sprite = whiteImage;
                        Achi5GreenImage.sprite = greenImage;
                        Achi5BlueImage.sprite = blueImage;
                        Achi5PurpleImage.sprite = purpleImage;
                        Achi5YellowImage.sprite = greyedImage;
                        Achi5RedImage.sprite = greyedImage;
                        Achi5no1Image.sprite = contractCountReplace;
                        Achi5no2Image.sprite = contractCountReplace;
                        Achi5no3Image.sprite = contractCountReplace;
                        Achi5no4Image.sprite = contractCountReplace;
                    }

                    break;

                //Tier 6
                case 5:
                    // Tier 6 needs 2,000 contracts.
                    if (currentSave.overallContractCount >= 2000)
                    {
                        Achi5WhiteImage.sprite = whiteImage;
                        Achi5GreenImage.sprite = greenImage;
                        Achi5BlueImage.sprite = blueImage;
                        Achi5PurpleImage.sprite = purpleImage;
                        Achi5YellowImage.sprite = yellowImage;
                        Achi5RedImage.sprite = redImage;
                        currentSave.completeContractCount = 6;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 6 Contracter!");
                            checkContractCount(firstCheck);
                        }

                        else
                        {
                            checkContractCount(firstCheck);
                        }

                        Achi5no6Image.sprite = contractCountReplace;
                    }

                    else
                    {
                        // Five tiers are earned: everything but red.
                        Achi5WhiteImage.sprite = whiteImage;
                        Achi5GreenImage.sprite = greenImage;
                        Achi5BlueImage.sprite = blueImage;
                        Achi5PurpleImage.sprite = purpleImage;
                        Achi5YellowImage.sprite = yellowImage;
                        Achi5RedImage.sprite = greyedImage;
                        Achi5no1Image.sprite = contractCountReplace;
                        Achi5no2Image.sprite = contractCountReplace;
                        Achi5no3Image.sprite = contractCountReplace;
                        Achi5no4Image.sprite = contractCountReplace;
                        Achi5no5Image.sprite = contractCountReplace;
                    }

                    break;

                //Complete
                case 6:
                    // All contract tiers are earned; icons only.
                    Achi5WhiteImage.sprite = whiteImage;
                    Achi5GreenImage.sprite = greenImage;
                    Achi5BlueImage.sprite = blueImage;
                    Achi5PurpleImage.sprite = purpleImage;
                    Achi5YellowImage.sprite = yellowImage;
                    Achi5RedImage.sprite = redImage;

                    break;
            }
        }

    /// <summary>
    /// Paints the item track from the six per-colour flags, each colour on its own. It awards
    /// nothing, saves nothing and does not recurse; the award for a colour happens in
    /// collectedItem, which sets the flag and then calls this.
    /// </summary>
    public void checkItems(bool firstCheck)
    {
        //White
        if (currentSave.whiteItemProgress != 0)
        {
            // Any non-zero flag counts as collected, and collectedItem only ever stores 1. The
            // line image is replaced together with the icon.
            Achi6WhiteImage.sprite = whiteImage;
            Achi6no1Image.sprite = itemReplace;
        }

        else
        {
            // Greying the icon leaves the line image as it was.
            Achi6WhiteImage.sprite = greyedImage;
        }

        //Green
        if (currentSave.greenItemProgress != 0)
        {
            // Green is judged on its own flag, so it can be coloured while white is still grey.
            Achi6GreenImage.sprite = greenImage;
            Achi6no2Image.sprite = itemReplace;
        }

        else
        {
            Achi6GreenImage.sprite = greyedImage;
        }

        //Blue
        if (currentSave.blueItemProgress != 0)
        {
            // Blue follows blueItemProgress alone.
            Achi6BlueImage.sprite = blueImage;
            Achi6no3Image.sprite = itemReplace;
        }

        else
        {
            Achi6BlueImage.sprite = greyedImage;
        }

        //Purple
        if (currentSave.purpleItemProgress != 0)
        {
            // Purple follows purpleItemProgress alone.
            Achi6PurpleImage.sprite = purpleImage;
            Achi6no4Image.sprite = itemReplace;
        }

        else
        {
            Achi6PurpleImage.sprite = greyedImage;
        }

        //Yellow
        if (currentSave.yellowItemProgress != 0)
        {
            // Yellow follows yellowItemProgress alone.
            Achi6YellowImage.sprite = yellowImage;
            Achi6no5Image.sprite = itemReplace;
        }

        else
        {
            Achi6YellowImage.sprite = greyedImage;
        }

        //Red
        if (currentSave.redItemProgress != 0)
        {
            // Red is set by either red rarity through collectedItem.
            Achi6RedImage.sprite = redImage;
            Achi6no6Image.sprite = itemReplace;
        }

        else
        {
            Achi6RedImage.sprite = greyedImage;
        }
    }

    /// <summary>
    /// The quarry cascade on quarrySameLevelAchievement. A tier is met only when all six quarry
    /// upgrade counters on currentMC reach its threshold, so the lowest counter decides. The
    /// thresholds are 1, 10, 50, 125, 275 and 500.
    /// </summary>
    public void checkQuarryLevels(bool firstCheck)
    {
        // These counters are also part of the upgrade total, so a quarry purchase can move both
        // this track and the upgrade track.
        switch (currentSave.quarrySameLevelAchievement)
        {
            //Tier 1
            case 0:
                // Tier 1 needs every one of the six quarries upgraded at least once.
                if ((currentMC.dirtUpgradeCount >= 1) && (currentMC.coalUpgradeCount >= 1) && (currentMC.copperUpgradeCount >= 1) && (currentMC.silverUpgradeCount >= 1) && (currentMC.goldUpgradeCount >= 1) && (currentMC.diamondUpgradeCount >= 1))
                {
                    Achi7WhiteImage.sprite = whiteImage;
                    Achi7GreenImage.sprite = greyedImage;
                    Achi7BlueImage.sprite = greyedImage;
                    Achi7PurpleImage.sprite = greyedImage;
                    Achi7YellowImage.sprite = greyedImage;
                    Achi7RedImage.sprite = greyedImage;
                    // The counter is raised before recursing, so the next call tests level 10.
                    currentSave.quarrySameLevelAchievement = 1;
                    updateAchievements();
                    currentIM.addCrateMultiple(3, true);
                    currentNUI.startAchievementGlow();

                    if (!firstCheck) 
                    {
                        addAchiementToQueue("Tier 1 Excavator!");
                        checkQuarryLevels(firstCheck);
                    }

                    else
                    {
                        checkQuarryLevels(firstCheck);
                    }

                    Achi7no1Image.sprite = quarryCountReplace;
                }

                else
                {
                    // If any quarry is still at 0, all icons stay grey.
                    Achi7WhiteImage.sprite = greyedImage;
                    Achi7GreenImage.sprite = greyedImage;
                    Achi7BlueImage.sprite = greyedImage;
                    Achi7PurpleImage.sprite = greyedImage;
                    Achi7YellowImage.sprite = greyedImage;
                    Achi7RedImage.sprite = greyedImage;
                }

                break;

                //Tier 2
                case 1:
                    // Example: counters of 12, 10, 11, 10, 10 and 9 fail this tier because the
                    // last is 9, even though their sum of 62 is far above 10.
                    if ((currentMC.dirtUpgradeCount >= 10) && (currentMC.coalUpgradeCount >= 10) && (currentMC.copperUpgradeCount >= 10) && (currentMC.silverUpgradeCount >= 10) && (currentMC.goldUpgradeCount >= 10) && (currentMC.diamondUpgradeCount >= 10))
                    {
                        Achi7WhiteImage.sprite = whiteImage;
                        Achi7GreenImage.sprite = greenImage;
                        Achi7BlueImage.sprite = greyedImage;
                        Achi7PurpleImage.sprite = greyedImage;
                        Achi7YellowImage.sprite = greyedImage;
                        Achi7RedImage.sprite = greyedImage;
                        currentSave.quarrySameLevelAchievement = 2;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 2 Excavator!");
                            checkQuarryLevels(firstCheck);
                        }

                        else
                        {
                            checkQuarryLevels(firstCheck);
                        }

                        Achi7no2Image.sprite = quarryCountReplace;
                    }

                    else
                    {
                        // One tier is earned: white and the first line.
                        Achi7WhiteImage.sprite = whiteImage;
                        Achi7GreenImage.sprite = greyedImage;
                        Achi7BlueImage.sprite = greyedImage;
                        Achi7PurpleImage.sprite = greyedImage;
                        Achi7YellowImage.sprite = greyedImage;
                        Achi7RedImage.sprite = greyedImage;
                        Achi7no1Image.sprite = quarryCountReplace;
                    }

                    break;

                //Tier 3
                case 2:
                    // Tier 3 needs all six at 50 or more.
                    if ((currentMC.dirtUpgradeCount >= 50) && (currentMC.coalUpgradeCount >= 50) && (currentMC.copperUpgradeCount >= 50) && (currentMC.silverUpgradeCount >= 50) && (currentMC.goldUpgradeCount >= 50) && (currentMC.diamondUpgradeCount >= 50))
                    {
                        Achi7WhiteImage.sprite = whiteImage;
                        Achi7GreenImage.sprite = greenImage;
                        Achi7BlueImage.sprite = blueImage;
                        Achi7PurpleImage.sprite = greyedImage;
                        Achi7YellowImage.sprite = greyedImage;
                        Achi7RedImage.sprite = greyedImage;
                        currentSave.quarrySameLevelAchievement = 3;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 3 Excavator!");
                            checkQuarryLevels(firstCheck);
                        }

                        else
                        {
                            checkQuarryLevels(firstCheck);
                        }

                        Achi7no3Image.sprite = quarryCountReplace;
                    }

                    else
                    {
                        // Two tiers are earned: white, green and two lines.
                        Achi7WhiteImage.sprite = whiteImage;
                        Achi7GreenImage.sprite = greenImage;
                        Achi7BlueImage.sprite = greyedImage;
                        Achi7PurpleImage.sprite = greyedImage;
                        Achi7YellowImage.sprite = greyedImage;
                        Achi7RedImage.sprite = greyedImage;
                        Achi7no1Image.sprite = quarryCountReplace;
                        Achi7no2Image.sprite = quarryCountReplace;
                    }

                    break;

                //Tier 4
                case 3:
                    // Tier 4 needs all six at 125 or more.
                    if ((currentMC.dirtUpgradeCount >= 125) && (currentMC.coalUpgradeCount >= 125) && (currentMC.copperUpgradeCount >= 125) && (currentMC.silverUpgradeCount >= 125) && (currentMC.goldUpgradeCount >= 125) && (currentMC.diamondUpgradeCount >= 125))
                    {
                        Achi7WhiteImage.sprite = whiteImage;
                        Achi7GreenImage.sprite = greenImage;
                        Achi7BlueImage.sprite = blueImage;
                        Achi7PurpleImage.sprite = purpleImage;
                        Achi7YellowImage.sprite = greyedImage;
                        Achi7RedImage.sprite = greyedImage;
                        currentSave.quarrySameLevelAchievement = 4;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 4 Excavator!");
                            checkQuarryLevels(firstCheck);
                        }

                        else
                        {
                            checkQuarryLevels(firstCheck);
                        }

                        Achi7no4Image.sprite = quarryCountReplace;
                    }

                    else
                    {
                        // Three tiers are earned: up to blue and three lines.
                        Achi7WhiteImage.sprite = whiteImage;
                        Achi7GreenImage.sprite = greenImage;
                        Achi7BlueImage.sprite = blueImage;
                        Achi7PurpleImage.sprite = greyedImage;
                        Achi7YellowImage.sprite = greyedImage;
                        Achi7RedImage.sprite = greyedImage;
                        Achi7no1Image.sprite = quarryCountReplace;
                        Achi7no2Image.sprite = quarryCountReplace;
                        Achi7no3Image.sprite = quarryCountReplace;
                    }

                    break;

                //Tier 5
                case 4:
                    // Tier 5 needs all six at 275 or more.
                    if ((currentMC.dirtUpgradeCount >= 275) && (currentMC.coalUpgradeCount >= 275) && (currentMC.copperUpgradeCount >= 275) && (currentMC.silverUpgradeCount >= 275) && (currentMC.goldUpgradeCount >= 275) && (currentMC.diamondUpgradeCount >= 275))
                    {
                        Achi7WhiteImage.sprite = whiteImage;
                        Achi7GreenImage.sprite = greenImage;
                        Achi7BlueImage.sprite = blueImage;
                        Achi7PurpleImage.sprite = purpleImage;
                        Achi7YellowImage.sprite = yellowImage;
                        Achi7RedImage.sprite = greyedImage;
                        currentSave.quarrySameLevelAchievement = 5;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 5 Excavator!");
                            checkQuarryLevels(firstCheck);
                        }

                        else
                        {
                            checkQuarryLevels(firstCheck);
                        }

                        Achi7no5Image.sprite = quarryCountReplace;
                    }

                    else
                    {
                        // Four tiers are earned: up to purple and four lines.
                        Achi7WhiteImage.sprite = whiteImage;
                        Achi7GreenImage.sprite = greenImage;
                        Achi7BlueImage.sprite = blueImage;
                        Achi7PurpleImage.sprite = purpleImage;
                        Achi7YellowImage.sprite = greyedImage;
                        Achi7RedImage.sprite = greyedImage;
                        Achi7no1Image.sprite = quarryCountReplace;
                        Achi7no2Image.sprite = quarryCountReplace;
                        Achi7no3Image.sprite = quarryCountReplace;
                        Achi7no4Image.sprite = quarryCountReplace;
                    }

                    break;

                //Tier 6
                case 5:
                    // Tier 6 needs all six at 500 or more.
                    if ((currentMC.dirtUpgradeCount >= 500) && (currentMC.coalUpgradeCount >= 500) && (currentMC.copperUpgradeCount >= 500) && (currentMC.silverUpgradeCount >= 500) && (currentMC.goldUpgradeCount >= 500) && (currentMC.diamondUpgradeCount >= 500))
                    {
                        Achi7WhiteImage.sprite = whiteImage;
                        Achi7GreenImage.sprite = greenImage;
                        Achi7BlueImage.sprite = blueImage;
                        Achi7PurpleImage.sprite = purpleImage;
                        Achi7YellowImage.sprite = yellowImage;
                        Achi7RedImage.sprite = redImage;
                        currentSave.quarrySameLevelAchievement = 6;
                        updateAchievements();
                        currentIM.addCrateMultiple(3, true);
                        currentNUI.startAchievementGlow();

                        if (!firstCheck) 
                        {
                            addAchiementToQueue("Tier 6 Excavator!");
                            checkQuarryLevels(firstCheck);
                        }

                        else
                        {
                            checkQuarryLevels(firstCheck);
                        }

                        Achi7no6Image.sprite = quarryCountReplace;
                    }

                    else
                    {
                        // Five tiers are earned: only red stays grey.
                        Achi7WhiteImage.sprite = whiteImage;
                        Achi7GreenImage.sprite = greenImage;
                        Achi7BlueImage.sprite = blueImage;
                        Achi7PurpleImage.sprite = purpleImage;
                        Achi7YellowImage.sprite = yellowImage;
                        Achi7RedImage.sprite = greyedImage;
                        Achi7no1Image.sprite = quarryCountReplace;
                        Achi7no2Image.sprite = quarryCountReplace;
                        Achi7no3Image.sprite = quarryCountReplace;
                        Achi7no4Image.sprite = quarryCountReplace;
                        Achi7no5Image.sprite = quarryCountReplace;
                    }

                    break;

                //Complete
                case 6:
                    // All quarry tiers are earned; icons only, with no reward or save.
                    Achi7WhiteImage.sprite = whiteImage;
                    Achi7GreenImage.sprite = greenImage;
                    Achi7BlueImage.sprite = blueImage;
                    Achi7PurpleImage.sprite = purpleImage;
                    Achi7YellowImage.sprite = yellowImage;
                    Achi7RedImage.sprite = redImage;

                    break;
            }
        }

    /// <summary>
    /// Runs every frame but only acts while a description is open. The first frame in which exactly
    /// one touch is in its Began phase hides all panels. Frames with two or more touches are
    /// ignored, as are touches that are moving or held.
    /// </summary>
    void Update()
    {
        if(descPanelActive && Input.touchCount == 1)
        {
            // bufferActive stops a second Began touch during the 0.1 second wait from starting
            // another resetPanels and another coroutine.
            if(Input.GetTouch(0).phase == TouchPhase.Began && !bufferActive)
            {
                bufferActive = true;
                resetPanels();
            }
        }
    }

    private IEnumerator waitBuffer()
    {
        // The flags are cleared only after this delay. A show method called by the same tap that
        // closed a panel still sees descPanelActive set and does nothing.
        yield return new WaitForSeconds(0.1f);
        descPanelActive = false;
        bufferActive = false;
    }

    /// <summary>
    /// Hides whichever of the seven panels are active, then starts the delay that clears both
    /// flags. Checking activeSelf first means inactive panels are left untouched.
    /// </summary>
    private void resetPanels()
    {
        if(descriptionPanel1.activeSelf)
        {
            descriptionPanel1.SetActive(false);
        }

        if(descriptionPanel2.activeSelf)
        {
            descriptionPanel2.SetActive(false);
        }

        if(descriptionPanel3.activeSelf)
        {
            descriptionPanel3.SetActive(false);
        }

        if(descriptionPanel4.activeSelf)
        {
            descriptionPanel4.SetActive(false);
        }

        if(descriptionPanel5.activeSelf)
        {
            descriptionPanel5.SetActive(false);
        }

        if(descriptionPanel6.activeSelf)
        {
            descriptionPanel6.SetActive(false);
        }

        if(descriptionPanel7.activeSelf)
        {
            descriptionPanel7.SetActive(false);
        }

        // The flags are cleared by the coroutine, not here, so they stay set for the length of the
        // wait.
        StartCoroutine(waitBuffer());
    }

    /// <summary>
    /// Fills and opens the dirt description for a zero-based tier index, so 0 is Tier 1. The index
    /// is compared with the saved tier. A lower saved tier means the previous tier is missing, a
    /// higher one means this tier is done, and an equal one means it is the next to earn and shows
    /// live progress. Example: at saved tier 2, index 3 shows Requires Tier 3, index 2 shows
    /// current dirt against the target, and index 1 shows Complete.
    /// </summary>
    public void showAchievement1Description(int tier)
    {
        // A panel that is already open, or the short wait after closing one, blocks a new
        // description.
        if(!descPanelActive)
        {
            // An index outside 0 to 5 matches no case and opens no panel.
            switch (tier)
            {
                //Tier 1
                case 0:
                // Tier 1 has no prerequisite, so it only checks whether anything has been earned.
                if(currentSave.dirtCountAchievement > 0)
                {
                    descriptionText1.text = "Tier 1 Dirt Collection\nCollect 10,000 dirt\n<Color=Yellow>Progress: Complete</Color>";
                }
                
                else
                {
                    // Dirt is formatted by the game controller's announcement formatter rather
                    // than with the n0 grouping used by the other tracks.
                    descriptionText1.text = "Tier 1 Dirt Collection\nCollect 10,000 dirt\n<Color=Yellow>Progress: " + currentGC.getDirtAsStringForAnnounce(currentGC.overallDirt) + "/" + "10,000</Color>";
                }

                    descriptionPanel1.SetActive(true);
                    break;

                    //Tier 2
                case 1:
                    // For index 1, a counter of 0 means tier 1 is missing, 2 or more means done,
                    // and exactly 1 shows progress.
                    if(currentSave.dirtCountAchievement < 1)
                    {
                        descriptionText1.text = "Tier 2 Dirt Collection\nCollect 1,000,000 dirt\n<Color=Yellow>Progress: Requires Tier 1</Color>";
                    }

                    else if(currentSave.dirtCountAchievement > 1)
                    {
                        descriptionText1.text = "Tier 2 Dirt Collection\nCollect 1,000,000 dirt\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText1.text = "Tier 2 Dirt Collection\nCollect 1,000,000 dirt\n<Color=Yellow>Progress: " + currentGC.getDirtAsStringForAnnounce(currentGC.overallDirt) + "/" + "1,000,000</Color>";
                    }

                    descriptionPanel1.SetActive(true);
                    break;

                    //Tier 3
                case 2:
                    if(currentSave.dirtCountAchievement < 2)
                    {
                        descriptionText1.text = "Tier 3 Dirt Collection\nCollect 1t dirt\n<Color=Yellow>Progress: Requires Tier 2</Color>";
                    }

                    else if(currentSave.dirtCountAchievement > 2)
                    {
                        descriptionText1.text = "Tier 3 Dirt Collection\nCollect 1t dirt\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText1.text = "Tier 3 Dirt Collection\nCollect 1t dirt\n<Color=Yellow>Progress: " + currentGC.getDirtAsStringForAnnounce(currentGC.overallDirt) + "/" + "1t</Color>";
                    }

                    descriptionPanel1.SetActive(true);
                    break;

                    //Tier 4
                case 3:
                    if(currentSave.dirtCountAchievement < 3)
                    {
                        descriptionText1.text = "Tier 4 Dirt Collection\nCollect 1s dirt\n<Color=Yellow>Progress: Requires Tier 3</Color>";
                    }

                    else if(currentSave.dirtCountAchievement > 3)
                    {
                        descriptionText1.text = "Tier 4 Dirt Collection\nCollect 1s dirt\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText1.text = "Tier 4 Dirt Collection\nCollect 1s dirt\n<Color=Yellow>Progress: " + currentGC.getDirtAsStringForAnnounce(currentGC.overallDirt) + "/" + "1s</Color>";
                    }

                    descriptionPanel1.SetActive(true);
                    break;

                    //Tier 5
                case 4:
                    if(currentSave.dirtCountAchievement < 4)
                    {
                        descriptionText1.text = "Tier 5 Dirt Collection\nCollect 1d dirt\n<Color=Yellow>Progress: Requires Tier 4</Color>";
                    }

                    else if(currentSave.dirtCountAchievement > 4)
                    {
                        descriptionText1.text = "Tier 5 Dirt Collection\nCollect 1d dirt\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText1.text = "Tier 5 Dirt Collection\nCollect 1d dirt\n<Color=Yellow>Progress: " + currentGC.getDirtAsStringForAnnounce(currentGC.overallDirt) + "/" + "1d</Color>";
                    }

                    descriptionPanel1.SetActive(true);
                    break;

                    //Tier 6
                case 5:
                    if(currentSave.dirtCountAchievement < 5)
                    {
                        descriptionText1.text = "Tier 6 Dirt Collection\nCollect 1v dirt\n<Color=Yellow>Progress: Requires Tier 5</Color>";
                    }

                    else if(currentSave.dirtCountAchievement > 5)
                    {
                        descriptionText1.text = "Tier 6 Dirt Collection\nCollect 1v dirt\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText1.text = "Tier 6 Dirt Collection\nCollect 1v dirt\n<Color=Yellow>Progress: " + currentGC.getDirtAsStringForAnnounce(currentGC.overallDirt) + "/" + "1v</Color>";
                    }

                    descriptionPanel1.SetActive(true);
                    break;
            }

            // Set after the switch, so Update closes the panel on the next single touch and
            // further show calls are ignored until then.
            descPanelActive = true;
        }
    }

    /// <summary>
    /// The block description follows the same three-way rule on dirtBlockAchievement. Progress is
    /// overallBlocks printed with n0, meaning current-culture group separators and no decimals, so
    /// 12345 reads as 12,345 under English settings.
    /// </summary>
    public void showAchievement2Description(int tier)
    {
        if(!descPanelActive)
        {
            switch (tier)
            {
                //Tier 1
                case 0:
                // Tier 1 only asks whether any block tier has been earned.
                if(currentSave.dirtBlockAchievement > 0)
                {
                    descriptionText2.text = "Tier 1 Block Destroyer\nMine 100 overall blocks\n<Color=Yellow>Progress: Complete</Color>";
                }

                else
                {
                    // Example: 57 blocks on a fresh save reads 57/100.
                    descriptionText2.text = "Tier 1 Block Destroyer\nMine 100 overall blocks\n<Color=Yellow>Progress: " + currentGC.overallBlocks.ToString("n0") + "/" + "100</Color>";
                }

                    descriptionPanel2.SetActive(true);
                    break;

                    //Tier 2
                case 1:
                    // Index 1 uses the same missing, done or in-progress split as every higher
                    // index.
                    if(currentSave.dirtBlockAchievement < 1)
                    {
                        descriptionText2.text = "Tier 2 Block Destroyer\nMine 1,000 overall blocks\n<Color=Yellow>Progress: Requires Tier 1</Color>";
                    }

                    else if(currentSave.dirtBlockAchievement > 1)
                    {
                        descriptionText2.text = "Tier 2 Block Destroyer\nMine 1,000 overall blocks\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText2.text = "Tier 2 Block Destroyer\nMine 1,000 overall blocks\n<Color=Yellow>Progress: " + currentGC.overallBlocks.ToString("n0") + "/" + "1,000</Color>";
                    }

                    descriptionPanel2.SetActive(true);
                    break;

                    //Tier 3
                case 2:
                    if(currentSave.dirtBlockAchievement < 2)
                    {
                        descriptionText2.text = "Tier 3 Block Destroyer\nMine 10,000 overall blocks\n<Color=Yellow>Progress: Requires Tier 2</Color>";
                    }

                    else if(currentSave.dirtBlockAchievement > 2)
                    {
                        descriptionText2.text = "Tier 3 Block Destroyer\nMine 10,000 overall blocks\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText2.text = "Tier 3 Block Destroyer\nMine 10,000 overall blocks\n<Color=Yellow>Progress: " + currentGC.overallBlocks.ToString("n0") + "/" + "10,000</Color>";
                    }

                    descriptionPanel2.SetActive(true);
                    break;

                    //Tier 4
                case 3:
                    if(currentSave.dirtBlockAchievement < 3)
                    {
                        descriptionText2.text = "Tier 4 Block Destroyer\nMine 100,000 overall blocks\n<Color=Yellow>Progress: Requires Tier 3</Color>";
                    }

                    else if(currentSave.dirtBlockAchievement > 3)
                    {
                        descriptionText2.text = "Tier 4 Block Destroyer\nMine 100,000 overall blocks\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText2.text = "Tier 4 Block Destroyer\nMine 100,000 overall blocks\n<Color=Yellow>Progress: " + currentGC.overallBlocks.ToString("n0") + "/" + "100,000</Color>";
                    }

                    descriptionPanel2.SetActive(true);
                    break;

                    //Tier 5
                case 4:
                    if(currentSave.dirtBlockAchievement < 4)
                    {
                        descriptionText2.text = "Tier 5 Block Destroyer\nMine 1,000,000 overall blocks\n<Color=Yellow>Progress: Requires Tier 4</Color>";
                    }

                    else if(currentSave.dirtBlockAchievement > 4)
                    {
                        descriptionText2.text = "Tier 5 Block Destroyer\nMine 1,000,000 overall blocks\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText2.text = "Tier 5 Block Destroyer\nMine 1,000,000 overall blocks\n<Color=Yellow>Progress: " + currentGC.overallBlocks.ToString("n0") + "/" + "1,000,000</Color>";
                    }

                    descriptionPanel2.SetActive(true);
                    break;

                    //Tier 6
                case 5:
                    if(currentSave.dirtBlockAchievement < 5)
                    {
                        descriptionText2.text = "Tier 6 Block Destroyer\nMine 10,000,000 overall blocks\n<Color=Yellow>Progress: Requires Tier 5</Color>";
                    }

                    else if(currentSave.dirtBlockAchievement > 5)
                    {
                        descriptionText2.text = "Tier 6 Block Destroyer\nMine 10,000,000 overall blocks\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText2.text = "Tier 6 Block Destroyer\nMine 10,000,000 overall blocks\n<Color=Yellow>Progress: " + currentGC.overallBlocks.ToString("n0") + "/" + "10,000,000</Color>";
                    }

                    descriptionPanel2.SetActive(true);
                    break;
            }

            // Marks a panel as open so Update will close it on the next single touch.
            descPanelActive = true;
        }
    }

    /// <summary>
    /// The upgrade description. The count is recomputed first, so the progress figure matches the
    /// value checkUpgradeCount would compare.
    /// </summary>
    public void showAchievement3Description(int tier)
    {
        if(!descPanelActive)
        {
            // This runs before the switch for every index, even when the text chosen is Complete
            // or Requires and shows no number.
            recalculateUpgradeCount();

            switch (tier)
            {
                //Tier 1
                case 0:
                if(currentSave.upgradeCountAchievement > 0)
                {
                    descriptionText3.text = "Tier 1 Upgrader\nPurchase 10 upgrades\n<Color=Yellow>Progress: Complete</Color>";
                }

                else
                {
                    // Example: 7 upgrades on a fresh save reads 7/10.
                    descriptionText3.text = "Tier 1 Upgrader\nPurchase 10 upgrades\n<Color=Yellow>Progress: " + upgradeCount.ToString("n0") + "/" + "10</Color>";
                }

                    descriptionPanel3.SetActive(true);
                    break;

                    //Tier 2
                case 1:
                    // Below the previous tier, only the requirement text is shown and the count is
                    // not printed.
                    if(currentSave.upgradeCountAchievement < 1)
                    {
                        descriptionText3.text = "Tier 2 Upgrader\nPurchase 100 upgrades\n<Color=Yellow>Progress: Requires Tier 1</Color>";
                    }

                    else if(currentSave.upgradeCountAchievement > 1)
                    {
                        descriptionText3.text = "Tier 2 Upgrader\nPurchase 100 upgrades\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText3.text = "Tier 2 Upgrader\nPurchase 100 upgrades\n<Color=Yellow>Progress: " + upgradeCount.ToString("n0") + "/" + "100</Color>";
                    }

                    descriptionPanel3.SetActive(true);
                    break;

                    //Tier 3
                case 2:
                    if(currentSave.upgradeCountAchievement < 2)
                    {
                        descriptionText3.text = "Tier 3 Upgrader\nPurchase 300 upgrades\n<Color=Yellow>Progress: Requires Tier 2</Color>";
                    }

                    else if(currentSave.upgradeCountAchievement > 2)
                    {
                        descriptionText3.text = "Tier 3 Upgrader\nPurchase 300 upgrades\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText3.text = "Tier 3 Upgrader\nPurchase 300 upgrades\n<Color=Yellow>Progress: " + upgradeCount.ToString("n0") + "/" + "300</Color>";
                    }

                    descriptionPanel3.SetActive(true);
                    break;

                    //Tier 4
                case 3:
                    if(currentSave.upgradeCountAchievement < 3)
                    {
                        descriptionText3.text = "Tier 4 Upgrader\nPurchase 700 upgrades\n<Color=Yellow>Progress: Requires Tier 3</Color>";
                    }

                    else if(currentSave.upgradeCountAchievement > 3)
                    {
                        descriptionText3.text = "Tier 4 Upgrader\nPurchase 700 upgrades\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText3.text = "Tier 4 Upgrader\nPurchase 700 upgrades\n<Color=Yellow>Progress: " + upgradeCount.ToString("n0") + "/" + "700</Color>";
                    }

                    descriptionPanel3.SetActive(true);
                    break;

                    //Tier 5
                case 4:
                    if(currentSave.upgradeCountAchievement < 4)
                    {
                        descriptionText3.text = "Tier 5 Upgrader\nPurchase 1,200 upgrades\n<Color=Yellow>Progress: Requires Tier 4</Color>";
                    }

                    else if(currentSave.upgradeCountAchievement > 4)
                    {
                        descriptionText3.text = "Tier 5 Upgrader\nPurchase 1,200 upgrades\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText3.text = "Tier 5 Upgrader\nPurchase 1,200 upgrades\n<Color=Yellow>Progress: " + upgradeCount.ToString("n0") + "/" + "1,200</Color>";
                    }

                    descriptionPanel3.SetActive(true);
                    break;

                    //Tier 6
                case 5:
                    if(currentSave.upgradeCountAchievement < 5)
                    {
                        descriptionText3.text = "Tier 6 Upgrader\nPurchase 2,000 upgrades\n<Color=Yellow>Progress: Requires Tier 5</Color>";
                    }

                    else if(currentSave.upgradeCountAchievement > 5)
                    {
                        descriptionText3.text = "Tier 6 Upgrader\nPurchase 2,000 upgrades\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText3.text = "Tier 6 Upgrader\nPurchase 2,000 upgrades\n<Color=Yellow>Progress: " + upgradeCount.ToString("n0") + "/" + "2,000</Color>";
                    }

                    descriptionPanel3.SetActive(true);
                    break;
            }

            // Marks a panel as open, as in the other show methods.
            descPanelActive = true;
        }
    }

    /// <summary>
    /// The crate description reads the saved crate total directly, so it reflects every increment
    /// made through the add methods.
    /// </summary>
    public void showAchievement4Description(int tier)
    {
        if(!descPanelActive)
        {
            switch (tier)
            {
                //Tier 1
                case 0:
                // Tier 1 has no prerequisite; any earned crate tier counts as complete.
                if(currentSave.crateCountAchievement > 0)
                {
                    descriptionText4.text = "Tier 1 Looter\nCollect 5 overall crates\n<Color=Yellow>Progress: Complete</Color>";
                }

                else
                {
                    // Example: 3 crates on a fresh save reads 3/5.
                    descriptionText4.text = "Tier 1 Looter\nCollect 5 overall crates\n<Color=Yellow>Progress: " + currentSave.overallCrateCount.ToString("n0") + "/" + "5</Color>";
                }

                    descriptionPanel4.SetActive(true);
                    break;

                    //Tier 2
                case 1:
                    // For index 1 and above, the saved crate tier picks between missing, done and
                    // in progress.
                    if(currentSave.crateCountAchievement < 1)
                    {
                        descriptionText4.text = "Tier 2 Looter\nCollect 50 overall crates\n<Color=Yellow>Progress: Requires Tier 1</Color>";
                    }

                    else if(currentSave.crateCountAchievement > 1)
                    {
                        descriptionText4.text = "Tier 2 Looter\nCollect 50 overall crates\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText4.text = "Tier 2 Looter\nCollect 50 overall crates\n<Color=Yellow>Progress: " + currentSave.overallCrateCount.ToString("n0") + "/" + "50</Color>";
                    }

                    descriptionPanel4.SetActive(true);
                    break;

                    //Tier 3
                case 2:
                    if(currentSave.crateCountAchievement < 2)
                    {
                        descriptionText4.text = "Tier 3 Looter\nCollect 175 overall crates\n<Color=Yellow>Progress: Requires Tier 2</Color>";
                    }

                    else if(currentSave.crateCountAchievement > 2)
                    {
                        descriptionText4.text = "Tier 3 Looter\nCollect 175 overall crates\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText4.text = "Tier 3 Looter\nCollect 175 overall crates\n<Color=Yellow>Progress: " + currentSave.overallCrateCount.ToString("n0") + "/" + "175</Color>";
                    }

                    descriptionPanel4.SetActive(true);
                    break;

                    //Tier 4
                case 3:
                    if(currentSave.crateCountAchievement < 3)
                    {
                        descriptionText4.text = "Tier 4 Looter\nCollect 350 overall crates\n<Color=Yellow>Progress: Requires Tier 3</Color>";
                    }

                    else if(currentSave.crateCountAchievement > 3)
                    {
                        descriptionText4.text = "Tier 4 Looter\nCollect 350 overall crates\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText4.text = "Tier 4 Looter\nCollect 350 overall crates\n<Color=Yellow>Progress: " + currentSave.overallCrateCount.ToString("n0") + "/" + "350</Color>";
                    }

                    descriptionPanel4.SetActive(true);
                    break;

                    //Tier 5
                case 4:
                    if(currentSave.crateCountAchievement < 4)
                    {
                        descriptionText4.text = "Tier 5 Looter\nCollect 700 overall crates\n<Color=Yellow>Progress: Requires Tier 4</Color>";
                    }

                    else if(currentSave.crateCountAchievement > 4)
                    {
                        descriptionText4.text = "Tier 5 Looter\nCollect 700 overall crates\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText4.text = "Tier 5 Looter\nCollect 700 overall crates\n<Color=Yellow>Progress: " + currentSave.overallCrateCount + "/" + "700</Color>";
                    }

                    descriptionPanel4.SetActive(true);
                    break;

                    //Tier 6
                case 5:
                    if(currentSave.crateCountAchievement < 5)
                    {
                        descriptionText4.text = "Tier 6 Looter\nCollect 2,000 overall crates\n<Color=Yellow>Progress: Requires Tier 5</Color>";
                    }

                    else if(currentSave.crateCountAchievement > 5)
                    {
                        descriptionText4.text = "Tier 6 Looter\nCollect 2,000 overall crates\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText4.text = "Tier 6 Looter\nCollect 2,000 overall crates\n<Color=Yellow>Progress: " + currentSave.overallCrateCount.ToString("n0") + "/" + "2,000</Color>";
                    }

                    descriptionPanel4.SetActive(true);
                    break;
            }

            // Marks a panel as open.
            descPanelActive = true;
        }
    }

    /// <summary>
    /// The contract description uses the same three-way rule on completeContractCount, with the
    /// saved contract total as progress.
    /// </summary>
    public void showAchievement5Description(int tier)
    {
        if(!descPanelActive)
        {
            switch (tier)
            {
                //Tier 1
                case 0:
                // Tier 1 completes as soon as any contract tier is earned.
                if(currentSave.completeContractCount > 0)
                {
                    descriptionText5.text = "Tier 1 Contractor\nComplete 3 overall contracts\n<Color=Yellow>Progress: Complete</Color>";
                }

                else
                {
                    // Example: 2 contracts on a fresh save reads 2/3.
                    descriptionText5.text = "Tier 1 Contractor\nComplete 3 overall contracts\n<Color=Yellow>Progress: " + currentSave.overallContractCount.ToString("n0") + "/" + "3</Color>";
                }

                    descriptionPanel5.SetActive(true);
                    break;

                    //Tier 2
                case 1:
                    // Higher indexes add the Requires text when the previous tier is missing.
                    if(currentSave.completeContractCount < 1)
                    {
                        descriptionText5.text = "Tier 2 Contractor\nComplete 15 overall contracts\n<Color=Yellow>Progress: Requires Tier 1</Color>";
                    }

                    else if(currentSave.completeContractCount > 1)
                    {
                        descriptionText5.text = "Tier 2 Contractor\nComplete 15 overall contracts\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText5.text = "Tier 2 Contractor\nComplete 15 overall contracts\n<Color=Yellow>Progress: " + currentSave.overallContractCount.ToString("n0") + "/" + "15</Color>";
                    }

                    descriptionPanel5.SetActive(true);
                    break;

                    //Tier 3
                case 2:
                    if(currentSave.completeContractCount < 2)
                    {
                        descriptionText5.text = "Tier 3 Contractor\nComplete 50 overall contracts\n<Color=Yellow>Progress: Requires Tier 2</Color>";
                    }

                    else if(currentSave.completeContractCount > 2)
                    {
                        descriptionText5.text = "Tier 3 Contractor\nComplete 50 overall contracts\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText5.text = "Tier 3 Contractor\nComplete 50 overall contracts\n<Color=Yellow>Progress: " + currentSave.overallContractCount.ToString("n0") + "/" + "50</Color>";
                    }

                    descriptionPanel5.SetActive(true);
                    break;

                    //Tier 4
                case 3:
                    if(currentSave.completeContractCount < 3)
                    {
                        descriptionText5.text = "Tier 4 Contractor\nComplete 300 overall contracts\n<Color=Yellow>Progress: Requires Tier 3</Color>";
                    }

                    else if(currentSave.completeContractCount > 3)
                    {
                        descriptionText5.text = "Tier 4 Contractor\nComplete 300 overall contracts\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText5.text = "Tier 4 Contractor\nComplete 300 overall contracts\n<Color=Yellow>Progress: " + currentSave.overallContractCount.ToString("n0") + "/" + "300</Color>";
                    }

                    descriptionPanel5.SetActive(true);
                    break;

                    //Tier 5
                case 4:
                    if(currentSave.completeContractCount < 4)
                    {
                        descriptionText5.text = "Tier 5 Contractor\nComplete 700 overall contracts\n<Color=Yellow>Progress: Requires Tier 4</Color>";
                    }

                    else if(currentSave.completeContractCount > 4)
                    {
                        descriptionText5.text = "Tier 5 Contractor\nComplete 700 overall contracts\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText5.text = "Tier 5 Contractor\nComplete 700 overall contracts\n<Color=Yellow>Progress: " + currentSave.overallContractCount.ToString("n0") + "/" + "700</Color>";
                    }

                    descriptionPanel5.SetActive(true);
                    break;

                    //Tier 6
                case 5:
                    if(currentSave.completeContractCount < 5)
                    {
                        descriptionText5.text = "Tier 6 Contractor\nComplete 2,000 overall contracts\n<Color=Yellow>Progress: Requires Tier 5</Color>";
                    }

                    else if(currentSave.completeContractCount > 5)
                    {
                        descriptionText5.text = "Tier 6 Contractor\nComplete 2,000 overall contracts\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText5.text = "Tier 6 Contractor\nComplete 2,000 overall contracts\n<Color=Yellow>Progress: " + currentSave.overallContractCount.ToString("n0") + "/" + "2,000</Color>";
                    }

                    descriptionPanel5.SetActive(true);
                    break;
            }

            // Marks a panel as open.
            descPanelActive = true;
        }
    }

    /// <summary>
    /// The item description. Each index reads its own colour flag, so there is no Requires text and
    /// tiers can show Complete in any order.
    /// </summary>
    public void showAchievement6Description(int tier)
    {
        if(!descPanelActive)
        {
            switch (tier)
            {
                //Tier 1
                case 0:
                // Tier 1 tests for greater than zero and the others for less than one; with flags
                // of only 0 or 1, both tests split the same way.
                if(currentSave.whiteItemProgress > 0)
                {
                    descriptionText6.text = "Tier 1 Collector\nCollect a white equippable item\n<Color=Yellow>Progress: Complete</Color>";
                }

                else
                {
                    // Progress is fixed text, since one item of the colour completes the tier.
                    descriptionText6.text = "Tier 1 Collector\nCollect a white equippable item\n<Color=Yellow>Progress: 0/1</Color>";
                }

                    descriptionPanel6.SetActive(true);
                    break;

                    //Tier 2
                case 1:
                    // Green is judged alone, whatever the white flag holds.
                    if(currentSave.greenItemProgress < 1)
                    {
                        descriptionText6.text = "Tier 2 Collector\nCollect a green equippable item\n<Color=Yellow>Progress: 0/1</Color>";
                    }

                    else
                    {
                        // Complete as soon as any green item has been collected.
                        descriptionText6.text = "Tier 2 Collector\nCollect a green equippable item\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    descriptionPanel6.SetActive(true);
                    break;

                    //Tier 3
                case 2:
                    if(currentSave.blueItemProgress < 1)
                    {
                        descriptionText6.text = "Tier 3 Collector\nCollect a blue equippable item\n<Color=Yellow>Progress: 0/1</Color>";
                    }

                    else
                    {
                        descriptionText6.text = "Tier 3 Collector\nCollect a blue equippable item\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    descriptionPanel6.SetActive(true);
                    break;

                    //Tier 4
                case 3:
                    if(currentSave.purpleItemProgress < 1)
                    {
                        descriptionText6.text = "Tier 4 Collector\nCollect a purple equippable item\n<Color=Yellow>Progress: 0/1</Color>";
                    }

                    else
                    {
                        descriptionText6.text = "Tier 4 Collector\nCollect a purple equippable item\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    descriptionPanel6.SetActive(true);
                    break;

                    //Tier 5
                case 4:
                    if(currentSave.yellowItemProgress < 1)
                    {
                        descriptionText6.text = "Tier 5 Collector\nCollect a yellow equippable item\n<Color=Yellow>Progress: 0/1</Color>";
                    }

                    else
                    {
                        descriptionText6.text = "Tier 5 Collector\nCollect a yellow equippable item\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    descriptionPanel6.SetActive(true);
                    break;

                    //Tier 6
                case 5:
                    if(currentSave.redItemProgress < 1)
                    {
                        descriptionText6.text = "Tier 6 Collector\nCollect a red equippable item\n<Color=Yellow>Progress: 0/1</Color>";
                    }

                    else
                    {
                        descriptionText6.text = "Tier 6 Collector\nCollect a red equippable item\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    descriptionPanel6.SetActive(true);
                    break;
            }

            // Marks a panel as open.
            descPanelActive = true;
        }
    }

    /// <summary>
    /// The quarry description. No numeric progress is built, so the in-progress case shows
    /// Incomplete instead of a count.
    /// </summary>
    public void showAchievement7Description(int tier)
    {
        if(!descPanelActive)
        {
            switch (tier)
            {
                //Tier 1
                case 0:
                // Tier 1 is complete once any quarry tier is earned.
                if(currentSave.quarrySameLevelAchievement > 0)
                {
                    descriptionText7.text = "Tier 1 Excavator\nUpgrade all quarries to level 1\n<Color=Yellow>Progress: Complete</Color>";
                }

                else
                {
                    // Progress toward the level is not computed here; only the word Incomplete is
                    // shown.
                    descriptionText7.text = "Tier 1 Excavator\nUpgrade all quarries to level 1\n<Color=Yellow>Incomplete</Color>";
                }

                    descriptionPanel7.SetActive(true);
                    break;

                    //Tier 2
                case 1:
                    // For index 1 and above, the saved quarry tier picks between missing, done and
                    // in progress.
                    if(currentSave.quarrySameLevelAchievement < 1)
                    {
                        descriptionText7.text = "Tier 2 Excavator\nUpgrade all quarries to level 10\n<Color=Yellow>Progress: Requires Tier 1</Color>";
                    }

                    else if(currentSave.quarrySameLevelAchievement > 1)
                    {
                        descriptionText7.text = "Tier 2 Excavator\nUpgrade all quarries to level 10\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        // As for tier 1, the in-progress state carries no count.
                        descriptionText7.text = "Tier 2 Excavator\nUpgrade all quarries to level 10\n<Color=Yellow>Incomplete</Color>";
                    }

                    descriptionPanel7.SetActive(true);
                    break;

                    //Tier 3
                case 2:
                    if(currentSave.quarrySameLevelAchievement < 2)
                    {
                        descriptionText7.text = "Tier 3 Excavator\nUpgrade all quarries to level 50\n<Color=Yellow>Progress: Requires Tier 2</Color>";
                    }

                    else if(currentSave.quarrySameLevelAchievement > 2)
                    {
                        descriptionText7.text = "Tier 3 Excavator\nUpgrade all quarries to level 50\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText7.text = "Tier 3 Excavator\nUpgrade all quarries to level 50\n<Color=Yellow>Incomplete</Color>";
                    }

                    descriptionPanel7.SetActive(true);
                    break;

                    //Tier 4
                case 3:
                    if(currentSave.quarrySameLevelAchievement < 3)
                    {
                        descriptionText7.text = "Tier 4 Excavator\nUpgrade all quarries to level 125\n<Color=Yellow>Progress: Requires Tier 3</Color>";
                    }

                    else if(currentSave.quarrySameLevelAchievement > 3)
                    {
                        descriptionText7.text = "Tier 4 Excavator\nUpgrade all quarries to level 125\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText7.text = "Tier 4 Excavator\nUpgrade all quarries to level 125\n<Color=Yellow>Incomplete</Color>";
                    }

                    descriptionPanel7.SetActive(true);
                    break;

                    //Tier 5
                case 4:
                    if(currentSave.quarrySameLevelAchievement < 4)
                    {
                        descriptionText7.text = "Tier 5 Excavator\nUpgrade all quarries to level 275\n<Color=Yellow>Progress: Requires Tier 4</Color>";
                    }

                    else if(currentSave.quarrySameLevelAchievement > 4)
                    {
                        descriptionText7.text = "Tier 5 Excavator\nUpgrade all quarries to level 275\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText7.text = "Tier 5 Excavator\nUpgrade all quarries to level 275\n<Color=Yellow>Incomplete</Color>";
                    }

                    descriptionPanel7.SetActive(true);
                    break;

                    //Tier 6
                case 5:
                    if(currentSave.quarrySameLevelAchievement < 5)
                    {
                        descriptionText7.text = "Tier 6 Excavator\nUpgrade all quarries to level 500\n<Color=Yellow>Progress: Requires Tier 5</Color>";
                    }

                    else if(currentSave.quarrySameLevelAchievement > 5)
                    {
                        descriptionText7.text = "Tier 6 Excavator\nUpgrade all quarries to level 500\n<Color=Yellow>Progress: Complete</Color>";
                    }

                    else
                    {
                        descriptionText7.text = "Tier 6 Excavator\nUpgrade all quarries to level 500\n<Color=Yellow>Incomplete</Color>";
                    }

                    descriptionPanel7.SetActive(true);
                    break;
            }

            // Marks a panel as open.
            descPanelActive = true;
        }
    }

    /// <summary>
    /// Resets and sums sixteen counters: five flat upgrades, five percentage upgrades and six
    /// quarry upgrades. Example: 4 tap, 3 digger and 3 dirt-quarry upgrades with every other
    /// counter at zero give 10, enough for Upgrader tier 1. The result is kept in upgradeCount and
    /// is only current right after this call, which is why checkUpgradeCount and
    /// showAchievement3Description call it first.
    /// </summary>
    public void recalculateUpgradeCount()
    {
        // Reset first, because the field keeps the previous total between calls.
        upgradeCount = 0;

        // Five counts from the flat Upgrades component.
        upgradeCount += currentU.upgradeTapCount;
        upgradeCount += currentU.upgradeDiggerCount;
        upgradeCount += currentU.upgradeFenceCount;
        upgradeCount += currentU.upgradeForemanCount;
        upgradeCount += currentU.upgradeRefineryCount;
        // Five counts from Percentage_Upgrades.
        upgradeCount += currentPU.tapPercentCount;
        upgradeCount += currentPU.diggerPercentCount;
        upgradeCount += currentPU.quarryPercentCount;
        upgradeCount += currentPU.refineryPercentCount;
        upgradeCount += currentPU.overallPercentCount;
        // Six quarry counts from Mine_Controller; the quarry track compares each of these on its
        // own.
        upgradeCount += currentMC.dirtUpgradeCount;
        upgradeCount += currentMC.coalUpgradeCount;
        upgradeCount += currentMC.copperUpgradeCount;
        upgradeCount += currentMC.silverUpgradeCount;
        upgradeCount += currentMC.goldUpgradeCount;
        upgradeCount += currentMC.diamondUpgradeCount;
    }

    //Other Scripts
    public void addOverallCrateCount()
    {
        // Called once per crate. The count is raised, the crate tiers are checked with banners,
        // and the save is written again, so the new count is stored even when no tier was reached.
        currentSave.overallCrateCount += 1;
        checkCrateCount(false);
        // checkCrateCount only saves when it awards a tier, so this write is what keeps plain
        // increments on disk.
        updateAchievements();
    }

    public void addOverallCrateCountMultiple(int a)
    {
        // a is added as given. A negative value lowers the total, while tiers already earned stay
        // recorded.
        currentSave.overallCrateCount += a;
        checkCrateCount(false);
        updateAchievements();
    }

    public void addOverallContractComplete()
    {
        // One contract per call. The check may award a tier and save, and the write after it
        // stores the count either way.
        currentSave.overallContractCount += 1;
        checkContractCount(false);
        updateAchievements();
    }

    /// <summary>
    /// Marks a rarity as collected the first time an item of that colour arrives and gives the same
    /// 3-crate reward as other tiers. Later items of a colour already collected do nothing. Both
    /// red rarities share the single red flag, so only the first red item of either kind is
    /// rewarded.
    /// </summary>
    public void collectedItem(Scroll_Items.itemRarities r)
    {
        // Rarities not listed here fall through the switch and change nothing.
        switch(r)
        {
            case Scroll_Items.itemRarities.white:
                // Checked before setting, so each colour is rewarded at most once.
                if (currentSave.whiteItemProgress <= 0)
                {
                    currentSave.whiteItemProgress = 1;
                    // checkItems repaints all six icons from the flags, so the new colour lights
                    // while the others keep their state.
                    checkItems(false);
                    updateAchievements();
                    currentIM.addCrateMultiple(3, true);
                    currentNUI.startAchievementGlow();
                    Achi6no1Image.sprite = itemReplace;
                    // Always queued, since this path only runs during play; whether it is shown
                    // still depends on the tutorial check in addAchiementToQueue.
                    addAchiementToQueue("Tier 1 collecter!");
                }

                break;

            case Scroll_Items.itemRarities.green:
            // Green follows the same once-only pattern on its own flag.
            if (currentSave.greenItemProgress <= 0)
            {
                currentSave.greenItemProgress = 1;
                checkItems (false);
                updateAchievements();
                currentIM.addCrateMultiple(3, true);
                currentNUI.startAchievementGlow();
                Achi6no2Image.sprite = itemReplace;
                addAchiementToQueue("Tier 2 collecter!");
            }

            break;

            case Scroll_Items.itemRarities.blue:
                if (currentSave.blueItemProgress <= 0)
                {
                    currentSave.blueItemProgress = 1;
                    checkItems(false);
                    updateAchievements();
                    currentIM.addCrateMultiple(3, true);
                    currentNUI.startAchievementGlow();
                    Achi6no3Image.sprite = itemReplace;
                    addAchiementToQueue("Tier 3 collecter!");
                }
                
                break;

            case Scroll_Items.itemRarities.purple:
                if (currentSave.purpleItemProgress <= 0)
                {
                    currentSave.purpleItemProgress = 1;
                    checkItems(false);
                    updateAchievements();
                    currentIM.addCrateMultiple(3, true);
                    currentNUI.startAchievementGlow();
                    Achi6no4Image.sprite = itemReplace;
                    addAchiementToQueue("Tier 4 collecter!");
                }
                
                break;

            case Scroll_Items.itemRarities.yellow:
                if (currentSave.yellowItemProgress <= 0)
                {
                    currentSave.yellowItemProgress = 1;
                    checkItems(false);
                    updateAchievements();
                    currentIM.addCrateMultiple(3, true);
                    currentNUI.startAchievementGlow();
                    Achi6no5Image.sprite = itemReplace;
                    addAchiementToQueue("Tier 5 collecter!");
                }

                break;

            // red1 and red2 share redItemProgress: whichever arrives first sets it, and an item of
            // the other kind then finds it set.
            case Scroll_Items.itemRarities.red1:
                if (currentSave.redItemProgress <= 0)
                {
                    currentSave.redItemProgress = 1;
                    checkItems(false);
                    updateAchievements();
                    currentIM.addCrateMultiple(3, true);
                    currentNUI.startAchievementGlow();
                    Achi6no6Image.sprite = itemReplace;
                    addAchiementToQueue("Tier 6 collecter!");
                }

                break;

            // The same award as red1, guarded by the same flag.
            case Scroll_Items.itemRarities.red2:
                if (currentSave.redItemProgress <= 0)
                {
                    currentSave.redItemProgress = 1;
                    checkItems(false);
                    updateAchievements();
                    currentIM.addCrateMultiple(3, true);
                    currentNUI.startAchievementGlow();
                    Achi6no6Image.sprite = itemReplace;
                    addAchiementToQueue("Tier 6 collecter!");
                }

            break;
        }
    }

    /// <summary>
    /// Writes the whole currentSave to the save file. FileMode.Open needs the file to exist and
    /// path to be set, so this relies on beginAchievements having run; a missing file makes the
    /// FileStream constructor throw FileNotFoundException. It is called from every award and every
    /// counter increment.
    /// </summary>
    public void updateAchievements()
    {

        // The path is rebuilt on each write from the folder chosen in beginAchievements.
        filePath = path + "/DirtAchievements.dat";
        currentBF = new BinaryFormatter();
        currentFS = new FileStream(filePath, FileMode.Open);
        currentBF.Serialize(currentFS, currentSave);
        currentFS.Close();
        
    }

    /// <summary>
    /// Saves first, then returns currentSave. As a struct it is returned by value, so changes the
    /// caller makes to the result do not reach this component.
    /// </summary>
    public achievementSave getAchievementSave()
    {
        updateAchievements();
        return currentSave;
    }

    /// <summary>
    /// Replaces all achievement progress with the given struct and writes it to the file, creating
    /// the file if it is missing, for example after deleteAchievementSave. Panels are not repainted
    /// and no rewards are checked here.
    /// </summary>
    public void loadFromAutosave(achievementSave sf)
    {
        currentSave = sf;

        filePath = path + "/DirtAchievements.dat";
        // This local shadows the currentFile field, so the field keeps its earlier value.
        FileInfo currentFile = new FileInfo(filePath);
            
        if (!currentFile.Exists)
        {
            // The file is created and closed at once, so the FileMode.Open below finds it.
            File.Create(filePath).Close();
        }

        currentBF = new BinaryFormatter();
        // The write follows the same steps as updateAchievements, now that the file is certain to
        // exist.
        currentFS = new FileStream(filePath, FileMode.Open);
        currentBF.Serialize(currentFS, currentSave);
        currentFS.Close();
    }

    /// <summary>
    /// Queues a banner text, but only once the tutorial controller's save marks the main tutorial
    /// complete; before that the text is dropped, not kept for later. Each accepted call also calls
    /// startAchievementsTutorial(false). If no banner is showing, the queue is started at once.
    /// </summary>
    public void addAchiementToQueue(string s)
    {
        if (currentTC.currentSave.mainTutorialComplete)
        {
            currentTC.startAchievementsTutorial(false);

            //Adds string to list
            achievementQueue.Add(s);

            //Checks if already being processed
            if (!checkingQueue)
            {
                // Only started here when idle; otherwise the new text waits behind the current
                // banner.
                checkAchievementQueue();
            }
        }
    }

    /// <summary>
    /// Shows the oldest queued text: it sets the banner text, fires the Show trigger, removes the
    /// entry and plays the achievement sound. Within this class it is only started by
    /// addAchiementToQueue while checkingQueue is false. Each later call shows the next entry, and
    /// a call on an empty queue clears checkingQueue so the next addition starts it again.
    /// </summary>
    public void checkAchievementQueue()
    {
        //Checks if queue has more items
        if (achievementQueue.Count > 0)
        {
            // Set before anything else, so additions made while this banner plays wait in the
            // list.
            checkingQueue = true;

            //Changes text in banner
            achievementBannerText.text = achievementQueue[0];
            // The text is set before the trigger, so the banner plays with the new text.
            achievementBannerAnimator.SetTrigger(achievementAnimHash);

            //Removes current achievement from queue
            achievementQueue.Remove(achievementQueue[0]);

            // The sound plays once per banner shown, after the entry has been taken off the queue.
            currentS.playAchivement();
        }

        else
        {
            // Clearing the flag lets addAchiementToQueue start the queue again for the next text.
            checkingQueue = false;
        }
    }
}
