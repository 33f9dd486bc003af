/*
 * Sells five upgrade tracks (tap, digger, fence, foreman and refinery) for the dirt balance read
 * from GC.dirt; the fence track's label reads "Upgrade Gnomes". Each track keeps a level count, a
 * cached price from an exponential formula, and description and level labels. A purchase deducts
 * the price through GC, raises the count, recomputes the price and label, copies the count into
 * the prestige save, and notifies achievements and contracts. The cached prices start at zero, so
 * setUpgrades or recalculatePrices must run before any price check means anything. Button presses
 * are timed so a short press buys one level and a hold over half a second buys a batch of ten,
 * while Update tints each button by affordability.
 */
using UnityEngine;
using UnityEngine.UI;

public class Upgrades : MonoBehaviour {

	public Game_Controller GC;
	/// <summary>
	/// Only touched on the first refinery purchase, when the count is still 0 and refineryOn() is
	/// called.
	/// </summary>
	public Extras_Manager currentEM;
	public Announcement_Panel currentAP;
	public Achievement_Controller currentAC;
	/// <summary>
	/// Every successful purchase reports one buy_Main_Upgrades step here, including each step of a
	/// batch.
	/// </summary>
	public Contract_Controller currentCC;
	/// <summary>
	/// Its save's mainTutorialComplete flag gates press handling for every track except tap.
	/// </summary>
	public Tutorial_Controller currentTC;

	/*UPGRADE COUNTS*/
	/*=====================================*/
	public int upgradeTapCount;
	
	/// <summary>
	/// setDiggerVars shows a base-rate line at level 0, a one-second-faster line for levels 1 to 4,
	/// and an extra-blocks line from level 5.
	/// </summary>
	public int upgradeDiggerCount;

	public int upgradeFenceCount;

	/// <summary>
	/// Capped at 99: the single, batch and Update checks all test for a count below 99.
	/// </summary>
	public int upgradeForemanCount;

	public int upgradeRefineryCount;


	/* TEXT MESHS */
	/*====================================*/
	public Text tapCostMesh;
	public Text tapDescMesh;
	/// <summary>
	/// Level labels hold the title, the level and the cost (or "Max Upgrades") in one string, using
	/// Unity rich-text size and color tags.
	/// </summary>
	public Text tapLevelMesh;

	public Text diggerCostMesh;
	public Text diggerDescMesh;
	public Text diggerLevelMesh;

	public Text fenceCostMesh;
	public Text fenceDescMesh;
	public Text fenceLevelMesh;

	public Text foremanCostMesh;
	public Text foremanDescMesh;
	public Text foremanLevelMesh;

	public Text refineryCostMesh;
	public Text refineryDescMesh;
	public Text refineryLevelMesh;

	/// <summary>
	/// Each purchase copies the new count into currentSaveQuarryPrestige on this object.
	/// </summary>
	public Save_Load currentSaveLoad;

	/// <summary>
	/// Found on the main camera in Start. Batch methods call it directly, while announce calls it
	/// only when its sound flag is true.
	/// </summary>
	private Sound soundManager;


	/// <summary>
	/// Set in setUpgrades to the prestige save's extraBlocksPerMine + 1, and it scales the refinery
	/// bonus shown. It stays 0 until setUpgrades runs.
	/// </summary>
	private double baseDirt;

	public Pretige_Save currentPS;

	/* COST CALCULATIONS */
	/*================================*/
	private double tempTapCost;
	
	/// <summary>
	/// The temp cost fields are cached prices rewritten by the setXCost methods after every count
	/// change. Update, the batch loops and the purchase methods all compare GC.dirt against these
	/// instead of recomputing.
	/// </summary>
	private double tempDiggerCost;

	private double tempFenceCost;

	private double tempForemanCost;

	private double tempRefineryCost;

