/*
 * Runs the core loop of an idle digging game: taps and a timed auto-digger mine blocks from a
 * 322-slot ground array, each mined block is priced from its ore type and a chain of multipliers,
 * and the result is added to spendable dirt and to lifetime overallDirt. overallDirt drives land
 * changes through UpdateProgressBar, which in turn sets landDirtModifier and the ground look.
 * Upgrade counts arrive through setVars and the upgrade* methods, which turn them into
 * clickModifier, autoDigAmount, gnomeBlocks and dirtModifierPlusBase, the last being dirtModifier
 * times the prestige baseDirt. sendGround sets isActive, which gates touch input and keeps the
 * digger coroutine alive, and startGame caches the sound manager, positions and screen split that
 * later calls read. Many double fields serve as per-call scratch values shared between methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

/// <summary>
/// Keeps most tuning values and counters as public fields, which Unity shows in the Inspector under
/// the Header groups below.
/// </summary>
public class Game_Controller : MonoBehaviour {
    [Header("Base Variables")]
    public int currentGroundProgress;
    /// <summary>
    /// Counts taps toward the next block in the first two tap tiers (3 taps, then 2 taps per
    /// block). mineBlock clears it when a block is mined, and addBlockPerTap clears it on an
    /// upgrade so a partial count does not carry over into the new tier.
    /// </summary>
    public int currentBlockProgress;
    /// <summary>
    /// Holds the 322 block slots of the current mine. sendGround replaces the whole array, so the
    /// array it passes must reach index 321, which deleteBlock uses before wrapping.
    /// </summary>
    public Change_Block_Events[] currentGround = new Change_Block_Events[322];
    public Ground_Generator_Optimised currentGenerator;
    /// <summary>
    /// Becomes true in sendGround. While it is false, Update ignores touches and autoDigMethod's
    /// loop does not run, so a digger started before sendGround ends at once.
    /// </summary>
    public bool isActive;
    public GameObject character;
    public GameObject character2;
    public GameObject character3;
    public GameObject character4;
    public GameObject character5;
    /// <summary>
    /// Character position captured in startGame and restored by deleteBlock when a mine is
    /// finished.
    /// </summary>
    Vector3 startPos;
    /// <summary>
    /// Set by setTapVars from the tap upgrade count: 1 with no upgrades, 2 and 3 for the first two,
    /// 4 for the third and 5 beyond that.
    /// </summary>
    public int currentCharacter = 1;

    [Space(10), Header("Upgrades")]
    public int clickModifier = 1;
    /// <summary>
    /// click1 and click2 pick the tap tier in mineBlock: neither set means 3 taps per block, click1
    /// alone means 2 taps per block, and both mean clickModifier blocks per tap.
    /// </summary>
    public bool click1;
    public bool click2;
    /// <summary>
    /// Set once the digger upgrade count is above zero. startGame and setDiggerVars start
    /// autoDigMethod from it, and setDiggerVars checks it first so a second digger coroutine is not
    /// started.
    /// </summary>
    public bool autoDig;
    public bool fenceActive;
    public int fenceTimeModifier;
    /// <summary>
    /// Refinery multiplier built by setRefineryVars. It is combined with baseDirt into
    /// dirtModifierPlusBase, which is the value the block pricing methods actually read.
    /// </summary>
    public float dirtModifier = 1;  
    /// <summary>
    /// Seconds between auto-digger strikes outside a digger boost: 4, 3, 2 or 1 for digger upgrades
    /// 1 to 4, and 1 from then on. autoDigMethod shortens it further by increaseAutoDiggerSpeed
    /// percent.
    /// </summary>
    public int autoDigTime = 5;
    /// <summary>
    /// Blocks mined per auto-digger strike. Up to maxBlocks of them are mined on the ground and any
    /// rest is priced by calculateOverNinety.
    /// </summary>
    public int autoDigAmount = 1;
    public float fenceTime = 10;
    public int fencePanelCount = 1;
    public Renderer generatorObj;

    [Space(10), Header("Collect")]
    public double dirt;
    public Text dirtCounterNew;

    /// <summary>
    /// On-screen position that the ad and prestige panels move to; optionsMenuStartPos, captured in
    /// startGame, is where they go back to when hidden.
    /// </summary>
    public Vector3 optionsMenuMoveTo = new Vector3(-1.795656f, 2.493129f, 0); 

    /// <summary>
    /// These percentage fields hold 1 plus a bonus fraction, and each pricing method adds value
    /// times (field - 1). A bonus of 0.25 is stored as 1.25 and adds 25 percent, while the default
    /// 1 adds nothing.
    /// </summary>
    public float diggerPercentage = 1;
    float tapPercentage = 1;
    public float refineryPercentage = 1;
    public float overallPercentage = 1;


    [Space(10), Header("Visual Dirt")]
    public GameObject dirt1;
    public GameObject dirt2;
    public GameObject dirt3;
    public GameObject dirt4;
    public GameObject dirt5;
    public GameObject dirt6;
    public GameObject dirt7;
    public GameObject dirt8;
    public GameObject dirt9;
    public GameObject dirt10;

    [Space(10), Header("Gnomes")]
    public GameObject gnomeObj1;
    public GameObject gnomeObj2;
    public GameObject gnomeObj3;
    public GameObject gnomeSuper;

    [Space(10), Header("New Gnome Vars")]
    public double gnomeBlocks = 5;
    public Transform gnomeSpawn;
    public GameObject redDot;
    /// <summary>
    /// Round-robin indexes into gnomePool1 and gnomePool4. spawnGnomes cycles each through 0 to 5,
    /// so each list needs at least six entries.
    /// </summary>
    int gnomePool1Count;
    public List<GnomeMovement> gnomePool1 = new List<GnomeMovement>();
    int gnomePool4Count;
    public List<GnomeMovement> gnomePool4 = new List<GnomeMovement>();
    int redDotCount;

    [Space(10), Header("Max Blocks Vars")]
    public int maxBlocks = 132;

    [Space(10), Header("Tap Constraints")]
    public Transform gnomeConstraint;
    /// <summary>
    /// Screen-space point of gnomeConstraint, computed once in startGame. checkColliders compares
    /// touch y to its y to split the screen into a boost area above and a mining area below.
    /// </summary>
    Vector3 checkGnome;
    Vector3 checkUpgrades;
    Vector3 checkStats;

    [Space(10), Header("Stats")]
    public Statistics currentStats;
    public double overallBlocks;
    public float killedGnomes;
    public double fullMinesMined;
    public double tapCount;
    public double dayCycles;

    [Space(10), Header("Upgrades Accessor")]
    public Upgrades currentUpgrades;

    [Space(10), Header("Announce")]
    public GameObject announceObject;
    public Transform announceSpawn;
    public GameObject currentAnnounceObj;
    int announceListCount;
    public Announcement_Panel currentAPanel;

    [Space(10), Header("Side Panel Pulse")]
    public GameObject statsRender;
    public GameObject upgradesRender;

    [Space(10), Header("Drop Dirt")]
    public Dirt_Dropper dd1;
    public Dirt_Dropper dd2;

    [Space(10), Header("Tap To Continue")]
    public bool tapToContinue;
    public Transform camPos;
    public bool gameStarted;

    [Space(10), Header("Tap To Continue")]
    public Save_Load currentSaveLoad;
    public bool canContinue;
    /// <summary>
    /// Starts true and is cleared by Update once Save_Load reports that loading is done;
    /// startGameWithoutTutorial waits on it.
    /// </summary>
    bool isLoading = true;

    [Space(10), Header("Sound")]
    Sound soundManager;

    [Space(10), Header("Ads")]


    [Space(10), Header("Tutorial Sprites")]
    public GameObject tutSprites;
    public Tutorial_Controller currentTuT;

    [Space(10), Header("Boosts")]
    public Boost_Controller currentBC;
    /// <summary>
    /// Override for block values. 0 prices blocks by their ore type, while 1 to 5 give every block
    /// a fixed multiple of dirtModifierPlusBase (4, 6, 11, 101 or 501) in the digger, tap and
    /// excess-block pricing methods.
    /// </summary>
    public int currentSpecialBoost;
    /// <summary>
    /// While true, autoDigMethod strikes every 0.25 seconds instead of after autoDigTime.
    /// </summary>
    bool diggerBoost;
    /// <summary>
    /// While true, autoDigMethod, mineBlock and getGnomeDirt double their result after the
    /// percentage bonuses.
    /// </summary>
    public bool doubleDirt;
    public GameObject generatorRechargeBorder;
    public GameObject generatorRechargeBar;

    [Space(10), Header("Generator")]
    public Generator_Manager currentGM;

    [Space(10), Header("Prestige Tab")]
    public Renderer prestigeTabRender;

    [Space(10), Header("Options")]
    public Extras_Manager currentEM;
    public Vector3 optionsMenuStartPos;
    public GameObject optionsMenuObj;
    bool inputCompanyName;
    public Sound currentS;
    public GUISkin DISkin;

    [Space(10), Header("Prestige")]
    public Prestige_Manager currentP;
    /// <summary>
    /// Prestige multiplier, 1 plus the amount given to setPrestigeAmount. It starts at the double
    /// default of 0, so dirtModifierPlusBase stays 0 until setPrestigeAmount has run before
    /// setRefineryVars.
    /// </summary>
    double baseDirt;
    /// <summary>
    /// Value of one plain block, dirtModifier times baseDirt. Every pricing method scales it; for
    /// example, a block rolled against coalPercentage is worth twice this value.
    /// </summary>
    public double dirtModifierPlusBase;
    /// <summary>
    /// Marks that a full-screen ad or prestige panel is shown; the panel methods set and clear it.
    /// </summary>
    bool prestigeOptionsActive;
    public GameObject prestigeMenuObj;
    public Collider2D prestigeButton1;
    public Collider2D prestigeButton2;
    public Pretige_Save currentPS;
    public GameObject prestigeRestartObj;
    public GameObject adSorryObj;
    public Collider2D adSorryButton;
    public GameObject fullScreenAdLoading;

    [Space(10), Header("More Upgrades")]
    public Percentage_Upgrades currentPU;

    [Space(10), Header("UI")]
    public New_UI_Contoller currentUIC;
    /// <summary>
    /// Gnomes found since the last spawn. The pricing methods add to it when a gnome block is mined
    /// or rolled, and spawnGnomes sends them out as one gnome and resets it.
    /// </summary>
    int gnomeCount;
    [Space(10), Header("Progress Bar")]
    public Image progressBar;
    public Text progressBarText;

    [Space(10), Header("Land Variables")]
    public int currentLand;
    public double overallDirt;
    /// <summary>
    /// 0.5 per land, so land 0 adds nothing and land 4 adds 200 percent. Each pricing path adds
    /// value times this when it is above zero.
    /// </summary>
    public float landDirtModifier;
    public Transition_Controller currentTC;
    public Camera mainCam;

    [Space(10), Header("Settings")]
    public Settings_Manager currentSM;

    [Header("FPS")]
    float fpsTime;
    public Text FPSCounterText;

    [Space(10), Header("Notify")]
    public Notification_Panel currentNP;

    [Space(10), Header("Research Vars")]
    public Research_Lab_Manager currentRLM;
    /// <summary>
    /// Lets taps in the mining area start or extend a tap streak in checkColliders.
    /// </summary>
    public bool tapMultiplierActive;
    /// <summary>
    /// Extra tap fraction. mineBlock and getGnomeDirt add value times this, so 0.6 multiplies a tap
    /// by 1.6. multiplierCountDown raises it and multiplierWindow sets it back to 0.
    /// </summary>
    public float tapMultiplierValue;
    /// <summary>
    /// multiplierIsActive and multiplyTime track a running streak. multiplyTime counts seconds
    /// since the last tap, and the streak ends once it passes tapWindow (1.25 s).
    /// nextMultiplierWindow (1.5 s) is the gap between multiplier steps.
    /// </summary>
    bool multiplierIsActive;
    float multiplyTime;
    float tapWindow = 1.25f;
    float nextMultiplierWindow = 1.5f;
    public Text multiplierText;
    public Animator multiplierAnimator;
    /// <summary>
    /// Adds 50 percent to blocks priced as ore or gnome in the pricing methods. Plain blocks,
    /// meaning ground type 0 or a failed foreman roll, get no bonus.
    /// </summary>
    public bool specialBoostActive;
    /// <summary>
    /// Gives gnome dirt a 10 percent chance of an extra tenfold amount in getGnomeDirt.
    /// </summary>
    public bool gnomeBoostActive;

    [Space(10), Header("New Character")]
    public Animator moonAnim;
    public Animator underwaterAnim;
    public Animator sunAnim;
    public Animator dirtAnim;
    public Renderer moonMan;
    public Renderer sunMan;
    public Renderer dirtMan;
    public Renderer waterMan;

    bool showTestButton;

    [Space(10), Header("Font")]
    public Font currentFont;

    [Space(10), Header("Animations")]
    int digAnimHash;
    int activateAnimHash;

    [Space(10), Header("Achievements")]
    public Achievement_Controller currentAC;

    [Space(10), Header("Items")]
    public Item_Manager currentIM;

    [Space(10), Header("Contracts")]
    public Contract_Controller currentCC;

    [Space(10), Header("Item Bonuses")]
    public int increasedTappedDirt;
    /// <summary>
    /// Percent taken off autoDigTime. With autoDigTime 2 and this at 25, the digger strikes every
    /// 1.5 seconds.
    /// </summary>
    public int increaseAutoDiggerSpeed;

    public Animator characterV2;

    [Space(10), Header("Energy Effects")]
    public Tap_Effect currentTE;
    public Energy_Controller currentEC;
    /// <summary>
    /// Energy blocks met by getDirtAmountDigger and getTappedDirt. The digger and the third tap
    /// tier turn this count into energy through currentEC after each batch and then reset it.
    /// </summary>
    int energyBlockCountDiggerTap;

    /// <summary>
    /// Ore chances are used as 99 - value against an integer roll of 0 to 99, so a value v passes
    /// on v + 1 of 100 rolls: coal 61, copper 21, silver 11, gnome 11, gold 6 and diamond 2, before
    /// gnomeDiamondPercentage raises the gnome and diamond chances. The checks run in order and the
    /// first pass wins, so a later ore only gets its own roll when every earlier check has failed.
    /// </summary>
    int coalPercentage = 60;
    int copperPercentage = 20;
    int silverPercentage = 10;
    int goldPercentage = 5;
    int gnomePercentage = 10;
    int diamondPercentage = 1;
    /// <summary>
    /// Energy per energy block. Callers pass energyFromBlock times the block count to
    /// addEnergyToTap, so 3 blocks give 9.
    /// </summary>
    int energyFromBlock = 3;

    /// <summary>
    /// Caches the main camera and the two trigger hashes each time the component is enabled.
    /// </summary>
    void OnEnable()
    {
        mainCam = Camera.main;
        digAnimHash = Animator.StringToHash("dig");
        activateAnimHash = Animator.StringToHash("Activate");
    }

    /// <summary>
    /// Shows progress toward the next land's overallDirt threshold, or moves to a later land. When
    /// overallDirt has reached the next threshold, the method starts the matching transition, sets
    /// currentLand, calls itself again to draw the bar for the new land, and then calls
    /// setLandModifier. It does nothing until startGame sets gameStarted.
    /// </summary>
    public void UpdateProgressBar()
    {
        if(gameStarted)
        {
            float progress = 0;
            switch (currentLand)
            {
                // Land 0 heads for 1e9. A higher total jumps straight to the furthest land it
                // qualifies for, because the branches are checked from the top down. A loaded
                // total of 5e16 goes directly to land 2, and the recursive call then shows 5e16 of
                // 1e21.
                case 0:
                    // Underground -> Progress to Underwater
                    if (overallDirt < 1e+09)
                    { // 1b
                        // The bar's parent may start hidden, so it is shown on the first draw in
                        // any land.
                        if (!progressBar.transform.parent.gameObject.activeSelf)
                        {
                            progressBar.transform.parent.gameObject.SetActive(true);
                        }
                        // Fraction of the way to the threshold, from 0 up to just under 1. The bar
                        // width is set from it after the switch.
                        progress = (float)(overallDirt / 1e+09);
                        progressBarText.text = getDirtAsStringForAnnounce(overallDirt) + " / " + getDirtAsStringForAnnounce(1e+09);
                    }
                    else if (overallDirt >= 1e+27)
                    { // 1oc
                        // The transition call comes before currentLand changes, and the recursive
                        // call runs before setLandModifier, so the bar is redrawn for the new land
                        // before landDirtModifier is updated.
                        currentTC.transisionDirtDimension();
                        currentLand = 4;
                        UpdateProgressBar();
                        setLandModifier(currentLand);
                    }
                    else if (overallDirt >= 1e+21)
                    { // 1s
                        currentTC.transitionSun();
                        currentLand = 3;
                        UpdateProgressBar();
                        setLandModifier(currentLand);
                    }
                    else if (overallDirt >= 1e+15)
                    { // 1q
                        currentTC.trasitionMoon();
                        currentLand = 2;
                        UpdateProgressBar();
                        setLandModifier(currentLand);
                    }
                    else
                    {
                        // Goto underwater
                        currentTC.transitionUnderwater();
                        // Reached for totals from 1e9 up to, but not including, 1e15.
                        currentLand = 1;
                        UpdateProgressBar();
                        setLandModifier(currentLand);
                    }
                    break;
                // Land 1 heads for 1e15 and can jump to land 3 or 4 in the same way.
                case 1:
                    // Underwater -> Progress to Moon
                    if (overallDirt < 1e+15)
                    { // 1q
                        if (!progressBar.transform.parent.gameObject.activeSelf)
                        {
                            progressBar.transform.parent.gameObject.SetActive(true);
                        }
                        progress = (float)(overallDirt / 1e+15);
                        progressBarText.text = getDirtAsStringForAnnounce(overallDirt) + " / " + getDirtAsStringForAnnounce(1e+15);
                    }
                    else if (overallDirt >= 1e+27)
                    { // 1oc
                        currentTC.transisionDirtDimension();
                        currentLand = 4;
                        UpdateProgressBar();
                        setLandModifier(currentLand);
                    }
                    else if (overallDirt >= 1e+21)
                    { // 1s
                        currentTC.transitionSun();
                        currentLand = 3;
                        UpdateProgressBar();
                        setLandModifier(currentLand);
                    }
                    else
                    {
                        // Goto Moon
                        currentTC.trasitionMoon();
                        currentLand = 2;
                        UpdateProgressBar();
                        setLandModifier(currentLand);
                    }
                    break;
                // Land 2 heads for 1e21; past 1e27 it jumps to land 4.
                case 2:
                    // Moon -> Progress to Sun
                    if (overallDirt < 1e+21)
                    { // 1s
                        if (!progressBar.transform.parent.gameObject.activeSelf)
                        {
                            progressBar.transform.parent.gameObject.SetActive(true);
                        }
                        progress = (float)(overallDirt / 1e+21);
                        progressBarText.text = getDirtAsStringForAnnounce(overallDirt) + " / " + getDirtAsStringForAnnounce(1e+21);
                    }
                    else if (overallDirt >= 1e+27)
                    { // 1oc
                        currentTC.transisionDirtDimension();
                        currentLand = 4;
                        UpdateProgressBar();
                        setLandModifier(currentLand);
                    }
                    else
                    {
                        // Goto Sun
                        currentTC.transitionSun();
                        currentLand = 3;
                        UpdateProgressBar();
                        setLandModifier(currentLand);
                    }
                    break;
                // Land 3 heads for 1e27; after it only land 4 remains.
                case 3:
                    // Sun -> Progress to Dirt Dimension
                    if (overallDirt < 1e+27)
                    { // 1oc
                        if (!progressBar.transform.parent.gameObject.activeSelf)
                        {
                            progressBar.transform.parent.gameObject.SetActive(true);
                        }
                        progress = (float)(overallDirt / 1e+27);
                        progressBarText.text = getDirtAsStringForAnnounce(overallDirt) + " / " + getDirtAsStringForAnnounce(1e+27);
                    }
                    else
                    {
                        // Goto Dirt Dimension
                        currentTC.transisionDirtDimension();
                        currentLand = 4;
                        UpdateProgressBar();
                        setLandModifier(currentLand);
                    }
                    break;
                // Land 4 has no further threshold, so the bar is drawn at full width and the text
                // shows the total alone.
                case 4:
                    // Dirt Dimension -> Infinite
                    if (!progressBar.transform.parent.gameObject.activeSelf)
                    {
                        progressBar.transform.parent.gameObject.SetActive(true);
                    }
                    progressBar.rectTransform.sizeDelta = new Vector2(709, 21.8f);
                    progressBarText.text = getDirtAsStringForAnnounce(overallDirt);
                    break;
                default:
                    break;
            }


            // Full width is 709 units, so 2.5e8 of 1e9 gives a bar 177.25 wide. Land 4 is skipped
            // here because its width was already set inside the switch.
            if(currentLand < 4)
            {
                progressBar.rectTransform.sizeDelta = new Vector2(709 * progress, 21.8f);
            }
            
        }
    }

    /// <summary>
    /// Starts play once loading or the tutorial is done. If setVars ran earlier, the autoDig flag
    /// it set starts the digger here, because setDiggerVars only starts the coroutine itself once
    /// gameStarted is true. Several fields cached here are used later: soundManager by boost taps,
    /// startPos by deleteBlock, checkGnome by checkColliders and optionsMenuStartPos by the panel
    /// methods.
    /// </summary>
    public void startGame()
    {
        createAnnouncePool();
        // Set before the coroutines below start, since setLandVisualsWait waits on it and
        // UpdateProgressBar draws nothing without it.
        gameStarted = true;
        currentNP.setCanNotify();
        // Sound component on the main camera. Calls that play sound through soundManager, such as
        // giveTenPercentDirt, boost taps and endTutroailStartGame, need this line to have run
        // first.
        soundManager = mainCam.GetComponent<Sound>();
        startPos = character.transform.position;
        // Computed only here, so the tap split keeps the value for the camera and screen at this
        // moment.
        checkGnome = mainCam.WorldToScreenPoint(gnomeConstraint.position);
        dirtCounterNew.text = dirt.ToString();
        optionsMenuStartPos = optionsMenuObj.transform.position;
        // A digger unlocked by a loaded save is started here, since setDiggerVars did not start it
        // before the game began.
        if (autoDig)
        {
            StartCoroutine(autoDigMethod());
            currentEM.diggerOn();
        }

        // Turns the refinery extra on when the save records at least one refinery upgrade.
        if(currentSaveLoad.currentSaveDirtTwo.upgradeRefineryCount >= 1)
        {
            currentEM.refineryOn();
        }

        showGenerator();
        currentUIC.showMainTabs();
        setDirtText(false);
        // Each of these three coroutines starts a new copy of itself when it finishes: gnome
        // spawns every 1.5 s, the FPS text every second and the dirt text every 5 s.
        StartCoroutine(gnomeCooldown());
        StartCoroutine(doFPSCounter());
        // Draws the bar, or moves to a later land, right away for loaded totals.
        UpdateProgressBar();
        StartCoroutine(keepDirtCorrect());
    }

    /// <summary>
    /// Changes the ground cap from the next tap or digger strike onward; unlike setVars, it does
    /// not pass the value to currentSM.
    /// </summary>
    public void setMaxBlocks(int b)
    {
        maxBlocks = b;
    }

    /// <summary>
    /// Shows the generator and starts its boost timer only when currentBC reports a positive
    /// generatorInt.
    /// </summary>
    public void showGenerator()
    {
        if (currentBC.generatorInt > 0)
        {
            showGeneratorVisual();
            currentBC.startBoostTimer();
        }
    }

    void createAnnouncePool()
    {
    }
    /// <summary>
    /// Each percentage setter stores 1 + p, so pricing adds value times p:
    /// setDiggerPercentage(0.1f) gives a 10 percent digger bonus, and p = 0 removes it.
    /// </summary>
    public void setDiggerPercentage(float p)
    {
        diggerPercentage = 1 + p;
    }

    public void setRefineryPercentage(float p)
    {
        refineryPercentage = 1 + p;
    }

    public void setTapPercentage(float p)
    {
        tapPercentage = 1 + p;
    }

    public void setOverallPercentage(float p)
    {
        overallPercentage = 1 + p;
    }

    /// <summary>
    /// Stores 1 + amount, so an amount of 0.5 gives 1.5. dirtModifierPlusBase only picks up the new
    /// value when setRefineryVars next runs, through setVars or upgradeRefinery.
    /// </summary>
    public void setPrestigeAmount(double amount)
    {
        baseDirt = 1 + amount;
    }

    /// <summary>
    /// Returns the stored 1 + amount, not the raw amount passed to setPrestigeAmount.
    /// </summary>
    public double getBaseDirt()
    {
        return baseDirt;
    }

    /// <summary>
    /// autoDigMethod reads this flag each frame, so the faster interval takes effect on the next
    /// frame.
    /// </summary>
    public void setDiggerBoost()
    {
        diggerBoost = true;
    }

    public void endDiggerBoost()
    {
        diggerBoost = false;
    }

    /// <summary>
    /// Values 1 to 5 override block pricing, and 0 or resetSpecialBoost returns to ore-based
    /// pricing. Any other value matches no case in the digger and tap pricing, which then returns 0
    /// for each block.
    /// </summary>
    public void setSpecialBoost(int set)
    {
        currentSpecialBoost = set;
    }

    public void resetSpecialBoost()
    {
        currentSpecialBoost = 0;
    }

    /// <summary>
    /// Adds dirt times 0.01f through addDirt, so the gain also counts toward overallDirt, land
    /// progress and achievements: with 5000 dirt, about 50 is added. The float literal is widened
    /// to double, so the factor is only close to 0.01.
    /// </summary>
    public void giveTenPercentDirt()
    {
        double extra = dirt * 0.01f;
        soundManager.playBoost();
        addDirt(extra);
        setDirtText(false);
    }

    /// <summary>
    /// The digger, tap and gnome paths read doubleDirt when they next compute a result.
    /// </summary>
    public void setDoubleDirt()
    {
        doubleDirt = true;
    }

    public void endDoubleDirt()
    {
        doubleDirt = false;
    }

    /// <summary>
    /// Maps the tap upgrade count to a tap tier. Counts 0 and 1 give the 3-tap and 2-tap tiers.
    /// Count 2 gives one block per tap with clickModifier left as it was. Count 3 and above rebuild
    /// clickModifier from 1 along a step curve over count - 2 steps.
    /// </summary>
    void setTapVars(int upgradeTapCount)
    {
        if(upgradeTapCount == 0)
        {
            click1 = false;
            click2 = false;
            currentCharacter = 1;
        }
        else if(upgradeTapCount == 1)
        {
            click1 = true;
            click2 = false;
            currentCharacter = 2;
        }
        else if(upgradeTapCount == 2)
        {
            click1 = true;
            click2 = true;
            currentCharacter = 3;
            // clickModifier is not reset here, so it keeps its earlier value, which is 1 unless
            // something changed it.
            setBlocksPerTap();
        }
        else
        {
            click1 = true;
            click2 = true;
            if(upgradeTapCount == 3)
            {
                currentCharacter = 4;
            }
            else
            {
                currentCharacter = 5;
            }
            // Step curve shared by the upgrade setters. Each step adds increaseBy, which is 1 up
            // to step 15, grows by 1 at steps 20, 25 and 30, and grows by 2 at step 35 and every
            // fifth step after. Count 5 gives 3 steps and clickModifier 4. Count 22 gives 20
            // steps: 19 steps of 1, then 2 at step 20, for a total of 22.
            int increaseBy = 1;
            clickModifier = 1;
            for (int i = 1; i <= (upgradeTapCount - 2); i++)
            {
                if(i > 15 && i % 5 == 0)
                {
                    if (i > 30)
                    {
                        increaseBy += 2;
                        clickModifier += increaseBy;
                    }
                    else
                    {
                        increaseBy += 1;
                        clickModifier += increaseBy;
                    }
                }
                else
                {
                    clickModifier += increaseBy;
                }
            }
            setBlocksPerTap();
        }
    }
    /// <summary>
    /// Turns the digger upgrade count into autoDig, autoDigTime and autoDigAmount.
    /// </summary>
    void setDiggerVars(int upgradeDiggerCount)
    {
        // Starts the digger only the first time. Before the game starts, it just sets the flag,
        // and startGame starts the coroutine.
        if(upgradeDiggerCount > 0 && !autoDig)
        {
            autoDig = true;
            if (gameStarted)
            {
                StartCoroutine(autoDigMethod());
                currentEM.diggerOn();
            }
        }
        // Counts 1 to 4 speed the digger up instead of adding blocks: 4, 3, 2 and then 1 second,
        // with one block per strike.
        if (upgradeDiggerCount > 0 && upgradeDiggerCount <= 4)
        {
            autoDigTime = 5 - upgradeDiggerCount;
            autoDigAmount = 1;
        }
        else if (upgradeDiggerCount > 4)
        {
            // Above 4, the interval stays at 1 second and blocks grow along the step curve over
            // count - 4 steps, so count 6 gives 2 steps and 3 blocks. A count of 0 or below leaves
            // both fields unchanged.
            autoDigTime = 1;
            int increaseBy = 1;
            autoDigAmount = 1;
            for (int i = 1; i <= (upgradeDiggerCount - 4); i++)
            {
                if (i > 15 && i % 5 == 0)
                {
                    if (i > 30)
                    {
                        increaseBy += 2;
                        autoDigAmount += increaseBy;
                    }
                    else
                    {
                        increaseBy += 1;
                        autoDigAmount += increaseBy;
                    }
                }
                else
                {
                    autoDigAmount += increaseBy;
                }
            }

        }
    }
    /// <summary>
    /// Rebuilds gnomeBlocks from 5 along the step curve, one step per fence upgrade. increaseBy
    /// starts at 1 on each call, so repeated calls with the same count give the same value.
    /// </summary>
    void setGnomeVars(int upgradeGnomeCount)
    {
        int increaseBy = 1;
        if (upgradeGnomeCount > 0)
        {
            gnomeBlocks = 5;
            for (int i = 1; i <= upgradeGnomeCount; i++)
            {
                if (i > 15 && i % 5 == 0)
                {
                    if (i > 30)
                    {
                        increaseBy += 2;
                        gnomeBlocks += increaseBy;
                    }
                    else
                    {
                        increaseBy += 1;
                        gnomeBlocks += increaseBy;
                    }
                }
                else
                {
                    gnomeBlocks += increaseBy;
                }
            }
        }
    }
    /// <summary>
    /// Rebuilds dirtModifier from 1 along the step curve, one step per refinery upgrade, so 2
    /// upgrades give 3. With no upgrades, dirtModifier is left as it is.
    /// </summary>
    void setRefineryVars(int upgradeRefineryCount)
    {
        int increaseBy = 1;
        if (upgradeRefineryCount > 0)
        {
            dirtModifier = 1;
            for (int i = 1; i <= upgradeRefineryCount; i++)
            {
                if (i > 15 && i % 5 == 0)
                {
                    if (i > 30)
                    {
                        increaseBy += 2;
                        dirtModifier += increaseBy;
                    }
                    else
                    {
                        increaseBy += 1;
                        dirtModifier += increaseBy;
                    }
                    
                }
                else
                {
                    dirtModifier += increaseBy;
                }
            }
        }
        // Recomputed on every call, even with no refinery upgrades, so this is where a new
        // baseDirt reaches the pricing methods. dirtModifier 3 with baseDirt 1.5 gives 4.5 per
        // plain block.
        dirtModifierPlusBase = dirtModifier * baseDirt;
    }

    /// <summary>
    /// Loads saved values into the controller: da becomes dirt, ob overallBlocks, kg killedGnomes,
    /// fmm fullMinesMined, tc tapCount, dc dayCycles, od overallDirt and mb maxBlocks, and the four
    /// upgrade counts are turned into their derived fields.
    /// </summary>
    public void setVars(double da, double ob, float kg, double fmm, double tc, 
        double dc, int upgradeTapCount, int upgradeFenceCount, int upgradeRefineryCount, 
        int upgradeDiggerCount, int mb, double od)
    {
        maxBlocks = mb;
        currentSM.setBlocks(maxBlocks);
        // The upgrade setters run before the counters are copied. The refinery step uses whatever
        // baseDirt holds at this moment.
        setTapVars(upgradeTapCount);
        setDiggerVars(upgradeDiggerCount);
        setRefineryVars(upgradeRefineryCount);
        setGnomeVars(upgradeFenceCount);
        // The counters are assigned after the upgrade setters, and setDirtText then shows the
        // loaded dirt without a drop effect.
        overallDirt = od;
        dirt = da;
        overallBlocks = ob;
        killedGnomes = kg;
        fullMinesMined = fmm;
        tapCount = tc;
        dayCycles = dc;
        setDirtText(false);
        setStats();
    }

    /// <summary>
    /// Sets the land, its dirt bonus and its visuals. UpdateProgressBar calls it after every land
    /// change, and it can also run before startGame because the visual step waits for gameStarted.
    /// </summary>
    public void setLandModifier(int l)
    {
        currentLand = l;
        // Land 3 gives 1.5, so a block worth 10 is worth 25 after the land bonus.
        landDirtModifier = 0.5f * currentLand;
        StartCoroutine(setLandVisualsWait());
        setCharacterLand();
    }

    void setCharacterLand()
    {
    }

    /// <summary>
    /// Yields each frame until gameStarted is true, then applies the ground look for the land that
    /// is current at that point. Land 0 matches no case and leaves the ground as it is.
    /// </summary>
    IEnumerator setLandVisualsWait()
    {
        while (!gameStarted)
        {
            yield return null;
        }
        switch (currentLand)
        {
            case 1:
                currentGenerator.setAllUnderwater();
                break;
            case 2:
                currentGenerator.setAllMoon();
                break;
            case 3:
                currentGenerator.setAllSun();
                break;
            case 4:
                currentGenerator.setAllDimension();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Shows text on the single shared currentAnnounceObj and passes wt to startText. A new
    /// announcement overwrites the text of one that is still showing.
    /// </summary>
    void announce(string t, Vector3 pos, bool g, float wt)
    {
        currentAnnounceObj.SetActive(true);
        currentAnnounceObj.GetComponent<Announce_UI_object>().startText(wt);
        currentAnnounceObj.GetComponent<Text>().text = t;
    }

    void setStats()
    {
        setBlocksPerTap();
        setDirtPerBlock();
        setForemanPercentage();
        setOverallBlocks();
        setFullMinesCount();
        setAutoDigCount();
        setAutoDigTime();
        setTapCount();
        setDayCycles();
    }

    /// <summary>
    /// Re-reads the refinery count from currentUpgrades. Through setRefineryVars this also
    /// recomputes dirtModifierPlusBase.
    /// </summary>
    public void upgradeRefinery()
    {
        setRefineryVars(currentUpgrades.upgradeRefineryCount);
        setDirtPerBlock();
    }

    /// <summary>
    /// Turns the foreman extra on when the generator still reports level 0 before this upgrade. It
    /// then passes the upgrade to the generator, whose foremanPercentage and getForeman value the
    /// pricing methods roll against.
    /// </summary>
    public void upgradeForeman()
    {
        if(currentGenerator.getForeman() == 0)
        {
            currentEM.foremanOn();
        }
        currentGenerator.upgradeForeman();
        setForemanPercentage();
    }

    /// <summary>
    /// Re-reads the fence count and rebuilds gnomeBlocks from it.
    /// </summary>
    public void upgradeFence()
    {
        setGnomeVars(currentUpgrades.upgradeFenceCount);
    }

    /// <summary>
    /// Enables the renderers of the recharge bar, its border and the generator.
    /// </summary>
    public void showGeneratorVisual()
    {
        generatorRechargeBar.GetComponent<Renderer>().enabled = true;
        generatorRechargeBorder.GetComponent<Renderer>().enabled = true;
        generatorObj.enabled = true;
    }

    /// <summary>
    /// Re-reads the digger count. setDiggerVars also starts the digger if this is the first upgrade
    /// and the game has already started.
    /// </summary>
    public void upgradeDigger()
    {
        setDiggerVars(currentUpgrades.upgradeDiggerCount);
        setAutoDigTime();
        setAutoDigCount();
    }

    /// <summary>
    /// Clears the tap counter before changing tier, so taps made under the old tier do not count
    /// toward a block under the new one.
    /// </summary>
    public void addBlockPerTap()
    {
        currentBlockProgress = 0;
        setTapVars(currentUpgrades.upgradeTapCount);
        setBlocksPerTap();
    }

    /// <summary>
    /// Also writes the new count into the save object right away.
    /// </summary>
    public void addDayCycle()
    {
        dayCycles += 1;
        currentSaveLoad.currentSaveDirtTwo.dayCycles = dayCycles;
        setDayCycles();
    }

    void setBlocksPerTap()
    {}

    void setDirtPerBlock()
    {}

    void setForemanPercentage()
    {}

    void setOverallBlocks()
    {}

    void setFullMinesCount()
    {}

    void setAutoDigCount()
    {}

    void setAutoDigTime()
    {}

    void setTapCount()
    {}

    void setDayCycles()
    {}

    /// <summary>
    /// Takes the new ground array and marks the controller active, which lets touches through in
    /// Update and keeps autoDigMethod running.
    /// </summary>
    public void sendGround(Change_Block_Events[] B)
    {
        currentGround = B;
        if (!isActive)
        {
            isActive = true;
        }
    }

    void startFence()
    {
    }

    /// <summary>
    /// Plays the dig trigger on characterV2 unless either robot renderer is enabled.
    /// </summary>
    void doCharacterAnim() {
        if (!(currentIM.mainGreenRobot.enabled || currentIM.mainRedRobot.enabled))
        {
            characterV2.SetTrigger(digAnimHash);
        }
    }

    #region AUTODIGGER
    /// <summary>
    /// Scratch values for getDiggerOffline. As fields, they keep their values between calls, and
    /// each call resets the ones it sums.
    /// </summary>
    double tempDiggerOfflineValue;
    double tempDiggerOfflineMultiplier;
    double tempDiggerOfflineDirt;
    double tempDiggerOfflineRefineryPercentage;
    double tempDiggerOfflineOverallPercentage;
    double tempDiggerOfflineDiggerPercentage;
    double tempDiggerOfflineLand;
    /// <summary>
    /// Estimates the dirt from one digger strike without touching the ground. It rolls an ore for
    /// each of autoDigAmount blocks, using the same chances as the ground, and adds the digger,
    /// refinery, overall and land bonuses. It also grants energy for rolled energy blocks. It
    /// applies no doubleDirt and no currentSpecialBoost override, and it returns the value instead
    /// of adding it to dirt.
    /// </summary>
    public double getDiggerOffline()
    {
        tempDiggerOfflineValue = 0;
        tempDiggerOfflineMultiplier = 0;
        tempDiggerOfflineDirt = 0;
        int energyBlockCount = 0;
        // Above 1000 blocks, only 1000 are rolled and the average is scaled up at the end, which
        // keeps the number of random rolls per call bounded.
        if(autoDigAmount > 1000)
        {
            for (int i = 1; i <= 1000; i++)
            {
                tempDiggerOfflineMultiplier = 0;
                // With a whole foremanPercentage v, the foreman roll passes on v + 1 of 100
                // integer rolls, so 30 passes on 31. When the roll fails, the block counts as one
                // plain dirtModifierPlusBase.
                if (UnityEngine.Random.Range(0, 100) <= currentGenerator.foremanPercentage)
                {
                    int r = 0;
                    bool c = false;
                    // Each ore check rolls again, and c blocks later checks once one passes. With
                    // no gnomeDiamondPercentage, coal passes on 61 of 100 rolls, so copper is only
                    // tried on the other 39.
                    if (UnityEngine.Random.Range(0, 100) >= (99 - coalPercentage) && !c)
                    {
                        c = true;
                        r = 1;
                    }
                    if (UnityEngine.Random.Range(0, 100) >= (99 - copperPercentage) && !c)
                    {
                        c = true;
                        r = 2;
                    }
                    if (UnityEngine.Random.Range(0, 100) >= (99 - silverPercentage) && !c)
                    {
                        c = true;
                        r = 3;
                    }
                    if (UnityEngine.Random.Range(0, 100) >= (99 - (gnomePercentage + currentGenerator.gnomeDiamondPercentage)) && !c)
                    {
                        c = true;
                        r = 5;
                    }
                    if (UnityEngine.Random.Range(0, 100) >= (99 - goldPercentage) && !c)
                    {
                        c = true;
                        r = 4;
                    }
                    if (UnityEngine.Random.Range(0, 100) >= (99 - (diamondPercentage + currentGenerator.gnomeDiamondPercentage)) && !c)
                    {
                        c = true;
                        r = 6;
                    }

                    // Energy blocks are rolled only when currentRLM.energyBlock is 1. An
                    // energyPercentage of 5 passes on rolls 94 to 99, which is 6 of 100.
                    if(currentRLM.energyBlock == 1 && UnityEngine.Random.Range(0,100) >= (99.0f - currentGenerator.energyPercentage) && !c)
                    {
                        c = true;
                        r = 8;
                    }

                    // When every check fails, the block counts as the coal result, r = 1.
                    if (!c)
                    {
                        r = 1;
                    }

                    // Multiples of dirtModifierPlusBase for each r: 1 gives 2, 2 gives 4, 3 gives
                    // 6, 4 gives 11, 6 gives 101 and 8 gives 51. specialBoostActive then adds
                    // half, so 4 becomes 6.
                    switch (r)
                    {
                        case 1:
                            tempDiggerOfflineValue += (dirtModifierPlusBase * 2);
                            if (specialBoostActive)
                            {
                                tempDiggerOfflineMultiplier = tempDiggerOfflineValue * 0.5;
                                tempDiggerOfflineValue += tempDiggerOfflineMultiplier;
                            }
                            break;
                        case 2:
                            tempDiggerOfflineValue += (dirtModifierPlusBase * 4);
                            if (specialBoostActive)
                            {
                                tempDiggerOfflineMultiplier = tempDiggerOfflineValue * 0.5;
                                tempDiggerOfflineValue += tempDiggerOfflineMultiplier;
                            }
                            break;
                        case 3:
                            tempDiggerOfflineValue += (dirtModifierPlusBase * 6);
                            if (specialBoostActive)
                            {
                                tempDiggerOfflineMultiplier = tempDiggerOfflineValue * 0.5;
                                tempDiggerOfflineValue += tempDiggerOfflineMultiplier;
                            }
                            break;
                        case 4:
                            tempDiggerOfflineValue += (dirtModifierPlusBase * 11);
                            if (specialBoostActive)
                            {
                                tempDiggerOfflineMultiplier = tempDiggerOfflineValue * 0.5;
                                tempDiggerOfflineValue += tempDiggerOfflineMultiplier;
                            }
                            break;
                        case 6:
                            tempDiggerOfflineValue += (dirtModifierPlusBase * 101);
                            if (specialBoostActive)
                            {
                                tempDiggerOfflineMultiplier = tempDiggerOfflineValue * 0.5;
                                tempDiggerOfflineValue += tempDiggerOfflineMultiplier;
                            }
                            break;
                        case 8:
                            tempDiggerOfflineValue += (dirtModifierPlusBase * 51);
                            if (specialBoostActive)
                            {
                                tempDiggerOfflineMultiplier = tempDiggerOfflineValue * 0.5;
                                tempDiggerOfflineValue += tempDiggerOfflineMultiplier;
                            }
                            energyBlockCount += 1;
                            break;
                    }
                }
                else
                {
                    tempDiggerOfflineValue += (dirtModifierPlusBase);
                }
                // The block's value is moved into the running sum and cleared, so the next block
                // starts from 0.
                tempDiggerOfflineDirt += tempDiggerOfflineValue;
                tempDiggerOfflineValue = 0;
            }
            tempDiggerOfflineValue = tempDiggerOfflineDirt;

            // All three bonuses are figured from the raw sum and then added, so they stack
            // additively: a sum of 1000 with digger 1.1 and overall 1.2 becomes 1300, not 1320.
            tempDiggerOfflineDiggerPercentage = tempDiggerOfflineValue * (diggerPercentage - 1);
            tempDiggerOfflineRefineryPercentage = tempDiggerOfflineValue * (refineryPercentage - 1);
            tempDiggerOfflineOverallPercentage = tempDiggerOfflineValue * (overallPercentage - 1);

            tempDiggerOfflineValue += tempDiggerOfflineDiggerPercentage;
            tempDiggerOfflineValue += tempDiggerOfflineRefineryPercentage;
            tempDiggerOfflineValue += tempDiggerOfflineOverallPercentage;

            // Energy is granted only for the energy blocks among the 1000 that were rolled.
            currentEC.addEnergyToTap(energyFromBlock * energyBlockCount, true);

            // The land bonus is applied after the percentage bonuses, to the already raised sum.
            if (landDirtModifier > 0)
            {
                tempDiggerOfflineLand = tempDiggerOfflineValue * landDirtModifier;
                tempDiggerOfflineValue += tempDiggerOfflineLand;
            }
            // Averages over the 1000 rolled blocks and scales to the full count. A raised sum of
            // 11000 with autoDigAmount 2500 gives 11 per block and 27500 in all.
            tempDiggerOfflineValue /= 1000;
            tempDiggerOfflineValue = (autoDigAmount * tempDiggerOfflineValue);

        }
        else
        {
            // Up to 1000 blocks, every block is rolled and nothing is scaled. An autoDigAmount of
            // 0 or less returns 0.
            for (int i = 1; i <= autoDigAmount; i++)
            {
                tempDiggerOfflineMultiplier = 0;
                if (UnityEngine.Random.Range(0, 100) <= currentGenerator.foremanPercentage)
                {
                    int r = 0;
                    bool c = false;
                    if (UnityEngine.Random.Range(0, 100) >= (99 - coalPercentage) && !c)
                    {
                        c = true;
                        r = 1;
                    }
                    if (UnityEngine.Random.Range(0, 100) >= (99 - copperPercentage) && !c)
                    {
                        c = true;
                        r = 2;
                    }
                    if (UnityEngine.Random.Range(0, 100) >= (99 - silverPercentage) && !c)
                    {
                        c = true;
                        r = 3;
                    }
                    if (UnityEngine.Random.Range(0, 100) >= (99 - (gnomePercentage + currentGenerator.gnomeDiamondPercentage)) && !c)
                    {
                        c = true;
                        r = 5;
                    }
                    if (UnityEngine.Random.Range(0, 100) >= (99 - goldPercentage) && !c)
                    {
                        c = true;
                        r = 4;
                    }
                    if (UnityEngine.Random.Range(0, 100) >= (99 - (diamondPercentage + currentGenerator.gnomeDiamondPercentage)) && !c)
                    {
                        c = true;
                        r = 6;
                    }

                    if (currentRLM.energyBlock == 1 && UnityEngine.Random.Range(0, 100) >= (99.0f - currentGenerator.energyPercentage) && !c)
                    {
                        c = true;
                        r = 8;
                    }

                    if (!c)
                    {
                        r = 1;
                    }

                    switch (r)
                    {
                        case 1:
                            tempDiggerOfflineValue += (dirtModifierPlusBase * 2);
                            if (specialBoostActive)
                            {
                                tempDiggerOfflineMultiplier = tempDiggerOfflineValue * 0.5;
                                tempDiggerOfflineValue += tempDiggerOfflineMultiplier;
                            }
                            break;
                        case 2:
                            tempDiggerOfflineValue += (dirtModifierPlusBase * 4);
                            if (specialBoostActive)
                            {
                                tempDiggerOfflineMultiplier = tempDiggerOfflineValue * 0.5;
                                tempDiggerOfflineValue += tempDiggerOfflineMultiplier;
                            }
                            break;
                        case 3:
                            tempDiggerOfflineValue += (dirtModifierPlusBase * 6);
                            if (specialBoostActive)
                            {
                                tempDiggerOfflineMultiplier = tempDiggerOfflineValue * 0.5;
                                tempDiggerOfflineValue += tempDiggerOfflineMultiplier;
                            }
                            break;
                        case 4:
                            tempDiggerOfflineValue += (dirtModifierPlusBase * 11);
                            if (specialBoostActive)
                            {
                                tempDiggerOfflineMultiplier = tempDiggerOfflineValue * 0.5;
                                tempDiggerOfflineValue += tempDiggerOfflineMultiplier;
                            }
                            break;
                        case 6:
                            tempDiggerOfflineValue += (dirtModifierPlusBase * 101);
                            if (specialBoostActive)
                            {
                                tempDiggerOfflineMultiplier = tempDiggerOfflineValue * 0.5;
                                tempDiggerOfflineValue += tempDiggerOfflineMultiplier;
                            }
                            break;
                        case 8:
                            tempDiggerOfflineValue += (dirtModifierPlusBase * 51);
                            if (specialBoostActive)
                            {
                                tempDiggerOfflineMultiplier = tempDiggerOfflineValue * 0.5;
                                tempDiggerOfflineValue += tempDiggerOfflineMultiplier;
                            }
                            energyBlockCount += 1;
                            break;
                    }
                }
                else
                {
                    tempDiggerOfflineValue += (dirtModifierPlusBase);
                }
                tempDiggerOfflineDirt += tempDiggerOfflineValue;
                tempDiggerOfflineValue = 0;
            }
            tempDiggerOfflineValue = tempDiggerOfflineDirt;

            tempDiggerOfflineDiggerPercentage = tempDiggerOfflineValue * (diggerPercentage - 1);
            tempDiggerOfflineRefineryPercentage = tempDiggerOfflineValue * (refineryPercentage - 1);
            tempDiggerOfflineOverallPercentage = tempDiggerOfflineValue * (overallPercentage - 1);

            tempDiggerOfflineValue += tempDiggerOfflineDiggerPercentage;
            tempDiggerOfflineValue += tempDiggerOfflineRefineryPercentage;
            tempDiggerOfflineValue += tempDiggerOfflineOverallPercentage;

            currentEC.addEnergyToTap(energyFromBlock * energyBlockCount, true);

            if (landDirtModifier > 0)
            {
                tempDiggerOfflineLand = tempDiggerOfflineValue * landDirtModifier;
                tempDiggerOfflineValue += tempDiggerOfflineLand;
            }
        }

        return tempDiggerOfflineValue;
    }

    /// <summary>
    /// Scratch field reused by getDirtAsStringForAnnounce; each call clears it first.
    /// </summary>
    string dirtAnnounceString;
    /// <summary>
    /// Formats a dirt amount with the suffix of the highest threshold it reaches and divides by
    /// that threshold. 2.5e16 is at least 1e15 and below 1e18, so it shows as "25.00q". Thresholds
    /// rise by factors of 1000 up to 1e63, by factors of 1e6 from 1e63 to 1e99, then come 1e100 and
    /// factors of 1000 again up to 1e133.
    /// </summary>
    public string getDirtAsStringForAnnounce(double dirtOverall)
    {
        dirtAnnounceString = string.Empty;
        // Checks run from the largest threshold down, so the first match is the largest threshold
        // the value reaches; a new threshold has to be placed in order.
        if (dirtOverall >= 1e+133)
        {
            dirtAnnounceString = (dirtOverall / 1e+133).ToString("n2") + "dg";
        }
        else if (dirtOverall >= 1e+130)
        {
            dirtAnnounceString = (dirtOverall / 1e+130).ToString("n2") + "ng";
        }
        else if (dirtOverall >= 1e+127)
        {
            dirtAnnounceString = (dirtOverall / 1e+127).ToString("n2") + "og";
        }
        else if (dirtOverall >= 1e+124)
        {
            dirtAnnounceString = (dirtOverall / 1e+124).ToString("n2") + "sptg";
        }
        else if (dirtOverall >= 1e+121)
        {
            dirtAnnounceString = (dirtOverall / 1e+121).ToString("n2") + "sg";
        }
        else if (dirtOverall >= 1e+118)
        {
            dirtAnnounceString = (dirtOverall / 1e+118).ToString("n2") + "qntg";
        }
        else if (dirtOverall >= 1e+115)
        {
            dirtAnnounceString = (dirtOverall / 1e+115).ToString("n2") + "qg";
        }
        else if (dirtOverall >= 1e+112)
        {
            dirtAnnounceString = (dirtOverall / 1e+112).ToString("n2") + "trg";
        }
        else if (dirtOverall >= 1e+109)
        {
            dirtAnnounceString = (dirtOverall / 1e+109).ToString("n2") + "bg";
        }
        else if (dirtOverall >= 1e+106)
        {
            dirtAnnounceString = (dirtOverall / 1e+106).ToString("n2") + "mg";
        }
        else if (dirtOverall >= 1e+103)
        {
            dirtAnnounceString = (dirtOverall / 1e+103).ToString("n2") + "tg";
        }
        else if (dirtOverall >= 1e+100)
        {
            dirtAnnounceString = (dirtOverall / 1e+100).ToString("n2") + "g";
        }
        else if (dirtOverall >= 1e+99)
        {
            dirtAnnounceString = (dirtOverall / 1e+99).ToString("n2") + "ddv";
        }
        else if (dirtOverall >= 1e+93)
        {
            dirtAnnounceString = (dirtOverall / 1e+93).ToString("n2") + "dv";
        }
        else if (dirtOverall >= 1e+87)
        {
            dirtAnnounceString = (dirtOverall / 1e+87).ToString("n2") + "ov";
        }
        else if (dirtOverall >= 1e+81)
        {
            dirtAnnounceString = (dirtOverall / 1e+81).ToString("n2") + "sv";
        }
        else if (dirtOverall >= 1e+75)
        {
            dirtAnnounceString = (dirtOverall / 1e+75).ToString("n2") + "qv";
        }
        else if (dirtOverall >= 1e+69)
        {
            dirtAnnounceString = (dirtOverall / 1e+69).ToString("n2") + "mv";
        }
        else if (dirtOverall >= 1e+63)
        {
            // Between the 1e6-apart thresholds, the quotient can reach 999,999. For example, 5e67
            // / 1e63 is 50000, which "n2" writes with group separators, such as "50,000.00v" under
            // an English culture.
            dirtAnnounceString = (dirtOverall / 1e+63).ToString("n2") + "v";
        }
        else if (dirtOverall >= 1e+60)
        {
            // From 1e60 down, "F2" replaces "n2". Both give two decimals, but "F2" never inserts
            // group separators.
            dirtAnnounceString = (dirtOverall / 1e+60).ToString("F2") + "nd";
        }
        else if (dirtOverall >= 1e+57)
        {
            dirtAnnounceString = (dirtOverall / 1e+57).ToString("F2") + "od";
        }
        else if (dirtOverall >= 1e+54)
        {
            dirtAnnounceString = (dirtOverall / 1e+54).ToString("F2") + "snd";
        }
        else if (dirtOverall >= 1e+51)
        {
            dirtAnnounceString = (dirtOverall / 1e+51).ToString("F2") + "sd";
        }
        else if (dirtOverall >= 1e+48)
        {
            dirtAnnounceString = (dirtOverall / 1e+48).ToString("F2") + "qnd";
        }
        else if (dirtOverall >= 1e+45)
        {
            dirtAnnounceString = (dirtOverall / 1e+45).ToString("F2") + "qd";
        }
        else if (dirtOverall >= 1e+42)
        {
            dirtAnnounceString = (dirtOverall / 1e+42).ToString("F2") + "td";
        }
        else if (dirtOverall >= 1e+39)
        {
            dirtAnnounceString = (dirtOverall / 1e+39).ToString("F2") + "dd";
        }
        else if (dirtOverall >= 1e+36)
        {
            dirtAnnounceString = (dirtOverall / 1e+36).ToString("F2") + "ud";
        }
        else if (dirtOverall >= 1e+33)
        {
            dirtAnnounceString = (dirtOverall / 1e+33).ToString("F2") + "d";
        }
        else if (dirtOverall >= 1e+30)
        {
            dirtAnnounceString = (dirtOverall / 1e+30).ToString("F2") + "n";
        }
        else if (dirtOverall >= 1e+27)
        {
            dirtAnnounceString = (dirtOverall / 1e+27).ToString("F2") + "oct";
        }
        else if (dirtOverall >= 1e+24)
        {
            dirtAnnounceString = (dirtOverall / 1e+24).ToString("F2") + "spt";
        }
        else if (dirtOverall >= 1e+21)
        {
            dirtAnnounceString = (dirtOverall / 1e+21).ToString("F2") + "s";
        }
        else if (dirtOverall >= 1e+18)
        {
            dirtAnnounceString = (dirtOverall / 1e+18).ToString("F2") + "qnt";
        }
        else if (dirtOverall >= 1e+15)
        {
            dirtAnnounceString = (dirtOverall / 1e+15).ToString("F2") + "q";
        }
        else if (dirtOverall >= 1e+12)
        {
            dirtAnnounceString = (dirtOverall / 1e+12).ToString("F2") + "t";
        }
        else if (dirtOverall >= 1e+9)
        {
            dirtAnnounceString = (dirtOverall / 1e+9).ToString("F2") + "b";
        }
        else if (dirtOverall >= 1e+6)
        {
            dirtAnnounceString = (dirtOverall / 1e+6).ToString("F2") + "m";
        }
        else if (dirtOverall >= 1000)
        {
            dirtAnnounceString = (dirtOverall / 1000).ToString("F2") + "k";
        }
        else if (dirtOverall % 1 == 0)
        {
            // Below 1000, whole values print with no decimals and others with one decimal, so
            // 999.5 gives "999.5".
            dirtAnnounceString = dirtOverall.ToString("n0");
        }
        else
        {
            dirtAnnounceString = dirtOverall.ToString("n1");
        }

        return dirtAnnounceString;
    }

    void announceDiggerDirt(double dirtOverall)
    {
        // Shows the gain with a plus sign and the short form, so 1500 appears as "+1.50k".
        announce("+" + getDirtAsStringForAnnounce(dirtOverall), character.transform.position + new Vector3(0, 0.42f, 0), false, .45f);
    }

    /// <summary>
    /// Scratch values for autoDigMethod; tempAutoDiggerMethodValue carries one strike's total and
    /// is cleared after each strike.
    /// </summary>
    double tempAutoDiggerMethodValue;
    double tempAutoDiggerMehtodDiggerPercentage;
    double tempAutoDiggerMehtodRefineryPercentage;
    double tempAutoDiggerMehtodOverallPercentage;
    double tempAutoDiggerMethodLandValue;
    /// <summary>
    /// Auto-digger loop that runs once per frame while isActive is true. It accumulates frame time,
    /// and once the interval passes it mines up to maxBlocks real blocks and prices any excess with
    /// calculateOverNinety. It then applies the land and percentage bonuses and doubleDirt, and
    /// adds the total to dirt and overallDirt. When the loop ends because isActive is false, it
    /// checks block achievements once.
    /// </summary>
    IEnumerator autoDigMethod()
    {
        float autoDigOvertime = 0;
        tempAutoDiggerMethodValue = 0;
        while (isActive)
        {
            autoDigOvertime += Time.deltaTime;
            if (!diggerBoost)
            {
                // The interval is autoDigTime minus increaseAutoDiggerSpeed percent of it, so
                // autoDigTime 1 with 20 percent gives 0.8 seconds. A speed of 100 or more makes
                // the interval 0 or less, so a strike happens on every frame.
                if (autoDigOvertime >= (autoDigTime - (autoDigTime * (increaseAutoDiggerSpeed / 100f))))
                {
                    doCharacterAnim();
                    if (autoDigAmount <= maxBlocks)
                    {
                        for (int i = 0; i < autoDigAmount; i++)
                        {
                            
                            // Each block is priced before deleteBlock advances
                            // currentGroundProgress, since the price comes from the block at the
                            // current index.
                            tempAutoDiggerMethodValue += getDirtAmountDigger();
                            deleteBlock();
                        }
                        // Energy blocks met in this batch are turned into energy, and the shared
                        // counter is cleared for the next batch.
                        currentEC.addEnergyToTap(energyFromBlock * energyBlockCountDiggerTap, true);
                        energyBlockCountDiggerTap = 0;
                    }
                    else
                    {
                        // With more blocks than maxBlocks, the ground gives maxBlocks blocks and
                        // the rest are priced by simulation and only added to overallBlocks. With
                        // autoDigAmount 500 and maxBlocks 132, 368 blocks are simulated.
                        for (int i = 0; i < maxBlocks; i++)
                        {
                            
                            tempAutoDiggerMethodValue += getDirtAmountDigger();
                            deleteBlock();
                        }
                        currentEC.addEnergyToTap(energyFromBlock * energyBlockCountDiggerTap, true);
                        energyBlockCountDiggerTap = 0;
                        tempAutoDiggerMethodValue += calculateOverNinety();
                        overallBlocks += (autoDigAmount - maxBlocks);
                        setOverallBlocks();
                    }

                    // Here the land bonus comes before the percentage bonuses. The result matches
                    // getDiggerOffline's order, since both steps scale the whole sum.
                    if(landDirtModifier > 0)
                    {
                        tempAutoDiggerMethodLandValue = tempAutoDiggerMethodValue * landDirtModifier;
                        tempAutoDiggerMethodValue += tempAutoDiggerMethodLandValue;
                    }

                    // The three percentages are taken from the same value and added, so 100 with
                    // digger 1.1 and refinery 1.2 becomes 130.
                    tempAutoDiggerMehtodDiggerPercentage = tempAutoDiggerMethodValue * (diggerPercentage - 1);
                    tempAutoDiggerMehtodRefineryPercentage = tempAutoDiggerMethodValue * (refineryPercentage - 1);
                    tempAutoDiggerMehtodOverallPercentage = tempAutoDiggerMethodValue * (overallPercentage - 1);

                    tempAutoDiggerMethodValue += tempAutoDiggerMehtodDiggerPercentage;
                    tempAutoDiggerMethodValue += tempAutoDiggerMehtodRefineryPercentage;
                    tempAutoDiggerMethodValue += tempAutoDiggerMehtodOverallPercentage;

                    // doubleDirt doubles the total after all other bonuses.
                    if (doubleDirt)
                    {
                        tempAutoDiggerMethodValue *= 2;
                    }
                    
                    // dirt and overallDirt get the same gain. UpdateProgressBar may change the
                    // land here, which changes landDirtModifier from the next strike onward.
                    dirt += tempAutoDiggerMethodValue;
                    setDirtText(true);
                    announceDiggerDirt(tempAutoDiggerMethodValue);
                    overallDirt += tempAutoDiggerMethodValue;
                    UpdateProgressBar();
                    // The timer restarts at 0 instead of keeping the overshoot, so a long frame
                    // does not bring the next strike sooner.
                    autoDigOvertime = 0;
                    tempAutoDiggerMethodValue = 0;
                    // Contracts are credited with autoDigAmount, which includes blocks above
                    // maxBlocks.
                    currentCC.checkContracts(Contract_Controller.contractType.mine_Blocks, autoDigAmount);
                }
            }
            else
            {
                // During a digger boost the interval is a fixed 0.25 seconds, regardless of
                // autoDigTime and increaseAutoDiggerSpeed; the rest of the strike follows the
                // normal branch.
                if (autoDigOvertime >= 0.25f)
                {
                    doCharacterAnim();
                    if (autoDigAmount <= maxBlocks)
                    {
                        for (int i = 0; i < autoDigAmount; i++)
                        {
                            
                            tempAutoDiggerMethodValue += getDirtAmountDigger();
                            deleteBlock();
                        }
                        currentEC.addEnergyToTap(energyFromBlock * energyBlockCountDiggerTap, true);
                        energyBlockCountDiggerTap = 0;
                    }
                    else
                    {
                        for (int i = 0; i < maxBlocks; i++)
                        {
                            
                            tempAutoDiggerMethodValue += getDirtAmountDigger();
                            deleteBlock();
                        }
                        tempAutoDiggerMethodValue += calculateOverNinety();
                        overallBlocks += (autoDigAmount - maxBlocks);
                        setOverallBlocks();
                        currentEC.addEnergyToTap(energyFromBlock * energyBlockCountDiggerTap, true);
                        energyBlockCountDiggerTap = 0;
                    }
                    if (landDirtModifier > 0)
                    {
                        tempAutoDiggerMethodLandValue = tempAutoDiggerMethodValue * landDirtModifier;
                        tempAutoDiggerMethodValue += tempAutoDiggerMethodLandValue;
                    }
                    tempAutoDiggerMehtodDiggerPercentage = tempAutoDiggerMethodValue * (diggerPercentage - 1);
                    tempAutoDiggerMehtodRefineryPercentage = tempAutoDiggerMethodValue * (refineryPercentage - 1);
                    tempAutoDiggerMehtodOverallPercentage = tempAutoDiggerMethodValue * (overallPercentage - 1);

                    tempAutoDiggerMethodValue += tempAutoDiggerMehtodDiggerPercentage;
                    tempAutoDiggerMethodValue += tempAutoDiggerMehtodRefineryPercentage;
                    tempAutoDiggerMethodValue += tempAutoDiggerMehtodOverallPercentage;
                    if (doubleDirt)
                    {
                        tempAutoDiggerMethodValue *= 2;
                    }
                    
                    dirt += tempAutoDiggerMethodValue;
                    setDirtText(true);
                    announceDiggerDirt(tempAutoDiggerMethodValue);
                    overallDirt += tempAutoDiggerMethodValue;
                    UpdateProgressBar();
                    autoDigOvertime = 0;
                    tempAutoDiggerMethodValue = 0;
                    currentCC.checkContracts(Contract_Controller.contractType.mine_Blocks, autoDigAmount);
                }
            }
            // Yields one frame. The loop condition is checked again on each frame, so clearing
            // isActive stops the digger on the next frame.
            yield return null;
        }

        // Runs once, after the loop ends.
        currentAC.checkBlockCount(overallBlocks, false);
    }

    double tempDiggerNormalValue;
    double tempDiggerNormalMultiplier;
    /// <summary>
    /// Prices one ground block for the digger. With no special boost, the block's currentType picks
    /// the multiple: type 0 is plain, type 5 also adds a gnome for the next spawn, and type 8
    /// counts an energy block. A special boost from 1 to 5 ignores the ground type.
    /// </summary>
    double getDirtAmountDigger()
    {
        tempDiggerNormalValue = 0;
        tempDiggerNormalMultiplier = 0;
        switch (currentSpecialBoost)
        {
            case 0:
                // currentGroundProgress must point inside currentGround. The caller reads this
                // block before deleteBlock moves the index on.
                switch (currentGround[currentGroundProgress].currentType)
                {
                    case 0:
                        // Type 0 is the plain block and gets no specialBoostActive bonus.
                        tempDiggerNormalValue = dirtModifierPlusBase;
                        break;
                    case 1:
                        tempDiggerNormalValue = (dirtModifierPlusBase * 2);
                        if (specialBoostActive)
                        {
                            tempDiggerNormalMultiplier = tempDiggerNormalValue * 0.5;
                            tempDiggerNormalValue += tempDiggerNormalMultiplier;
                        }
                        break;
                    case 2:
                        tempDiggerNormalValue = (dirtModifierPlusBase * 4);
                        if (specialBoostActive)
                        {
                            tempDiggerNormalMultiplier = tempDiggerNormalValue * 0.5;
                            tempDiggerNormalValue += tempDiggerNormalMultiplier;
                        }
                        break;
                    case 3:
                        tempDiggerNormalValue = (dirtModifierPlusBase * 6);
                        if (specialBoostActive)
                        {
                            tempDiggerNormalMultiplier = tempDiggerNormalValue * 0.5;
                            tempDiggerNormalValue += tempDiggerNormalMultiplier;
                        }
                        break;
                    case 4:
                        tempDiggerNormalValue = (dirtModifierPlusBase * 11);
                        if (specialBoostActive)
                        {
                            tempDiggerNormalMultiplier = tempDiggerNormalValue * 0.5;
                            tempDiggerNormalValue += tempDiggerNormalMultiplier;
                        }
                        break;
                    // A gnome block is worth one plain block plus the boost, and it raises
                    // gnomeCount for spawnGnomes.
                    case 5:
                        addGnomes(1);
                        tempDiggerNormalValue = dirtModifierPlusBase;
                        if (specialBoostActive)
                        {
                            tempDiggerNormalMultiplier = tempDiggerNormalValue * 0.5;
                            tempDiggerNormalValue += tempDiggerNormalMultiplier;
                        }
                        break;
                    case 6:
                        tempDiggerNormalValue = (dirtModifierPlusBase * 101);
                        if (specialBoostActive)
                        {
                            tempDiggerNormalMultiplier = tempDiggerNormalValue * 0.5;
                            tempDiggerNormalValue += tempDiggerNormalMultiplier;
                        }
                        break;
                    case 8:
                        tempDiggerNormalValue = (dirtModifierPlusBase * 51);
                        if (specialBoostActive)
                        {
                            tempDiggerNormalMultiplier = tempDiggerNormalValue * 0.5;
                            tempDiggerNormalValue += tempDiggerNormalMultiplier;
                        }
                        // Counted in the shared counter, which the caller turns into energy after
                        // the batch.
                        energyBlockCountDiggerTap++;
                        break;
                }
                break;
            // Special boost levels give 4, 6, 11, 101 and 501 times dirtModifierPlusBase, each
            // raised by half when specialBoostActive is set.
            case 1:
                tempDiggerNormalValue = (dirtModifierPlusBase * 4);
                if (specialBoostActive)
                {
                    tempDiggerNormalMultiplier = tempDiggerNormalValue * 0.5;
                    tempDiggerNormalValue += tempDiggerNormalMultiplier;
                }
                break;
            case 2:
                tempDiggerNormalValue = (dirtModifierPlusBase * 6);
                if (specialBoostActive)
                {
                    tempDiggerNormalMultiplier = tempDiggerNormalValue * 0.5;
                    tempDiggerNormalValue += tempDiggerNormalMultiplier;
                }
                break;
            case 3:
                tempDiggerNormalValue = (dirtModifierPlusBase * 11);
                if (specialBoostActive)
                {
                    tempDiggerNormalMultiplier = tempDiggerNormalValue * 0.5;
                    tempDiggerNormalValue += tempDiggerNormalMultiplier;
                }
                break;
            case 4:
                tempDiggerNormalValue = (dirtModifierPlusBase * 101);
                if (specialBoostActive)
                {
                    tempDiggerNormalMultiplier = tempDiggerNormalValue * 0.5;
                    tempDiggerNormalValue += tempDiggerNormalMultiplier;
                }
                break;
            case 5:
                tempDiggerNormalValue = (dirtModifierPlusBase * 501);
                if (specialBoostActive)
                {
                    tempDiggerNormalMultiplier = tempDiggerNormalValue * 0.5;
                    tempDiggerNormalValue += tempDiggerNormalMultiplier;
                }
                break;
        }
        return tempDiggerNormalValue;
    }

    double tempDiggerDirtNinety;
    double tempDiggerDirtValue;
    double tempDiggerDirtMultiplier;
    /// <summary>
    /// Prices the blocks of a digger strike above maxBlocks by simulation: autoDigAmount -
    /// maxBlocks blocks, each rolled as in getDiggerOffline, with currentSpecialBoost able to
    /// override the roll. Above 1000 blocks it rolls 1000 and scales the sum to the full count. It
    /// grants energy for rolled energy blocks and returns the sum without land or percentage
    /// bonuses, which autoDigMethod adds afterwards.
    /// </summary>
    double calculateOverNinety()
    {
        tempDiggerDirtNinety = 0;
        tempDiggerDirtValue = 0;
        int autoDigAmountLoop = (autoDigAmount - maxBlocks);
        // The foreman chance here comes from getForeman(), while getDiggerOffline and
        // getBlockValue read foremanPercentage.
        float foremanChance = currentGenerator.getForeman();
        tempDiggerDirtValue = 0;
        int energyBlockCount = 0;
        int tempDiggerExcessBlocks = 0;
        // tempDiggerExcessBlocks stays 0 unless the excess is above 1000, and the scaling below
        // only runs in that case.
        if (autoDigAmountLoop > 1000)
        {
            tempDiggerExcessBlocks = autoDigAmountLoop;
            autoDigAmountLoop = 1000;
        }

        for (int i = 1; i <= autoDigAmountLoop; i++)
        {
            tempDiggerDirtValue = 0;
            if (UnityEngine.Random.Range(0, 100) <= foremanChance)
            {
                int r = 0;
                bool c = false;
                if (UnityEngine.Random.Range(0, 100) >= (99 - coalPercentage) && !c)
                {
                    c = true;
                    r = 1;
                }
                if (UnityEngine.Random.Range(0, 100) >= (99 - copperPercentage) && !c)
                {
                    c = true;
                    r = 2;
                }
                if (UnityEngine.Random.Range(0, 100) >= (99 - silverPercentage) && !c)
                {
                    c = true;
                    r = 3;
                }
                if (UnityEngine.Random.Range(0, 100) >= (99 - (gnomePercentage + currentGenerator.gnomeDiamondPercentage)) && !c)
                {
                    c = true;
                    r = 5;
                }
                if (UnityEngine.Random.Range(0, 100) >= (99 - goldPercentage) && !c)
                {
                    c = true;
                    r = 4;
                }
                if (UnityEngine.Random.Range(0, 100) >= (99 - (diamondPercentage + currentGenerator.gnomeDiamondPercentage)) && !c)
                {
                    c = true;
                    r = 6;
                }
                if (currentRLM.energyBlock == 1 && UnityEngine.Random.Range(0, 100) >= (99.0f - currentGenerator.energyPercentage) && !c)
                {
                    c = true;
                    r = 8;
                }

                if (!c)
                {
                    r = 1;
                }


                // A non-zero currentSpecialBoost replaces the rolled ore, so even a coal roll is
                // worth 101 times at level 4. A rolled gnome raises gnomeCount only when no
                // special boost is active.
                switch (currentSpecialBoost)
                {
                    case 0:
                        switch (r)
                        {
                            case 0:
                                tempDiggerDirtValue = dirtModifierPlusBase;
                                break;
                            case 1:
                                tempDiggerDirtValue = (dirtModifierPlusBase * 2);
                                if (specialBoostActive)
                                {
                                    tempDiggerDirtMultiplier = tempDiggerDirtValue * 0.5;
                                    tempDiggerDirtValue += tempDiggerDirtMultiplier;
                                }
                                break;
                            case 2:
                                tempDiggerDirtValue = (dirtModifierPlusBase * 4);
                                if (specialBoostActive)
                                {
                                    tempDiggerDirtMultiplier = tempDiggerDirtValue * 0.5;
                                    tempDiggerDirtValue += tempDiggerDirtMultiplier;
                                }
                                break;
                            case 3:
                                tempDiggerDirtValue = (dirtModifierPlusBase * 6);
                                if (specialBoostActive)
                                {
                                    tempDiggerDirtMultiplier = tempDiggerDirtValue * 0.5;
                                    tempDiggerDirtValue += tempDiggerDirtMultiplier;
                                }
                                break;
                            case 4:
                                tempDiggerDirtValue = (dirtModifierPlusBase * 11);
                                if (specialBoostActive)
                                {
                                    tempDiggerDirtMultiplier = tempDiggerDirtValue * 0.5;
                                    tempDiggerDirtValue += tempDiggerDirtMultiplier;
                                }
                                break;
                            case 5:
                                addGnomes(1);
                                tempDiggerDirtValue = dirtModifierPlusBase;
                                if (specialBoostActive)
                                {
                                    tempDiggerDirtMultiplier = tempDiggerDirtValue * 0.5;
                                    tempDiggerDirtValue += tempDiggerDirtMultiplier;
                                }
                                break;
                            case 6:
                                tempDiggerDirtValue = (dirtModifierPlusBase * 101);
                                if (specialBoostActive)
                                {
                                    tempDiggerDirtMultiplier = tempDiggerDirtValue * 0.5;
                                    tempDiggerDirtValue += tempDiggerDirtMultiplier;
                                }
                                break;
                            case 8:
                                tempDiggerDirtValue = (dirtModifierPlusBase * 51);
                                if (specialBoostActive)
                                {
                                    tempDiggerDirtMultiplier = tempDiggerDirtValue * 0.5;
                                    tempDiggerDirtValue += tempDiggerDirtMultiplier;
                                }
                                energyBlockCount += 1;
                                break;
                        }
                        break;
                    case 1:
                        tempDiggerDirtValue = (dirtModifierPlusBase * 4);
                        if (specialBoostActive)
                        {
                            tempDiggerDirtMultiplier = tempDiggerDirtValue * 0.5;
                            tempDiggerDirtValue += tempDiggerDirtMultiplier;
                        }
                        break;
                    case 2:
                        tempDiggerDirtValue = (dirtModifierPlusBase * 6);
                        if (specialBoostActive)
                        {
                            tempDiggerDirtMultiplier = tempDiggerDirtValue * 0.5;
                            tempDiggerDirtValue += tempDiggerDirtMultiplier;
                        }
                        break;
                    case 3:
                        tempDiggerDirtValue = (dirtModifierPlusBase * 11);
                        if (specialBoostActive)
                        {
                            tempDiggerDirtMultiplier = tempDiggerDirtValue * 0.5;
                            tempDiggerDirtValue += tempDiggerDirtMultiplier;
                        }
                        break;
                    case 4:
                        tempDiggerDirtValue = (dirtModifierPlusBase * 101);
                        if (specialBoostActive)
                        {
                            tempDiggerDirtMultiplier = tempDiggerDirtValue * 0.5;
                            tempDiggerDirtValue += tempDiggerDirtMultiplier;
                        }
                        break;
                    case 5:
                        tempDiggerDirtValue = (dirtModifierPlusBase * 501);
                        if (specialBoostActive)
                        {
                            tempDiggerDirtMultiplier = tempDiggerDirtValue * 0.5;
                            tempDiggerDirtValue += tempDiggerDirtMultiplier;
                        }
                        break;
                }
            }
            else
            {
                // The foreman roll failed, so this is one plain block. The value is reset at the
                // top of each step, so += here has the same effect as =.
                tempDiggerDirtValue += (dirtModifierPlusBase);
            }
            tempDiggerDirtNinety += tempDiggerDirtValue;
        }

        // Average over the 1000 rolled blocks times the full excess, so a sum of 4000 with an
        // excess of 2500 gives 10000.
        if (tempDiggerExcessBlocks > 1000)
        {
            tempDiggerDirtNinety /= 1000;
            tempDiggerDirtNinety = tempDiggerDirtNinety * tempDiggerExcessBlocks;
        }

        // Energy is granted for the energy blocks among the rolled blocks only, not for the scaled
        // remainder.
        currentEC.addEnergyToTap(energyFromBlock * energyBlockCount, true);

        return tempDiggerDirtNinety;
    }

    /// <summary>
    /// Same simulation as calculateOverNinety, for a block count passed in. An amount of 2500 rolls
    /// 1000 blocks and scales the sum by 2.5. Zero or negative amounts return 0.
    /// </summary>
    public double calculateOverNinetyLaser(int amount)
    {
        tempLaserDirtNinety = 0;
        tempLaserDirt = 0;
        int laserAmount = amount;
        float foremanChance = currentGenerator.getForeman();
        tempLaserDirtMultiplier = 0;
        int energyBlockCount = 0;

        if (laserAmount > 1000)
        {
            laserAmount = 1000;
        }

        for (int i = 1; i <= laserAmount; i++)
        {
            tempLaserDirtMultiplier = 0;
            if (UnityEngine.Random.Range(0, 100) <= foremanChance)
            {
                int r = 0;
                bool c = false;
                if (UnityEngine.Random.Range(0, 100) >= (99 - coalPercentage) && !c)
                {
                    c = true;
                    r = 1;
                }
                if (UnityEngine.Random.Range(0, 100) >= (99 - copperPercentage) && !c)
                {
                    c = true;
                    r = 2;
                }
                if (UnityEngine.Random.Range(0, 100) >= (99 - silverPercentage) && !c)
                {
                    c = true;
                    r = 3;
                }
                if (UnityEngine.Random.Range(0, 100) >= (99 - (gnomePercentage + currentGenerator.gnomeDiamondPercentage)) && !c)
                {
                    c = true;
                    r = 5;
                }
                if (UnityEngine.Random.Range(0, 100) >= (99 - goldPercentage) && !c)
                {
                    c = true;
                    r = 4;
                }
                if (UnityEngine.Random.Range(0, 100) >= (99 - (diamondPercentage + currentGenerator.gnomeDiamondPercentage)) && !c)
                {
                    c = true;
                    r = 6;
                }

                if (currentRLM.energyBlock == 1 && UnityEngine.Random.Range(0, 100) >= (99.0f - currentGenerator.energyPercentage) && !c)
                {
                    c = true;
                    r = 8;
                }

                if (!c)
                {
                    r = 1;
                }


                switch (currentSpecialBoost)
                {
                    case 0:
                        switch (r)
                        {
                            case 0:
                                tempLaserDirt = dirtModifierPlusBase;
                                break;
                            case 1:
                                tempLaserDirt = (dirtModifierPlusBase * 2);
                                if (specialBoostActive)
                                {
                                    tempLaserDirtMultiplier = tempLaserDirt * 0.5;
                                    tempLaserDirt += tempLaserDirtMultiplier;
                                }
                                break;
                            case 2:
                                tempLaserDirt = (dirtModifierPlusBase * 4);
                                if (specialBoostActive)
                                {
                                    tempLaserDirtMultiplier = tempLaserDirt * 0.5;
                                    tempLaserDirt += tempLaserDirtMultiplier;
                                }
                                break;
                            case 3:
                                tempLaserDirt = (dirtModifierPlusBase * 6);
                                if (specialBoostActive)
                                {
                                    tempLaserDirtMultiplier = tempLaserDirt * 0.5;
                                    tempLaserDirt += tempLaserDirtMultiplier;
                                }
                                break;
                            case 4:
                                tempLaserDirt = (dirtModifierPlusBase * 11);
                                if (specialBoostActive)
                                {
                                    tempLaserDirtMultiplier = tempLaserDirt * 0.5;
                                    tempLaserDirt += tempLaserDirtMultiplier;
                                }
                                break;
                            case 5:
                                addGnomes(1);
                                tempLaserDirt = dirtModifierPlusBase;
                                if (specialBoostActive)
                                {
                                    tempLaserDirtMultiplier = tempLaserDirt * 0.5;
                                    tempLaserDirt += tempLaserDirtMultiplier;
                                }
                                break;
                            case 6:
                                tempLaserDirt = (dirtModifierPlusBase * 101);
                                if (specialBoostActive)
                                {
                                    tempLaserDirtMultiplier = tempLaserDirt * 0.5;
                                    tempLaserDirt += tempLaserDirtMultiplier;
                                }
                                break;
                            case 8:
                                tempLaserDirt = (dirtModifierPlusBase * 51);
                                if (specialBoostActive)
                                {
                                    tempLaserDirtMultiplier = tempLaserDirt * 0.5;
                                    tempLaserDirt += tempLaserDirtMultiplier;
                                }
                                energyBlockCount += 1;
                                break;
                        }
                        break;
                    case 1:
                        tempLaserDirt = (dirtModifierPlusBase * 4);
                        if (specialBoostActive)
                        {
                            tempLaserDirtMultiplier = tempLaserDirt * 0.5;
                            tempLaserDirt += tempLaserDirtMultiplier;
                        }
                        break;
                    case 2:
                        tempLaserDirt = (dirtModifierPlusBase * 6);
                        if (specialBoostActive)
                        {
                            tempLaserDirtMultiplier = tempLaserDirt * 0.5;
                            tempLaserDirt += tempLaserDirtMultiplier;
                        }
                        break;
                    case 3:
                        tempLaserDirt = (dirtModifierPlusBase * 11);
                        if (specialBoostActive)
                        {
                            tempLaserDirtMultiplier = tempLaserDirt * 0.5;
                            tempLaserDirt += tempLaserDirtMultiplier;
                        }
                        break;
                    case 4:
                        tempLaserDirt = (dirtModifierPlusBase * 101);
                        if (specialBoostActive)
                        {
                            tempLaserDirtMultiplier = tempLaserDirt * 0.5;
                            tempLaserDirt += tempLaserDirtMultiplier;
                        }
                        break;
                    case 5:
                        tempLaserDirt = (dirtModifierPlusBase * 501);
                        if (specialBoostActive)
                        {
                            tempLaserDirtMultiplier = tempLaserDirt * 0.5;
                            tempLaserDirt += tempLaserDirtMultiplier;
                        }
                        break;
                }
            }
            else
            {
                tempLaserDirt = (dirtModifierPlusBase);
            }
            tempLaserDirtNinety += tempLaserDirt;
        }

        // Scales by amount / laserAmount, which here is amount / 1000.
        if (amount > 1000)
        {
            tempLaserDirtNinety = (tempLaserDirtNinety / laserAmount) * amount;
        }

        currentEC.addEnergyToTap(energyFromBlock * energyBlockCount, true);

        return tempLaserDirtNinety;
    }
    #endregion
    /// <summary>
    /// Scratch values for calculateOverNinetyLaser, reset at the start of each call.
    /// </summary>
    double tempLaserDirtNinety;
    double tempLaserDirt;
    double tempLaserDirtMultiplier;

    double tempGnomeDirtValue;
    double tempGnomeDirtMultiplier;
    double tempGnomeOverallPercentage;
    double tempGnomeRefineryPercentage;
    double tempGnomeTapPercentage;
    double tempGnomeLandValue;
    double tempGnomeToAdd;
    /// <summary>
    /// Prices a block that a gnome brings back, by block type. It uses the same multiples as the
    /// ground, then adds the land, refinery and overall bonuses, the chance gnome boost, the tap
    /// multiplier and doubleDirt. No digger or tap percentage is added here.
    /// </summary>
    public double getGnomeDirt(int block)
    {
        tempGnomeDirtValue = 0;
        tempGnomeDirtMultiplier = 0;

        switch (block)
        {
            case 0:
                tempGnomeDirtValue = dirtModifierPlusBase;
                break;
            case 1:
                tempGnomeDirtValue = (dirtModifierPlusBase * 2);
                if (specialBoostActive)
                {
                    tempGnomeDirtMultiplier = tempGnomeDirtValue * 0.5;
                    tempGnomeDirtValue += tempGnomeDirtMultiplier;
                }
                break;
            case 2:
                tempGnomeDirtValue = (dirtModifierPlusBase * 4);
                if (specialBoostActive)
                {
                    tempGnomeDirtMultiplier = tempGnomeDirtValue * 0.5;
                    tempGnomeDirtValue += tempGnomeDirtMultiplier;
                }
                break;
            case 3:
                tempGnomeDirtValue = (dirtModifierPlusBase * 6);
                if (specialBoostActive)
                {
                    tempGnomeDirtMultiplier = tempGnomeDirtValue * 0.5;
                    tempGnomeDirtValue += tempGnomeDirtMultiplier;
                }
                break;
            case 4:
                tempGnomeDirtValue = (dirtModifierPlusBase * 11);
                if (specialBoostActive)
                {
                    tempGnomeDirtMultiplier = tempGnomeDirtValue * 0.5;
                    tempGnomeDirtValue += tempGnomeDirtMultiplier;
                }
                break;
            case 6:
                tempGnomeDirtValue = (dirtModifierPlusBase * 101);
                if (specialBoostActive)
                {
                    tempGnomeDirtMultiplier = tempGnomeDirtValue * 0.5;
                    tempGnomeDirtValue += tempGnomeDirtMultiplier;
                }
                break;
        }

        if(landDirtModifier > 0)
        {
            tempGnomeLandValue = tempGnomeDirtValue * landDirtModifier;
            tempGnomeDirtValue += tempGnomeLandValue;
        }

        // The refinery and overall bonuses are figured before the gnome boost roll, so they apply
        // to the value without the tenfold extra. A value of 100 with refinery 1.2 and a boost hit
        // gives 100 + 1000 + 20 = 1120.
        tempGnomeRefineryPercentage = tempGnomeDirtValue * (refineryPercentage - 1);
        tempGnomeOverallPercentage = tempGnomeDirtValue * (overallPercentage - 1);

        // An integer roll above 89 passes on 90 to 99, which is 10 of 100. The extra is ten times
        // the value, so a hit gives eleven times the value.
        if (gnomeBoostActive)
        {
            if (UnityEngine.Random.Range(0, 100) > 89)
            {
                tempGnomeToAdd = tempGnomeDirtValue * 10;
                tempGnomeDirtValue += tempGnomeToAdd;
            }
        }

        tempGnomeDirtValue += tempGnomeRefineryPercentage;
        tempGnomeDirtValue += tempGnomeOverallPercentage;

        // tapMultiplierValue is 0 outside a tap streak, so this adds nothing then.
        tempGnomeTapPercentage = tempGnomeDirtValue * tapMultiplierValue;

        tempGnomeDirtValue += tempGnomeTapPercentage;

        if (doubleDirt)
        {
            tempGnomeDirtValue *= 2;
        }
        return tempGnomeDirtValue;
    }



    #region MULTITAP
    double tempBlockValue;
    double tempBlockValueMultiplier;
    double tempBlockValueOverall;
    long tempBlockValueExcessBlockCount;
    double tempBlockValueExtraDirt;
    double tempBlockValueOverallPercentage;
    double tempBlockValueLand;
    /// <summary>
    /// Prices a multi-block tap of amount blocks by rolling each block, without touching the ground
    /// or gnomeCount. It adds the land bonus and the overall percentage only, grants energy for
    /// rolled energy blocks and returns the total. Above 1000 blocks, it rolls 1000 and adds the
    /// average for the rest.
    /// </summary>
    public double getBlockValue(long amount)
    {
        // Marks that one ore roll has already been taken for the current block. It is cleared at
        // the end of each block. Gnome rolls are not part of this sequence.
        bool oreRolled = false;
        tempBlockValue = 0;
        tempBlockValueMultiplier = 0;
        tempBlockValueOverall = 0;
        tempBlockValueExcessBlockCount = 0;

        int energyBlockCount = 0;

        // Above 1000, the loop runs 1000 times, and the remaining blocks are added from the
        // average after the bonuses.
        if (amount > 1000)
        {
            for (int i = 0; i < 1000; i++)
            {
                // The checks here run coal, copper, silver, gold, diamond and then energy; this
                // sequence has no gnome check.
                if (UnityEngine.Random.Range(0, 100) <= currentGenerator.foremanPercentage)
                {
                    if (UnityEngine.Random.Range(0, 100) >= (99 - coalPercentage) && !oreRolled)
                    {
                        oreRolled = true;
                        tempBlockValue = (dirtModifierPlusBase * 2);
                        if (specialBoostActive)
                        {
                            tempBlockValueMultiplier = tempBlockValue * 0.5;
                            tempBlockValue += tempBlockValueMultiplier;
                        }
                    }
                    if (UnityEngine.Random.Range(0, 100) >= (99 - copperPercentage) && !oreRolled)
                    {
                        oreRolled = true;
                        tempBlockValue = (dirtModifierPlusBase * 4);
                        if (specialBoostActive)
                        {
                            tempBlockValueMultiplier = tempBlockValue * 0.5;
                            tempBlockValue += tempBlockValueMultiplier;
                        }
                    }
                    if (UnityEngine.Random.Range(0, 100) >= (99 - silverPercentage) && !oreRolled)
                    {
                        oreRolled = true;
                        tempBlockValue = (dirtModifierPlusBase * 6);
                        if (specialBoostActive)
                        {
                            tempBlockValueMultiplier = tempBlockValue * 0.5;
                            tempBlockValue += tempBlockValueMultiplier;
                        }
                    }
                    if (UnityEngine.Random.Range(0, 100) >= (99 - goldPercentage) && !oreRolled)
                    {
                        oreRolled = true;
                        tempBlockValue = (dirtModifierPlusBase * 11);
                        if (specialBoostActive)
                        {
                            tempBlockValueMultiplier = tempBlockValue * 0.5;
                            tempBlockValue += tempBlockValueMultiplier;
                        }
                    }
                    if (UnityEngine.Random.Range(0, 100) >= (99 - (diamondPercentage + currentGenerator.gnomeDiamondPercentage)) && !oreRolled)
                    {
                        oreRolled = true;
                        tempBlockValue = (dirtModifierPlusBase * 101);
                        if (specialBoostActive)
                        {
                            tempBlockValueMultiplier = tempBlockValue * 0.5;
                            tempBlockValue += tempBlockValueMultiplier;
                        }
                    }
                    if (currentRLM.energyBlock == 1 && UnityEngine.Random.Range(0, 100) >= (99.0f - currentGenerator.energyPercentage) && !oreRolled)
                    {
                        oreRolled = true;
                        tempBlockValue = (dirtModifierPlusBase * 51);
                        if (specialBoostActive)
                        {
                            tempBlockValueMultiplier = tempBlockValue * 0.5;
                            tempBlockValue += tempBlockValueMultiplier;
                        }
                        energyBlockCount += 1;
                    }
                    // When every roll fails, the block falls back to coal, as on the ground.
                    if (!oreRolled)
                    {
                        tempBlockValue = (dirtModifierPlusBase * 2);
                        if (specialBoostActive)
                        {
                            tempBlockValueMultiplier = tempBlockValue * 0.5;
                            tempBlockValue += tempBlockValueMultiplier;
                        }
                    }
                    oreRolled = false;
                }
                else
                {
                    // The foreman roll failed, so the block is priced as one plain block.
                    tempBlockValue = (dirtModifierPlusBase);
                }
                tempBlockValueOverall += tempBlockValue;
            }

            // The overall bonus is taken from the sum before the land bonus is added, so the two
            // add instead of multiplying: a sum of 100 with land 0.5 and overall 1.2 gives 100 +
            // 50 + 20 = 170.
            tempBlockValueOverallPercentage = tempBlockValueOverall * (overallPercentage - 1);
            if (landDirtModifier > 0)
            {
                tempBlockValueLand = tempBlockValueOverall * landDirtModifier;
                tempBlockValueOverall += tempBlockValueLand;
            }
            tempBlockValueOverall += tempBlockValueOverallPercentage;
            // Each extra block gets the average raised value of the 1000 rolled. A total of 5000
            // with an amount of 3000 adds 5 × 2000 = 10000.
            tempBlockValueExcessBlockCount = amount - 1000;
            tempBlockValueExtraDirt = (tempBlockValueOverall / 1000) * (tempBlockValueExcessBlockCount);
            tempBlockValueOverall += tempBlockValueExtraDirt;

            // Energy is granted only for the energy blocks among the 1000 rolled.
            currentEC.addEnergyToTap(energyFromBlock * energyBlockCount, true);
        }
        else
        {
            // An amount of 0 or less skips the loop and returns 0.
            for (int i = 0; i < amount; i++)
            {
                if (UnityEngine.Random.Range(0, 100) <= currentGenerator.foremanPercentage)
                {
                    if (UnityEngine.Random.Range(0, 100) >= (99 - coalPercentage) && !oreRolled)
                    {
                        oreRolled = true;
                        tempBlockValue = (dirtModifierPlusBase * 2);
                        if (specialBoostActive)
                        {
                            tempBlockValueMultiplier = tempBlockValue * 0.5;
                            tempBlockValue += tempBlockValueMultiplier;
                        }
                    }
                    if (UnityEngine.Random.Range(0, 100) >= (99 - copperPercentage) && !oreRolled)
                    {
                        oreRolled = true;
                        tempBlockValue = (dirtModifierPlusBase * 4);
                        if (specialBoostActive)
                        {
                            tempBlockValueMultiplier = tempBlockValue * 0.5;
                            tempBlockValue += tempBlockValueMultiplier;
                        }
                    }
                    if (UnityEngine.Random.Range(0, 100) >= (99 - silverPercentage) && !oreRolled)
                    {
                        oreRolled = true;
                        tempBlockValue = (dirtModifierPlusBase * 6);
                        if (specialBoostActive)
                        {
                            tempBlockValueMultiplier = tempBlockValue * 0.5;
                            tempBlockValue += tempBlockValueMultiplier;
                        }
                    }
                    if (UnityEngine.Random.Range(0, 100) >= (99 - goldPercentage) && !oreRolled)
                    {
                        oreRolled = true;
                        tempBlockValue = (dirtModifierPlusBase * 11);
                        if (specialBoostActive)
                        {
                            tempBlockValueMultiplier = tempBlockValue * 0.5;
                            tempBlockValue += tempBlockValueMultiplier;
                        }
                    }
                    if (UnityEngine.Random.Range(0, 100) >= (99 - (diamondPercentage + currentGenerator.gnomeDiamondPercentage)) && !oreRolled)
                    {
                        oreRolled = true;
                        tempBlockValue = (dirtModifierPlusBase * 101);
                        if (specialBoostActive)
                        {
                            tempBlockValueMultiplier = tempBlockValue * 0.5;
                            tempBlockValue += tempBlockValueMultiplier;
                        }
                    }
                    if (currentRLM.energyBlock == 1 && UnityEngine.Random.Range(0, 100) >= (99.0f - currentGenerator.energyPercentage) && !oreRolled)
                    {
                        oreRolled = true;
                        tempBlockValue = (dirtModifierPlusBase * 51);
                        if (specialBoostActive)
                        {
                            tempBlockValueMultiplier = tempBlockValue * 0.5;
                            tempBlockValue += tempBlockValueMultiplier;
                        }
                        energyBlockCount += 1;
                    }
                    // When every roll fails, the block falls back to coal, as on the ground.
                    if (!oreRolled)
                    {
                        tempBlockValue = (dirtModifierPlusBase * 2);
                        if (specialBoostActive)
                        {
                            tempBlockValueMultiplier = tempBlockValue * 0.5;
                            tempBlockValue += tempBlockValueMultiplier;
                        }
                    }
                    oreRolled = false;
                }
                else
                {
                    tempBlockValue = (dirtModifierPlusBase);
                }
                tempBlockValueOverall += tempBlockValue;
            }

            tempBlockValueOverallPercentage = tempBlockValueOverall * (overallPercentage - 1);
            if (landDirtModifier > 0)
            {
                tempBlockValueLand = tempBlockValueOverall * landDirtModifier;
                tempBlockValueOverall += tempBlockValueLand;
            }
            tempBlockValueOverall += tempBlockValueOverallPercentage;

            currentEC.addEnergyToTap(energyFromBlock * energyBlockCount, true);
        }
        return tempBlockValueOverall;
    }
    #endregion

    #region TAP
    /// <summary>
    /// Scratch values for mineBlock, all cleared at the start of each tap.
    /// </summary>
    double tapTempDirt;
    double tapTempTapPercentage;
    double tapTempRefineryPercentage;
    double tapTempOverallPercentage;
    double tapTempTapMultiplier;
    double tapTempItem;
    double tapTempLandModifier;
    /// <summary>
    /// Handles one tap in the mining area. It counts the tap, then mines by the tier that click1
    /// and click2 pick. For each mined batch it applies, in order, the land bonus, the tap,
    /// refinery and overall percentages, doubleDirt, the tap streak multiplier and the item bonus.
    /// The gain goes to overallDirt, the progress bar, dirt, the tap effect pool and the
    /// announcement, and the method ends by checking dirt and block achievements.
    /// </summary>
    void mineBlock()
    {
        doCharacterAnim();

        // Every tap counts and is written to the save, whether or not it completes a block.
        tapCount += 1;
        currentSaveLoad.currentSaveDirtTwo.tapCount = tapCount;
        setTapCount();

        tapTempDirt = 0;
        tapTempTapPercentage = 0;
        tapTempRefineryPercentage = 0;
        tapTempOverallPercentage = 0;
        tapTempTapMultiplier = 0;
        tapTempItem = 0;
        tapTempLandModifier = 0;

        if (!(click1) && !(click2))
        {
            // Tier 1: the third tap mines one block and resets the counter.
            currentBlockProgress += 1;
            if (currentBlockProgress == 3)
            {
                currentBlockProgress = 0;
                tapTempDirt = getTappedDirt();
                deleteBlock();

                // Worked chain: a block of 10 on land 1 becomes 15. With tap 1.1, refinery 1.2 and
                // overall 1 it gains 1.5 + 3 + 0 to 19.5. doubleDirt makes 39, a multiplier of 0.4
                // makes 54.6, and increasedTappedDirt 10 makes 60.06.
                if (landDirtModifier > 0)
                {
                    tapTempLandModifier = tapTempDirt * landDirtModifier;
                    tapTempDirt += tapTempLandModifier;
                }


                // The three percentages are taken from the same land-raised value, so tap 1.1 and
                // refinery 1.2 together give 1.3 times, not 1.32.
                tapTempTapPercentage = tapTempDirt * (tapPercentage - 1);
                tapTempRefineryPercentage = tapTempDirt * (refineryPercentage - 1);
                tapTempOverallPercentage = tapTempDirt * (overallPercentage - 1);

                tapTempDirt += tapTempTapPercentage;
                tapTempDirt += tapTempRefineryPercentage;
                tapTempDirt += tapTempOverallPercentage;

                // Doubling comes before the streak multiplier and the item bonus, so both of those
                // apply to the doubled value.
                if (doubleDirt)
                {
                    tapTempDirt *= 2;
                }

                // tapMultiplierValue is 0 outside a streak, so this adds nothing then.
                tapTempTapMultiplier = tapTempDirt * tapMultiplierValue;

                tapTempDirt += tapTempTapMultiplier;

                // The item bonus is applied last, so 10 adds 10 percent of everything before it.
                if (increasedTappedDirt != 0)
                {
                    tapTempItem = tapTempDirt * (increasedTappedDirt / 100.0f);
                    tapTempDirt += tapTempItem;
                }

                // overallDirt is raised and the bar updated before dirt is raised. A land change
                // here sets landDirtModifier for later taps, not for this one.
                overallDirt += tapTempDirt;
                UpdateProgressBar();
                dirt += tapTempDirt;

                // While the tap effect is running, the same gain is also passed to its pool.
                if (currentTE.tapEffectActive)
                {
                    currentTE.addDirtToPool(tapTempDirt);
                }

                setDirtText(true);
                announceDiggerDirt(tapTempDirt);
                currentCC.checkContracts(Contract_Controller.contractType.mine_Blocks, 1);
            }
        }
        else if (click1 && !(click2))
        {
            // Tier 2: every second tap mines one block, with the same pricing chain as tier 1.
            currentBlockProgress += 1;
            if (currentBlockProgress == 2)
            {
                currentBlockProgress = 0;
                tapTempDirt = getTappedDirt();
                deleteBlock();

                if (landDirtModifier > 0)
                {
                    tapTempLandModifier = tapTempDirt * landDirtModifier;
                    tapTempDirt += tapTempLandModifier;
                }

                tapTempTapPercentage = tapTempDirt * (tapPercentage - 1);
                tapTempRefineryPercentage = tapTempDirt * (refineryPercentage - 1);
                tapTempOverallPercentage = tapTempDirt * (overallPercentage - 1);

                tapTempDirt += tapTempTapPercentage;
                tapTempDirt += tapTempRefineryPercentage;
                tapTempDirt += tapTempOverallPercentage;

                if (doubleDirt)
                {
                    tapTempDirt *= 2;
                }

                tapTempTapMultiplier = tapTempDirt * tapMultiplierValue;

                tapTempDirt += tapTempTapMultiplier;

                if (increasedTappedDirt != 0)
                {
                    tapTempItem = tapTempDirt * (increasedTappedDirt / 100.0f);
                    tapTempDirt += tapTempItem;
                }

                overallDirt += tapTempDirt;
                UpdateProgressBar();
                dirt += tapTempDirt;

                if (currentTE.tapEffectActive)
                {
                    currentTE.addDirtToPool(tapTempDirt);
                }

                setDirtText(true);
                announceDiggerDirt(tapTempDirt);
                currentCC.checkContracts(Contract_Controller.contractType.mine_Blocks, 1);
            }
        }
        else if (click1 && click2)
        {
            // Tier 3: one tap mines clickModifier blocks, up to maxBlocks of them on the ground.
            if (clickModifier <= maxBlocks)
            {
                for (int i = 0; i < clickModifier; i++)
                {
                    
                    // Each block is priced before deleteBlock moves currentGroundProgress on.
                    tapTempDirt += getTappedDirt();
                    deleteBlock();
                }
                // Energy from energy blocks met on the ground in this tap is granted here, and the
                // shared counter is cleared.
                currentEC.addEnergyToTap(energyFromBlock * energyBlockCountDiggerTap, true);
                energyBlockCountDiggerTap = 0;

                if (landDirtModifier > 0)
                {
                    tapTempLandModifier = tapTempDirt * landDirtModifier;
                    tapTempDirt += tapTempLandModifier;
                }

                tapTempTapPercentage = tapTempDirt * (tapPercentage - 1);
                tapTempRefineryPercentage = tapTempDirt * (refineryPercentage - 1);
                tapTempOverallPercentage = tapTempDirt * (overallPercentage - 1);

                tapTempDirt += tapTempTapPercentage;
                tapTempDirt += tapTempRefineryPercentage;
                tapTempDirt += tapTempOverallPercentage;

                if (doubleDirt)
                {
                    tapTempDirt *= 2;
                }

                tapTempTapMultiplier = tapTempDirt * tapMultiplierValue;

                tapTempDirt += tapTempTapMultiplier;

                if (increasedTappedDirt != 0)
                {
                    tapTempItem = tapTempDirt * (increasedTappedDirt / 100.0f);
                    tapTempDirt += tapTempItem;
                }

                overallDirt += tapTempDirt;
                UpdateProgressBar();
                dirt += tapTempDirt;

                if (currentTE.tapEffectActive)
                {
                    currentTE.addDirtToPool(tapTempDirt);
                }

                setDirtText(true);
                announceDiggerDirt(tapTempDirt);
                currentCC.checkContracts(Contract_Controller.contractType.mine_Blocks, clickModifier);
            }
            else
            {
                // Above the cap, maxBlocks blocks come from the ground and the excess is simulated
                // and only counted in overallBlocks. clickModifier 200 with maxBlocks 132
                // simulates 68.
                for (int i = 0; i < (maxBlocks); i++)
                {
                    
                    tapTempDirt += getTappedDirt();
                    deleteBlock();
                }
                currentEC.addEnergyToTap(energyFromBlock * energyBlockCountDiggerTap, true);
                energyBlockCountDiggerTap = 0;

                // The simulated excess is added before the bonuses, so it goes through the same
                // land, percentage and multiplier chain as the ground blocks.
                tapTempNinety = getTappedDirtOverNinety();
                tapTempDirt += tapTempNinety;
                overallBlocks += (clickModifier - maxBlocks);
                setOverallBlocks();

                if (landDirtModifier > 0)
                {
                    tapTempLandModifier = tapTempDirt * landDirtModifier;
                    tapTempDirt += tapTempLandModifier;
                }

                tapTempTapPercentage = tapTempDirt * (tapPercentage - 1);
                tapTempRefineryPercentage = tapTempDirt * (refineryPercentage - 1);
                tapTempOverallPercentage = tapTempDirt * (overallPercentage - 1);

                tapTempDirt += tapTempTapPercentage;
                tapTempDirt += tapTempRefineryPercentage;
                tapTempDirt += tapTempOverallPercentage;

                if (doubleDirt)
                {
                    tapTempDirt *= 2;
                }

                tapTempTapMultiplier = tapTempDirt * tapMultiplierValue;

                tapTempDirt += tapTempTapMultiplier;

                if (increasedTappedDirt != 0)
                {
                    tapTempItem = tapTempDirt * (increasedTappedDirt / 100.0f);
                    tapTempDirt += tapTempItem;
                }

                overallDirt += tapTempDirt;
                UpdateProgressBar();
                dirt += tapTempDirt;

                if (currentTE.tapEffectActive)
                {
                    currentTE.addDirtToPool(tapTempDirt);
                }

                setDirtText(true);
                announceDiggerDirt(tapTempDirt);
                currentCC.checkContracts(Contract_Controller.contractType.mine_Blocks, clickModifier);
            }
        }
        // Checked after every tap, including taps that did not complete a block.
        currentAC.checkDirtCount(overallDirt, false);
        currentAC.checkBlockCount(overallBlocks, false);
    }

    double tapTempBlock;
    double tapTempBlockMultiplier;
    /// <summary>
    /// Prices one ground block for a tap, using the same table and the same gnome and energy side
    /// effects as getDirtAmountDigger. It reads the block at currentGroundProgress, so it runs
    /// before deleteBlock.
    /// </summary>
    double getTappedDirt()
    {
        tapTempBlock = 0;
        tapTempBlockMultiplier = 0;
        switch (currentSpecialBoost)
        {
            case 0:
                switch (currentGround[currentGroundProgress].currentType)
                {
                    case 0:
                        tapTempBlock = dirtModifierPlusBase;
                        break;
                    case 1:
                        tapTempBlock = dirtModifierPlusBase * 2;
                        if (specialBoostActive)
                        {
                            tapTempBlockMultiplier = tapTempBlock * 0.5;
                            tapTempBlock += tapTempBlockMultiplier;
                        }
                        break;
                    case 2:
                        tapTempBlock = dirtModifierPlusBase * 4;
                        if (specialBoostActive)
                        {
                            tapTempBlockMultiplier = tapTempBlock * 0.5;
                            tapTempBlock += tapTempBlockMultiplier;
                        }
                        break;
                    case 3:
                        tapTempBlock = dirtModifierPlusBase * 6;
                        if (specialBoostActive)
                        {
                            tapTempBlockMultiplier = tapTempBlock * 0.5;
                            tapTempBlock += tapTempBlockMultiplier;
                        }
                        break;
                    case 4:
                        tapTempBlock = dirtModifierPlusBase * 11;
                        if (specialBoostActive)
                        {
                            tapTempBlockMultiplier = tapTempBlock * 0.5;
                            tapTempBlock += tapTempBlockMultiplier;
                        }
                        break;
                    case 5:
                        addGnomes(1);
                        tapTempBlock = dirtModifierPlusBase;
                        if (specialBoostActive)
                        {
                            tapTempBlockMultiplier = tapTempBlock * 0.5;
                            tapTempBlock += tapTempBlockMultiplier;
                        }
                        break;
                    case 6:
                        tapTempBlock = dirtModifierPlusBase * 101;
                        if (specialBoostActive)
                        {
                            tapTempBlockMultiplier = tapTempBlock * 0.5;
                            tapTempBlock += tapTempBlockMultiplier;
                        }
                        break;
                    case 8:
                        tapTempBlock = dirtModifierPlusBase * 51;
                        if (specialBoostActive)
                        {
                            tapTempBlockMultiplier = tapTempBlock * 0.5;
                            tapTempBlock += tapTempBlockMultiplier;
                        }
                        energyBlockCountDiggerTap++;
                        break;
                }
                break;
            // A special boost from 1 to 5 ignores the ground type and gives 4, 6, 11, 101 or 501
            // times dirtModifierPlusBase.
            case 1:
                tapTempBlock = dirtModifierPlusBase * 4;
                if (specialBoostActive)
                {
                    tapTempBlockMultiplier = tapTempBlock * 0.5;
                    tapTempBlock += tapTempBlockMultiplier;
                }
                break;
            case 2:
                tapTempBlock = dirtModifierPlusBase * 6;
                if (specialBoostActive)
                {
                    tapTempBlockMultiplier = tapTempBlock * 0.5;
                    tapTempBlock += tapTempBlockMultiplier;
                }
                break;
            case 3:
                tapTempBlock = dirtModifierPlusBase * 11;
                if (specialBoostActive)
                {
                    tapTempBlockMultiplier = tapTempBlock * 0.5;
                    tapTempBlock += tapTempBlockMultiplier;
                }
                break;
            case 4:
                tapTempBlock = dirtModifierPlusBase * 101;
                if (specialBoostActive)
                {
                    tapTempBlockMultiplier = tapTempBlock * 0.5;
                    tapTempBlock += tapTempBlockMultiplier;
                }
                break;
            case 5:
                tapTempBlock = dirtModifierPlusBase * 501;
                if (specialBoostActive)
                {
                    tapTempBlockMultiplier = tapTempBlock * 0.5;
                    tapTempBlock += tapTempBlockMultiplier;
                }
                break;
        }
        return tapTempBlock;
    }

    double tapTempNinety;
    double tapTempOverNineteyCalc;
    double tapTempOverNineteyCalcProgressive;
    double tapTempOverNineteyCalcMultiplier;
    /// <summary>
    /// Prices the blocks of a tap above maxBlocks: clickModifier - maxBlocks simulated blocks,
    /// capped at 1000 rolls and scaled to the full excess. It uses the same rolls and value table
    /// as calculateOverNinety and returns the sum without bonuses, which mineBlock adds.
    /// </summary>
    double getTappedDirtOverNinety()
    {
        tapTempOverNineteyCalc = 0;
        tapTempOverNineteyCalcProgressive = 0;
        tapTempOverNineteyCalcMultiplier = 0;

        int clickAmountLoop = (clickModifier - maxBlocks);
        float foremanChance = currentGenerator.getForeman();
        int energyBlockCount = 0;
        int tapExcessBlocks = 0;
        // tapExcessBlocks stays 0 unless the excess is above 1000, and the scaling below only runs
        // in that case.
        if (clickAmountLoop > 1000)
        {
            tapExcessBlocks = clickAmountLoop;
            clickAmountLoop = 1000;
        }

        for (int i = 1; i <= clickAmountLoop; i++)
        {
            tapTempOverNineteyCalcMultiplier = 0;
            if (UnityEngine.Random.Range(0, 100) <= foremanChance)
            {
                int r = 0;
                bool c = false;
                if (UnityEngine.Random.Range(0, 100) >= (99 - coalPercentage) && !c)
                {
                    c = true;
                    r = 1;
                }
                if (UnityEngine.Random.Range(0, 100) >= (99 - copperPercentage) && !c)
                {
                    c = true;
                    r = 2;
                }
                if (UnityEngine.Random.Range(0, 100) >= (99 - silverPercentage) && !c)
                {
                    c = true;
                    r = 3;
                }
                if (UnityEngine.Random.Range(0, 100) >= (99 - (gnomePercentage + currentGenerator.gnomeDiamondPercentage)) && !c)
                {
                    c = true;
                    r = 5;
                }
                if (UnityEngine.Random.Range(0, 100) >= (99 - goldPercentage) && !c)
                {
                    c = true;
                    r = 4;
                }
                if (UnityEngine.Random.Range(0, 100) >= (99 - (diamondPercentage + currentGenerator.gnomeDiamondPercentage)) && !c)
                {
                    c = true;
                    r = 6;
                }
                if (currentRLM.energyBlock == 1 && UnityEngine.Random.Range(0, 100) >= (99.0f - currentGenerator.energyPercentage) && !c)
                {
                    c = true;
                    r = 8;
                }
                if (!c)
                {
                    r = 1;
                }

                switch (currentSpecialBoost)
                {
                    case 0:
                        switch (r)
                        {
                            case 0:
                                tapTempOverNineteyCalcProgressive = dirtModifierPlusBase;
                                break;
                            case 1:
                                tapTempOverNineteyCalcProgressive = (dirtModifierPlusBase * 2);
                                if (specialBoostActive)
                                {
                                    tapTempOverNineteyCalcMultiplier = tapTempOverNineteyCalcProgressive * 0.5;
                                    tapTempOverNineteyCalcProgressive += tapTempOverNineteyCalcMultiplier;
                                }
                                break;
                            case 2:
                                tapTempOverNineteyCalcProgressive = (dirtModifierPlusBase * 4);
                                if (specialBoostActive)
                                {
                                    tapTempOverNineteyCalcMultiplier = tapTempOverNineteyCalcProgressive * 0.5;
                                    tapTempOverNineteyCalcProgressive += tapTempOverNineteyCalcMultiplier;
                                }
                                break;
                            case 3:
                                tapTempOverNineteyCalcProgressive = (dirtModifierPlusBase * 6);
                                if (specialBoostActive)
                                {
                                    tapTempOverNineteyCalcMultiplier = tapTempOverNineteyCalcProgressive * 0.5;
                                    tapTempOverNineteyCalcProgressive += tapTempOverNineteyCalcMultiplier;
                                }
                                break;
                            case 4:
                                tapTempOverNineteyCalcProgressive = (dirtModifierPlusBase * 11);
                                if (specialBoostActive)
                                {
                                    tapTempOverNineteyCalcMultiplier = tapTempOverNineteyCalcProgressive * 0.5;
                                    tapTempOverNineteyCalcProgressive += tapTempOverNineteyCalcMultiplier;
                                }
                                break;
                            case 5:
                                addGnomes(1);
                                tapTempOverNineteyCalcProgressive = dirtModifierPlusBase;
                                if (specialBoostActive)
                                {
                                    tapTempOverNineteyCalcMultiplier = tapTempOverNineteyCalcProgressive * 0.5;
                                    tapTempOverNineteyCalcProgressive += tapTempOverNineteyCalcMultiplier;
                                }
                                break;
                            case 6:
                                tapTempOverNineteyCalcProgressive = (dirtModifierPlusBase * 101);
                                if (specialBoostActive)
                                {
                                    tapTempOverNineteyCalcMultiplier = tapTempOverNineteyCalcProgressive * 0.5;
                                    tapTempOverNineteyCalcProgressive += tapTempOverNineteyCalcMultiplier;
                                }
                                break;
                            case 8:
                                tapTempOverNineteyCalcProgressive = (dirtModifierPlusBase * 51);
                                if (specialBoostActive)
                                {
                                    tapTempOverNineteyCalcMultiplier = tapTempOverNineteyCalcProgressive * 0.5;
                                    tapTempOverNineteyCalcProgressive += tapTempOverNineteyCalcMultiplier;
                                }
                                energyBlockCount += 1;
                                break;
                        }
                        break;
                    case 1:
                        tapTempOverNineteyCalcProgressive = (dirtModifierPlusBase * 4);
                        if (specialBoostActive)
                        {
                            tapTempOverNineteyCalcMultiplier = tapTempOverNineteyCalcProgressive * 0.5;
                            tapTempOverNineteyCalcProgressive += tapTempOverNineteyCalcMultiplier;
                        }
                        break;
                    case 2:
                        tapTempOverNineteyCalcProgressive = (dirtModifierPlusBase * 6);
                        if (specialBoostActive)
                        {
                            tapTempOverNineteyCalcMultiplier = tapTempOverNineteyCalcProgressive * 0.5;
                            tapTempOverNineteyCalcProgressive += tapTempOverNineteyCalcMultiplier;
                        }
                        break;
                    case 3:
                        tapTempOverNineteyCalcProgressive = (dirtModifierPlusBase * 11);
                        if (specialBoostActive)
                        {
                            tapTempOverNineteyCalcMultiplier = tapTempOverNineteyCalcProgressive * 0.5;
                            tapTempOverNineteyCalcProgressive += tapTempOverNineteyCalcMultiplier;
                        }
                        break;
                    case 4:
                        tapTempOverNineteyCalcProgressive = (dirtModifierPlusBase * 101);
                        if (specialBoostActive)
                        {
                            tapTempOverNineteyCalcMultiplier = tapTempOverNineteyCalcProgressive * 0.5;
                            tapTempOverNineteyCalcProgressive += tapTempOverNineteyCalcMultiplier;
                        }
                        break;
                    case 5:
                        tapTempOverNineteyCalcProgressive = (dirtModifierPlusBase * 501);
                        if (specialBoostActive)
                        {
                            tapTempOverNineteyCalcMultiplier = tapTempOverNineteyCalcProgressive * 0.5;
                            tapTempOverNineteyCalcProgressive += tapTempOverNineteyCalcMultiplier;
                        }
                        break;
                }
            }
            else
            {
                tapTempOverNineteyCalcProgressive = (dirtModifierPlusBase);
            }
            tapTempOverNineteyCalc += tapTempOverNineteyCalcProgressive;
        }


        // Energy is granted for the rolled blocks before the sum is scaled, so the scaled
        // remainder adds no energy.
        currentEC.addEnergyToTap(energyFromBlock * energyBlockCount, true);

        // Sum over the 1000 rolled blocks divided by 1000 and multiplied by the full excess, so
        // 4000 for an excess of 2500 gives 10000.
        if (tapExcessBlocks > 1000)
        {
            tapTempOverNineteyCalc = (tapTempOverNineteyCalc / clickAmountLoop) * tapExcessBlocks;
        }

        return tapTempOverNineteyCalc;
    }

    /// <summary>
    /// Removes the block at currentGroundProgress and moves the character onto it. The block counts
    /// toward overallBlocks and the save, and after the 322nd block the mine restarts from slot 0
    /// with new ground.
    /// </summary>
    void deleteBlock()
    {
        Change_Block_Events currentGroundOBj = currentGround[currentGroundProgress];
        overallBlocks += 1;
        currentSaveLoad.currentSaveDirtTwo.overallBlocks = overallBlocks;
        setOverallBlocks();
        currentGroundOBj.hideBlock();
        // The character is placed 0.12 units to the right of the block, at z 0.
        character.transform.position = new Vector3(currentGroundOBj.transform.position.x + 0.12f, currentGroundOBj.transform.position.y, 0);
        // At each index that is a non-zero multiple of 14 (14, 28 and so on), the character turns
        // 180 degrees about Y before the index advances; 322 is 23 runs of 14.
        if (currentGroundProgress != 0 && currentGroundProgress % 14 == 0)
        {
            character.transform.Rotate(new Vector3(0, 180, 0));
        }

        currentGroundProgress += 1;

        // After index 321, the character returns to startPos and getNewGround asks the generator
        // for a fresh mine and counts it.
        if (currentGroundProgress == 322)
        {
            currentSaveLoad.currentSaveDirtTwo.fullMinesMined = fullMinesMined;
            character.transform.position = startPos;
            currentGroundProgress = 0;
            getNewGround();
        }
        // Dirt is written to the save after each block.
        currentSaveLoad.currentSaveDirtTwo.dirtAmount = dirt;
    }

    #endregion

    /// <summary>
    /// Seconds between gnome spawn attempts.
    /// </summary>
    const float GNOME_SPAWN_COOLDOWN = 1.5f;
    void createGnomePool()
    {
    }

    /// <summary>
    /// Waits GNOME_SPAWN_COOLDOWN seconds of frame time, tries a spawn, then starts a new copy of
    /// itself, so spawns repeat for as long as the object runs coroutines.
    /// </summary>
    IEnumerator gnomeCooldown()
    {
        float overtime = 0;
        while (overtime < GNOME_SPAWN_COOLDOWN)
        {
            overtime += Time.deltaTime;
            yield return null;
        }
        spawnGnomes();
        StartCoroutine(gnomeCooldown());
    }

    /// <summary>
    /// Adds to the pending count with no upper limit. The whole count is handed to one gnome at the
    /// next spawn.
    /// </summary>
    void addGnomes(int toAdd)
    {
        gnomeCount += toAdd;
    }

    /// <summary>
    /// Sends the gnomes gathered since the last spawn out as one gnome from a pool, passing the
    /// count to setGnome. With clickModifier 14 or more it uses gnomePool4, placed 0.15 units above
    /// gnomeSpawn; otherwise it uses gnomePool1 at gnomeSpawn. Nothing happens while gnomeCount is
    /// 0.
    /// </summary>
    void spawnGnomes()
    {
        if (gnomeCount > 0)
        {
            GnomeMovement g = null;
            if (clickModifier >= 14)
            {
                g = gnomePool4[gnomePool4Count];
                g.gameObject.SetActive(true);
                g.gameObject.transform.position = gnomeSpawn.position + new Vector3(0, 0.15f, 0);
                g.setGnome(true, gnomeCount);

                // The index goes from 0 to 5 and back to 0, so pool entries are reused in turn; an
                // entry still active when its turn comes round is moved and set up again.
                if (gnomePool4Count + 1 > 5)
                {
                    gnomePool4Count = 0;
                }
                else
                {
                    gnomePool4Count += 1;
                }
            }
            else
            {
                g = gnomePool1[gnomePool1Count];
                g.gameObject.SetActive(true);
                g.gameObject.transform.position = gnomeSpawn.position;
                g.setGnome(false, gnomeCount);

                if (gnomePool1Count + 1 > 5)
                {
                    gnomePool1Count = 0;
                }
                else
                {
                    gnomePool1Count += 1;
                }
            }


            // The count is cleared, and contracts are credited with one spawn however many gnomes
            // it carried.
            gnomeCount = 0;
            currentCC.checkContracts(Contract_Controller.contractType.spawn_Gnomes, 1);
        }
    }

    /// <summary>
    /// Asks the generator for fresh ground and counts one more full mine.
    /// </summary>
    void getNewGround()
    {
        currentGenerator.setNewGround();
        fullMinesMined += 1;
        setFullMinesCount();
    }


    /// <summary>
    /// Lowers spendable dirt only; overallDirt and land progress are not affected. An amount larger
    /// than dirt leaves dirt below zero.
    /// </summary>
    public void removeDirt(double amount)
    {
        dirt -= amount;
        setDirtText(false);
    }

    /// <summary>
    /// Adds to both totals without the pile drop and without the achievement check. A zero amount
    /// does nothing.
    /// </summary>
    public void addDirtNoDrop(double amount)
    {
        if (amount != 0)
        {
            overallDirt += amount;
			UpdateProgressBar ();
            dirt += amount;
            setDirtText(false);
        }
    }

    /// <summary>
    /// Adds to both totals with a pile drop and a dirt achievement check. A zero amount does
    /// nothing.
    /// </summary>
    public void addDirt(double amount)
    {
        if (amount != 0)
        {
            overallDirt += amount;
            UpdateProgressBar();
            dirt += amount;
            setDirtText(true);
            currentAC.checkDirtCount(overallDirt, false);
        }


    }

    /// <summary>
    /// Adds to spendable dirt only, so the gain does not count toward land progress or dirt
    /// achievements.
    /// </summary>
    public void addDirtNoProgress(double amount)
    {
        if (amount != 0)
        {
            dirt += amount;
            setDirtText(true);
        }
    }

    /// <summary>
    /// Every 5 seconds, redraws the counter without a drop, then starts a new copy of itself.
    /// </summary>
    IEnumerator keepDirtCorrect()
    {
        yield return new WaitForSeconds(5);
        setDirtText(false);
        StartCoroutine(keepDirtCorrect());
    }

    /// <summary>
    /// Formats dirt for the counter using the same thresholds as getDirtAsStringForAnnounce, with "
    /// Dirt" appended, and then updates the visible piles. Below 1e6 it shows the full number
    /// instead of a thousands suffix.
    /// </summary>
    public void setDirtText(bool drop)
    {
        if (dirt >= 1e+133)
        {
            dirtCounterNew.text = (dirt / 1e+133).ToString("n2") + "dg Dirt";
        }
        else if (dirt >= 1e+130)
        {
            dirtCounterNew.text = (dirt / 1e+130).ToString("n2") + "ng Dirt";
        }
        else if (dirt >= 1e+127)
        {
            dirtCounterNew.text = (dirt / 1e+127).ToString("n2") + "og Dirt";
        }
        else if (dirt >= 1e+124)
        {
            dirtCounterNew.text = (dirt / 1e+124).ToString("n2") + "sptg Dirt";
        }
        else if (dirt >= 1e+121)
        {
            dirtCounterNew.text = (dirt / 1e+121).ToString("n2") + "sg Dirt";
        }
        else if (dirt >= 1e+118)
        {
            dirtCounterNew.text = (dirt / 1e+118).ToString("n2") + "qntg Dirt";
        }
        else if (dirt >= 1e+115)
        {
            dirtCounterNew.text = (dirt / 1e+115).ToString("n2") + "qg Dirt";
        }
        else if (dirt >= 1e+112)
        {
            dirtCounterNew.text = (dirt / 1e+112).ToString("n2") + "trg Dirt";
        }
        else if (dirt >= 1e+109)
        {
            dirtCounterNew.text = (dirt / 1e+109).ToString("n2") + "bg Dirt";
        }
        else if (dirt >= 1e+106)
        {
            dirtCounterNew.text = (dirt / 1e+106).ToString("n2") + "mg Dirt";
        }
        else if (dirt >= 1e+103)
        {
            dirtCounterNew.text = (dirt / 1e+103).ToString("n2") + "tg Dirt";
        }
        else if (dirt >= 1e+100)
        {
            dirtCounterNew.text = (dirt / 1e+100).ToString("n2") + "g Dirt";
        }
        else if (dirt >= 1e+99)
        {
            dirtCounterNew.text = (dirt / 1e+99).ToString("n2") + "ddv Dirt";
        }
        else if (dirt >= 1e+93)
        {
            dirtCounterNew.text = (dirt / 1e+93).ToString("n2") + "dv Dirt";
        }
        else if (dirt >= 1e+87)
        {
            dirtCounterNew.text = (dirt / 1e+87).ToString("n2") + "ov Dirt";
        }
        else if (dirt >= 1e+81)
        {
            dirtCounterNew.text = (dirt / 1e+81).ToString("n2") + "sv Dirt";
        }
        else if (dirt >= 1e+75)
        {
            dirtCounterNew.text = (dirt / 1e+75).ToString("n2") + "qv Dirt";
        }
        else if (dirt >= 1e+69)
        {
            dirtCounterNew.text = (dirt / 1e+69).ToString("n2") + "mv Dirt";
        }
        else if (dirt >= 1e+63)
        {
            dirtCounterNew.text = (dirt / 1e+63).ToString("n2") + "v Dirt";
        }
        else if (dirt >= 1e+60)
        {
            dirtCounterNew.text = (dirt / 1e+60).ToString("F2") + "nd Dirt";
        }
        else if (dirt >= 1e+57)
        {
            dirtCounterNew.text = (dirt / 1e+57).ToString("F2") + "od Dirt";
        }
        else if (dirt >= 1e+54)
        {
            dirtCounterNew.text = (dirt / 1e+54).ToString("F2") + "spd Dirt";
        }
        else if (dirt >= 1e+51)
        {
            dirtCounterNew.text = (dirt / 1e+51).ToString("F2") + "sd Dirt";
        }
        else if (dirt >= 1e+48)
        {
            dirtCounterNew.text = (dirt / 1e+48).ToString("F2") + "qnd Dirt";
        }
        else if (dirt >= 1e+45)
        {
            dirtCounterNew.text = (dirt / 1e+45).ToString("F2") + "qd Dirt";
        }
        else if (dirt >= 1e+42)
        {
            dirtCounterNew.text = (dirt / 1e+42).ToString("F2") + "td Dirt";
        }
        else if (dirt >= 1e+39)
        {
            dirtCounterNew.text = (dirt / 1e+39).ToString("F2") + "dd Dirt";
        }
        else if (dirt >= 1e+36)
        {
            dirtCounterNew.text = (dirt / 1e+36).ToString("F2") + "ud Dirt";
        }
        else if (dirt >= 1e+33)
        {
            dirtCounterNew.text = (dirt / 1e+33).ToString("F2") + "d Dirt";
        }
        else if (dirt >= 1e+30)
        {
            dirtCounterNew.text = (dirt / 1e+30).ToString("F2") + "n Dirt";
        }
        else if (dirt >= 1e+27)
        {
            dirtCounterNew.text = (dirt / 1e+27).ToString("F2") + "oct Dirt";
        }
        else if (dirt >= 1e+24)
        {
            dirtCounterNew.text = (dirt / 1e+24).ToString("F2") + "spt Dirt";
        }
        else if (dirt >= 1e+21)
        {
            dirtCounterNew.text = (dirt / 1e+21).ToString("F2") + "s Dirt";
        }
        else if (dirt >= 1e+18)
        {
            dirtCounterNew.text = (dirt / 1e+18).ToString("F2") + "qnt Dirt";
        }
        else if (dirt >= 1e+15)
        {
            dirtCounterNew.text = (dirt / 1e+15).ToString("F2") + "q Dirt";
        }
        else if (dirt >= 1e+12)
        {
            dirtCounterNew.text = (dirt / 1e+12).ToString("F2") + "t Dirt";
        }
        else if (dirt >= 1e+9)
        {
            dirtCounterNew.text = (dirt / 1e+9).ToString("F2") + "b Dirt";
        }
        else if (dirt >= 1e+6)
        {
            dirtCounterNew.text = (dirt / 1e+6).ToString("F2") + "m Dirt";
        }   
        else if (dirt % 1 == 0)
        {
            // Whole numbers show no decimals and others show two, so 12345 gives "12,345 Dirt" and
            // 12.5 gives "12.50 Dirt" under an English culture.
            dirtCounterNew.text = dirt.ToString("n0") + " Dirt";
        }    
        else
        {
            dirtCounterNew.text = dirt.ToString("n2") + " Dirt";
        }

        // The piles are redrawn on every text update; drop only controls whether a drop effect
        // plays.
        updateVisualDirt(drop, false);
    }

    /// <summary>
    /// Shows the pile objects for the band that dirt falls in and, when drop is true, plays a drop.
    /// Bands: below 10 only dirt1, below 1000 only dirt2, below 1e5 only dirt3, then dirt3 and
    /// dirt4, then dirt3 to dirt5. From 1e9, dirt6, dirt7 or dirt8 is added by band, then dirt9 is
    /// added, and from 1e21 dirt10 too. Below 1e9 dd1 drops; from 1e9 dd2 drops.
    /// </summary>
    public void updateVisualDirt(bool drop, bool lots)
    {
        // Each band sets all ten objects, so moving between bands needs no cleanup. Negative dirt
        // falls in this first band.
        if (dirt < 10)
        {
            dirt1.SetActive(true);
            dirt2.SetActive(false);
            dirt3.SetActive(false);
            dirt4.SetActive(false);
            dirt5.SetActive(false);
            dirt6.SetActive(false);
            dirt7.SetActive(false);
            dirt8.SetActive(false);
            dirt9.SetActive(false);
            dirt10.SetActive(false);
            if (drop)
            {
                dd1.drop();
            }
        }
        else if (dirt < 1000)
        {
            dirt1.SetActive(false);
            dirt2.SetActive(true);
            dirt3.SetActive(false);
            dirt4.SetActive(false);
            dirt5.SetActive(false);
            dirt6.SetActive(false);
            dirt7.SetActive(false);
            dirt8.SetActive(false);
            dirt9.SetActive(false);
            dirt10.SetActive(false);
            if (drop)
            {
                dd1.drop();
            }
        }
        else if (dirt < 100000)
        {
            dirt1.SetActive(false);
            dirt2.SetActive(false);
            dirt3.SetActive(true);
            dirt4.SetActive(false);
            dirt5.SetActive(false);
            dirt6.SetActive(false);
            dirt7.SetActive(false);
            dirt8.SetActive(false);
            dirt9.SetActive(false);
            dirt10.SetActive(false);
            if (drop)
            {
                dd1.drop();
            }
        }
        else if (dirt < 1000000)
        {
            dirt1.SetActive(false);
            dirt2.SetActive(false);
            dirt3.SetActive(true);
            dirt4.SetActive(true);
            dirt5.SetActive(false);
            dirt6.SetActive(false);
            dirt7.SetActive(false);
            dirt8.SetActive(false);
            dirt9.SetActive(false);
            dirt10.SetActive(false);
            if (drop)
            {
                dd1.drop();
            }
        }
        else if (dirt < 1000000000)
        {
            dirt1.SetActive(false);
            dirt2.SetActive(false);
            dirt3.SetActive(true);
            dirt4.SetActive(true);
            dirt5.SetActive(true);
            dirt6.SetActive(false);
            dirt7.SetActive(false);
            dirt8.SetActive(false);
            dirt9.SetActive(false);
            dirt10.SetActive(false);
            if (drop)
            {
                dd1.drop();
            }
        }
        else if (dirt < 1000000000000)
        {
            // From 1e9 the drop effect switches to dd2.
            dirt1.SetActive(false);
            dirt2.SetActive(false);
            dirt3.SetActive(true);
            dirt4.SetActive(true);
            dirt5.SetActive(true);
            dirt6.SetActive(true);
            dirt7.SetActive(false);
            dirt8.SetActive(false);
            dirt9.SetActive(false);
            dirt10.SetActive(false);
            if (drop)
            {
                dd2.drop();
            }
        }
        else if (dirt < 1000000000000000)
        {
            dirt1.SetActive(false);
            dirt2.SetActive(false);
            dirt3.SetActive(true);
            dirt4.SetActive(true);
            dirt5.SetActive(true);
            dirt6.SetActive(false);
            dirt7.SetActive(true);
            dirt8.SetActive(false);
            dirt9.SetActive(false);
            dirt10.SetActive(false);
            if (drop)
            {
                dd2.drop();
            }
        }
        else if (dirt < 1000000000000000000)
        {
            dirt1.SetActive(false);
            dirt2.SetActive(false);
            dirt3.SetActive(true);
            dirt4.SetActive(true);
            dirt5.SetActive(true);
            dirt6.SetActive(false);
            dirt7.SetActive(false);
            dirt8.SetActive(true);
            dirt9.SetActive(false);
            dirt10.SetActive(false);
            if (drop)
            {
                dd2.drop();
            }
        }
        else if (dirt < 1e+21)
        {
            dirt1.SetActive(false);
            dirt2.SetActive(false);
            dirt3.SetActive(true);
            dirt4.SetActive(true);
            dirt5.SetActive(true);
            dirt6.SetActive(false);
            dirt7.SetActive(false);
            dirt8.SetActive(true);
            dirt9.SetActive(true);
            dirt10.SetActive(false);
            if (drop)
            {
                dd2.drop();
            }
        }
        else if (dirt < 1e+24)
        {
            dirt1.SetActive(false);
            dirt2.SetActive(false);
            dirt3.SetActive(true);
            dirt4.SetActive(true);
            dirt5.SetActive(true);
            dirt6.SetActive(false);
            dirt7.SetActive(false);
            dirt8.SetActive(true);
            dirt9.SetActive(true);
            dirt10.SetActive(true);
            if (drop)
            {
                dd2.drop();
            }
        }
        else
        {
            // This band and the one before it set the same objects.
            dirt1.SetActive(false);
            dirt2.SetActive(false);
            dirt3.SetActive(true);
            dirt4.SetActive(true);
            dirt5.SetActive(true);
            dirt6.SetActive(false);
            dirt7.SetActive(false);
            dirt8.SetActive(true);
            dirt9.SetActive(true);
            dirt10.SetActive(true);
            if (drop)
            {
                dd2.drop();
            }
        }
    }

    #region TAP_TO_CONTINUE
    /// <summary>
    /// Routes a touch by screen height against checkGnome. Above it, a hit test at the touch point
    /// looks for a tagged boost object; below it, the touch mines. A touch exactly at checkGnome.y
    /// does nothing, and no touch does anything until tapToContinue is set.
    /// </summary>
    void checkColliders(Vector2 touchPos)
    {
        if(tapToContinue)
        {
            if (touchPos.y > checkGnome.y)
            {
                // A zero direction with distance 1 makes this a hit test at the world point of the
                // touch. Only colliders matching layer mask 256 count.
                RaycastHit2D hit = Physics2D.Raycast(mainCam.ScreenToWorldPoint(touchPos), Vector2.zero, 1, 256);
                if (hit.collider != null)
                {
                    // Refinery starts double dirt, Foreman runs the special boost coroutine and
                    // Digger starts the digger boost, each with the boost sound; Energy_Tap
                    // collects energy with no sound here.
                    if (hit.collider.tag == "Refinery")
                    {
                        soundManager.playBoost();
                        currentBC.doDoubleDirtValue();
                    }
                    else if (hit.collider.tag == "Foreman")
                    {
                        soundManager.playBoost();
                        StartCoroutine(currentBC.doAllSpecialBoost());
                    }
                    else if (hit.collider.tag == "Digger")
                    {
                        soundManager.playBoost();
                        currentBC.doDiggerBoost();
                    }
                    else if (hit.collider.tag == "Energy_Tap")
                    {
                        currentEC.collectEnergy();
                    }
                }
            }
            else if (touchPos.y < checkGnome.y)
            {
                // The streak is updated before mineBlock, so the tap uses the current
                // tapMultiplierValue, which is 0 on the tap that starts a streak.
                if(tapMultiplierActive)
                {
                    doTapMultiplier();
                }
                mineBlock();
                // Every tap in the mining area rolls for a crate and credits a tap contract, even
                // when it does not complete a block.
                calculateCrateDrop();
                currentCC.checkContracts(Contract_Controller.contractType.tap_Tap, 1);
            }
        }
        
    }

    /// <summary>
    /// Rolls for a crate only after the main tutorial is complete.
    /// </summary>
    void calculateCrateDrop()
    {
        if (currentTuT.currentSave.mainTutorialComplete)
        {
            // The float roll runs from 0 to 99 inclusive, and the range 97 to 99 covers 2 of 99,
            // so a crate drops on about 2 percent of taps.
            if (UnityEngine.Random.Range(0f, 99f) >= 97)
            {
                currentS.playCrateOpen();
                currentIM.addCrate(true);
            }
        }
    }

    /// <summary>
    /// Puts the camera at camPos including its z, starts the game if it has not started, and
    /// enables taps. On the first call startGame runs first, which sets the soundManager used on
    /// the last line.
    /// </summary>
    public void endTutroailStartGame()
    {
        mainCam.transform.position = camPos.position;
        if(!gameStarted)
        {
            startGame();
        }
        tapToContinue = true;
        soundManager.playUpgradeSuccess();
    }
    #endregion

    #region EXTRA_OPTIONS

    /// <summary>
    /// Each skin method activates its skin only when currentEM shows it is owned; otherwise nothing
    /// happens.
    /// </summary>
    public void getDemonSkin()
    {
        if(currentEM.hasDemonSkin)
        {
            currentEM.activateDemonSkin();
        }
    }
    public void getDiggerSkin()
    {
        if (currentEM.hasDiggerSkin)
        {
            currentEM.activateDiggerSkin();
        }
    }
    public void getRefinerySkin()
    {
        if (currentEM.hasFactorySkin)
        {
            currentEM.activateFactorySkin();
        }
    }

    public void getNameSkin()
    {
        if(currentEM.hasNameCompany)
        { 
            currentUIC.showName();
        }
    }

    /// <summary>
    /// These skins read ownership from currentEM.currentSave instead of from currentEM's own flags.
    /// </summary>
    public void getDiverSkin()
    {
        if (currentEM.currentSave.hasDiverSkin)
        {
            currentEM.activateDiver();
        }
    }

    public void getSpaceSkin()
    {
        if (currentEM.currentSave.hasSpaceSkin)
        {
            currentEM.activateSpace();
        }
    }

    public void getSunSkin()
    {
        if (currentEM.currentSave.hasSunSkin)
        {
            currentEM.activateSun();
        }
    }

    public void getRoboSkin()
    {
        if (currentEM.currentSave.hasRoboSkin)
        {
            currentEM.activateRobo();
        }
    }

    public void getCowboySkin()
    {
        if (currentEM.currentSave.hasCowboySkin)
        {
            currentEM.activateCowboy();
        }
    }

    public void getKingSkin()
    {
        if (currentEM.currentSave.hasKingSkin)
        {
            currentEM.activateKing();
        }
    }

    /// <summary>
    /// While fiveCrateCooldown is above 0, shows a "Not Available!" announcement.
    /// </summary>
    public void getSupportUs()
    {
        if(currentEM.currentSave.fiveCrateCooldown <= 0)
        {
            
        }
        else
        {
            currentAPanel.addAnnouncement("Not Available!");
        }
    }
    #endregion



    /// <summary>
    /// Per-frame input and housekeeping. It passes the start of the first touch to checkColliders
    /// only while active, on the main screen, outside the settings and upgrades menus and not over
    /// UI. It also clears isLoading, smooths frame time and forces a garbage collection every 1000
    /// frames.
    /// </summary>
    void Update()
    {

        #region TAP_TO_CONTINUE
        if (isActive)
        {
            if(currentUIC.currentScreen == New_UI_Contoller.activeScreen.main)
            {
                if (currentUIC.currentMenu != New_UI_Contoller.activeMenu.settingsMenu && currentUIC.currentMenu != New_UI_Contoller.activeMenu.upgradesMenu)
                {
                    if (Input.touchCount > 0)
                    {
                        // Only the Began phase of touch 0 counts, so holding a finger mines once
                        // and a second finger is ignored.
                        if (Input.GetTouch(0).phase == TouchPhase.Began)
                        {
                            // IsPointerOverGameObject stops a tap on a UI element from also mining
                            // or triggering a boost.
                            if (!EventSystem.current.IsPointerOverGameObject())
                            {
                                checkColliders(Input.GetTouch(0).position);
                            }
                        }
                    }
                }
            }
        }
        // isLoading only goes from true to false, once Save_Load reports that loading has
        // finished.
        if(isLoading)
        {
            if(!currentSaveLoad.getLoading())
            {
                isLoading = false;
            }
        }
        #endregion

        // Exponential average: each frame moves fpsTime 10 percent of the way to the latest
        // deltaTime, so 0.02 with a 0.01 frame becomes 0.019.
        fpsTime += (Time.deltaTime - fpsTime) * 0.1f;

        // Forces a full collection on frames whose count is a multiple of 1000.
        if (Time.frameCount % 1000 == 0)
        {
            GC.Collect();
        }

        
    }

    /// <summary>
    /// Once a second, shows or hides the FPS text according to the PlayerPrefs key "FPS": 1 shows
    /// it, and any other value, including the default 0 for a missing key, hides it. Then it starts
    /// a new copy of itself.
    /// </summary>
    IEnumerator doFPSCounter()
    {
        yield return new WaitForSeconds(1.0f);
        if(PlayerPrefs.GetInt("FPS") == 1)
        {
            if(!FPSCounterText.gameObject.activeSelf)
            {
                FPSCounterText.gameObject.SetActive(true);
            }
            // FPS is the inverse of the smoothed frame time, so 0.0167 seconds shows as 60.
            FPSCounterText.text = "FPS: " + (1.0f / fpsTime).ToString("n0");
        }
        else
        {
            if(FPSCounterText.gameObject.activeSelf)
            {
                FPSCounterText.gameObject.SetActive(false);
            }
        }
        StartCoroutine(doFPSCounter());
        
    }

    void showAdLoading()
    {
        prestigeOptionsActive = true;
        fullScreenAdLoading.transform.position = optionsMenuMoveTo;
    }

    /// <summary>
    /// Moves the loading panel back to optionsMenuStartPos and clears the panel flag.
    /// </summary>
    public void closeAdLoading()
    {
        prestigeOptionsActive = false;
        fullScreenAdLoading.transform.position = optionsMenuStartPos;
    }

    /// <summary>
    /// Moves the sorry panel on screen and enables its button collider so it can be touched.
    /// </summary>
    public void showAdSorry()
    {
        prestigeOptionsActive = true;
        adSorryObj.transform.position = optionsMenuMoveTo;
        adSorryButton.enabled = true;
    }

    void closeAdSorry()
    {
        prestigeOptionsActive = false;
        adSorryObj.transform.position = optionsMenuStartPos;
        adSorryButton.enabled = false;
    }

    void activatePrestigeRestart()
    {
        prestigeMenuObj.transform.position = optionsMenuStartPos;
        prestigeRestartObj.transform.position = optionsMenuMoveTo;
        currentPS.applyPrestige();
    }

    void activatePrestigeMenu()
    {
        if (!prestigeOptionsActive)
        {
            prestigeOptionsActive = true;
            prestigeMenuObj.transform.position = optionsMenuMoveTo;
            prestigeButton1.enabled = true;
            prestigeButton2.enabled = true;
        }
        else
        {
            prestigeOptionsActive = false;
            prestigeMenuObj.transform.position = optionsMenuStartPos;
            prestigeButton1.enabled = false;
            prestigeButton2.enabled = false;
        }
    }

    void UpdateExtrasOptionsButtonText()
    {
    }

    void activateExtrasOptions()
    {

    }

    void activateOptionsMenu()
    {

    }

    /// <summary>
    /// Waits frame by frame until Update has cleared isLoading and setContinue has set canContinue,
    /// then moves the camera and starts the game.
    /// </summary>
    public IEnumerator startGameWithoutTutorial()
    {
        while (isLoading || !canContinue)
        {
            yield return null;
        }

        moveCamToMain();
        startGame();
    }

    /// <summary>
    /// Moves the camera to camPos in x and y, keeps its own z, and enables taps.
    /// </summary>
    public void moveCamToMain()
    {
        mainCam.transform.position = new Vector3(camPos.position.x, camPos.position.y, mainCam.transform.position.z);
        if(!tapToContinue)
        {
            tapToContinue = true;
        }
    }

    /// <summary>
    /// Returns true only when the camera is already at camPos in x and y; otherwise it moves the
    /// camera and returns false, so the caller can tell whether a move happened. Unity's Vector3
    /// inequality compares with a small tolerance.
    /// </summary>
    public bool moveCamToMainNoTTC()
    {
        if (mainCam.transform.position != new Vector3(camPos.position.x, camPos.position.y, mainCam.transform.position.z))
        {
            mainCam.transform.position = new Vector3(camPos.position.x, camPos.position.y, mainCam.transform.position.z);
            return false;
        }
        else
        {
            return true;
        }
    }

    IEnumerator slideCam()
    {
        float overTime = 0;
        Vector3 camStart = mainCam.transform.position;
        while (overTime < 0.25f)
        {
            overTime += Time.deltaTime * 4;
            mainCam.transform.position = Vector3.Lerp(camStart, camPos.position, overTime);
            yield return null;
        }
        mainCam.transform.position = camPos.position;
        if (!tapToContinue)
        {
            tapToContinue = true;
        }
    }

    /// <summary>
    /// Releases startGameWithoutTutorial once loading has also finished.
    /// </summary>
    public void setContinue()
    {
        canContinue = true;
    }

    #region MULTITAP_MULTIPLIER
    /// <summary>
    /// Starts a tap streak or extends one. A tap during a streak resets multiplyTime so the 1.25
    /// second window starts over. The first tap sets the multiplier to 0 and starts the window and
    /// step coroutines.
    /// </summary>
    void doTapMultiplier()
    {
        if(multiplierIsActive)
        {
            multiplyTime = 0;
        }
        else
        {
            multiplierIsActive = true;
            multiplyTime = 0;
            tapMultiplierValue = 0;
            StartCoroutine(multiplierWindow());
            StartCoroutine(multiplierCountDown());
        }
    }

    /// <summary>
    /// Raises tapMultiplierValue every nextMultiplierWindow seconds while the streak lasts, by a
    /// step set by currentRLM.tapMultiplier, and starts a new copy of itself for the next step.
    /// Once the streak has ended, it sets the value to 0 and hides the text.
    /// </summary>
    IEnumerator multiplierCountDown()
    {
        float i = 0;
        // The text is enabled at the start of a step only when the value is non-zero, so it
        // appears one step after the first raise.
        if (!multiplierText.enabled && tapMultiplierValue != 0)
        {
            multiplierText.text = "Multiplier " + (tapMultiplierValue + 1).ToString("n1") + "x";
            multiplierText.enabled = true;
        }
        // The wait ends early if the streak ends, so the reset below happens within a frame of
        // that.
        while (i < nextMultiplierWindow && multiplierIsActive)
        {
            i += Time.deltaTime;
            yield return null;
        }
        if (multiplierIsActive)
        {
            // Level 1 adds 0.2 up to 50, and level 2 adds 0.5 up to 100; other levels leave the
            // value unchanged. At level 2, four steps (6 s of tapping) give 2.0, shown as
            // "Multiplier 3.0x", and taps then give three times their dirt.
            if (currentRLM.tapMultiplier == 1)
            {
                tapMultiplierValue += 0.2f;
                // When a step passes the cap, the value is clamped and the animation trigger is
                // skipped.
                if(tapMultiplierValue > 50)
                {
                    tapMultiplierValue = 50;
                }
                else
                {
                    multiplierAnimator.SetTrigger(activateAnimHash);
                }
            }
            else if (currentRLM.tapMultiplier == 2)
            {
                tapMultiplierValue += 0.5f;
                if (tapMultiplierValue > 100)
                {
                    tapMultiplierValue = 100;
                }
                else
                {
                    multiplierAnimator.SetTrigger(activateAnimHash);
                }
            }
            multiplierText.text = "Multiplier " + (tapMultiplierValue + 1).ToString("n1") + "x";
            // The next step waits another nextMultiplierWindow seconds from here.
            StartCoroutine(multiplierCountDown());
        }
        else
        {
            tapMultiplierValue = 0;
            if(multiplierText.enabled)
            {
                multiplierText.enabled = false;
            }
        }
    }

    /// <summary>
    /// Ends the streak when no tap has reset multiplyTime for more than tapWindow seconds. It sets
    /// the multiplier to 0, clears the active flag and plays the fail sound.
    /// </summary>
    IEnumerator multiplierWindow()
    {
        // The comparison uses <=, so the window stays open until multiplyTime is strictly above
        // 1.25 seconds.
        while(multiplyTime <= tapWindow)
        {
            multiplyTime += Time.deltaTime;
            yield return null;
        }
        tapMultiplierValue = 0;
        multiplierIsActive = false;
        currentS.playUpgradeFail();
    }

    #endregion
}
