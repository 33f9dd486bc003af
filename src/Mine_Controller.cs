/*
 * Runs the quarry's six mines (dirt, coal, copper, silver, gold and diamond). Each owned mine is a
 * coroutine loop that fills a progress bar over the mine's cycle time and then pays that mine's
 * per-cycle dirt into the Game_Controller. Each getXMineCost method rebuilds one mine's next
 * price, its per-cycle yield and its UI texts from the upgrade count and the shared multipliers
 * (baseDirt, land modifier, qPercentage, oPercentage, halfPrices, allDiamondMines), so it has to
 * rerun whenever any of these changes. StartMineControl restores counts from a save, prices every
 * mine, starts the owned loops and then credits dirt earned while away; the upgrade methods spend
 * dirt, raise a count, reprice and persist it. Update only recolours buttons and mirrors a text,
 * while the mine loops read cycle times and yields live, so changes to either take effect at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Keeps all quarry state on one MonoBehaviour: upgrade counts, cycle times, prices, yields and the
/// UI objects those values are written to. The private getXMineCost methods are the only places
/// that assign the prices and the per-cycle yields.
/// </summary>
public class Mine_Controller : MonoBehaviour {

	/// <summary>
	/// Controllers this class calls into, assigned as serialized fields. None of them is
	/// null-checked before use, so each one reached by a code path has to be set.
	/// </summary>
	[Header("Script Accessors")]
	public Game_Controller currentGC;
	public Save_Load currentSL;
	public Announcement_Panel currentAP;
	public Notification_Panel currentNP;
	public Sound soundManager;
	public Quarry_Save currentQS;
	public Achievement_Controller currentAC;
	public Contract_Controller currentCC;
	public Item_Manager currentIM;
	public Tutorial_Controller currentTC;
	/// <summary>
	/// Plays the boost sound in reduceTimeCooldown, while soundManager plays the upgrade success
	/// and failure sounds; both fields are Sound components.
	/// </summary>
	public Sound currentS;
	public New_UI_Contoller currentUI;

	[Space(10)]
	[Header("Camera Position")]
	public Transform camPos;

	//upgrade counts
	[Space(10)]
	[Header("Upgrade Counts")]
	public int dirtUpgradeCount;
	/// <summary>
	/// A count of 0 means the mine isn't built: its getXMineCost shows a fixed build price and no
	/// coroutine runs for it. dirtUpgradeCount above and these counts are copied into
	/// currentSL.currentSaveDirtTwo on each purchase and restored through StartMineControl.
	/// </summary>
	public int coalUpgradeCount;
	public int copperUpgradeCount;
	public int silverUpgradeCount;
	public int goldUpgradeCount;
	public int diamondUpgradeCount;

	//times for each mine
	private float dirtMineTime = 5.0f;
	/// <summary>
	/// Current cycle lengths in seconds, read every frame by the mine loops and shown in the UI
	/// texts. recalculateMineTimes scales them down from the base values, and reduceMineTimeBoost
	/// sets all of them to 1 for ten seconds.
	/// </summary>
	private float coalMineTime = 10.0f;
	private float copperMineTime = 20.0f;
	private float silverMineTime = 40.0f;
	private float goldMineTime = 80.0f;
	private float diamondMineTime = 160.0f;
	/// <summary>
	/// Base times, never reassigned. They feed the yield formula, so a shorter current cycle raises
	/// income per second without changing each payout. The offline payout also uses them as the
	/// minimum time away before a mine earns anything.
	/// </summary>
	private float dirtMineBaseTime = 5.0f;
	private float coalMineBaseTime = 10.0f;
	private float copperMineBaseTime = 20.0f;
	private float silverMineBaseTime = 40.0f;
	private float goldMineBaseTime = 80.0f;
	private float diamondMineBaseTime = 160.0f;

	//quarry text objects
	[Space(10)]
	[Header("Dirt Mine Text Objects")]
	public Text dirtMineLevel;
	public Text dirtMineDPS;
	public Text dirtMineTitle;
	[Space(10)]
	[Header("Coal Mine Text Objects")]
	public Text coalMineLevel;
	public Text coalMineDPS;
	public Text coalMineTitle;
	[Space(10)]
	[Header("Copper Mine Text Objects")]
	public Text copperMineLevel;
	public Text copperMineDPS;
	public Text copperMineTitle;
	[Space(10)]
	[Header("Silver Mine Text Objects")]
	public Text silverMineLevel;
	public Text silverMineDPS;
	public Text silverMineTitle;
	[Space(10)]
	[Header("Gold Mine Text Objects")]
	public Text goldMineLevel;
	public Text goldMineDPS;
	public Text goldMineTitle;
	[Space(10)]
	[Header("Diamond Mine Text Objects")]
	public Text diamondMineLevel;
	public Text diamondMineDPS;
	public Text diamondMineTitle;

	/// <summary>
	/// baseDirt (below) is read from currentGC.getBaseDirt() only in StartMineControl. Every yield
	/// is multiplied by it, so a yield computed before that call comes out as 0.
	/// </summary>
	[Space(10)]
	//base dirt value
	private double baseDirt;

	//prices
	private double dirtMineCost;
	/// <summary>
	/// Price of the next level of each mine, rewritten by its getXMineCost. Update and every
	/// purchase method compare currentGC.dirt against these values.
	/// </summary>
	private double coalMineCost;
	private double copperMineCost;
	private double silverMineCost;
	private double goldMineCost;
	private double diamondMineCost;

	//dirt per iteration
	private double dirtMineDirtPerX;
	/// <summary>
	/// Dirt paid per completed cycle of each mine, set by its getXMineCost. The loops read it at
	/// payout time, so an upgrade mid-cycle raises the very next payout. The offline payout
	/// multiplies it by the number of cycles missed.
	/// </summary>
	private double coalMineDirtPerX;
	private double copperMineDirtPerX;
	private double silverMineDirtPerX;
	private double goldMineDirtPerX;
	private double diamondMineDirtPerX;

	[Header("Announement Text Objects")]

	//background bar images
	[Space(10)]
	[Header("Time Bar Borders")]
	public Image dirtBarBorder;
	/// <summary>
	/// Each bar's width is driven from 0 to 140 units by its mine loop. The border objects are
	/// switched on once the mine has at least one level.
	/// </summary>
	public Image dirtBar;
	public Image coalBarBorder;
	public Image coalBar;
	public Image copperBarBorder;
	public Image copperBar;
	public Image silverBarBorder;
	public Image silverBar;
	public Image goldBarBorder;
	public Image goldBar;
	public Image diamondBarBorder;
	public Image diamondBar;

	//overall dirt string
	[Space(10)]
	[Header("Overall Dirt Text")]
	public Text dirtText;
	/// <summary>
	/// While the controller is active, Update copies mainDirtText into dirtText, and only when the
	/// two differ.
	/// </summary>
	public Text mainDirtText;

	//upgrade page text objects
	[Space(10)]
	[Header("Upgrade Button Objects")]
	public Text tabDirtMineLevel;
	public Text tabDirtMineCost;
	public Text tabDirtMineDesc;

	public Text tabCoalMineLevel;
	public Text tabCoalMineCost;
	public Text tabCoalMineDesc;

	public Text tabCopperMineLevel;
	public Text tabCopperMineCost;
	public Text tabCopperMineDesc;

	public Text tabSilverMineLevel;
	public Text tabSilverMineCost;
	public Text tabSilverMineDesc;

	public Text tabGoldMineLevel;
	public Text tabGoldMineCost;
	public Text tabGoldMineDesc;

	public Text tabDiamondMineLevel;
	public Text tabDiamondMineCost;
	public Text tabDiamondMineDesc;

	/// <summary>
	/// Update sets each of these to greenSprite or redSprite every frame, depending on whether
	/// currentGC.dirt covers that mine's next price.
	/// </summary>
	public Image dirtMainButton;
	public Image coalMainButton;
	public Image copperMainButton;
	public Image silverMainButton;
	public Image goldMainButton;
	public Image diamondMainButton;

	[Space(10)]
	private float qPercentage;
	private float oPercentage;

	[Header("Upgrade Button Replacement Sprites")]
	public Sprite greenSprite;
	public Sprite redSprite;

	/// <summary>
	/// mineControllerActive (below) gates all of Update's work. It is toggled only by
	/// setMineControllerActive and setMineControllerInactive.
	/// </summary>
	[Space(10)]
	private bool mineControllerActive;

	[Header("Research Lab Vars")]
	public bool offlineDigger;
	public bool offlineMine;
	public bool halfPrices;
	public bool allDiamondMines;

	/// <summary>
	/// Time.time at which each upgrade button was pressed. buttonDownSound sets these values and
	/// buttonUpSound clears them to 0; the difference between press and release chooses a single or
	/// a tenfold upgrade.
	/// </summary>
	[Space(10)]
	[Header("Button Timers")]
	private float dirtMineButtonStartTime;
	private float coalMineButtonStartTime;
	private float copperMineButtonStartTime;
	private float silverMineButtonStartTime;
	private float goldMineButtonStartTime;
	private float diamondMineButtonStartTime;

	[Space(10)]
	[Header("Animations")]
	public Animator mineGlowAnimator;
	/// <summary>
	/// Animator parameter hash for the boost glow. Start computes it once, so the SetBool calls
	/// don't pass the parameter name as a string.
	/// </summary>
	int mineGlowAnimHash;
	public GameObject mineGlowObject;
	/// <summary>
	/// True while the ten-second time boost runs. While it is set, reduceMineTimeBoost won't start
	/// a second boost.
	/// </summary>
	public bool mineReduced;

    // Start is called before the first frame update
    void Start() {

        mineGlowAnimHash = Animator.StringToHash("Overload");
    }
	
	//for holding to upgrade x times
	public void buttonDownSound(int upgradeNo) {
        // Records the press time for mine upgradeNo, from 0 for dirt to 5 for diamond. The dirt
        // mine always records a press; the other five record one only after the quarry tutorial is
        // complete. Numbers outside 0–5 match no case and are ignored.
        switch (upgradeNo) {
            case 0:
                dirtMineButtonStartTime = Time.time;
                break;
            case 1:
                if(currentTC.currentSave.quarryTutorialComplete) coalMineButtonStartTime = Time.time;
                break;
            case 2:
                if (currentTC.currentSave.quarryTutorialComplete) copperMineButtonStartTime = Time.time;
                break;
            case 3:
                if (currentTC.currentSave.quarryTutorialComplete) silverMineButtonStartTime = Time.time;
                break;
            case 4:
                if (currentTC.currentSave.quarryTutorialComplete) goldMineButtonStartTime = Time.time;
                break;
            case 5:
                if (currentTC.currentSave.quarryTutorialComplete) diamondMineButtonStartTime = Time.time;
                break;
        }
    }

	//for upgrade x times
	public void buttonUpSound(int upgradeNo) {

		// Counterpart of buttonDownSound. On release, a hold longer than half a second buys up to
		// ten levels and a shorter tap buys one. Before the tutorial ends, only the dirt mine
		// responds.
		float holdDuration = 0;

        switch (upgradeNo) {
            case 0:
                holdDuration = Time.time - dirtMineButtonStartTime;
                // The start time goes back to 0 after each release, so a release with no recorded
                // press measures the hold from game start.
                dirtMineButtonStartTime = 0;

                // Example: a press at 12.0 s and a release at 12.7 s give 0.7 > 0.5, so
                // UpgradeDirtMineTen runs. A hold of exactly 0.5 s counts as a tap.
                if (holdDuration > 0.5) UpgradeDirtMineTen();
                else UpgradeDirtMine();

                break;
            case 1:
                if (currentTC.currentSave.quarryTutorialComplete) {
                    holdDuration = Time.time - coalMineButtonStartTime;
                    coalMineButtonStartTime = 0;

                    if (holdDuration > 0.5) UpgradeCoalMineTen();
                    else UpgradeCoalMine();
                }

                break;
            case 2:
                if (currentTC.currentSave.quarryTutorialComplete) {
                    holdDuration = Time.time - copperMineButtonStartTime;
                    copperMineButtonStartTime = 0;

                    if (holdDuration > 0.5) UpgradeCopperMineTen();
                    else UpgradeCopperMine();
                }

                break;
            case 3:
                if (currentTC.currentSave.quarryTutorialComplete) {
                    holdDuration = Time.time - silverMineButtonStartTime;
                    silverMineButtonStartTime = 0;

                    if (holdDuration > 0.5) UpgradeSilverMineTen();
                    else UpgradeSilverMine();
                }

                break;
            case 4:
                if (currentTC.currentSave.quarryTutorialComplete) {
                    holdDuration = Time.time - goldMineButtonStartTime;
                    goldMineButtonStartTime = 0;

                    if (holdDuration > 0.5) UpgradeGoldMineTen();
                    else UpgradeGoldMine();
                }

                break;
            case 5:
                if (currentTC.currentSave.quarryTutorialComplete) {
                    holdDuration = Time.time - diamondMineButtonStartTime;
                    diamondMineButtonStartTime = 0;

                    if (holdDuration > 0.5) UpgradeDiamondMineTen();
                    else UpgradeDiamondMine();
                }

                break;
        }
    }
	
	//for changing mine times with firmware upgrades
	public void recalculateMineTimes(int percentageReduction) {

        // Each cycle time becomes its base value × (1 − p/100). The division is done in float, so
        // an integer percentage isn't truncated: 25 gives 3.75 s for dirt and 120 s for diamond. A
        // value of 100 gives zero-length cycles that pay every frame. Base times, prices and the
        // texts showing the cycle time aren't touched until the next getXMineCost.
        dirtMineTime = 5.0f - (5.0f * (percentageReduction / 100.0f));
        coalMineTime = 10.0f - (10.0f * (percentageReduction / 100.0f));
        copperMineTime = 20.0f - (20.0f * (percentageReduction / 100.0f));
        silverMineTime = 40.0f - (40.0f * (percentageReduction / 100.0f));
        goldMineTime = 80.0f - (80.0f * (percentageReduction / 100.0f));
        diamondMineTime = 160.0f - (160.0f * (percentageReduction / 100.0f));
    }

	/// <summary>
	/// Starts the boost: all six cycle times become 1 second and reduceTimeCooldown runs for ten
	/// seconds. Returns true when the boost starts. If a boost is already running, it announces
	/// that and returns false without extending it. Running cycles see the 1-second limit on their
	/// next frame, so any cycle already past 1 second pays out at once.
	/// </summary>
	public bool reduceMineTimeBoost() {
        if (!mineReduced) {
            mineReduced = true;
            dirtMineTime = 1;
            coalMineTime = 1;
            copperMineTime = 1;
            silverMineTime = 1;
            goldMineTime = 1;
            diamondMineTime = 1;

            StartCoroutine(reduceTimeCooldown());
            return true;
        }

        currentAP.addAnnouncement("Already active!");
        return false;
    }

    /// <summary>
    /// Plays the boost sound, shows the glow, waits ten seconds of game time, then calls
    /// currentIM.sendMineTimeRecalculation() and clears the glow and mineReduced. This coroutine
    /// doesn't restore the cycle times itself.
    /// </summary>
    IEnumerator reduceTimeCooldown() {

        float i = 0;
        currentS.playQuaryBoost();

        mineGlowObject.SetActive(true);
        mineGlowAnimator.SetBool(mineGlowAnimHash, true);

        // Time.deltaTime is scaled time, so a timeScale of 0 also stops this countdown.
        while(i < 10) {
            i += Time.deltaTime;
            yield return null;
        }

        currentIM.sendMineTimeRecalculation();
        mineGlowAnimator.SetBool(mineGlowAnimHash, false);
        mineGlowObject.SetActive(false);
        mineReduced = false;
    }

	//for recalkulating money back on upgrade rebalance
	public void recalculateReturnAmounts() {
        // Sets allDiamondMines and reprices all six mines, which raises the yield factor of the
        // first five to 101; diamond keeps its 90. No code in this class clears the flag.
        allDiamondMines = true;
        getDirtMineCost();
        getCoalMineCost();
        getCopperMineCost();
        getSilverMineCost();
        getGoldMineCost();
        getDiamondMineCost();
    }

	//for research upgrade
	public void recalculatePrices() {
        // Sets halfPrices and reprices every mine. Each getXMineCost builds the price from scratch
        // before halving it, so calling this again doesn't halve a second time. Example: an
        // unbuilt coal mine goes from 64,000 to 32,000.
        halfPrices = true;
        getDirtMineCost();
        getCoalMineCost();
        getCopperMineCost();
        getSilverMineCost();
        getGoldMineCost();
        getDiamondMineCost();
    }

	//refund dirt for formula rebalance
	public void refundDirt(float warehouseDirt, float deliveryYardDirt, int workerCount, int mineCount, int machinecount, int deliveryYardCount, int warehouseCount) {

        // The refund is the leftover warehouse and delivery-yard dirt plus the summed prices of
        // every level bought under the older formulas below. Example: 2 workers and nothing else
        // give 100 + 150 = 250.
        double refundDirt = 0;

        refundDirt += warehouseDirt;
        refundDirt += deliveryYardDirt;

        refundDirt += getOldWorkerCost(workerCount);
        refundDirt += getOldMineCost(mineCount);
        refundDirt += getOldMachineCost(machinecount);
        refundDirt += getOldDeliveryYardCost(deliveryYardCount);
        refundDirt += getOldWarehouseCost(warehouseCount);

        // The payout goes through a coroutine, so it lands only after the player taps to continue.
        StartCoroutine(waitForDirtRefund(refundDirt));

    }

	//for software upgrades
	public void setDirtPercentage(float p) {
        // Stores the bonus fraction and reprices all six mines, so the new yields and texts apply
        // straight away. Running loops pay the new yields from their next payout on.
        qPercentage = p;

        getDirtMineCost();
        getCoalMineCost();
        getCopperMineCost();
        getSilverMineCost();
        getGoldMineCost();
        getDiamondMineCost();
    }
	//for research upgrades
	public void setOverallPercentage(float p) {
        // Same as setDirtPercentage, but for oPercentage. Both fractions are added to the
        // land-adjusted yield rather than multiplied together: q = 0.1 and o = 0.2 give ×1.3.
        oPercentage = p;

        getDirtMineCost();
        getCoalMineCost();
        getCopperMineCost();
        getSilverMineCost();
        getGoldMineCost();
        getDiamondMineCost();
    }

	//for refund notifications on initial play
	private IEnumerator waitForDirtRefund(double refundDirt) {
        // Checks once per frame until currentGC.tapToContinue is true. It then credits the refund
        // through addDirtNoProgress rather than addDirt and queues a notice with queue argument 0.
        while (!currentGC.tapToContinue) {
            yield return null;
        }

        currentGC.addDirtNoProgress(refundDirt);
        currentNP.addTextToQueue("Due to changes, all quarry upgrades have been refunded <color=lime>+" + getDirtValueToString(refundDirt) + " Dirt</color>", 0);

    }

	//overall mine string
	string dirtMineStr;
	
	/// <summary>
	/// Formats a dirt amount for display. It picks the largest threshold the value reaches, from
	/// 1E+133 down to 1E+09, divides by that threshold and appends its suffix with two decimals.
	/// From 1E+63 up the format is "n2", with group separators; below that it is "F2". Under a
	/// billion, whole numbers use "n0" and fractions use "n2". Example: 2.5E+12 gives "2.50t". The
	/// result is built in the shared dirtMineStr field, which each call overwrites.
	/// </summary>
	private string getDirtValueToString(double dirtOverall) {
		
		dirtMineStr = string.Empty;
		
		if(dirtOverall >= 1E+133){
			dirtMineStr = (dirtOverall / 1E+133).ToString("n2") + "dg";
		} else if (dirtOverall >= 1E+130) {
			dirtMineStr = (dirtOverall / 1E+130).ToString("n2") + "ng";
		} else if (dirtOverall >= 1E+127) {
			dirtMineStr = (dirtOverall / 1E+127).ToString("n2") + "og";
		} else if (dirtOverall >= 1E+124) {
			dirtMineStr = (dirtOverall / 1E+124).ToString("n2") + "sptg";
		} else if (dirtOverall >= 1E+121) {
			dirtMineStr = (dirtOverall / 1E+121).ToString("n2") + "sg";
		} else if (dirtOverall >= 1E+118) {
			dirtMineStr = (dirtOverall / 1E+118).ToString("n2") + "qntg";
		} else if (dirtOverall >= 1E+115) {
			dirtMineStr = (dirtOverall / 1E+115).ToString("n2") + "qg";
		} else if (dirtOverall >= 1E+112) {
			dirtMineStr = (dirtOverall / 1E+112).ToString("n2") + "trg";
		} else if (dirtOverall >= 1E+109) {
			dirtMineStr = (dirtOverall / 1E+109).ToString("n2") + "bg";
		} else if (dirtOverall >= 1E+106) {
			dirtMineStr = (dirtOverall / 1E+106).ToString("n2") + "mg";
		} else if (dirtOverall >= 1E+103) {
			dirtMineStr = (dirtOverall / 1E+103).ToString("n2") + "tg";
		} else if (dirtOverall >= 1E+100) {
			dirtMineStr = (dirtOverall / 1E+100).ToString("n2") + "g";
		} else if (dirtOverall >= 1E+99) {
			dirtMineStr = (dirtOverall / 1E+99).ToString("n2") + "ddv";
		} else if (dirtOverall >= 1E+93) {
			dirtMineStr = (dirtOverall / 1E+93).ToString("n2") + "dv";
		} else if (dirtOverall >= 1E+87) {
			dirtMineStr = (dirtOverall / 1E+87).ToString("n2") + "ov";
		} else if (dirtOverall >= 1E+81) {
			dirtMineStr = (dirtOverall / 1E+81).ToString("n2") + "sv";
		} else if (dirtOverall >= 1E+75) {
			dirtMineStr = (dirtOverall / 1E+75).ToString("n2") + "qv";
		} else if (dirtOverall >= 1E+69) {
			dirtMineStr = (dirtOverall / 1E+69).ToString("n2") + "mv";
		} else if (dirtOverall >= 1E+63) {
			dirtMineStr = (dirtOverall / 1E+63).ToString("n2") + "v";
		} else if (dirtOverall >= 1E+60) {
			dirtMineStr = (dirtOverall / 1E+60).ToString("F2") + "nd";
		} else if (dirtOverall >= 1E+57) {
			dirtMineStr = (dirtOverall / 1E+57).ToString("F2") + "od";
		} else if (dirtOverall >= 1E+54) {
			dirtMineStr = (dirtOverall / 1E+54).ToString("F2") + "snd";
		} else if (dirtOverall >= 1E+51) {
			dirtMineStr = (dirtOverall / 1E+51).ToString("F2") + "sd";
		} else if (dirtOverall >= 1E+48) {
			dirtMineStr = (dirtOverall / 1E+48).ToString("F2") + "qnd";
		} else if (dirtOverall >= 1E+45) {
			dirtMineStr = (dirtOverall / 1E+45).ToString("F2") + "qd";
		} else if (dirtOverall >= 1E+42) {
			dirtMineStr = (dirtOverall / 1E+42).ToString("F2") + "td";
		} else if (dirtOverall >= 1E+39) {
			dirtMineStr = (dirtOverall / 1E+39).ToString("F2") + "dd";
		} else if (dirtOverall >= 1E+36) {
			dirtMineStr = (dirtOverall / 1E+36).ToString("F2") + "ud";
		} else if (dirtOverall >= 1E+33) {
			dirtMineStr = (dirtOverall / 1E+33).ToString("F2") + "d";
		} else if (dirtOverall >= 1E+30) {
			dirtMineStr = (dirtOverall / 1E+30).ToString("F2") + "n";
		} else if (dirtOverall >= 1E+27) {
			dirtMineStr = (dirtOverall / 1E+27).ToString("F2") + "oct";
		} else if (dirtOverall >= 1E+24) {
			dirtMineStr = (dirtOverall / 1E+24).ToString("F2") + "spt";
		} else if (dirtOverall >= 1E+21) {
			dirtMineStr = (dirtOverall / 1E+21).ToString("F2") + "s";
		} else if (dirtOverall >= 1E+18) {
			dirtMineStr = (dirtOverall / 1E+18).ToString("F2") + "qnt";
		} else if (dirtOverall >= 1E+15) {
			dirtMineStr = (dirtOverall / 1E+15).ToString("F2") + "q";
		} else if (dirtOverall >= 1E+12) {
			dirtMineStr = (dirtOverall / 1E+12).ToString("F2") + "t";
		} else if (dirtOverall >= 1E+09) {
			dirtMineStr = (dirtOverall / 1E+09).ToString("F2") + "b";
		} else if (dirtOverall % 1 == 0) {
			dirtMineStr = dirtOverall.ToString("n0");
		} else {
			dirtMineStr = dirtOverall.ToString("n2");
		}
		
		return dirtMineStr;
		
	}
	
	//calculation for cost of workers from previous pricing
	private double getOldWorkerCost(int workerCount) {
		// Sums the price of each of workerCount levels under the old pricing: 100 for the first
		// level, then 100 × 1.5^(i−1). Example: 3 gives 100 + 150 + 225 = 475. A count of zero or
		// less returns 0. The i == 1 branch gives the same value as the general formula, since
		// 1.5^0 is 1.
		double tempWorkerCost = 0;
		for(int i = 1; i <= workerCount; i = i + 1) {
			if(i == 1){
				tempWorkerCost = tempWorkerCost + 100;
			}else{
				tempWorkerCost = tempWorkerCost + (100 * Math.Pow(1.5, (i - 1)));
			}
		}
		return tempWorkerCost;		
	}
	
	//same as above applies
	private double getOldMineCost(int mineCount){
		// Under the old mine pricing the exponent grew three times as fast: level i cost 100 ×
		// 1.5^(3(i−1)). Example: 2 mines give 100 + 337.5 = 437.5, and a third adds about 1,139 on
		// its own.
		double tempMineCost = 0;
		for(int i = 1; i <= mineCount; i = i + 1) {
			if(i == 1){
				tempMineCost = tempMineCost + 100;
			}else{
				tempMineCost = tempMineCost + (100 * Math.Pow(1.5, ((i - 1) * 3)));
			}
		}
		return tempMineCost;
	}
	
	//same as above applies
	private double getOldMachineCost(int machineCount){
		// Old machine pricing was 500 × 1.5^(i−1) per level, so 2 machines refund 500 + 750 =
		// 1,250.
		double tempMachineCost = 0;
		for(int i = 1; i <= machineCount; i = i + 1) {
			if(i == 1){
				tempMachineCost = tempMachineCost + 500;
			}else{
				tempMachineCost = tempMachineCost + (500 * Math.Pow(1.5, (i - 1)));
			}
		}
		return tempMachineCost;
	}
	
	//same as above applies
	private double getOldDeliveryYardCost(int deliveryYardCount){
		// Old delivery-yard pricing was 7,000 × 1.5^(i−1) per level, so 2 yards refund 7,000 +
		// 10,500 = 17,500.
		double tempDeliveryYardCost = 0;
		for(int i = 1; i <= deliveryYardCount; i = i + 1) {
			if(i == 1){
				tempDeliveryYardCost = tempDeliveryYardCost + 7000;
			}else{
				tempDeliveryYardCost = tempDeliveryYardCost + (7000 * Math.Pow(1.5, (i - 1)));
			}
		}
		return tempDeliveryYardCost;
	}
	
	//same as above applies
	private double getOldWarehouseCost(int warehouseCount){
		// Old warehouse pricing was 5,000 × 1.5^(i−1) per level, so 2 warehouses refund 5,000 +
		// 7,500 = 12,500.
		double tempWarehouseCost = 0;
		for(int i = 1; i <= warehouseCount; i = i + 1) {
			if(i == 1){
				tempWarehouseCost = tempWarehouseCost + 5000;
			}else{
				tempWarehouseCost = tempWarehouseCost + (5000 * Math.Pow(1.5, (i - 1)));
			}
		}
		return tempWarehouseCost;
	}

	
	// Update is called once per frame
	void Update () {
		
		// Does nothing until setMineControllerActive has been called. Affordability is checked
		// again every frame because currentGC.dirt changes from the mine loops and other code
		// without telling this class.
		if(mineControllerActive) {
		
			if(currentGC.dirt >= dirtMineCost){
				dirtMainButton.sprite = greenSprite;
			} else {
				dirtMainButton.sprite = redSprite;
			}

			if(currentGC.dirt >= coalMineCost){
				coalMainButton.sprite = greenSprite;
			} else {
				coalMainButton.sprite = redSprite;
			}

			if(currentGC.dirt >= copperMineCost){
				copperMainButton.sprite = greenSprite;
			} else {
				copperMainButton.sprite = redSprite;
			}

			if(currentGC.dirt >= silverMineCost){
				silverMainButton.sprite = greenSprite;
			} else {
				silverMainButton.sprite = redSprite;
			}

			if(currentGC.dirt >= goldMineCost){
				goldMainButton.sprite = greenSprite;
			} else {
				goldMainButton.sprite = redSprite;
			}

			if(currentGC.dirt >= diamondMineCost){
				diamondMainButton.sprite = greenSprite;
			} else {
				diamondMainButton.sprite = redSprite;
			}
			
			// The texts are compared first, so the Text is assigned only when its value has
			// changed.
			if(dirtText.text != mainDirtText.text){
				dirtText.text = mainDirtText.text;
			}
			
		}
		
	}
	
	//generate dirt from off time
	public void externalDirtPause(long lt) {

        // Credits dirt for the time spent away. lt is the last quit time in whole seconds of
        // DateTime ticks, the same unit that calculateDirtWhilePaused uses to measure now.
        StartCoroutine(calculateDirtWhilePaused(lt));
    }
		
	public void moveCamToQuarry() {
		
		// Keeps the camera's own z, so only x and y jump to camPos. Camera.main has to exist here.
		Camera.main.transform.position = new Vector3(camPos.position.x, camPos.position.y, Camera.main.transform.position.z);
		
	}

	public void setMineControllerActive() {
		
		mineControllerActive = true;
	}
	
	public void setMineControllerInactive() {
		
		mineControllerActive = false;
	}
	
	//vars for dirt while paused function
	private long currentSecondsOffline;
	/// <summary>
	/// Scratch state for calculateDirtWhilePaused, kept in fields. Two overlapping runs would share
	/// these fields and overwrite each other's values.
	/// </summary>
	private long missingSecondsOffline;
	private double missingDirtOffline;
	private long multiplierOfflineOffline;
	
	private IEnumerator calculateDirtWhilePaused(long lastTime) {

        // Skipped entirely while the advert-contracts or advert-skins menu is open: no dirt is
        // credited and the last-quit time isn't updated.
        if (currentUI.currentMenu != New_UI_Contoller.activeMenu.advertContracts && currentUI.currentMenu != New_UI_Contoller.activeMenu.advertSkins) {
            // The current time is read only after this wait, so time spent on the tap-to-continue
            // screen also counts as time away.
            while (!currentGC.tapToContinue) {
                yield return null;
            }

            //get time in seconds now
            currentSecondsOffline = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;

            //if we have some time offline
            missingSecondsOffline = currentSecondsOffline - lastTime;
            // missingSecondsOffline is the gap between now and lastTime in seconds. Both come from
            // DateTime.Now, so they are local clock times, and a clock set backwards gives zero or
            // less, which skips both payouts.
            missingDirtOffline = 0;
            if (missingSecondsOffline > 0) {

                //if upgrade purchased
                if (offlineDigger) {

                    // Digger payout, which runs only while auto-dig is on. It credits one offline
                    // dig per autoDigTime seconds, or one per second when autoDigTime is 1 or
                    // less.
                    multiplierOfflineOffline = 1;
                    //if auto dig on
                    if (currentGC.autoDig) {

                        //calculate digger times missing
                        if (currentGC.autoDigTime > 1) {
                            // Example: 600 s away with an autoDigTime of 4 gives 150 digs, each
                            // worth currentGC.getDiggerOffline().
                            multiplierOfflineOffline = (int)(missingSecondsOffline / currentGC.autoDigTime);
                        } else multiplierOfflineOffline = missingSecondsOffline;

                        //calc missing dirt
                        missingDirtOffline = currentGC.getDiggerOffline() * multiplierOfflineOffline;

                        // When the digger total is zero, nothing is added or announced. The notice
                        // goes to queue 1.
                        if (missingDirtOffline > 0) {

                            currentGC.addDirt(missingDirtOffline);
                            currentNP.addTextToQueue("While you were away for: <color=lime>" + missingSecondsOffline.ToString("n0") + " seconds</color>. Your digger mined: <color=lime>" + getDirtValueToString(missingDirtOffline) + " Dirt!</color>", 1);

                        }

                    }

                }

                //if upgrade purchased
                if (offlineMine) {

                    // The mine payout starts again from zero, separate from the digger total
                    // already credited.
                    missingDirtOffline = 0;
                    multiplierOfflineOffline = 0;
                    bool b = false;

                    //if dirt mines missed
                    if (dirtUpgradeCount > 0 && missingSecondsOffline >= dirtMineBaseTime) {
                        // Missed cycles are the seconds away divided by the current dirtMineTime,
                        // truncated, while the entry check uses the unreduced base time. Example:
                        // 100 s away with a 5 s cycle gives 20 payouts of dirtMineDirtPerX. The
                        // five checks below follow the same pattern.
                        multiplierOfflineOffline = (int)(missingSecondsOffline / dirtMineTime);
                        missingDirtOffline += (dirtMineDirtPerX * multiplierOfflineOffline);
                        b = true;
                    }

                    if (coalUpgradeCount > 0 && missingSecondsOffline >= coalMineBaseTime) {
                        multiplierOfflineOffline = (int)(missingSecondsOffline / coalMineTime);
                        missingDirtOffline += (coalMineDirtPerX * multiplierOfflineOffline);
                        b = true;
                    }

                    if (copperUpgradeCount > 0 && missingSecondsOffline >= copperMineBaseTime) {
                        multiplierOfflineOffline = (int)(missingSecondsOffline / copperMineTime);
                        missingDirtOffline += (copperMineDirtPerX * multiplierOfflineOffline);
                        b = true;
                    }

                    if (silverUpgradeCount > 0 && missingSecondsOffline >= silverMineBaseTime) {
                        multiplierOfflineOffline = (int)(missingSecondsOffline / silverMineTime);
                        missingDirtOffline += (silverMineDirtPerX * multiplierOfflineOffline);
                        b = true;
                    }

                    if (goldUpgradeCount > 0 && missingSecondsOffline >= goldMineBaseTime) {
                        multiplierOfflineOffline = (int)(missingSecondsOffline / goldMineTime);
                        missingDirtOffline += (goldMineDirtPerX * multiplierOfflineOffline);
                        b = true;
                    }

                    if (diamondUpgradeCount > 0 && missingSecondsOffline >= diamondMineBaseTime) {
                        multiplierOfflineOffline = (int)(missingSecondsOffline / diamondMineTime);
                        missingDirtOffline += (diamondMineDirtPerX * multiplierOfflineOffline);
                        b = true;
                    }

                    // b is true when at least one owned mine was away for a full base cycle. The
                    // notice then goes to queue 2, even if the summed dirt is zero.
                    if (b) {

                        currentGC.addDirt(missingDirtOffline);
                        currentNP.addTextToQueue("While you were away for: <color=lime>" + missingSecondsOffline.ToString("n0") + " seconds</color>. Your mines generated: <color=lime>" + getDirtValueToString(missingDirtOffline) + " Dirt!</color>", 2);

                    }

                }

            } 

            // Runs whenever the menu check passed, even when there was no gap, so the next
            // measurement starts from this moment.
            currentQS.setLastQuit();
            currentSL.currentSaveDirtTwo.lastQuitTime = currentSecondsOffline;
        }
        
	}
	
	//start all the mines from a save
	public void StartMineControl(long l, int d, int c, int co, int s, int g, int di) {

        // The six counts are restored first because the pricing calls below read them.
        dirtUpgradeCount = d;
        coalUpgradeCount = c;
        copperUpgradeCount = co;
        silverUpgradeCount = s;
        goldUpgradeCount = g;
        diamondUpgradeCount = di;
		
        // baseDirt has to be set before any getXMineCost, because every yield is multiplied by it.
        baseDirt = currentGC.getBaseDirt();
        getDirtMineCost();
        getCoalMineCost();
        getCopperMineCost();
        getSilverMineCost();
        getGoldMineCost();
        getDiamondMineCost();
		
        // Only mines with at least one level get a loop. Each Start call begins an independent
        // loop, so calling StartMineControl a second time would run two loops per mine and double
        // their payouts.
        if (dirtUpgradeCount > 0) StartDirtMine();
        if (coalUpgradeCount > 0) StartCoalMine();
		if (copperUpgradeCount > 0) StartCopperMine();
		if (silverUpgradeCount > 0) StartSilverMine();
		if (goldUpgradeCount > 0) StartGoldMine();
		if (diamondUpgradeCount > 0) StartDiamondMine();
		
		// The offline payout comes last because it multiplies the yields computed just above.
		externalDirtPause(l);
		
	}

	/// <summary>
	/// Buys up to ten dirt levels in a row. The price is recomputed after each purchase, so the
	/// loop stops at the first level the player can't afford. One announcement and one sound cover
	/// the whole batch: "Upgraded 10!" on a full run, "Upgraded n!" after n &lt; 10, or the failure
	/// message if none was bought. Example: dirt for exactly three levels gives "Upgraded 3!".
	/// </summary>
	public void UpgradeDirtMineTen() {

        for (int i = 0; i < 10; i++) {
            if (currentGC.dirt >= dirtMineCost) {
                // Each purchase goes through the silent path, so the achievement and contract
                // checks still run once per level bought.
                UpgradeDirtMineNoAnnounce();
                if (i == 9) {
                    currentAP.addAnnouncement("Upgraded " + (i + 1) + "!");
                    soundManager.playUpgradeSuccess();
                }
            } else {
                if (i > 0) {
                    soundManager.playUpgradeSuccess();
                    currentAP.addAnnouncement("Upgraded " + i + "!");
                } else {
                    soundManager.playUpgradeFail();
                    currentAP.addAnnouncement("Not enough dirt!");
                }
                break;
            }
        }
    }

	/// <summary>
	/// Same batch as UpgradeDirtMineTen, for up to 100 levels; a full run announces "Upgraded
	/// 100!".
	/// </summary>
	public void UpgradeDirtMineHundred() {

        for (int i = 0; i < 100; i++) {
            if (currentGC.dirt >= dirtMineCost) {
                UpgradeDirtMineNoAnnounce();
                if (i == 99) {
                    currentAP.addAnnouncement("Upgraded " + (i + 1) + "!");
                    soundManager.playUpgradeSuccess();
                }
            } else {
                if (i > 0) {
                    soundManager.playUpgradeSuccess();
                    currentAP.addAnnouncement("Upgraded " + i + "!");
                } else {
                    soundManager.playUpgradeFail();
                    currentAP.addAnnouncement("Not enough dirt!");
                }
                break;
            }
        }
    }

	/// <summary>
	/// Tenfold batch for the coal mine, with the same stopping rule and messages as the dirt
	/// version.
	/// </summary>
	public void UpgradeCoalMineTen() {

        for (int i = 0; i < 10; i++) {
            if (currentGC.dirt >= coalMineCost) {
                UpgradeCoalMineNoAnnounce();
                if (i == 9) {
                    currentAP.addAnnouncement("Upgraded " + (i + 1) + "!");
                    soundManager.playUpgradeSuccess();
                }
            } else {
                if (i > 0) {
                    soundManager.playUpgradeSuccess();
                    currentAP.addAnnouncement("Upgraded " + i + "!");
                } else {
                    soundManager.playUpgradeFail();
                    currentAP.addAnnouncement("Not enough dirt!");
                }
                break;
            }
        }
    }

	/// <summary>
	/// Hundredfold batch for the coal mine; it stops at the first level the player can't afford.
	/// </summary>
	public void UpgradeCoalMineHundred() {

        for (int i = 0; i < 100; i++) {
            if (currentGC.dirt >= coalMineCost) {
                UpgradeCoalMineNoAnnounce();
                if (i == 99) {
                    currentAP.addAnnouncement("Upgraded " + (i + 1) + "!");
                    soundManager.playUpgradeSuccess();
                }
            } else {
                if (i > 0) {
                    soundManager.playUpgradeSuccess();
                    currentAP.addAnnouncement("Upgraded " + i + "!");
                } else {
                    soundManager.playUpgradeFail();
                    currentAP.addAnnouncement("Not enough dirt!");
                }
                break;
            }
        }
    }

	/// <summary>
	/// Tenfold batch for the copper mine, with the same stopping rule and messages as the dirt
	/// version.
	/// </summary>
	public void UpgradeCopperMineTen() {

        for (int i = 0; i < 10; i++) {
            if (currentGC.dirt >= copperMineCost) {
                UpgradeCopperMineNoAnnounce();
                if (i == 9) {
                    currentAP.addAnnouncement("Upgraded " + (i + 1) + "!");
                    soundManager.playUpgradeSuccess();
                }
            } else {
                if (i > 0) {
                    soundManager.playUpgradeSuccess();
                    currentAP.addAnnouncement("Upgraded " + i + "!");
                } else {
                    soundManager.playUpgradeFail();
                    currentAP.addAnnouncement("Not enough dirt!");
                }
                break;
            }
        }
    }

	/// <summary>
	/// Hundredfold batch for the copper mine; it stops at the first level the player can't afford.
	/// </summary>
	public void UpgradeCopperMineHundred() {

        for (int i = 0; i < 100; i++) {
            if (currentGC.dirt >= copperMineCost) {
                UpgradeCopperMineNoAnnounce();
                if (i == 99) {
                    currentAP.addAnnouncement("Upgraded " + (i + 1) + "!");
                    soundManager.playUpgradeSuccess();
                }
            } else {
                if (i > 0) {
                    soundManager.playUpgradeSuccess();
                    currentAP.addAnnouncement("Upgraded " + i + "!");
                } else {
                    soundManager.playUpgradeFail();
                    currentAP.addAnnouncement("Not enough dirt!");
                }
                break;
            }
        }
    }

	/// <summary>
	/// Tenfold batch for the silver mine, with the same stopping rule and messages as the dirt
	/// version.
	/// </summary>
	public void UpgradeSilverMineTen() {

        for (int i = 0; i < 10; i++) {
            if (currentGC.dirt >= silverMineCost) {
                UpgradeSilverMineNoAnnounce();
                if (i == 9) {
                    currentAP.addAnnouncement("Upgraded " + (i + 1) + "!");
                    soundManager.playUpgradeSuccess();
                }
            } else {
                if (i > 0) {
                    soundManager.playUpgradeSuccess();
                    currentAP.addAnnouncement("Upgraded " + i + "!");
                } else {
                    soundManager.playUpgradeFail();
                    currentAP.addAnnouncement("Not enough dirt!");
                }
                break;
            }
        }
    }

	/// <summary>
	/// Hundredfold batch for the silver mine; it stops at the first level the player can't afford.
	/// </summary>
	public void UpgradeSilverMineHundred() {

        for (int i = 0; i < 100; i++) {
            if (currentGC.dirt >= silverMineCost) {
                UpgradeSilverMineNoAnnounce();
                if (i == 99) {
                    currentAP.addAnnouncement("Upgraded " + (i + 1) + "!");
                    soundManager.playUpgradeSuccess();
                }
            } else {
                if (i > 0) {
                    soundManager.playUpgradeSuccess();
                    currentAP.addAnnouncement("Upgraded " + i + "!");
                } else {
                    soundManager.playUpgradeFail();
                    currentAP.addAnnouncement("Not enough dirt!");
                }
                break;
            }
        }
    }

	/// <summary>
	/// Tenfold batch for the gold mine, with the same stopping rule and messages as the dirt
	/// version.
	/// </summary>
	public void UpgradeGoldMineTen() {

        for (int i = 0; i < 10; i++) {
            if (currentGC.dirt >= goldMineCost) {
                UpgradeGoldMineNoAnnounce();
                if (i == 9) {
                    currentAP.addAnnouncement("Upgraded " + (i + 1) + "!");
                    soundManager.playUpgradeSuccess();
                }
            } else {
                if (i > 0) {
                    soundManager.playUpgradeSuccess();
                    currentAP.addAnnouncement("Upgraded " + i + "!");
                } else {
                    soundManager.playUpgradeFail();
                    currentAP.addAnnouncement("Not enough dirt!");
                }
                break;
            }
        }
    }

	/// <summary>
	/// Hundredfold batch for the gold mine; it stops at the first level the player can't afford.
	/// </summary>
	public void UpgradeGoldMineHundred() {

        for (int i = 0; i < 100; i++) {
            if (currentGC.dirt >= goldMineCost) {
                UpgradeGoldMineNoAnnounce();
                if (i == 99) {
                    currentAP.addAnnouncement("Upgraded " + (i + 1) + "!");
                    soundManager.playUpgradeSuccess();
                }
            } else {
                if (i > 0) {
                    soundManager.playUpgradeSuccess();
                    currentAP.addAnnouncement("Upgraded " + i + "!");
                } else {
                    soundManager.playUpgradeFail();
                    currentAP.addAnnouncement("Not enough dirt!");
                }
                break;
            }
        }
    }

	/// <summary>
	/// Tenfold batch for the diamond mine, with the same stopping rule and messages as the dirt
	/// version.
	/// </summary>
	public void UpgradeDiamondMineTen() {

        for (int i = 0; i < 10; i++) {
            if (currentGC.dirt >= diamondMineCost) {
                UpgradeDiamondMineNoAnnounce();
                if (i == 9) {
                    currentAP.addAnnouncement("Upgraded " + (i + 1) + "!");
                    soundManager.playUpgradeSuccess();
                }
            } else {
                if (i > 0) {
                    soundManager.playUpgradeSuccess();
                    currentAP.addAnnouncement("Upgraded " + i + "!");
                } else {
                    soundManager.playUpgradeFail();
                    currentAP.addAnnouncement("Not enough dirt!");
                }
                break;
            }
        }
    }

	/// <summary>
	/// Hundredfold batch for the diamond mine; it stops at the first level the player can't afford.
	/// </summary>
	public void UpgradeDiamondMineHundred() {

        for (int i = 0; i < 100; i++) {
            if (currentGC.dirt >= diamondMineCost) {
                UpgradeDiamondMineNoAnnounce();
                if (i == 99) {
                    currentAP.addAnnouncement("Upgraded " + (i +1) + "!");
                    soundManager.playUpgradeSuccess();
                }
            } else {
                if (i > 0) {
                    soundManager.playUpgradeSuccess();
                    currentAP.addAnnouncement("Upgraded " + i + "!");
                } else {
                    soundManager.playUpgradeFail();
                    currentAP.addAnnouncement("Not enough dirt!");
                }
                break;
            }
        }
    }

	//upgrade mines if enough dirt
	public void UpgradeDirtMine() {
		// Single purchase with feedback. The order matters: the current price is removed first,
		// then the count rises, then getDirtMineCost prices the next level and sets the new yield
		// that the running loop will pay.
		if(currentGC.dirt >= dirtMineCost){
			currentGC.removeDirt(dirtMineCost);
			dirtUpgradeCount = dirtUpgradeCount + 1;
            getDirtMineCost();
			// The first level starts the mine loop and shows its bar. Later levels only change
			// dirtMineDirtPerX, which the existing loop reads at each payout.
			if(dirtUpgradeCount == 1) {
				StartDirtMine();
				dirtBarBorder.gameObject.SetActive(true);
			}
            // The new count goes into the save object at once.
            currentSL.currentSaveDirtTwo.dirtMineUpgradeCount = dirtUpgradeCount;
			currentAP.addAnnouncement("Dirt mine Upgraded!");
			soundManager.playUpgradeSuccess();

            // The achievement checks and the contract check each count this as a single purchase.
            currentAC.checkQuarryLevels(false);
            currentAC.checkUpgradeCount(false);
            currentCC.checkContracts(Contract_Controller.contractType.buy_Quarry_Upgrades, 1);
		} else {
			
			currentAP.addAnnouncement("Not enough dirt!");
			soundManager.playUpgradeFail();
			
		}

	}

    /// <summary>
    /// Same purchase as UpgradeDirtMine without the announcement and sound, used by the batch
    /// methods. It does nothing when dirt is short.
    /// </summary>
    public void UpgradeDirtMineNoAnnounce() {
        if (currentGC.dirt >= dirtMineCost) {
            currentGC.removeDirt(dirtMineCost);
            dirtUpgradeCount = dirtUpgradeCount + 1;
            getDirtMineCost();
            if (dirtUpgradeCount == 1) {
                StartDirtMine();
                dirtBarBorder.gameObject.SetActive(true);
            }
            currentSL.currentSaveDirtTwo.dirtMineUpgradeCount = dirtUpgradeCount;

            currentAC.checkQuarryLevels(false);
            currentAC.checkUpgradeCount(false);
            currentCC.checkContracts(Contract_Controller.contractType.buy_Quarry_Upgrades, 1);
        }
    }
	
	//get cost of upgrade
	private void getDirtMineCost() {
		
		// The level text is set before the branch, so it holds for both the unbuilt and the built
		// case.
		dirtMineLevel.text = "lvl. " + dirtUpgradeCount;
		tempDirtMine = 0;
		tempDirtMod = 1;
		
		// Unbuilt case: a fixed build price of 1,640 and a preview of what the first level will
		// yield.
		if(dirtUpgradeCount == 0) {
			// The yield base is a sum of steps whose size starts at 1 and doubles at each i
			// divisible by 5. For 11 steps: 1+1+1+1 (i = 1–4) + 2×5 (i = 5–9) + 4×2 (i = 10–11) =
			// 22. The built branch sums count + 10 steps, so level 1 also gives 22 and this
			// preview matches it.
			for(int i = 1; i <= dirtUpgradeCount + 11; i = i + 1) {
				if(i != 1 && i % 5 == 0){
					tempDirtMod = tempDirtMod + tempDirtMod;
				}
				tempDirtMine += tempDirtMod;
			}

			// The per-cycle amount scales with the base cycle time, not the current one. Example
			// so far: 22 × 5 = 110.
			tempDirtMine = tempDirtMine * dirtMineBaseTime;

			// With allDiamondMines the dirt factor becomes 101; without it there is no extra
			// factor.
			if(allDiamondMines) tempDirtMine = tempDirtMine * 101;
			tempDirtMine = tempDirtMine * baseDirt;
            // Land first, then bonuses. The result is sum × baseTime × baseDirt × (1 + land) × (1
            // + q + o), because both bonus fractions are taken from the land-adjusted value.
            tempDirtLandMod = tempDirtMine * currentGC.landDirtModifier;
            tempDirtMine += tempDirtLandMod;
            tempDirtQMod = tempDirtMine * qPercentage;
            tempDirtOMod = tempDirtMine * oPercentage;
            tempDirtMine += tempDirtQMod;
            tempDirtMine += tempDirtOMod;

            // Building the first dirt mine costs 1,640, or 820 with halfPrices.
            dirtMineCost = 1640;
			if(halfPrices) dirtMineCost /= 2;
			
			dirtMineDirtPerX = tempDirtMine;
			dirtMineDPS.text = "Build a Dirt Mine +<color=lime>" + getDirtValueToString(dirtMineDirtPerX) + "</color> Dirt per <color=lime>" + dirtMineTime + "s</color>";
			
			tabDirtMineDesc.text = "Build a Dirt Mine\n<color=lime>+" + getDirtValueToString(dirtMineDirtPerX) + "</color> Dirt per <color=lime>" + dirtMineTime + "s</color>";
			tabDirtMineCost.text = "Upgrade\n" + getDirtValueToString(dirtMineCost);
			
		} else {

			// Built case: count + 10 steps. Level 2 adds step 12 at size 4, for a sum of 26; level
			// 5 reaches step 15, the first at size 8.
			for(int i = 1; i <= dirtUpgradeCount + 10; i = i + 1) {
				if(i != 1 && i % 5 == 0){
					tempDirtMod = tempDirtMod + tempDirtMod;
				}
				tempDirtMine += tempDirtMod;
			}

			tempDirtMine = tempDirtMine * dirtMineBaseTime;

			if(allDiamondMines) tempDirtMine = tempDirtMine * 101;
			tempDirtMine = tempDirtMine * baseDirt;

            tempDirtLandMod = tempDirtMine * currentGC.landDirtModifier;
            tempDirtMine += tempDirtLandMod;
            tempDirtQMod = tempDirtMine * qPercentage;
            tempDirtOMod = tempDirtMine * oPercentage;
            tempDirtMine += tempDirtQMod;
            tempDirtMine += tempDirtOMod;

            // The price grows 1.45× per level: 40 × 1.45^(count + 10). At level 1 the next level
            // costs about 40 × 59.57 ≈ 2,383. The 1.45f literal is a float widened to double, so
            // the base carries float rounding.
            dirtMineCost = 40 * Math.Pow(1.45f, (dirtUpgradeCount + 10));
			if(halfPrices) dirtMineCost /= 2;
			
			dirtMineDirtPerX = tempDirtMine;
			
			dirtMineDPS.text = "Generating <color=lime>" + getDirtValueToString(dirtMineDirtPerX) + "</color> Dirt per <color=lime>" + dirtMineTime + "s</color>";
			tabDirtMineCost.text = "Upgrade\n" + getDirtValueToString(dirtMineCost);
			
			// The next-level preview uses the step size left at the end of the loop, times the
			// current dirtMineTime. Land, q and o are each taken from the unadjusted value here,
			// which gives gain × (1 + land + q + o). Example at level 1: 4 × 5 × baseDirt with no
			// bonuses.
			tempDirtGains = tempDirtMod;
			tempDirtGains = tempDirtGains * dirtMineTime;
			
			if(allDiamondMines) tempDirtGains = tempDirtGains * 101;
			tempDirtGains = tempDirtGains * baseDirt;
			
			tempDirtQMod = tempDirtGains * qPercentage;
			tempDirtOMod = tempDirtGains * oPercentage;
			tempDirtLandMod = tempDirtGains * currentGC.landDirtModifier;
			tempDirtGains += tempDirtLandMod;
			tempDirtGains += tempDirtQMod;
			tempDirtGains += tempDirtOMod;
			
			tabDirtMineDesc.text = "<Color=lime>+" + getDirtValueToString(tempDirtGains) + "</Color> extra dirt per <Color=lime>" + dirtMineTime + "s</Color>";
			
			// Shows the bar border again if it is hidden while the mine has levels.
			if(!dirtBarBorder.gameObject.activeSelf) dirtBarBorder.gameObject.SetActive(true);
			
		}
		
	}
	
	//variables for the coroutine for each mine
	//reused in each as its unlikely many can happen at any given time
	double tempDirtMine = 0;
	

	/// <summary>
	/// Scratch values for getDirtMineCost, which resets them at its start. They carry nothing
	/// between calls, and each of the other mines has its own set.
	/// </summary>
	double tempDirtMod = 0;
	double tempDirtLandMod = 0;
	double tempDirtQMod = 0;
	double tempDirtOMod = 0;
	double tempDirtGains = 0;
	
	//dirt mine iteration functions
	private void StartDirtMine() {
		// The first cycle starts with show false; every later cycle restarts with show true.
		StartCoroutine(dirtMineMethod(false));
	}
	
	private void setDirtMineAnnounceColours(float i) {
	}
	
	//back on itself until no longer active
	private IEnumerator dirtMineMethod(bool show) {
		// One mine cycle adds frame time until it reaches dirtMineTime, drawing the bar at 140 ×
		// progress. It then pays dirtMineDirtPerX and starts the next cycle as a new coroutine.
		// The chain has no end condition; it stops only when Unity stops this component's
		// coroutines, for example when the object is disabled or destroyed.
		float i = 0.00f;
		float barPercentage = 0.0f;
		
		// dirtMineTime is read on every frame, so a boost or firmware change applies to the cycle
		// already in progress.
		while(i < dirtMineTime){
			i = i + Time.deltaTime;
			if(show) setDirtMineAnnounceColours(i);
			// On the last frame i can pass dirtMineTime, so the bar can be drawn slightly wider
			// than 140 before the next cycle starts again from near zero.
			barPercentage = i/dirtMineTime;
			dirtBar.rectTransform.sizeDelta = new Vector2(140 * barPercentage, 20);
			
			yield return null;
		}
		// The yield is read at payout, not at the start of the cycle.
		currentGC.addDirt(dirtMineDirtPerX);
		StartCoroutine(dirtMineMethod(true));
	}
	
	
	
	

	/// <summary>
	/// Scratch values for getCoalMineCost, with the same role as the dirt set.
	/// </summary>
	double tempCoalMine = 0;
	double tempCoalMod = 0;
	double tempCoalLandMod = 0;
	double tempCoalQMod = 0;
	double tempCoalOMod = 0;
	double tempCoalGains = 0;
	
	//upgrade coal mine if enough dirt
	public void UpgradeCoalMine() {
		// Same purchase flow as UpgradeDirtMine, for coal: pay, raise the count, reprice, start
		// the loop on the first level, persist, then run the achievement and contract checks.
		if(currentGC.dirt >= coalMineCost){
			currentGC.removeDirt(coalMineCost);
			coalUpgradeCount = coalUpgradeCount + 1;
			getCoalMineCost();
			if(coalUpgradeCount == 1) {
				StartCoalMine();
				coalBarBorder.gameObject.SetActive(true);
			}
            currentSL.currentSaveDirtTwo.coalMineUpgradeCount = coalUpgradeCount;
            currentAP.addAnnouncement("Coal mine upgraded!");
			soundManager.playUpgradeSuccess();

            currentAC.checkQuarryLevels(false);
            currentAC.checkUpgradeCount(false);
            currentCC.checkContracts(Contract_Controller.contractType.buy_Quarry_Upgrades, 1);
		} else {
			
			currentAP.addAnnouncement("Not enough dirt!");
			soundManager.playUpgradeFail();
			
		}
	}

	/// <summary>
	/// Silent coal purchase used by the batch methods; it does nothing when dirt is short.
	/// </summary>
	public void UpgradeCoalMineNoAnnounce() {
        if (currentGC.dirt >= coalMineCost) {
            currentGC.removeDirt(coalMineCost);
            coalUpgradeCount = coalUpgradeCount + 1;
            getCoalMineCost();
            if (coalUpgradeCount == 1) {
                StartCoalMine();
                coalBarBorder.gameObject.SetActive(true);
            }
            currentSL.currentSaveDirtTwo.coalMineUpgradeCount = coalUpgradeCount;

            currentAC.checkQuarryLevels(false);
            currentAC.checkUpgradeCount(false);
            currentCC.checkContracts(Contract_Controller.contractType.buy_Quarry_Upgrades, 1);
        }
    }
	
	
	//get cost of upgrade
	private void getCoalMineCost() {
		
		// Coal pricing follows the dirt pattern with its own constants: 21 preview steps (count +
		// 20 once built), a 10 s base, a factor of 2 (101 with allDiamondMines), a fixed build
		// price of 64,000, then 50 × 1.43^(count + 20).
		tempCoalMine = 0;
		tempCoalMod = 1;
		
		if(coalUpgradeCount == 0){
			coalMineCost = 64000;
			if(halfPrices) coalMineCost /= 2;
			coalMineLevel.text = "lvl. " + coalUpgradeCount;
			
			// For 21 steps: 4 + 5×(2+4+8) + 2×16 = 106, so the unbuilt preview is 106 × 10 × 2 =
			// 2,120 × baseDirt before land and bonuses.
			for(int i = 1; i <= coalUpgradeCount + 21; i = i + 1) {
				if(i != 1 && i % 5 == 0){
					tempCoalMod = tempCoalMod + tempCoalMod;
				}
				tempCoalMine += tempCoalMod;
			}
			
			tempCoalMine = tempCoalMine * coalMineBaseTime;
			if(allDiamondMines) tempCoalMine = tempCoalMine * 101;
			else tempCoalMine = tempCoalMine * 2;
			tempCoalMine = tempCoalMine * baseDirt;
			
            tempCoalLandMod = tempCoalMine * currentGC.landDirtModifier;
            tempCoalMine += tempCoalLandMod;
            tempCoalQMod = tempCoalMine * qPercentage;
            tempCoalOMod = tempCoalMine * oPercentage;
            tempCoalMine += tempCoalQMod;
            tempCoalMine += tempCoalOMod;
            coalMineDirtPerX = tempCoalMine;
			
			coalMineDPS.text = "Build a Coal Mine +<color=lime>" + getDirtValueToString(coalMineDirtPerX) + "</color> Dirt per <color=lime>" + coalMineTime + "s</color>";
			tabCoalMineDesc.text = "Build a Coal Mine\n<color=lime>+" + getDirtValueToString(coalMineDirtPerX) + "</color> Dirt per <color=lime>" + coalMineTime + "s</color>";
			tabCoalMineCost.text = "Upgrade\n" + getDirtValueToString(coalMineCost);
			
		} else {

            // The price grows 1.43× per level from level 1 on, and is halved afterwards if
            // halfPrices is set.
            coalMineCost = 50 * Math.Pow(1.43f, (coalUpgradeCount + 20));

            if (halfPrices) coalMineCost /= 2;
			coalMineLevel.text = "lvl. " + coalUpgradeCount;
			
			for(int i = 1; i <= coalUpgradeCount + 20; i = i + 1) {
				if(i != 1 && i % 5 == 0){
					tempCoalMod = tempCoalMod + tempCoalMod;
				}
				tempCoalMine += tempCoalMod;
			}
			
			tempCoalMine = tempCoalMine * coalMineBaseTime;
			
			if(allDiamondMines) tempCoalMine = tempCoalMine * 101;
			else tempCoalMine = tempCoalMine * 2;
			
			tempCoalMine = tempCoalMine * baseDirt;
			
			
            tempCoalLandMod = tempCoalMine * currentGC.landDirtModifier;
            tempCoalMine += tempCoalLandMod;
            tempCoalQMod = tempCoalMine * qPercentage;
            tempCoalOMod = tempCoalMine * oPercentage;
            tempCoalMine += tempCoalQMod;
            tempCoalMine += tempCoalOMod;
            coalMineDirtPerX = tempCoalMine;
			
			coalMineDPS.text = "Generating <color=lime>" + getDirtValueToString(coalMineDirtPerX) + "</color> Dirt per <color=lime>" + coalMineTime + "s</color>";
			tabCoalMineCost.text = "Upgrade\n" + getDirtValueToString(coalMineCost);
			
			// Next-level gain: final step size × current coalMineTime × factor × baseDirt × (1 +
			// land + q + o).
			tempCoalGains = tempCoalMod;
			tempCoalGains = tempCoalGains * coalMineTime;
			
			if(allDiamondMines) tempCoalGains = tempCoalGains * 101;
			else tempCoalGains = tempCoalGains * 2;
			
			tempCoalGains = tempCoalGains * baseDirt;
			
			tempCoalQMod = tempCoalGains * qPercentage;
			tempCoalOMod = tempCoalGains * oPercentage;
			tempCoalLandMod = tempCoalGains * currentGC.landDirtModifier;
			tempCoalGains += tempCoalLandMod;
			tempCoalGains += tempCoalQMod;
			tempCoalGains += tempCoalOMod;
			
			tabCoalMineDesc.text = "<Color=lime>+" + getDirtValueToString(tempCoalGains) + "</Color> extra dirt per <Color=lime>" + coalMineTime + "s</Color>";
			
			if(!coalBarBorder.gameObject.activeSelf) coalBarBorder.gameObject.SetActive(true);
			
		}
		
	}
	
	//coal mine iteration functions
	private void StartCoalMine() {
		// Starts coal's cycle chain; the only callers are StartMineControl and the purchase that
		// takes coal to level 1.
		StartCoroutine(coalMineMethod(false));
	}
	
	private void setCoalMineAnnounceColours(float i) {
	}
	
	/// <summary>
	/// Same cycle loop as dirtMineMethod, using coalMineTime, coalBar and coalMineDirtPerX.
	/// </summary>
	private IEnumerator coalMineMethod(bool show) {
		float i = 0.00f;
		float barPercentage = 0.0f;
		
		while(i < coalMineTime){
			i = i + Time.deltaTime;
			if(show) setCoalMineAnnounceColours(i);
			barPercentage = i/coalMineTime;
			coalBar.rectTransform.sizeDelta = new Vector2(140 * barPercentage, 20);
			
			yield return null;
		}
		currentGC.addDirt(coalMineDirtPerX);
		StartCoroutine(coalMineMethod(true));
	}
	
	
	
	

	/// <summary>
	/// Scratch values for getCopperMineCost, reset at its start.
	/// </summary>
	double tempCopperMine = 0;
	double tempCopperMod = 0;
	double tempCopperLandMod = 0;
	double tempCopperQMod = 0;
	double tempCopperOMod = 0;
	double tempCopperGains = 0;
	
	//upgrade copper mine if enough dirt
	public void UpgradeCopperMine() {
		// Same purchase flow as UpgradeDirtMine, for copper.
		if(currentGC.dirt >= copperMineCost){
			currentGC.removeDirt(copperMineCost);
			copperUpgradeCount = copperUpgradeCount + 1;
			getCopperMineCost();
			if(copperUpgradeCount == 1) {
				StartCopperMine();
				copperBarBorder.gameObject.SetActive(true);
			}
            currentSL.currentSaveDirtTwo.copperMineUpgradeCount = copperUpgradeCount;
            currentAP.addAnnouncement("Copper mine upgraded!");
			soundManager.playUpgradeSuccess();

            currentAC.checkQuarryLevels(false);
            currentAC.checkUpgradeCount(false);
            currentCC.checkContracts(Contract_Controller.contractType.buy_Quarry_Upgrades, 1);
		} else {
			
			currentAP.addAnnouncement("Not enough dirt!");
			soundManager.playUpgradeFail();
			
		}
	}

	/// <summary>
	/// Silent copper purchase used by the batch methods.
	/// </summary>
	public void UpgradeCopperMineNoAnnounce() {
        if (currentGC.dirt >= copperMineCost) {
            currentGC.removeDirt(copperMineCost);
            copperUpgradeCount = copperUpgradeCount + 1;
            getCopperMineCost();
            if (copperUpgradeCount == 1) {
                StartCopperMine();
                copperBarBorder.gameObject.SetActive(true);
            }
            currentSL.currentSaveDirtTwo.copperMineUpgradeCount = copperUpgradeCount;

            currentAC.checkQuarryLevels(false);
            currentAC.checkUpgradeCount(false);
            currentCC.checkContracts(Contract_Controller.contractType.buy_Quarry_Upgrades, 1);
        }
    }
	
	
	//get cost of upgrade
	private void getCopperMineCost() {
		
		// Copper constants: 31 preview steps (count + 30 once built), a 20 s base, a factor of 4
		// (101 with allDiamondMines), a build price of 1,500,000, then 50 × 1.41^(count + 30).
		tempCopperMine = 0;
		tempCopperMod = 1;
		
		if(copperUpgradeCount == 0){
			copperMineCost = 1500000;
			if(halfPrices) copperMineCost /= 2;
			copperMineLevel.text = "lvl. " + copperUpgradeCount;
			
			// 31 steps sum to 4 + 5×(2+4+8+16+32) + 2×64 = 442, so the preview is 442 × 20 × 4 =
			// 35,360 × baseDirt before land and bonuses.
			for(int i = 1; i <= copperUpgradeCount + 31; i = i + 1) {
				if(i != 1 && i % 5 == 0){
					tempCopperMod = tempCopperMod + tempCopperMod;
				}
				tempCopperMine += tempCopperMod;
			}
			
			tempCopperMine = tempCopperMine * copperMineBaseTime;
			
			if(allDiamondMines) tempCopperMine = tempCopperMine * 101;
			else tempCopperMine = tempCopperMine * 4;
			
			tempCopperMine = tempCopperMine * baseDirt;
			tempCopperLandMod = tempCopperMine * currentGC.landDirtModifier;
			tempCopperMine = tempCopperMine + tempCopperLandMod;
			
			tempCopperQMod = tempCopperMine * qPercentage;
			tempCopperOMod = tempCopperMine * oPercentage;
			tempCopperMine = tempCopperMine + tempCopperQMod;
			tempCopperMine = tempCopperMine + tempCopperOMod;
			
			copperMineDirtPerX = tempCopperMine;
			
			
			copperMineDPS.text = "Build a Copper Mine +<color=lime>" + getDirtValueToString(copperMineDirtPerX) + "</color> Dirt per <color=lime>" + copperMineTime + "s</color>";
			tabCopperMineDesc.text = "Build a Copper Mine\n<color=lime>+" + getDirtValueToString(copperMineDirtPerX) + "</color> Dirt per <color=lime>" + copperMineTime + "s</color>";
			tabCopperMineCost.text = "Upgrade\n" + getDirtValueToString(copperMineCost);
			
		} else {
			
			// The price grows 1.41× per level from level 1 on.
			copperMineCost = 50 * Math.Pow(1.41f, (copperUpgradeCount + 30));

			if(halfPrices) copperMineCost /= 2;
			copperMineLevel.text = "lvl. " + copperUpgradeCount;
			
			for(int i = 1; i <= copperUpgradeCount + 30; i = i + 1) {
				if(i != 1 && i % 5 == 0){
					tempCopperMod = tempCopperMod + tempCopperMod;
				}
				tempCopperMine += tempCopperMod;
			}
			
			tempCopperMine = tempCopperMine * copperMineBaseTime;
			
			if(allDiamondMines) tempCopperMine = tempCopperMine * 101;
			else tempCopperMine = tempCopperMine * 4;
			
			tempCopperMine = tempCopperMine * baseDirt;
			
			tempCopperLandMod = tempCopperMine * currentGC.landDirtModifier;
			tempCopperMine = tempCopperMine + tempCopperLandMod;
			
			tempCopperQMod = tempCopperMine * qPercentage;
			tempCopperOMod = tempCopperMine * oPercentage;
			tempCopperMine = tempCopperMine + tempCopperQMod;
			tempCopperMine = tempCopperMine + tempCopperOMod;
			
			copperMineDirtPerX = tempCopperMine;
			
			copperMineDPS.text = "Generating <color=lime>" + getDirtValueToString(copperMineDirtPerX) + "</color> Dirt per <color=lime>" + copperMineTime + "s</color>";
			tabCopperMineCost.text = "Upgrade\n" + getDirtValueToString(copperMineCost);
			
			// Next-level gain, built the same way as for dirt, with the copper factor and the
			// current copperMineTime.
			tempCopperGains = tempCopperMod;
			tempCopperGains = tempCopperGains * copperMineTime;
			
			if(allDiamondMines) tempCopperGains = tempCopperGains * 101;
			else tempCopperGains = tempCopperGains * 4;
			
			tempCopperGains = tempCopperGains * baseDirt;
			
			tempCopperQMod = tempCopperGains * qPercentage;
			tempCopperOMod = tempCopperGains * oPercentage;
			tempCopperLandMod = tempCopperGains * currentGC.landDirtModifier;
			tempCopperGains += tempCopperLandMod;
			tempCopperGains += tempCopperQMod;
			tempCopperGains += tempCopperOMod;
			
			tabCopperMineDesc.text = "<Color=lime>+" + getDirtValueToString(tempCopperGains) + "</Color> extra dirt per <Color=lime>" + copperMineTime + "s</Color>";
			
			if(!copperBarBorder.gameObject.activeSelf) copperBarBorder.gameObject.SetActive(true);
			
		}
		
	}
	
	//copper mine iteration functions
	private void StartCopperMine() {
		// Starts copper's cycle chain once the mine has its first level.
		StartCoroutine(copperMineMethod(false));
	}
	
	private void setCopperMineAnnounceColours(float i) {
	}
	
	/// <summary>
	/// Same cycle loop as dirtMineMethod, using copperMineTime, copperBar and copperMineDirtPerX.
	/// </summary>
	private IEnumerator copperMineMethod(bool show) {
		float i = 0.00f;
		float barPercentage = 0.0f;
		
		while(i < copperMineTime){
			i = i + Time.deltaTime;
			if(show) setCopperMineAnnounceColours(i);
			barPercentage = i/copperMineTime;
			copperBar.rectTransform.sizeDelta = new Vector2(140 * barPercentage, 20);
			
			yield return null;
		}
		currentGC.addDirt(copperMineDirtPerX);
		StartCoroutine(copperMineMethod(true));
	}
	
	
	
	
	
	/// <summary>
	/// Scratch values for getSilverMineCost, reset at its start.
	/// </summary>
	double tempSilverMine = 0;
	double tempSilverMod = 0;
	double tempSilverLandMod = 0;
	double tempSilverQMod = 0;
	double tempSilverOMod = 0;
	double tempSilverGains = 0;
	
	//upgrade silver mine if enough dirt
	public void UpgradeSilverMine() {
		// Same purchase flow as UpgradeDirtMine, for silver.
		if(currentGC.dirt >= silverMineCost){
			currentGC.removeDirt(silverMineCost);
			silverUpgradeCount = silverUpgradeCount + 1;
			getSilverMineCost();
			if(silverUpgradeCount == 1) {
				StartSilverMine();
				silverBarBorder.gameObject.SetActive(true);
			}
            currentSL.currentSaveDirtTwo.silverMineUpgradeCount = silverUpgradeCount;
            currentAP.addAnnouncement("Silver mine upgraded!");
			soundManager.playUpgradeSuccess();
            currentAC.checkQuarryLevels(false);
            currentAC.checkUpgradeCount(false);
            currentCC.checkContracts(Contract_Controller.contractType.buy_Quarry_Upgrades, 1);
		} else {
			
			currentAP.addAnnouncement("Not enough dirt!");
			soundManager.playUpgradeFail();
			
		}
	}

	/// <summary>
	/// Silent silver purchase used by the batch methods.
	/// </summary>
	public void UpgradeSilverMineNoAnnounce() {
        if (currentGC.dirt >= silverMineCost) {
            currentGC.removeDirt(silverMineCost);
            silverUpgradeCount = silverUpgradeCount + 1;
            getSilverMineCost();
            if (silverUpgradeCount == 1) {
                StartSilverMine();
                silverBarBorder.gameObject.SetActive(true);
            }
            currentSL.currentSaveDirtTwo.silverMineUpgradeCount = silverUpgradeCount;
            currentAC.checkQuarryLevels(false);
            currentAC.checkUpgradeCount(false);
            currentCC.checkContracts(Contract_Controller.contractType.buy_Quarry_Upgrades, 1);
        }
    }
	
	//get cost of upgrade
	private void getSilverMineCost() {
		
		// Silver constants: 41 preview steps (count + 40 once built), a 40 s base, a factor of 6
		// (101 with allDiamondMines), a build price of 19,500,000, then 50 × 1.38^(count + 40).
		tempSilverMine = 0;
		tempSilverMod = 1;
		
		if(silverUpgradeCount == 0){
			silverMineCost = 19500000;
			if(halfPrices) silverMineCost /= 2;
			silverMineLevel.text = "lvl. " + silverUpgradeCount;
			
			// 41 steps sum to 4 + 5×(2+…+128) + 2×256 = 1,786, so the preview is 1,786 × 40 × 6 =
			// 428,640 × baseDirt before land and bonuses.
			for(int i = 1; i <= silverUpgradeCount + 41; i = i + 1) {
				if(i != 1 && i % 5 == 0){
					tempSilverMod = tempSilverMod + tempSilverMod;
				}
				tempSilverMine += tempSilverMod;
			}
			
			tempSilverMine = tempSilverMine * silverMineBaseTime;
			
			if(allDiamondMines) tempSilverMine = tempSilverMine * 101;
			else tempSilverMine = tempSilverMine * 6;
			
			tempSilverMine = tempSilverMine * baseDirt;
			tempSilverLandMod = tempSilverMine * currentGC.landDirtModifier;
			tempSilverMine = tempSilverMine + tempSilverLandMod;
			
			tempSilverQMod = tempSilverMine * qPercentage;
			tempSilverOMod = tempSilverMine * oPercentage;
			tempSilverMine = tempSilverMine + tempSilverQMod;
			tempSilverMine = tempSilverMine + tempSilverOMod;
			
			silverMineDirtPerX = tempSilverMine;
			
			silverMineDPS.text = "Build a Silver Mine +<color=lime>" + getDirtValueToString(silverMineDirtPerX) + "</color> Dirt per <color=lime>" + silverMineTime + "s</color>";
			tabSilverMineDesc.text = "Build a Silver Mine\n<color=lime>+" + getDirtValueToString(silverMineDirtPerX) + "</color> Dirt per <color=lime>" + silverMineTime + "s</color>";
			tabSilverMineCost.text = "Upgrade\n" + getDirtValueToString(silverMineCost);
			
		} else {

            // The price grows 1.38× per level from level 1 on.
            silverMineCost = 50 * Math.Pow(1.38f, (silverUpgradeCount + 40));

            if (halfPrices) silverMineCost /= 2;
			silverMineLevel.text = "lvl. " + silverUpgradeCount;
			
			for(int i = 1; i <= silverUpgradeCount + 40; i = i + 1) {
				if(i != 1 && i % 5 == 0){
					tempSilverMod = tempSilverMod + tempSilverMod;
				}
				tempSilverMine += tempSilverMod;
			}
			
			tempSilverMine = tempSilverMine * silverMineBaseTime;
			
			if(allDiamondMines) tempSilverMine = tempSilverMine * 101;
			else tempSilverMine = tempSilverMine * 6;
			
			tempSilverMine = tempSilverMine * baseDirt;
			tempSilverLandMod = tempSilverMine * currentGC.landDirtModifier;
			tempSilverMine = tempSilverMine + tempSilverLandMod;
			
			tempSilverQMod = tempSilverMine * qPercentage;
			tempSilverOMod = tempSilverMine * oPercentage;
			tempSilverMine = tempSilverMine + tempSilverQMod;
			tempSilverMine = tempSilverMine + tempSilverOMod;
			
			silverMineDirtPerX = tempSilverMine;
			
			silverMineDPS.text = "Generating <color=lime>" + getDirtValueToString(silverMineDirtPerX) + "</color> Dirt per <color=lime>" + silverMineTime + "s</color>";
			tabSilverMineCost.text = "Upgrade\n" + getDirtValueToString(silverMineCost);
			
			// Next-level gain with the silver factor of 6 and the current silverMineTime, each
			// modifier taken from the unadjusted amount.
			tempSilverGains = tempSilverMod;
			tempSilverGains = tempSilverGains * silverMineTime;
			
			if(allDiamondMines) tempSilverGains = tempSilverGains * 101;
			else tempSilverGains = tempSilverGains * 6;
			
			tempSilverGains = tempSilverGains * baseDirt;
			
			tempSilverQMod = tempSilverGains * qPercentage;
			tempSilverOMod = tempSilverGains * oPercentage;
			tempSilverLandMod = tempSilverGains * currentGC.landDirtModifier;
			tempSilverGains += tempSilverLandMod;
			tempSilverGains += tempSilverQMod;
			tempSilverGains += tempSilverOMod;
			
			tabSilverMineDesc.text = "<Color=lime>+" + getDirtValueToString(tempSilverGains) + "</Color> extra dirt per <Color=lime>" + silverMineTime + "s</Color>";
			
			if(!silverBarBorder.gameObject.activeSelf) silverBarBorder.gameObject.SetActive(true);
			
		}
		
	}
	
	//silver mine iteration functions
	private void StartSilverMine() {
		// Starts silver's cycle chain once the mine has its first level.
		StartCoroutine(silverMineMethod(false));
	}
	
	private void setSilverMineAnnounceColours(float i) {
	}
	
	/// <summary>
	/// Same cycle loop as dirtMineMethod, using silverMineTime, silverBar and silverMineDirtPerX.
	/// </summary>
	private IEnumerator silverMineMethod(bool show) {
		float i = 0.00f;
		float barPercentage = 0.0f;
		
		while(i < silverMineTime){
			i = i + Time.deltaTime;
			if(show) setSilverMineAnnounceColours(i);
			barPercentage = i/silverMineTime;
			silverBar.rectTransform.sizeDelta = new Vector2(140 * barPercentage, 20);
			
			yield return null;
		}
		currentGC.addDirt(silverMineDirtPerX);
		StartCoroutine(silverMineMethod(true));
	}
	
	
	
	
	
	/// <summary>
	/// Scratch values for getGoldMineCost, reset at its start.
	/// </summary>
	double tempGoldMine = 0;
	double tempGoldMod = 0;
	double tempGoldLandMod = 0;
	double tempGoldQMod = 0;
	double tempGoldOMod = 0;
	double tempGoldGains = 0;
	
	//upgrade gold mine if enough dirt
	public void UpgradeGoldMine() {
		// Same purchase flow as UpgradeDirtMine, for gold.
		if(currentGC.dirt >= goldMineCost){
			currentGC.removeDirt(goldMineCost);
			goldUpgradeCount = goldUpgradeCount + 1;
			getGoldMineCost();
			if(goldUpgradeCount == 1) {
				StartGoldMine();
				goldBarBorder.gameObject.SetActive(true);
			}
            currentSL.currentSaveDirtTwo.goldMineUpgradeCount = goldUpgradeCount;
            currentAP.addAnnouncement("Gold mine upgraded!");
			soundManager.playUpgradeSuccess();
            currentAC.checkQuarryLevels(false);
            currentAC.checkUpgradeCount(false);
            currentCC.checkContracts(Contract_Controller.contractType.buy_Quarry_Upgrades, 1);
		} else {
			
			currentAP.addAnnouncement("Not enough dirt!");
			soundManager.playUpgradeFail();
			
		}
	}

	/// <summary>
	/// Silent gold purchase used by the batch methods.
	/// </summary>
	public void UpgradeGoldMineNoAnnounce() {
        if (currentGC.dirt >= goldMineCost) {
            currentGC.removeDirt(goldMineCost);
            goldUpgradeCount = goldUpgradeCount + 1;
            getGoldMineCost();
            if (goldUpgradeCount == 1) {
                StartGoldMine();
                goldBarBorder.gameObject.SetActive(true);
            }
            currentSL.currentSaveDirtTwo.goldMineUpgradeCount = goldUpgradeCount;
            currentAC.checkQuarryLevels(false);
            currentAC.checkUpgradeCount(false);
            currentCC.checkContracts(Contract_Controller.contractType.buy_Quarry_Upgrades, 1);
        }
    }
	
	//get cost of upgrade
	private void getGoldMineCost() {
		
		// Gold constants: 51 preview steps (count + 50 once built), an 80 s base, a factor of 11
		// (101 with allDiamondMines), a build price of 237,000,000, then 50 × 1.36^(count + 50).
		tempGoldMine = 0;
		tempGoldMod = 1;
		
		if(goldUpgradeCount == 0){
			goldMineCost = 237000000;
			if(halfPrices) goldMineCost /= 2;
			goldMineLevel.text = "lvl. " + goldUpgradeCount;
			
			// 51 steps sum to 4 + 5×(2+…+512) + 2×1,024 = 7,162, so the preview is 7,162 × 80 × 11
			// = 6,302,560 × baseDirt before land and bonuses.
			for(int i = 1; i <= goldUpgradeCount + 51; i = i + 1) {
				if(i != 1 && i % 5 == 0){
					tempGoldMod = tempGoldMod + tempGoldMod;
				}
				tempGoldMine += tempGoldMod;
			}
			
			tempGoldMine = tempGoldMine * goldMineBaseTime;
			
			if(allDiamondMines) tempGoldMine = tempGoldMine * 101;
			else tempGoldMine = tempGoldMine * 11;
			
			tempGoldMine = tempGoldMine * baseDirt;
			tempGoldLandMod = tempGoldMine * currentGC.landDirtModifier;
			tempGoldMine = tempGoldMine + tempGoldLandMod;
			
			tempGoldQMod = tempGoldMine * qPercentage;
			tempGoldOMod = tempGoldMine * oPercentage;
			tempGoldMine = tempGoldMine + tempGoldQMod;
			tempGoldMine = tempGoldMine + tempGoldOMod;
			
			goldMineDirtPerX = tempGoldMine;
			
			goldMineDPS.text = "Build a Gold Mine +<color=lime>" + getDirtValueToString(goldMineDirtPerX) + "</color> Dirt per <color=lime>" + goldMineTime + "s</color>";
			tabGoldMineDesc.text = "Build a Gold Mine\n<color=lime>+" + getDirtValueToString(goldMineDirtPerX) + "</color> Dirt per <color=lime>" + goldMineTime + "s</color>";
			tabGoldMineCost.text = "Upgrade\n" + getDirtValueToString(goldMineCost);
			
		} else {

            // The price grows 1.36× per level from level 1 on.
            goldMineCost = 50 * Math.Pow(1.36f, (goldUpgradeCount + 50));

            if (halfPrices) goldMineCost /= 2;
			goldMineLevel.text = "lvl. " + goldUpgradeCount;
			
			for(int i = 1; i <= goldUpgradeCount + 50; i = i + 1) {
				if(i != 1 && i % 5 == 0){
					tempGoldMod = tempGoldMod + tempGoldMod;
				}
				tempGoldMine += tempGoldMod;
			}
			
			tempGoldMine = tempGoldMine * goldMineBaseTime;
			
			if(allDiamondMines) tempGoldMine = tempGoldMine * 101;
			else tempGoldMine = tempGoldMine * 11;
			
			tempGoldMine = tempGoldMine * baseDirt;
			tempGoldLandMod = tempGoldMine * currentGC.landDirtModifier;
			tempGoldMine = tempGoldMine + tempGoldLandMod;
			
			tempGoldQMod = tempGoldMine * qPercentage;
			tempGoldOMod = tempGoldMine * oPercentage;
			tempGoldMine = tempGoldMine + tempGoldQMod;
			tempGoldMine = tempGoldMine + tempGoldOMod;
			
			goldMineDirtPerX = tempGoldMine;
			
			goldMineDPS.text = "Generating <color=lime>" + getDirtValueToString(goldMineDirtPerX) + "</color> Dirt per <color=lime>" + goldMineTime + "s</color>";
			tabGoldMineCost.text = "Upgrade\n" + getDirtValueToString(goldMineCost);
			
			// Next-level gain with the gold factor of 11 and the current goldMineTime.
			tempGoldGains = tempGoldMod;
			tempGoldGains = tempGoldGains * goldMineTime;
			
			if(allDiamondMines) tempGoldGains = tempGoldGains * 101;
			else tempGoldGains = tempGoldGains * 11;
			
			tempGoldGains = tempGoldGains * baseDirt;
			
			tempGoldQMod = tempGoldGains * qPercentage;
			tempGoldOMod = tempGoldGains * oPercentage;
			tempGoldLandMod = tempGoldGains * currentGC.landDirtModifier;
			tempGoldGains += tempGoldLandMod;
			tempGoldGains += tempGoldQMod;
			tempGoldGains += tempGoldOMod;
			
			tabGoldMineDesc.text = "<Color=lime>+" + getDirtValueToString(tempGoldGains) + "</Color> extra dirt per <Color=lime>" + goldMineTime + "s</Color>";
			
			if(!goldBarBorder.gameObject.activeSelf) goldBarBorder.gameObject.SetActive(true);
			
		}
		
	}
	
	//gold mine iteration functions
	private void StartGoldMine() {
		// Starts gold's cycle chain once the mine has its first level.
		StartCoroutine(goldMineMethod(false));
	}
	
	private void setGoldMineAnnounceColours(float i) {
	}
	
	/// <summary>
	/// Same cycle loop as dirtMineMethod, using goldMineTime, goldBar and goldMineDirtPerX.
	/// </summary>
	private IEnumerator goldMineMethod(bool show) {
		float i = 0.00f;
		float barPercentage = 0.0f;
		
		while(i < goldMineTime){
			i = i + Time.deltaTime;
			if(show) setGoldMineAnnounceColours(i);
			barPercentage = i/goldMineTime;
			goldBar.rectTransform.sizeDelta = new Vector2(140 * barPercentage, 20);
			
			yield return null;
		}
		currentGC.addDirt(goldMineDirtPerX);
		StartCoroutine(goldMineMethod(true));
	}
	
	
	
	
	
	/// <summary>
	/// Scratch values for getDiamondMineCost, reset at its start.
	/// </summary>
	double tempDiamondMine = 0;
	double tempDiamondMod = 0;
	double tempDiamondLandMod = 0;
	double tempDiamondQMod = 0;
	double tempDiamondOMod = 0;
	double tempDiamondGains = 0;
	
	//upgrade diamond mine if enough dirt
	public void UpgradeDiamondMine() {
		// Same purchase flow as UpgradeDirtMine, for diamond.
		if(currentGC.dirt >= diamondMineCost){
			currentGC.removeDirt(diamondMineCost);
			diamondUpgradeCount = diamondUpgradeCount + 1;
			getDiamondMineCost();
			if(diamondUpgradeCount == 1) {
				StartDiamondMine();
				diamondBarBorder.gameObject.SetActive(true);
			}
            currentSL.currentSaveDirtTwo.diamondMineUpgradeCount = diamondUpgradeCount;
            currentAP.addAnnouncement("Diamond mine upgraded!");
			soundManager.playUpgradeSuccess();
            currentAC.checkQuarryLevels(false);
            currentAC.checkUpgradeCount(false);
            currentCC.checkContracts(Contract_Controller.contractType.buy_Quarry_Upgrades, 1);
		} else {
			
			currentAP.addAnnouncement("Not enough dirt!");
			soundManager.playUpgradeFail();
			
		}
	}

	/// <summary>
	/// Silent diamond purchase used by the batch methods.
	/// </summary>
	public void UpgradeDiamondMineNoAnnounce() {
        if (currentGC.dirt >= diamondMineCost) {
            currentGC.removeDirt(diamondMineCost);
            diamondUpgradeCount = diamondUpgradeCount + 1;
            getDiamondMineCost();
            if (diamondUpgradeCount == 1) {
                StartDiamondMine();
                diamondBarBorder.gameObject.SetActive(true);
            }
            currentSL.currentSaveDirtTwo.diamondMineUpgradeCount = diamondUpgradeCount;
            currentAC.checkQuarryLevels(false);
            currentAC.checkUpgradeCount(false);
            currentCC.checkContracts(Contract_Controller.contractType.buy_Quarry_Upgrades, 1);
        }
    }
	
	//get cost of upgrade
	private void getDiamondMineCost() {
		
		// Diamond constants: 61 preview steps (count + 60 once built), a 160 s base, a fixed
		// factor of 90 that allDiamondMines doesn't change, a build price of 2,100,000,000, then
		// 50 × 1.34^(count + 60).
		tempDiamondMine = 0;
		tempDiamondMod = 1;
		
		if(diamondUpgradeCount == 0){
			diamondMineCost = 2100000000;
			if(halfPrices) diamondMineCost /= 2;
			diamondMineLevel.text = "lvl. " + diamondUpgradeCount;
			
			// 61 steps sum to 4 + 5×(2+…+2,048) + 2×4,096 = 28,666.
			for(int i = 1; i <= diamondUpgradeCount + 61; i = i + 1) {
				if(i != 1 && i % 5 == 0){
					tempDiamondMod = tempDiamondMod + tempDiamondMod;
				}
				tempDiamondMine += tempDiamondMod;
			}
			
			// Here land is applied to the raw sum before the other multiplications. Since every
			// step is a product, the result is the same as with the other mines' order: 28,666 ×
			// 160 × 90 × baseDirt × (1 + land) = 412,790,400 × baseDirt × (1 + land), then × (1 +
			// q + o).
			tempDiamondLandMod = tempDiamondMine * currentGC.landDirtModifier;
			tempDiamondMine += tempDiamondLandMod;
			tempDiamondMine = tempDiamondMine * diamondMineBaseTime;
			tempDiamondMine = tempDiamondMine * 90;
			
			tempDiamondMine = tempDiamondMine * baseDirt;
			
			tempDiamondQMod = tempDiamondMine * qPercentage;
			tempDiamondOMod = tempDiamondMine * oPercentage;
			tempDiamondMine = tempDiamondMine + tempDiamondQMod;
			tempDiamondMine = tempDiamondMine + tempDiamondOMod;
			
			diamondMineDirtPerX = tempDiamondMine;
			
			diamondMineDPS.text = "Build a Diamond Mine +<color=lime>" + getDirtValueToString(diamondMineDirtPerX) + "</color> Dirt per <color=lime>" + diamondMineTime + "s</color>";
			tabDiamondMineDesc.text = "Build a Diamond Mine\n<color=lime>+" + getDirtValueToString(diamondMineDirtPerX) + "</color> Dirt per <color=lime>" + diamondMineTime + "s</color>";
			tabDiamondMineCost.text = "Upgrade\n" + getDirtValueToString(diamondMineCost);
			
		} else {

            // The price grows 1.34× per level from level 1 on.
            diamondMineCost = 50 * Math.Pow(1.34f, (diamondUpgradeCount + 60));
            if (halfPrices) diamondMineCost /= 2;
			diamondMineLevel.text = "lvl. " + diamondUpgradeCount;
			
			for(int i = 1; i <= diamondUpgradeCount + 60; i = i + 1) {
				if(i != 1 && i % 5 == 0){
					tempDiamondMod = tempDiamondMod + tempDiamondMod;
				}
				tempDiamondMine += tempDiamondMod;
			}
			
			tempDiamondMine = tempDiamondMine * diamondMineBaseTime;
			tempDiamondMine = tempDiamondMine * 90;
			
			tempDiamondMine = tempDiamondMine * baseDirt;
			tempDiamondLandMod = tempDiamondMine * currentGC.landDirtModifier;
			tempDiamondMine += tempDiamondLandMod;
			
			tempDiamondQMod = tempDiamondMine * qPercentage;
			tempDiamondOMod = tempDiamondMine * oPercentage;
			tempDiamondMine = tempDiamondMine + tempDiamondQMod;
			tempDiamondMine = tempDiamondMine + tempDiamondOMod;
			
			diamondMineDirtPerX = tempDiamondMine;
			
			diamondMineDPS.text = "Generating <color=lime>" + getDirtValueToString(diamondMineDirtPerX) + "</color> Dirt per <color=lime>" + diamondMineTime + "s</color>";
			tabDiamondMineCost.text = "Upgrade\n" + getDirtValueToString(diamondMineCost);
			
			// Next-level gain: final step size × current diamondMineTime × 90 × baseDirt × (1 +
			// land + q + o).
			tempDiamondGains = tempDiamondMod;
			tempDiamondGains = tempDiamondGains * diamondMineTime;
			tempDiamondGains = tempDiamondGains * 90;
			
			tempDiamondGains = tempDiamondGains * baseDirt;
			
			tempDiamondQMod = tempDiamondGains * qPercentage;
			tempDiamondOMod = tempDiamondGains * oPercentage;
			tempDiamondLandMod = tempDiamondGains * currentGC.landDirtModifier;
			tempDiamondGains += tempDiamondLandMod;
			tempDiamondGains += tempDiamondQMod;
			tempDiamondGains += tempDiamondOMod;
			
			tabDiamondMineDesc.text = "<Color=lime>+" + getDirtValueToString(tempDiamondGains) + "</Color> extra dirt per <Color=lime>" + diamondMineTime + "s</Color>";
			
			if(!diamondBarBorder.gameObject.activeSelf) diamondBarBorder.gameObject.SetActive(true);
			
		}
		
	}
	
	//diamond mine iteration functions
	private void StartDiamondMine() {
		// Starts diamond's cycle chain once the mine has its first level.
		StartCoroutine(diamondMineMethod(false));
	}
	
	private void setDiamondMineAnnounceColours(float i) {
	}
	
	/// <summary>
	/// Same cycle loop as dirtMineMethod, using diamondMineTime, diamondBar and
	/// diamondMineDirtPerX.
	/// </summary>
	private IEnumerator diamondMineMethod(bool show) {
		float i = 0.00f;
		float barPercentage = 0.0f;
		
		while(i < diamondMineTime){
			i = i + Time.deltaTime;
			if(show) setDiamondMineAnnounceColours(i);
			barPercentage = i/diamondMineTime;
			diamondBar.rectTransform.sizeDelta = new Vector2(140 * barPercentage, 20);
			
			yield return null;
		}
		currentGC.addDirt(diamondMineDirtPerX);
		StartCoroutine(diamondMineMethod(true));
	}

}