	/// <summary>
	/// Gates only the button tinting in Update; purchases work whether or not it is set.
	/// </summary>
	public bool upgradesActive;
	public Sprite greenSprite;
	public Sprite redSprite;
	public Image tapButton;
	public Image diggerButton;
	public Image fenceButton;
	public Image foremanButton;
	public Image refineryButton;
	/// <summary>
	/// Set only in recalculatePrices and never cleared, so once true every later setXCost call
	/// halves its price, including those made by setUpgrades.
	/// </summary>
	private bool halfPrices;
	void Start(){
		soundManager = Camera.main.GetComponent<Sound> ();
	}
	/// <summary>
	/// Buys up to ten tap levels, stopping at the first one it cannot afford. Each buy raises
	/// tempTapCost, so every pass is checked against the new price. Example: with dirt for three
	/// levels, passes 0–2 buy and pass 3 fails, announcing "Upgraded 3!". A full run announces
	/// "Upgraded 10!" at i == 9, and a run that buys nothing plays the fail sound.
	/// </summary>
	public void upgradeTapTen(){
		for (int i = 0; i < 10; i++) {
			if (GC.dirt >= tempTapCost) {
				UpgradeTapNoAnnounce ();
				if (i == 9) {
					announce ("Upgraded " + (i + 1) + "!", false,false);
					soundManager.playUpgradeSuccess ();
				}

				
			} else {
				// i counts the levels already bought in this batch, because the failing pass is
				// the one after the last success.
				if (i > 0) {
					soundManager.playUpgradeSuccess ();
					announce ("Upgraded " + (i) + "!", false,false);
				} else {
					soundManager.playUpgradeFail ();
					announce ("Not enough dirt!", false,false);
				}
				break;
			}
		}
	}
	/// <summary>
	/// The same pattern as upgradeTapTen with a limit of 100; the full-run message fires at i ==
	/// 99.
	/// </summary>
	public void upgradeTapHundred(){
		for (int i = 0; i < 100; i++) {
			if (GC.dirt >= tempTapCost) {
				UpgradeTapNoAnnounce ();
				if (i == 99) {
					announce ("Upgraded " + (i + 1) + "!", false,false);
					soundManager.playUpgradeSuccess ();
				}

				
			} else {
				if (i > 0) {
					soundManager.playUpgradeSuccess ();
					announce ("Upgraded " + (i) + "!", false,false);
				} else {
					soundManager.playUpgradeFail ();
					announce ("Not enough dirt!", false,false);
				}
				break;
			}
		}
	}
	/// <summary>
	/// The same batch pattern as upgradeTapTen, checked against the digger price.
	/// </summary>
	public void upgradeDiggerTen(){
		for (int i = 0; i < 10; i++) {
			if (GC.dirt >= tempDiggerCost) {
				UpgradeDiggerNoAnnounce ();
				if (i == 9) {
					announce ("Upgraded " + (i + 1) + "!", false,false);
					soundManager.playUpgradeSuccess ();
				}

				
			} else {
				if (i > 0) {
					soundManager.playUpgradeSuccess ();
					announce ("Upgraded " + (i) + "!", false,false);
				} else {
					soundManager.playUpgradeFail ();
					announce ("Not enough dirt!", false,false);
				}
				break;
			}
		}
	}
	public void upgradeDiggerHundred(){
		for (int i = 0; i < 100; i++) {
			if (GC.dirt >= tempDiggerCost) {
				UpgradeDiggerNoAnnounce ();
				if (i == 99) {
					announce ("Upgraded " + (i + 1) + "!", false,false);
					soundManager.playUpgradeSuccess ();
				}

				
			} else {
				if (i > 0) {
					soundManager.playUpgradeSuccess ();
					announce ("Upgraded " + (i) + "!", false,false);
				} else {
					soundManager.playUpgradeFail ();
					announce ("Not enough dirt!", false,false);
				}
				break;
			}
		}
	}
	/// <summary>
	/// The same batch pattern as upgradeTapTen, checked against the fence price.
	/// </summary>
	public void upgradeFenceTen(){
		for (int i = 0; i < 10; i++) {
			if (GC.dirt >= tempFenceCost) {
				UpgradeFenceNoAnnounce ();
				if (i == 9) {
					announce ("Upgraded " + (i + 1) + "!", false,false);
					soundManager.playUpgradeSuccess ();
				}

				
			} else {
				if (i > 0) {
					soundManager.playUpgradeSuccess ();
					announce ("Upgraded " + (i) + "!", false,false);
				} else {
					soundManager.playUpgradeFail ();
					announce ("Not enough dirt!", false,false);
				}
				break;
			}
		}
	}
	public void upgradeFenceHundred(){
		for (int i = 0; i < 100; i++) {
			if (GC.dirt >= tempFenceCost) {
				UpgradeFenceNoAnnounce ();
				if (i == 99) {
					announce ("Upgraded " + (i + 1) + "!", false,false);
					soundManager.playUpgradeSuccess ();
				}

				
			} else {
				if (i > 0) {
					soundManager.playUpgradeSuccess ();
					announce ("Upgraded " + (i) + "!", false,false);
				} else {
					soundManager.playUpgradeFail ();
					announce ("Not enough dirt!", false,false);
				}
				break;
			}
		}
	}
	/// <summary>
	/// Level 99 is the foreman cap: a batch stops there as it stops when the dirt runs out and
	/// counts only the levels bought; one begun at the cap buys and announces nothing, as a single
	/// press there.
	/// </summary>
	public void upgradeForemanTen(){
		for (int i = 0; i < 10; i++) {
			if (GC.dirt >= tempForemanCost && upgradeForemanCount < 99) {
				UpgradeForemanNoAnnounce ();
				if (i == 9) {
					announce ("Upgraded " + (i + 1) + "!", false,false);
					soundManager.playUpgradeSuccess ();
				}

				
			} else {
				if (i > 0) {
					soundManager.playUpgradeSuccess ();
					announce ("Upgraded " + (i) + "!", false,false);
				} else if (upgradeForemanCount < 99) {
					soundManager.playUpgradeFail ();
					announce ("Not enough dirt!", false,false);
				}
				break;
			}
		}
	}
	/// <summary>
	/// The hundred-level version of upgradeForemanTen under the same cap. Example: started at level
	/// 95 with plenty of dirt, it buys four levels, then the cap stops it and it announces
	/// "Upgraded 4!".
	/// </summary>
	public void upgradeForemanHundred(){
		for (int i = 0; i < 100; i++) {
			if (GC.dirt >= tempForemanCost && upgradeForemanCount < 99) {
				UpgradeForemanNoAnnounce ();
				if (i == 99) {
					announce ("Upgraded " + (i + 1) + "!", false,false);
					soundManager.playUpgradeSuccess ();
				}

				
			} else {
				if (i > 0) {
					soundManager.playUpgradeSuccess ();
					announce ("Upgraded " + (i) + "!", false,false);
				} else if (upgradeForemanCount < 99) {
					soundManager.playUpgradeFail ();
					announce ("Not enough dirt!", false,false);
				}
				break;
			}
		}
	}
	/// <summary>
	/// The same batch pattern as upgradeTapTen, checked against the refinery price; the first level
	/// bought also switches the refinery on.
	/// </summary>
	public void upgradeRefineryTen(){
		for (int i = 0; i < 10; i++) {
			if (GC.dirt >= tempRefineryCost) {
				UpgradeRefineryNoAnnounce ();
				if (i == 9) {
					announce ("Upgraded " + (i + 1) + "!", false,false);
					soundManager.playUpgradeSuccess ();
				}

				
			} else {
				if (i > 0) {
					soundManager.playUpgradeSuccess ();
					announce ("Upgraded " + (i) + "!", false,false);
				} else {
					soundManager.playUpgradeFail ();
					announce ("Not enough dirt!", false,false);
				}
				break;
			}
		}
	}
	public void upgradeRefineryHundred(){
		for (int i = 0; i < 100; i++) {
			if (GC.dirt >= tempRefineryCost) {
				UpgradeRefineryNoAnnounce ();
				if (i == 99) {
					announce ("Upgraded " + (i + 1) + "!", false,false);
					soundManager.playUpgradeSuccess ();
				}

				
			} else {
				if (i > 0) {
					soundManager.playUpgradeSuccess ();
					announce ("Upgraded " + (i) + "!", false,false);
				} else {
					soundManager.playUpgradeFail ();
					announce ("Not enough dirt!", false,false);
				}
				break;
			}
		}
	}
	public void setUpgradesActive(){
		upgradesActive = true;
	}
	public void setUpgradesInactive(){
		upgradesActive = false;
	}
	/// <summary>
	/// Each frame while upgradesActive is set, it tints each button green when its price is
	/// affordable and red otherwise. A sprite is assigned only when it differs from the current
	/// one.
	/// </summary>
	void Update(){
		if (upgradesActive) {
			//check tap price
			if(GC.dirt >= tempTapCost){
				//turn upgrade button green if its not
				if(tapButton.sprite != greenSprite){
					tapButton.sprite = greenSprite;
				}
			}else{
				if (tapButton.sprite != redSprite){
					tapButton.sprite = redSprite;
				}
			}
			//check digger
			if(GC.dirt >= tempDiggerCost){
				//turn upgrade button green if its not
				if(diggerButton.sprite != greenSprite){
					diggerButton.sprite = greenSprite;
				}
			}else{
				if (diggerButton.sprite != redSprite){
					diggerButton.sprite = redSprite;
				}
			}
			//check fence
			if(GC.dirt >= tempFenceCost){
				//turn upgrade button green if its not
				if(fenceButton.sprite != greenSprite){
					fenceButton.sprite = greenSprite;
				}
			}else{
				if (fenceButton.sprite != redSprite){
					fenceButton.sprite = redSprite;
				}
			}

			//check foreman
			if(GC.dirt >= tempForemanCost && upgradeForemanCount < 99){
				//turn upgrade button green if its not
				if (foremanButton.sprite != greenSprite) {
					foremanButton.sprite = greenSprite;
				}
			}else{
				if (foremanButton.sprite != redSprite){
					foremanButton.sprite = redSprite;
				}
			}

			//check refinery
			if(GC.dirt >= tempRefineryCost){
				//turn upgrade button green if its not
				if(refineryButton.sprite != greenSprite){
					refineryButton.sprite = greenSprite;
				}
			}else{
				if (refineryButton.sprite != redSprite){
					refineryButton.sprite = redSprite;
				}
			}
		}
		// Runs even when upgradesActive is false. The copy happens only while the group's alpha is
		// exactly 1, so a partly faded panel keeps its old text.
		if(checkUpgradesGroup.alpha == 1 && upgradeDirtText.text != mainDirtText.text){
			upgradeDirtText.text = mainDirtText.text;
		}
	}
	/// <summary>
	/// Halves every price from now on and refreshes all labels. Costs are recomputed before labels
	/// because the labels print the cost. Example: tap at level 0 drops from 100 to 50.
	/// </summary>
	public void recalculatePrices(){
		halfPrices = true;
		setTapCost();
		setDiggerCost();
		setFenceCost();
		setForemanCost();
		setRefineryCost();
		setTapVars();
		setDiggerVars();
		setRefineryVars();
		setFenceVars();
		setForemanVars();
	}
	private void setTapCost(){
		// The f literals are widened to double, so each base is the nearest float value rather
		// than the exact decimal. Example: level 2 gives about 100 × 1.55² ≈ 240.25, or about
		// 120.12 when halved.
		tempTapCost = 100 * (System.Math.Pow(1.55f,upgradeTapCount));
		if(halfPrices){
			tempTapCost /= 2;
		}
	}

	private void setDiggerCost(){
		// Example: level 0 costs 50, and level 3 costs about 50 × 1.45³ ≈ 152.4.
		tempDiggerCost = 50 * (System.Math.Pow(1.45f, upgradeDiggerCount));
		if(halfPrices){
			tempDiggerCost /= 2;
		}
	}

	private void setFenceCost(){
		// Example: level 0 costs 80, and level 2 costs about 80 × 1.96 ≈ 156.8.
		tempFenceCost = 80 * (System.Math.Pow(1.4f,upgradeFenceCount));
		if(halfPrices){
			tempFenceCost /= 2;
		}
	}

	private void setForemanCost(){
		// Example: level 10 costs about 50 × 1.6¹⁰ ≈ 5,497.6, before any halving.
		tempForemanCost = 50 * (System.Math.Pow(1.6f,upgradeForemanCount));
		if(halfPrices){
			tempForemanCost /= 2;
		}
	}

	private void setRefineryCost(){
		tempRefineryCost = 75 * (System.Math.Pow(1.6f,upgradeRefineryCount));
		if(halfPrices){
			tempRefineryCost /= 2;
		}
	}

	/// <summary>
	/// The description number is 1 plus steps counted over i = 1 … count − 2. Only multiples of 5
	/// from 20 up count: +1 for 20, 25 and 30, and +2 from 35 on. Example: level 22 reaches i = 20
	/// and shows +2. Level 37 reaches i = 35 and shows 1 + 3 + 2 = 6.
	/// </summary>
	private void setTapVars(){

		int extraDirt = 1;

		if(upgradeTapCount > 2){
			for(int i = 1; i <= upgradeTapCount - 2; i++){
				if(i < 16){
					//nothing
				}else{
					if(i % 5 == 0){
						if(i < 31){
							extraDirt += 1;
						}else{
							extraDirt += 2;
						}
						
					}
				}
			}

			// The plural wording is used only when the number is above 1.
			if(extraDirt > 1){
				tapDescMesh.text = "+" + getDirtValueToString(extraDirt) + " blocks per tap";
			}else{
				tapDescMesh.text = "+" + getDirtValueToString(extraDirt) + " block per tap";
			}
		}else{
			tapDescMesh.text = "+" + getDirtValueToString(extraDirt) + " block per tap";
		}
		tapLevelMesh.text = "Upgrade Tap<size=16><color=yellow>\nLevel: " + upgradeTapCount + "</color></size>\nCost: " + getDirtValueToString(tempTapCost);
	}

	/// <summary>
	/// The same step rule as setTapVars, but the loop runs to count − 4 and is entered only above
	/// level 4. Example: level 24 reaches i = 20 and shows "+2 extra blocks", while levels 5–23
	/// show "+1 extra block".
	/// </summary>
	private void setDiggerVars(){
		
		int extraDirt = 1;

		if(upgradeDiggerCount > 4){
			for(int i = 1; i <= upgradeDiggerCount - 4; i++){
				if(i < 16){
					//nothing
				}else{
					if(i % 5 == 0){
						if(i < 31){
							extraDirt += 1;
						}else{
							extraDirt += 2;
						}
						
					}
				}
			}
			
			if(extraDirt == 1){
				diggerDescMesh.text = "Auto dig +" + getDirtValueToString(extraDirt ) + " extra block";
			}else{
				diggerDescMesh.text = "Auto dig +" + getDirtValueToString(extraDirt )+ " extra blocks";
			}
		}else if(upgradeDiggerCount > 0){
			diggerDescMesh.text = "Auto dig 1 second faster";
		}else{
			diggerDescMesh.text = "Dig 1 block per 5 seconds";
		}
		
		diggerLevelMesh.text = "Upgrade Digger<size=16><color=yellow>" + "\nLevel: " +  upgradeDiggerCount + "</color></size>" + "\nCost: " + getDirtValueToString(tempDiggerCost);
	}
	/// <summary>
	/// The same step rule as setTapVars, but the loop runs over i = 1 … count with no offset. Both
	/// branches scale the result by baseDirt. Example: level 35 with baseDirt 3 gives (1 + 3 + 2) ×
	/// 3 = 18. At level 2 or below, baseDirt itself is shown.
	/// </summary>
	private void setRefineryVars(){
		double refineryBonus = 1;
		if(upgradeRefineryCount > 2){
			for(int i = 1; i <= upgradeRefineryCount; i++){
				if(i < 16){
					//nothing
				}else{
					if(i % 5 == 0){
						if(i < 31){
							refineryBonus += 1;
						}else{
							refineryBonus += 2;
						}
						
					}
				}
			}
			refineryBonus *= baseDirt;
			refineryDescMesh.text = "+" + getDirtValueToString(refineryBonus) + " dirt per block";
		}else{
			refineryBonus *= baseDirt;
			refineryDescMesh.text = "+" + getDirtValueToString(refineryBonus) + " dirt per block";
		}
		
		refineryLevelMesh.text = "Upgrade Refinery<size=16><color=yellow>" + "\nLevel: " +  upgradeRefineryCount + "</color></size>" + "\nCost: " + getDirtValueToString(tempRefineryCost);
	}

	/// <summary>
	/// Tests for exactly 99, so it only switches to the max-level text at the cap and shows the
	/// cost at any other level.
	/// </summary>
	private void setForemanVars(){
		if(upgradeForemanCount == 99){
			foremanLevelMesh.text = "Upgrade Foreman<size=16><color=yellow>" + "\nLevel: " +  upgradeForemanCount + "</color></size>" + "\nMax Upgrades";
			foremanDescMesh.text = "No more upgrades";
		}else{
			foremanLevelMesh.text = "Upgrade Foreman<size=16><color=yellow>" + "\nLevel: " +  upgradeForemanCount + "</color></size>" + "\nCost: " + getDirtValueToString(tempForemanCost);
			foremanDescMesh.text = "+1% Special Blocks";
		}
	}

	/// <summary>
	/// The same step rule as setRefineryVars over i = 1 … count. Example: level 20 shows "+2 extra
	/// blocks", and levels 1–19 show "+1 extra block".
	/// </summary>
	private void setFenceVars(){
		int extraDirt = 1;
		
		if(upgradeFenceCount > 0){
			for(int i = 1; i <= upgradeFenceCount; i++){
				if(i < 16){
					//nothing
				}else{
					if(i % 5 == 0){
						if(i < 31){
							extraDirt += 1;
						}else{
							extraDirt += 2;
						}
						
					}
				}
			}
			if(extraDirt > 1){
				fenceDescMesh.text = "Gnomes deliver +" + getDirtValueToString(extraDirt) + " extra blocks";
			}else{
				fenceDescMesh.text = "Gnomes deliver +" + getDirtValueToString(extraDirt) + " extra block";
			}
			
		}else{
			fenceDescMesh.text = "Gnomes deliver +" + getDirtValueToString(extraDirt) + " extra block";
		}
		
		fenceLevelMesh.text = "Upgrade Gnomes<size=16><color=yellow>\nLevel: " +  upgradeFenceCount  + "</color></size>" + "\nCost: " + getDirtValueToString(tempFenceCost);
	}

	/// <summary>
	/// Loads saved levels and the prestige-based baseDirt, then rebuilds all prices before the
	/// labels that print them. It does not touch GC or the save, and it leaves halfPrices as it
	/// was.
	/// </summary>
	public void setUpgrades(int taps, int digger, int fence, int foreman, int refinery){
		baseDirt = (currentPS.currentPrestige.extraBlocksPerMine + 1);
		upgradeTapCount = taps;
		upgradeDiggerCount = digger;
		upgradeFenceCount = fence;
		upgradeForemanCount = foreman;
		upgradeRefineryCount = refinery;

		setTapCost();
		setDiggerCost();
		setFenceCost();
		setForemanCost();
		setRefineryCost();

		setTapVars();
		setDiggerVars();
		setForemanVars();
		setFenceVars();
		setRefineryVars();

	}

	/// <summary>
	/// The silent per-level step used by the batch loops. It repeats the dirt check, so a call it
	/// cannot afford changes nothing. The cost is recomputed before setTapVars so the label shows
	/// the next price.
	/// </summary>
	void UpgradeTapNoAnnounce(){
		if(GC.dirt >= tempTapCost){
			GC.removeDirt(tempTapCost);
			upgradeTapCount ++;
			GC.addBlockPerTap();
			setTapCost();
			
			
			//save upgrades
			currentSaveLoad.currentSaveQuarryPrestige.upgradeTapCount = upgradeTapCount;
			
			setTapVars();

			currentAC.checkUpgradeCount(false);
			currentCC.checkContracts(Contract_Controller.contractType.buy_Main_Upgrades,1);
		}
	}

	/// <summary>
	/// The same silent step as UpgradeTapNoAnnounce, for the digger track.
	/// </summary>
	void UpgradeDiggerNoAnnounce(){
		if(GC.dirt >= tempDiggerCost){
			GC.removeDirt(tempDiggerCost);
			upgradeDiggerCount ++;
			GC.upgradeDigger();
			setDiggerCost();
			
			currentSaveLoad.currentSaveQuarryPrestige.upgradeDiggerCount = upgradeDiggerCount;
			
			setDiggerVars();

			currentAC.checkUpgradeCount(false);
			currentCC.checkContracts(Contract_Controller.contractType.buy_Main_Upgrades,1);
		}
	}

	/// <summary>
	/// The same silent step for the fence track.
	/// </summary>
	void UpgradeFenceNoAnnounce(){
		if(GC.dirt >= tempFenceCost){
			GC.removeDirt(tempFenceCost);
			upgradeFenceCount ++;
			GC.upgradeFence();
			setFenceCost();
			setFenceVars();
			//save upgrades
			currentSaveLoad.currentSaveQuarryPrestige.upgradeFenceCount = upgradeFenceCount;
			
			currentAC.checkUpgradeCount(false);
			currentCC.checkContracts(Contract_Controller.contractType.buy_Main_Upgrades,1);
		}
	}
	
	/// <summary>
	/// The silent foreman step. Below the cap it buys when affordable and rewrites the labels with
	/// the next cost.
	/// </summary>
	void UpgradeForemanNoAnnounce(){
		if(upgradeForemanCount < 99){
			if(GC.dirt >= tempForemanCost){
				GC.removeDirt(tempForemanCost);
				upgradeForemanCount ++;
				GC.upgradeForeman();
				setForemanCost();
				//save upgrades
				currentSaveLoad.currentSaveQuarryPrestige.upgradeForemanCount = upgradeForemanCount;
			}
			foremanDescMesh.text = "+1% more special blocks";
			foremanLevelMesh.text = "Upgrade Foreman<size=16><color=yellow>" + "\nLevel: " +  upgradeForemanCount + "</color></size>" + "\nCost: " + getDirtValueToString(tempForemanCost);
			// Reaching the cap on this purchase replaces the cost label just written with the
			// max-level text.
			if(upgradeForemanCount == 99){
				setForemanVars();
			}

			currentAC.checkUpgradeCount(false);
			currentCC.checkContracts(Contract_Controller.contractType.buy_Main_Upgrades,1);
		}else{
			foremanLevelMesh.text = "Upgrade Foreman<size=16><color=yellow>" + "\nLevel: " +  upgradeForemanCount + "</color></size>" + "\nMax Upgrades";
		}
	}

	/// <summary>
	/// The silent refinery step. Because the zero-count check runs before the count is raised,
	/// refineryOn fires exactly on the first level bought.
	/// </summary>
	void UpgradeRefineryNoAnnounce(){
		if(GC.dirt >= tempRefineryCost){
			if(upgradeRefineryCount == 0){
				currentEM.refineryOn();
			}
			GC.removeDirt(tempRefineryCost);
			upgradeRefineryCount ++;
			GC.upgradeRefinery();
			setRefineryCost();
			//save upgrades
			currentSaveLoad.currentSaveQuarryPrestige.upgradeRefineryCount = upgradeRefineryCount;

			setRefineryVars();

			currentAC.checkUpgradeCount(false);
			currentCC.checkContracts(Contract_Controller.contractType.buy_Main_Upgrades,1);
		}
	}
	/// <summary>
	/// Time.time values are recorded on press and reset to 0 on release, one per track, so
	/// buttonUpSound can measure how long each button was held.
	/// </summary>
	float upgradeTapButtonStartTime;
	float upgradeDiggerButtonStartTime;
	float upgradeForemanButtonStartTime;
	float upgradeGnomeButtonStartTime;
	float upgradeRefineryButtonStartTime;
	/// <summary>
	/// Index 0 is tap, 1 digger, 2 fence, 3 foreman and 4 refinery; any other value does nothing.
	/// Every track except tap records its time only once the main tutorial is complete.
	/// </summary>
	public void buttonDownSound(int upgradeNo){
		switch(upgradeNo){
			case 0:		//tap
				upgradeTapButtonStartTime = Time.time;
				
				break;
			case 1:		//digger
				if(currentTC.currentSave.mainTutorialComplete){
					upgradeDiggerButtonStartTime = Time.time;
				}
				break;
			case 2:		//fence
				if(currentTC.currentSave.mainTutorialComplete){
					upgradeGnomeButtonStartTime = Time.time;
				}
				break;
			case 3:		//manager
				if(currentTC.currentSave.mainTutorialComplete){
					upgradeForemanButtonStartTime = Time.time;
				}
				break;
			case 4:		//refinery
				if(currentTC.currentSave.mainTutorialComplete){
					upgradeRefineryButtonStartTime = Time.time;
				}
				break;
		}
	}
	/// <summary>
	/// A hold over 0.5 s buys a batch of ten, and anything shorter buys one level with sound.
	/// Example: pressed at 3.2 s and released at 3.9 s gives 0.7, so the batch runs. The tutorial
	/// gate matches buttonDownSound, so the gated tracks do nothing on release until the tutorial
	/// is complete.
	/// </summary>
	public void buttonUpSound(int upgradeNo){
		float holdTime = 0;
		switch(upgradeNo){
			case 0:		//tap
				holdTime = Time.time - upgradeTapButtonStartTime;
				upgradeTapButtonStartTime = 0;
				if(holdTime > 0.5f){
					upgradeTapTen();
				}else{
					upgradeTap(true);
				}
				break;
			case 1:		//digger
				if(currentTC.currentSave.mainTutorialComplete){
					holdTime = Time.time - upgradeDiggerButtonStartTime;
					upgradeDiggerButtonStartTime = 0;
					if(holdTime > 0.5f){
						upgradeDiggerTen();
					}else{
						upgradeDigger(true);
					}
				}
				break;
			case 2:		//fence
				if(currentTC.currentSave.mainTutorialComplete){
					holdTime = Time.time - upgradeGnomeButtonStartTime;
					upgradeGnomeButtonStartTime = 0;
					if(holdTime > 0.5f){
						upgradeFenceTen();
					}else{
						upgradeFence(true);
					}
				}
				break;
			case 3:		//manager
				if(currentTC.currentSave.mainTutorialComplete){
					holdTime = Time.time - upgradeForemanButtonStartTime;
					upgradeForemanButtonStartTime = 0;
					if(holdTime > 0.5f){
						upgradeForemanTen();
					}else{
						upgradeForeman(true);
					}
				}
				break;
			case 4:		//refinery
				if(currentTC.currentSave.mainTutorialComplete){
					holdTime = Time.time - upgradeRefineryButtonStartTime;
					upgradeRefineryButtonStartTime = 0;
					if(holdTime > 0.5f){
						upgradeRefineryTen();
					}else{
						upgradeRefinery(true);
					}
				}
				break;
		}
	}
	/// <summary>
	/// These three are read only by the text mirror at the end of Update.
	/// </summary>
	public Text mainDirtText;
	public Text upgradeDirtText;
	public CanvasGroup checkUpgradesGroup;
	/// <summary>
	/// The announcing single purchase. The sound flag is passed to announce, and a failure shows
	/// "Need more dirt!" in red.
	/// </summary>
	public void upgradeTap(bool sound){
		if(GC.dirt >= tempTapCost){
			GC.removeDirt(tempTapCost);
			upgradeTapCount ++;
			GC.addBlockPerTap();
			setTapCost();
			announce("Tapping upgraded!",false,sound);
			
			//save upgrades
			currentSaveLoad.currentSaveQuarryPrestige.upgradeTapCount = upgradeTapCount;
			
			setTapVars();

			currentAC.checkUpgradeCount(false);
			currentCC.checkContracts(Contract_Controller.contractType.buy_Main_Upgrades,1);
		}else{
			announce("Need more dirt!",true,sound);
		}
	}

	
	/// <summary>
	/// The same single-purchase flow as upgradeTap, for the digger track.
	/// </summary>
	public void upgradeDigger(bool sound){
		if(GC.dirt >= tempDiggerCost){
			GC.removeDirt(tempDiggerCost);
			upgradeDiggerCount ++;
			GC.upgradeDigger();
			setDiggerCost();
			announce("Digger upgraded!",false,sound);
			
			currentSaveLoad.currentSaveQuarryPrestige.upgradeDiggerCount = upgradeDiggerCount;
			
			setDiggerVars();

			currentAC.checkUpgradeCount(false);
			currentCC.checkContracts(Contract_Controller.contractType.buy_Main_Upgrades,1);
		}else{
			announce("Need more dirt!",true,sound);
		}
	}

	
	
	/// <summary>
	/// The same single-purchase flow for the fence track. Here the label is refreshed before the
	/// count is saved.
	/// </summary>
	public void upgradeFence(bool sound){
		if(GC.dirt >= tempFenceCost){
			GC.removeDirt(tempFenceCost);
			upgradeFenceCount ++;
			GC.upgradeFence();
			setFenceCost();
			announce("Gnomes upgraded!",false,sound);
			setFenceVars();
			//save upgrades
			currentSaveLoad.currentSaveQuarryPrestige.upgradeFenceCount = upgradeFenceCount;
			
			currentAC.checkUpgradeCount(false);
			currentCC.checkContracts(Contract_Controller.contractType.buy_Main_Upgrades,1);
		}else{
			announce("Need more dirt!",true,sound);
		}
	}

	/// <summary>
	/// Below the cap, the level label is rewritten whether or not the purchase succeeds. At the cap
	/// it only shows "Max Upgrades", with no announcement or sound.
	/// </summary>
	public void upgradeForeman(bool sound){
		if(upgradeForemanCount < 99){
			if(GC.dirt >= tempForemanCost){
				GC.removeDirt(tempForemanCost);
				upgradeForemanCount ++;
				GC.upgradeForeman();
				setForemanCost();
				announce("Foreman upgraded!",false,sound);
				//save upgrades
				currentSaveLoad.currentSaveQuarryPrestige.upgradeForemanCount = upgradeForemanCount;

				currentAC.checkUpgradeCount(false);
				currentCC.checkContracts(Contract_Controller.contractType.buy_Main_Upgrades,1);
			}else{
				announce("Need more dirt!",true,sound);
			}
			foremanLevelMesh.text = "Upgrade Foreman<size=16><color=yellow>" + "\nLevel: " +  upgradeForemanCount + "</color></size>" + "\nCost: " + getDirtValueToString(tempForemanCost);
			if(upgradeForemanCount == 99){
				setForemanVars();
			}
		}else{
			foremanLevelMesh.text = "Upgrade Foreman<size=16><color=yellow>" + "\nLevel: " +  upgradeForemanCount + "</color></size>" + "\nMax Upgrades";
		}
	}

	/// <summary>
	/// The same single-purchase flow for the refinery; the first level bought also calls
	/// refineryOn.
	/// </summary>
	public void upgradeRefinery(bool sound){
		if(GC.dirt >= tempRefineryCost){
			if(upgradeRefineryCount == 0){
				currentEM.refineryOn();
			}
			GC.removeDirt(tempRefineryCost);
			upgradeRefineryCount ++;
			GC.upgradeRefinery();
			setRefineryCost();
			announce("Refinery upgraded!",false,sound);
			//save upgrades
			currentSaveLoad.currentSaveQuarryPrestige.upgradeRefineryCount = upgradeRefineryCount;

			setRefineryVars();

			currentAC.checkUpgradeCount(false);
			currentCC.checkContracts(Contract_Controller.contractType.buy_Main_Upgrades,1);
		}else{
			announce("Need more dirt!",true,sound);
		}
	}

	/// <summary>
	/// Picks the first band whose threshold the value meets, divides by it and appends the band
	/// suffix. Bands step by 1e3 up to 1e60 and by 1e6 from 1e63 to 1e99, so in the wider bands the
	/// "n2" format can group digits. Example: 1.5e67 shows as "15,000.00v" in an English culture.
	/// </summary>
	private string getDirtValueToString(double dirtOverall){
		
		string dirtValueString = string.Empty;
		
		if(dirtOverall >= 1e133){
			dirtValueString = (dirtOverall/1e133).ToString("n2") + "dg";
		}else if(dirtOverall >= 1e130){
			dirtValueString = (dirtOverall/1e130).ToString("n2") + "ng";
		}else if(dirtOverall >= 1e127){
			dirtValueString = (dirtOverall/1e127).ToString("n2") + "og";
		}else if(dirtOverall >= 1e124){
			dirtValueString = (dirtOverall/1e124).ToString("n2") + "sptg";
		}else if(dirtOverall >= 1e121){
			dirtValueString = (dirtOverall/1e121).ToString("n2") + "sg";
		}else if(dirtOverall >= 1e118){
			dirtValueString = (dirtOverall/1e118).ToString("n2") + "qntg";
		}else if(dirtOverall >= 1e115){
			dirtValueString = (dirtOverall/1e115).ToString("n2") + "qg";
		}else if(dirtOverall >= 1e112){
			dirtValueString = (dirtOverall/1e112).ToString("n2") + "trg";
		}else if(dirtOverall >= 1e109){
			dirtValueString = (dirtOverall/1e109).ToString("n2") + "bg";
		}else if(dirtOverall >= 1e106){
			dirtValueString = (dirtOverall/1e106).ToString("n2") + "mg";
		}else if(dirtOverall >= 1e103){
			dirtValueString =(dirtOverall/1e103).ToString("n2") + "tg";
		}else if(dirtOverall >= 1e100){
			dirtValueString = (dirtOverall/1e100).ToString("n2") + "g";
		}else if(dirtOverall >= 1e99){
			dirtValueString = (dirtOverall/1e99).ToString("n2") + "ddv";	
		}else if(dirtOverall >= 1e93){
			dirtValueString = (dirtOverall/1e93).ToString("n2") + "dv";		
		}else if(dirtOverall >= 1e87){
			dirtValueString = (dirtOverall/1e87).ToString("n2") + "ov";	
		}else if(dirtOverall >= 1e81){
			dirtValueString = (dirtOverall/1e81).ToString("n2") + "sv";	
		}else if(dirtOverall >= 1e75){
			dirtValueString = (dirtOverall/1e75).ToString("n2") + "qv";	
		}else if(dirtOverall >= 1e69){
			dirtValueString = (dirtOverall/1e69).ToString("n2") + "mv";		
		}else if(dirtOverall >= 1e63){
			dirtValueString = (dirtOverall/1e63).ToString("n2") + "v";		
		}else if(dirtOverall >= 1e60){
			dirtValueString = (dirtOverall/1e60).ToString("F2") + "nd";	
		}else if(dirtOverall >= 1e57){
			dirtValueString = (dirtOverall/1e57).ToString("F2") + "od";	
		}else if(dirtOverall >= 1e54){
			dirtValueString = (dirtOverall/1e54).ToString("F2") + "snd";	
		}else if(dirtOverall >= 1e51){
			dirtValueString = (dirtOverall/1e51).ToString("F2") + "sd";		
		}else if(dirtOverall >= 1e48){
			dirtValueString = (dirtOverall/1e48).ToString("F2") + "qnd";	
		}else if(dirtOverall >= 1e45){
			dirtValueString = (dirtOverall/1e45).ToString("F2") + "qd";		
		}else if(dirtOverall >= 1e42){
			dirtValueString = (dirtOverall/1e42).ToString("F2") + "td";		
		}else if(dirtOverall >= 1e39){
			dirtValueString = (dirtOverall/1e39).ToString("F2") + "dd";		
		}else if(dirtOverall >= 1e36){
			dirtValueString = (dirtOverall/1e36).ToString("F2") + "ud";		
		}else if(dirtOverall >= 1e33){
			dirtValueString = (dirtOverall/1e33).ToString("F2") + "d";			
		}else if(dirtOverall >= 1e30){
			dirtValueString = (dirtOverall/1e30).ToString("F2") + "n";			
		}else if(dirtOverall >= 1e27){
			dirtValueString = (dirtOverall/1e27).ToString("F2") + "oct";		
		}else if(dirtOverall >= 1e24){
			dirtValueString = (dirtOverall/1e24).ToString("F2") + "spt";		
		}else if(dirtOverall >= 1e21){
			dirtValueString = (dirtOverall/1e21).ToString("F2") + "s";			
		}else if(dirtOverall >= 1e18){
			dirtValueString = (dirtOverall/1e18).ToString("F2") + "qnt";		
		}else if(dirtOverall >= 1e15){
			dirtValueString = (dirtOverall/1e15).ToString("F2") + "q";			
		}else if(dirtOverall >= 1e12){
			dirtValueString = (dirtOverall/1e12).ToString("F2") + "t";			
		}else if(dirtOverall >= 1e09){
			dirtValueString = (dirtOverall/1e09).ToString("F2") + "b";			
		}else if(dirtOverall >= 1e06){
			dirtValueString = (dirtOverall).ToString("n0");			
		}else if(dirtOverall%1 == 0){
			dirtValueString = dirtOverall.ToString("n0");	
		}else{
			dirtValueString = dirtOverall.ToString("n2");	
		}
		return dirtValueString;
	}

	/// <summary>
	/// The announcement is always queued. Sound plays only when the flag is set, with red choosing
	/// the fail sound and anything else the success sound.
	/// </summary>
	public void announce(string t, bool red = false, bool sound = false){

		if(!red){
			if(sound){
				soundManager.playUpgradeSuccess();
			}
		}else if(sound){
			soundManager.playUpgradeFail();
		}
		currentAP.addAnnouncement(t);
	}


}
