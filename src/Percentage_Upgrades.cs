/*
 * Sells five levelled percentage upgrades (tap, digger, quarry, refinery, overall) for the dirt
 * held by Game_Controller. Each level count drives a get...Price method, which caches the next
 * cost and writes the title text, and a set...Desc method that writes the description. Both read
 * only the counts and the halfPrices flag. A purchase checks the cached price, removes the dirt,
 * bumps the count, refreshes the price and text, then pushes every modifier to Game_Controller and
 * Mine_Controller. setupPercentageUpgrades must run first because it fetches the sound component
 * that purchases use, and Update recolours each button every frame from the cached prices.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Percentage_Upgrades : MonoBehaviour {

	public Pretige_Save currentPS;
	public Upgrades currentU;
	public Game_Controller currentGC;
	public Mine_Controller currentMC;
	public Statistics currentS;
	public Achievement_Controller currentAC;
	public Contract_Controller currentCC;

	/// <summary>
	/// Level counts, one per upgrade. Every price, description and modifier in this class is
	/// recomputed from these alone, but the modifiers are pushed only by setupPercentageUpgrades
	/// and by purchases.
	/// </summary>
	public int tapPercentCount;
	public int diggerPercentCount;
	public int quarryPercentCount;
	public int refineryPercentCount;
	public int overallPercentCount;

	/// <summary>
	/// Cached cost of the next level, written only by the get...Price methods. Update and the
	/// purchase checks read these, so they keep their old values until one of those methods runs.
	/// </summary>
	private double tapPrice;
	private double diggerPrice;
	private double quarryPrice;
	private double refineryPrice;
	private double overallPrice;

	public Text tapPriceText;
	public Text diggerPriceText;
	public Text quarryPriceText;
	public Text refineryPriceText;
	public Text overallPriceText;

	public Text tapDescText;
	public Text diggerDescText;
	public Text quarryDescText;
	public Text refineryDescText;
	public Text overallDescText;

	public Text tapLevelReqText;
	public Text diggerLevelReqText;
	public Text quarryLevelReqText;
	public Text refineryLevelReqText;
	public Text overallLevelReqText;

	public Text tapTitleText;
	public Text diggerTitleText;
	public Text quarryTitleText;
	public Text refineryTitleText;
	public Text overallTitleText;

	/// <summary>
	/// While false, Update leaves every button sprite as it is.
	/// </summary>
	public bool percentActive;

	private Sound soundManager;

	//button management
	public Sprite greenSprite;
	public Sprite redSprite;

	/// <summary>
	/// Button images whose sprite Update swaps between greenSprite when the next level is
	/// affordable and redSprite when it is not.
	/// </summary>
	public Image tapPercentButton;
	public Image diggerPercentButton;
	public Image quarryPercentButton;
	public Image refineryPercentButton;
	public Image overallPercentButton;

	/// <summary>
	/// Once recalcualtePrices sets this, nothing shown clears it, so every later price computation
	/// halves its result.
	/// </summary>
	private bool halfPrices;

	/// <summary>
	/// Each holds the Time.time recorded at press by buttonDownSound and is zeroed again on release
	/// by buttonUpSound.
	/// </summary>
	private float upgradeTapButtonStartTime;
	private float upgradeDiggerButtonStartTime;
	private float upgradeRefineryButtonStartTime;
	private float upgradeQuarryButtonStartTime;
	private float upgradeOverallButtonStartTime;


	/// <summary>
	/// Initial pass that fills the caches, texts and modifiers from the counts and enables button
	/// colouring.
	/// </summary>
	public void setupPercentageUpgrades(){
		// Cached here for every announcing purchase and multi-level loop. Before this runs the
		// field is null, so a purchase that plays a sound cannot come first.
		soundManager = Camera.main.GetComponent<Sound>();

		getTapPrice();
		getDiggerPrice();
		getQuarryPrice();
		getRefineryPrice();
		getOverallPrice();

		setTapDesc();
		setDiggerDesc();
		setQuarryDesc();
		setRefineryDesc();
		setOverallDesc();

		// Pushes the modifiers for the current counts. Prices and descriptions do not depend on
		// this step.
		updateAllPercentageAmounts();

		percentActive = true;
		// Runs the same price and description refresh as the calls just above.
		updatePercentage ();

	}

	/// <summary>
	/// Turns on half pricing and rebuilds every price from its count. The halving is applied once
	/// to a fresh formula value rather than to the cached one, so it does not compound; for
	/// example, a level 0 tap price of about 5140.98 becomes about 2570.49.
	/// </summary>
	public void recalcualtePrices(){
		halfPrices = true;
		
		getTapPrice();
		getDiggerPrice();
		getQuarryPrice();
		getRefineryPrice();
		getOverallPrice();
		
		setTapDesc();
		setDiggerDesc();
		setQuarryDesc();
		setRefineryDesc();
		setOverallDesc();
	}

	/// <summary>
	/// Every level adds 0.02 to the modifier passed on, so 5 levels give 0.1. The overall count goes
	/// to both controllers, while the quarry count goes to Mine_Controller as the dirt percentage.
	/// This pushes all five values every time, so it is safe to call after any single change.
	/// </summary>
	void updateAllPercentageAmounts(){
		currentGC.setTapPercentage(tapPercentCount* 0.02f);
		currentGC.setDiggerPercentage(diggerPercentCount * 0.02f);
		currentGC.setRefineryPercentage(refineryPercentCount * 0.02f);
		currentGC.setOverallPercentage(overallPercentCount * 0.02f);
		currentMC.setDirtPercentage(quarryPercentCount * 0.02f);
		currentMC.setOverallPercentage(overallPercentCount *0.02f);
	}

	/// <summary>
	/// Only records the press time for the given index, and any index outside 0 to 4 records
	/// nothing. The purchase itself happens on release.
	/// </summary>
	public void buttonDownSound(int upgradeNo){
		switch (upgradeNo) {
		case 0:
			upgradeTapButtonStartTime = Time.time;
			break;
		case 1:
			upgradeDiggerButtonStartTime = Time.time;
			break;
		case 2:
			upgradeQuarryButtonStartTime = Time.time;
			break;
		case 3:
			upgradeRefineryButtonStartTime = Time.time;
			break;
		case 4:
			upgradeOverallButtonStartTime = Time.time;
			break;
		} 
	}

	/// <summary>
	/// The upgradeNo values follow the order tap, digger, quarry, refinery, overall. The start-time
	/// field read for each index must be the same one buttonDownSound wrote for that index. For
	/// example, index 2 reads upgradeQuarryButtonStartTime and buys quarry levels.
	/// </summary>
	public void buttonUpSound(int upgradeNo){

		// Seconds between the recorded press and this release.
		float holdTime = 0f;

		switch (upgradeNo) {
		case 0:
			holdTime = Time.time - upgradeTapButtonStartTime;
			// Zeroed so the next release measures from 0. A release with no recorded press
			// therefore counts the whole Time.time as the hold.
			upgradeTapButtonStartTime = 0f;

			// A hold longer than half a second buys up to ten levels, and a shorter one buys a
			// single level with its own message and sound.
			if(holdTime > 0.5f){
				UpgradeTenPercentageTaps();
			} else {
				upgradeTapPercent();
			}
			break;
		case 1:
			holdTime = Time.time - upgradeDiggerButtonStartTime;
			upgradeDiggerButtonStartTime = 0f;

			if(holdTime > 0.5f){
				UpgradeTenPercentageDiggers();
			} else {
				upgradeDiggerPercent();
			}
			break;
		case 2:
			holdTime = Time.time - upgradeQuarryButtonStartTime;
			upgradeQuarryButtonStartTime = 0f;

			if(holdTime > 0.5f){
				UpgradeTenPercentageQuarry();
			} else {
				upgradeQuarryPercent();
			}
			break;
		case 3:
			holdTime = Time.time - upgradeRefineryButtonStartTime;
			upgradeRefineryButtonStartTime = 0f;

			if(holdTime > 0.5f){
				UpgradeTenPercentageRefinery();
			} else {
				upgradeRefineryPercent();
			}
			break;
		case 4:
			holdTime = Time.time - upgradeOverallButtonStartTime;
			upgradeOverallButtonStartTime = 0f;

			if(holdTime > 0.5f){
				UpgradeTenPercentageOverall();
			} else {
				upgradeOverallPercent();
			}
			break;
		} 
	}

	/// <summary>
	/// Buys levels one at a time, re-reading the price that each purchase raises, and stops at the
	/// first level it cannot afford. At the break, i equals the number of successful buys. With
	/// dirt for three levels the loop breaks at i = 3 and announces "Upgraded 3!". If all ten
	/// succeed, the announcement comes at i = 9 as "Upgraded 10!". Failing on the very first pass
	/// plays the fail sound instead.
	/// </summary>
	public void UpgradeTenPercentageTaps(){
		for(int i = 0; i < 10; i++){
			if(currentGC.dirt >= tapPrice){
				// The NoAnnounce form still runs the achievement and contract checks for each
				// level, so one ten-level buy reports up to ten contract increments of 1.
				upgradeTapPercentNoAnnounce();
				
				// Only the final pass announces, because the else branch covers every shorter run.
				if(i == 9){
					currentU.announce("Upgraded " + (i+1) +"!");
					soundManager.playUpgradeSuccess();
				}
			} else {
				
				if(i > 0){
					soundManager.playUpgradeSuccess();
					currentU.announce("Upgraded " + i +"!");
				} else {
					soundManager.playUpgradeFail();
					currentU.announce("Not enough dirt!");
				}
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Same loop as UpgradeTenPercentageTaps with a cap of 100. Here "Upgraded 100!" comes at i =
	/// 99, and buttonUpSound does not reach this method.
	/// </summary>
	public void UpgradeHundredPercentageTaps(){
		for(int i = 0; i < 100; i++){
			if(currentGC.dirt >= tapPrice){
				upgradeTapPercentNoAnnounce();
				
				if(i == 99){
					currentU.announce("Upgraded " + (i+1) +"!");
					soundManager.playUpgradeSuccess();
				}
			} else {
				
				if(i > 0){
					soundManager.playUpgradeSuccess();
					currentU.announce("Upgraded " + i +"!");
				} else {
					soundManager.playUpgradeFail();
					currentU.announce("Not enough dirt!");
				}
				
				break;
			}
		}
	}

	/// <summary>
	/// Same loop as UpgradeTenPercentageTaps, checked against diggerPrice.
	/// </summary>
	public void UpgradeTenPercentageDiggers(){
		for(int i = 0; i < 10; i++){
			if(currentGC.dirt >= diggerPrice){
				upgradeDiggerPercentNoAnnounce();
				
				if(i == 9){
					currentU.announce("Upgraded " + (i+1) +"!");
					soundManager.playUpgradeSuccess();
				}
			} else {
				
				if(i > 0){
					soundManager.playUpgradeSuccess();
					currentU.announce("Upgraded " + i +"!");
				} else {
					soundManager.playUpgradeFail();
					currentU.announce("Not enough dirt!");
				}
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Hundred-level cap of the digger loop, reporting the count bought the same way.
	/// </summary>
	public void UpgradeHundredPercentageDiggers(){
		for(int i = 0; i < 100; i++){
			if(currentGC.dirt >= diggerPrice){
				upgradeDiggerPercentNoAnnounce();
				
				if(i == 99){
					currentU.announce("Upgraded " + (i+1) +"!");
					soundManager.playUpgradeSuccess();
				}
			} else {
				
				if(i > 0){
					soundManager.playUpgradeSuccess();
					currentU.announce("Upgraded " + i +"!");
				} else {
					soundManager.playUpgradeFail();
					currentU.announce("Not enough dirt!");
				}
				
				break;
			}
		}
	}

	/// <summary>
	/// Same loop as UpgradeTenPercentageTaps, checked against quarryPrice.
	/// </summary>
	public void UpgradeTenPercentageQuarry(){
		for(int i = 0; i < 10; i++){
			if(currentGC.dirt >= quarryPrice){
				upgradeQuarryPercentNoAnnounce();
				
				if(i == 9){
					currentU.announce("Upgraded " + (i+1) +"!");
					soundManager.playUpgradeSuccess();
				}
			} else {
				
				if(i > 0){
					soundManager.playUpgradeSuccess();
					currentU.announce("Upgraded " + i +"!");
				} else {
					soundManager.playUpgradeFail();
					currentU.announce("Not enough dirt!");
				}
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Hundred-level cap of the quarry loop.
	/// </summary>
	public void UpgradeHundredPercentageQuarry(){
		for(int i = 0; i < 100; i++){
			if(currentGC.dirt >= quarryPrice){
				upgradeQuarryPercentNoAnnounce();
				
				if(i == 99){
					currentU.announce("Upgraded " + (i+1) +"!");
					soundManager.playUpgradeSuccess();
				}
			} else {
				
				if(i > 0){
					soundManager.playUpgradeSuccess();
					currentU.announce("Upgraded " + i +"!");
				} else {
					soundManager.playUpgradeFail();
					currentU.announce("Not enough dirt!");
				}
				
				break;
			}
		}
	}

	/// <summary>
	/// Same loop as UpgradeTenPercentageTaps, checked against refineryPrice.
	/// </summary>
	public void UpgradeTenPercentageRefinery(){
		for(int i = 0; i < 10; i++){
			if(currentGC.dirt >= refineryPrice){
				upgradeRefineryPercentNoAnnounce();
				
				if(i == 9){
					currentU.announce("Upgraded " + (i+1) +"!");
					soundManager.playUpgradeSuccess();
				}
			} else {
				
				if(i > 0){
					soundManager.playUpgradeSuccess();
					currentU.announce("Upgraded " + i +"!");
				} else {
					soundManager.playUpgradeFail();
					currentU.announce("Not enough dirt!");
				}
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Hundred-level cap of the refinery loop.
	/// </summary>
	public void UpgradeHundredPercentageRefinery(){
		for(int i = 0; i < 100; i++){
			if(currentGC.dirt >= refineryPrice){
				upgradeRefineryPercentNoAnnounce();
				
				if(i == 99){
					currentU.announce("Upgraded " + (i+1) +"!");
					soundManager.playUpgradeSuccess();
				}
			} else {
				
				if(i > 0){
					soundManager.playUpgradeSuccess();
					currentU.announce("Upgraded " + i +"!");
				} else {
					soundManager.playUpgradeFail();
					currentU.announce("Not enough dirt!");
				}
				
				break;
			}
		}
	}

	/// <summary>
	/// Same loop as UpgradeTenPercentageTaps, checked against overallPrice, which rises fastest
	/// because its exponent grows by 6 per level.
	/// </summary>
	public void UpgradeTenPercentageOverall(){
		for(int i = 0; i < 10; i++){
			if(currentGC.dirt >= overallPrice){
				upgradeOverallPercentNoAnnounce();
				
				if(i == 9){
					currentU.announce("Upgraded " + (i+1) +"!");
					soundManager.playUpgradeSuccess();
				}
			} else {
				
				if(i > 0){
					soundManager.playUpgradeSuccess();
					currentU.announce("Upgraded " + i +"!");
				} else {
					soundManager.playUpgradeFail();
					currentU.announce("Not enough dirt!");
				}
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Hundred-level cap of the overall loop.
	/// </summary>
	public void UpgradeHundredPercentageOverall(){
		for(int i = 0; i < 100; i++){
			if(currentGC.dirt >= overallPrice){
				upgradeOverallPercentNoAnnounce();
				
				if(i == 99){
					currentU.announce("Upgraded " + (i+1) +"!");
					soundManager.playUpgradeSuccess();
				}
			} else {
				
				if(i > 0){
					soundManager.playUpgradeSuccess();
					currentU.announce("Upgraded " + i +"!");
				} else {
					soundManager.playUpgradeFail();
					currentU.announce("Not enough dirt!");
				}
				
				break;
			}
		}
	}

	/// <summary>
	/// Refreshes the cached prices, titles and descriptions from the current counts without
	/// touching dirt or modifiers.
	/// </summary>
	public void updatePercentage(){
		getTapPrice();
		getDiggerPrice();
		getQuarryPrice();
		getRefineryPrice();
		getOverallPrice();
		
		setTapDesc();
		setDiggerDesc();
		setQuarryDesc();
		setRefineryDesc();
		setOverallDesc();
	}

	/// <summary>
	/// Refreshes the prices before Update resumes comparing them, so the first colouring reflects
	/// the current counts.
	/// </summary>
	public void setPercentActive(){
		percentActive = true;
		updatePercentage ();
	}

	public void setPercentInactive(){
		percentActive = false;
	}

	/// <summary>
	/// Affordability here compares live dirt against cached prices, so a button can only be as
	/// current as the last get...Price call.
	/// </summary>
	void Update () {

		if(percentActive){
			if(currentGC.dirt >= tapPrice){
				// Checking the sprite first avoids assigning the same sprite again every frame.
				if(tapPercentButton.sprite != greenSprite){
					tapPercentButton.sprite = greenSprite;
				}
			} else {
				if(tapPercentButton.sprite != redSprite){
					tapPercentButton.sprite = redSprite;
				}
			}

			if(currentGC.dirt >= diggerPrice){
				if(diggerPercentButton.sprite != greenSprite){
					diggerPercentButton.sprite = greenSprite;
				}
			} else {
				if(diggerPercentButton.sprite != redSprite){
					diggerPercentButton.sprite = redSprite;
				}
			}

			if(currentGC.dirt >= quarryPrice){
				if(quarryPercentButton.sprite != greenSprite){
					quarryPercentButton.sprite = greenSprite;
				}
			} else {
				if(quarryPercentButton.sprite != redSprite){
					quarryPercentButton.sprite = redSprite;
				}
			}

			if(currentGC.dirt >= refineryPrice){
				if(refineryPercentButton.sprite != greenSprite){
					refineryPercentButton.sprite = greenSprite;
				}
			} else {
				if(refineryPercentButton.sprite != redSprite){
					refineryPercentButton.sprite = redSprite;
				}
			}

			if(currentGC.dirt >= overallPrice){
				if(overallPercentButton.sprite != greenSprite){
					overallPercentButton.sprite = greenSprite;
				}
			} else {
				if(overallPercentButton.sprite != redSprite){
					overallPercentButton.sprite = redSprite;
				}
			}
		} // end if

	} // end Update

	// PERCENT UPGRADE METHODS
	// Taps
	public void upgradeTapPercent(){
		// The check uses the cached tapPrice, which matches the current level only if getTapPrice
		// ran after the last count change.
		if(currentGC.dirt >= tapPrice){
			currentGC.removeDirt(tapPrice);
			tapPercentCount += 1;
			
			// Update Description
			setTapDesc();
			// Recomputed after the count rises because the next check, including the next pass of
			// a multi-level loop, reads tapPrice.
			getTapPrice();
			// overallPrice depends only on overallPercentCount, so this gives the same value and
			// only rewrites the overall title text.
			getOverallPrice();
			
			// Update stat
			updateAllPercentageAmounts ();
			
			// Audio SFX
			soundManager.playUpgradeSuccess();
			currentU.announce("Tap percent upgraded!");
			
			// Runs once for each level bought, with a contract progress amount of 1.
			currentAC.checkUpgradeCount(false);
			currentCC.checkContracts(Contract_Controller.contractType.buy_Percentage_Upgrades, 1f);
		} else {
			soundManager.playUpgradeFail();
			currentU.announce("Not enough dirt!", true);
		}
	}
	
	/// <summary>
	/// The same purchase as upgradeTapPercent without sound or message. The multi-level loops use
	/// it and announce once themselves, and an unaffordable call does nothing.
	/// </summary>
	public void upgradeTapPercentNoAnnounce(){
		if(currentGC.dirt >= tapPrice){
			currentGC.removeDirt(tapPrice);
			tapPercentCount += 1;
			
			// Update Description
			setTapDesc();
			getTapPrice();
			getOverallPrice();
			
			// Update stat
			updateAllPercentageAmounts ();

			currentAC.checkUpgradeCount(false);
			currentCC.checkContracts(Contract_Controller.contractType.buy_Percentage_Upgrades, 1f);
		}
	}
	
	// Diggers
	public void upgradeDiggerPercent(){
		// Digger purchase, following the same order as the tap purchase: remove dirt, bump the
		// count, refresh the text and price, then push the modifiers.
		if(currentGC.dirt >= diggerPrice){
			currentGC.removeDirt(diggerPrice);
			diggerPercentCount += 1;
			
			// Update Description Box
			setDiggerDesc();
			getDiggerPrice();
			getOverallPrice();
			
			// Update stat
			updateAllPercentageAmounts ();
			
			// Audio SFX
			soundManager.playUpgradeSuccess();
			currentU.announce("Digger percent upgraded!");
			
			currentAC.checkUpgradeCount(false);
			currentCC.checkContracts(Contract_Controller.contractType.buy_Percentage_Upgrades, 1f);
		} else {
			soundManager.playUpgradeFail();
			currentU.announce("Not enough dirt!", true);
		}
	}
	
	/// <summary>
	/// Silent digger purchase used by the digger loops.
	/// </summary>
	public void upgradeDiggerPercentNoAnnounce(){
		if(currentGC.dirt >= diggerPrice){
			currentGC.removeDirt(diggerPrice);
			diggerPercentCount += 1;
			
			// Update Description Box
			setDiggerDesc();
			getDiggerPrice();
			getOverallPrice();
			
			// Update stat
			updateAllPercentageAmounts ();

			currentAC.checkUpgradeCount(false);
			currentCC.checkContracts(Contract_Controller.contractType.buy_Percentage_Upgrades, 1f);
		} 
	}
	
	/// <summary>
	/// Quarry purchase. Its count reaches Mine_Controller as the dirt percentage once
	/// updateAllPercentageAmounts runs.
	/// </summary>
	public void upgradeQuarryPercent(){
		if(currentGC.dirt >= quarryPrice){
			currentGC.removeDirt(quarryPrice);
			quarryPercentCount += 1;
			
			// Update Description Text
			setQuarryDesc();
			getQuarryPrice();
			getOverallPrice();
			
			// Update Stat
			updateAllPercentageAmounts ();
			
			// Audio SFX
			soundManager.playUpgradeSuccess();
			currentU.announce("Quarry percent upgraded!");
			
			currentAC.checkUpgradeCount(false);
			currentCC.checkContracts(Contract_Controller.contractType.buy_Percentage_Upgrades, 1f);
		} else {
			soundManager.playUpgradeFail();
			currentU.announce("Not enough dirt!", true);
		}
	}
	
	/// <summary>
	/// Silent quarry purchase used by the quarry loops.
	/// </summary>
	public void upgradeQuarryPercentNoAnnounce(){
		if(currentGC.dirt >= quarryPrice){
			currentGC.removeDirt(quarryPrice);
			quarryPercentCount += 1;
			
			// Update Description Text
			setQuarryDesc();
			getQuarryPrice();
			getOverallPrice();
			
			// Update Stat
			updateAllPercentageAmounts ();

			currentAC.checkUpgradeCount(false);
			currentCC.checkContracts(Contract_Controller.contractType.buy_Percentage_Upgrades, 1f);
		}
	}
	
	/// <summary>
	/// Refinery purchase, following the same order as the tap purchase.
	/// </summary>
	public void upgradeRefineryPercent(){
		if(currentGC.dirt >= refineryPrice){
			currentGC.removeDirt(refineryPrice);
			refineryPercentCount += 1;
			
			// Update Description Text
			setRefineryDesc();
			getRefineryPrice();
			getOverallPrice();
			
			// Update Stat
			updateAllPercentageAmounts ();
			
			soundManager.playUpgradeSuccess();
			currentU.announce("Refinery percent upgraded!");
			
			currentAC.checkUpgradeCount(false);
			currentCC.checkContracts(Contract_Controller.contractType.buy_Percentage_Upgrades, 1f);
		} else {
			soundManager.playUpgradeFail();
			currentU.announce("Not enough dirt!", true);
		}
	}
	
	/// <summary>
	/// Silent refinery purchase used by the refinery loops.
	/// </summary>
	public void upgradeRefineryPercentNoAnnounce(){
		if(currentGC.dirt >= refineryPrice){
			currentGC.removeDirt(refineryPrice);
			refineryPercentCount += 1;
			
			// Update Description Text
			setRefineryDesc();
			getRefineryPrice();
			getOverallPrice();
			
			// Update Stat
			updateAllPercentageAmounts ();

			currentAC.checkUpgradeCount(false);
			currentCC.checkContracts(Contract_Controller.contractType.buy_Percentage_Upgrades, 1f);
		}
	}

	
	/// <summary>
	/// Overall purchase. Only its own price is refreshed, because no other price reads
	/// overallPercentCount.
	/// </summary>
	public void upgradeOverallPercent(){
		if(currentGC.dirt >= overallPrice){
			currentGC.removeDirt(overallPrice);
			overallPercentCount += 1;
			
			// Update Description Text
			setOverallDesc();
			getOverallPrice();
			
			// Update Stat
			updateAllPercentageAmounts ();
			
			soundManager.playUpgradeSuccess();
			currentU.announce("Overall percent upgraded!");
			
			currentAC.checkUpgradeCount(false);
			currentCC.checkContracts(Contract_Controller.contractType.buy_Percentage_Upgrades, 1f);
		} else {
			soundManager.playUpgradeFail();
			currentU.announce("Not enough dirt!", true);
		}
	}
	
	/// <summary>
	/// Silent overall purchase used by the overall loops.
	/// </summary>
	public void upgradeOverallPercentNoAnnounce(){
		if(currentGC.dirt >= overallPrice){
			currentGC.removeDirt(overallPrice);
			overallPercentCount += 1;
			
			// Update Description Text
			setOverallDesc();
			getOverallPrice();
			
			// Update Stat
			updateAllPercentageAmounts ();

			currentAC.checkUpgradeCount(false);
			currentCC.checkContracts(Contract_Controller.contractType.buy_Percentage_Upgrades, 1f);
		}
	}

	/// <summary>
	/// Shows the modifier the next level would reach. For example, count 3 gives 2 * 4 = 8%, which
	/// matches 4 * 0.02 once that level is bought. Count 0 uses separate wording for the first 2%.
	/// </summary>
	void setTapDesc(){
		if(tapPercentCount == 0){
			tapDescText.text = "Increase tapped dirt mined by 2%";
		} else {
			tapDescText.text = "Increase tap dirt modifier to " + (2 * (tapPercentCount+1)) + "%";
		} 
	}
	
	void setDiggerDesc(){
		if(diggerPercentCount == 0){
			diggerDescText.text = "Increase digger dirt mined by 2%";
		} else {
			diggerDescText.text = "Increase digger dirt modifier to " + (2 * (diggerPercentCount+1)) + "%";
		}
	}
	
	void setQuarryDesc(){
		if(quarryPercentCount == 0){
			quarryDescText.text = "Increase quarry dirt mined by 2%";
		} else {
			quarryDescText.text = "Increase quarry dirt modifier to " + (2 * (quarryPercentCount+1))  + "%";
		}
	}
	
	void setRefineryDesc(){
		if(refineryPercentCount == 0){
			refineryDescText.text = "Increase refinery dirt gained by 2%";
		} else {
			refineryDescText.text = "Increase refinery dirt modifier to " + (2 * (refineryPercentCount+1))+ "%";
		}
	}

	/// <summary>
	/// Uses the same next-level arithmetic as the other descriptions; count 1, for example, reads
	/// 4%.
	/// </summary>
	void setOverallDesc(){
		if(overallPercentCount == 0){
			overallDescText.text = "All dirt gained increased by 2%";
		} else {
			overallDescText.text = "All dirt modifier increased to " + (2 * (overallPercentCount+1)) + "%";
		}
	}

	/// <summary>
	/// Turns a dirt amount into a "Cost: " label. It divides by the largest threshold the value
	/// reaches and appends that band's suffix, or it prints the full number below a billion.
	/// </summary>
	string consolidateDirtNumber(double dirtOverall){
		string dirtValue = string.Empty;
		
		// Checks run from the largest threshold down, so the first match wins. Bands from 1e63 up
		// format with "n2", which adds group separators, and the bands below use "F2". For
		// example, 2.5e12 falls in the 1e12 band and gives "2.50t".
		if(dirtOverall >= 1e133){
			dirtValue = ((dirtOverall/1e133)).ToString("n2") + "dg";
		} else if(dirtOverall >= 1e130){
			dirtValue = ((dirtOverall/1e130)).ToString("n2") + "ng";
		} else if(dirtOverall >= 1e127){
			dirtValue = ((dirtOverall/1e127)).ToString("n2") + "og";
		} else if(dirtOverall >= 1e124){
			dirtValue = ((dirtOverall/1e124)).ToString("n2") + "sptg";
		} else if(dirtOverall >= 1e121){
			dirtValue = ((dirtOverall/1e121)).ToString("n2") + "sg";
		} else if(dirtOverall >= 1e118){
			dirtValue = ((dirtOverall/1e118)).ToString("n2") + "qntg";
		} else if(dirtOverall >= 1e115){
			dirtValue = ((dirtOverall/1e115)).ToString("n2") + "qg";
		} else if(dirtOverall >= 1e112){
			dirtValue = ((dirtOverall/1e112)).ToString("n2") + "trg";
		} else if(dirtOverall >= 1e109){
			dirtValue = ((dirtOverall/1e109)).ToString("n2") + "bg";
		} else if(dirtOverall >= 1e106){
			dirtValue = ((dirtOverall/1e106)).ToString("n2") + "mg";
		} else if(dirtOverall >= 1e103){
			dirtValue = ((dirtOverall/1e103)).ToString("n2") + "tg";
		} else if(dirtOverall >= 1e100){
			dirtValue = ((dirtOverall/1e100)).ToString("n2") + "g";
		} else if(dirtOverall >= 1e99){
			dirtValue = ((dirtOverall/1e99)).ToString("n2") + "ddv";
		} else if(dirtOverall >= 1e93){
			dirtValue = ((dirtOverall/1e93)).ToString("n2") + "dv";
		} else if(dirtOverall >= 1e87){
			dirtValue = ((dirtOverall/1e87)).ToString("n2") + "ov";
		} else if(dirtOverall >= 1e81){
			dirtValue = ((dirtOverall/1e81)).ToString("n2") + "sv";
		} else if(dirtOverall >= 1e75){
			dirtValue = ((dirtOverall/1e75)).ToString("n2") + "qv";
		} else if(dirtOverall >= 1e69){
			dirtValue = ((dirtOverall/1e69)).ToString("n2") + "mv";
		} else if(dirtOverall >= 1e63){
			dirtValue = ((dirtOverall/1e63)).ToString("n2") + "v";
		} else if(dirtOverall >= 1e60){
			dirtValue = ((dirtOverall/1e60)).ToString("F2") + "nd";
		} else if(dirtOverall >= 1e57){
			dirtValue = ((dirtOverall/1e57)).ToString("F2") + "od";
		} else if(dirtOverall >= 1e54){
			dirtValue = ((dirtOverall/1e54)).ToString("F2") + "snd";
		} else if(dirtOverall >= 1e51){
			dirtValue = ((dirtOverall/1e51)).ToString("F2") + "sd";
		} else if(dirtOverall >= 1e48){
			dirtValue = ((dirtOverall/1e48)).ToString("F2") + "qnd";
		} else if(dirtOverall >= 1e45){
			dirtValue = ((dirtOverall/1e45)).ToString("F2") + "qd";
		} else if(dirtOverall >= 1e42){
			dirtValue = ((dirtOverall/1e42)).ToString("F2") + "td";
		} else if(dirtOverall >= 1e39){
			dirtValue = ((dirtOverall/1e39)).ToString("F2") + "dd";
		} else if(dirtOverall >= 1e36){
			dirtValue = ((dirtOverall/1e36)).ToString("F2") + "ud";
		} else if(dirtOverall >= 1e33){
			dirtValue = ((dirtOverall/1e33)).ToString("F2") + "d";
		} else if(dirtOverall >= 1e30){
			dirtValue = ((dirtOverall/1e30)).ToString("F2") + "n";
		} else if(dirtOverall >= 1e27){
			dirtValue = ((dirtOverall/1e27)).ToString("F2") + "oct";
		} else if(dirtOverall >= 1e24){
			dirtValue = ((dirtOverall/1e24)).ToString("F2") + "spt";
		} else if(dirtOverall >= 1e21){
			dirtValue = ((dirtOverall/1e21)).ToString("F2") + "s";
		} else if(dirtOverall >= 1e18){
			dirtValue = ((dirtOverall/1e18)).ToString("F2") + "qnt";
		} else if(dirtOverall >= 1e15){
			dirtValue = ((dirtOverall/1e15)).ToString("F2") + "q";
		} else if(dirtOverall >= 1e12){
			dirtValue = ((dirtOverall/1e12)).ToString("F2") + "t";
		} else if(dirtOverall >= 1e9){
			dirtValue = ((dirtOverall/1e9)).ToString("F2") + "b";
		} else if(dirtOverall >= 1e6){
			dirtValue = dirtOverall.ToString("n0");
		} else if(dirtOverall % 1 == 0){
			dirtValue = dirtOverall.ToString("n0");
		} else {
			dirtValue = dirtOverall.ToString("n2");
		}
		
		dirtValue = "Cost: " + dirtValue;
		return dirtValue; 
	}

	/// <summary>
	/// Level 0 uses exponent 4, and later levels use 4 * count + 1. Costs therefore run 1800 *
	/// 1.3^4 ≈ 5141 at level 0, 1.3^5 gives ≈ 6683 at level 1, and 1.3^9 gives ≈ 19088 at level 2.
	/// The 1.3f literal is a float widened to double, so results differ slightly from exact powers
	/// of 1.3.
	/// </summary>
	void getTapPrice(){
		if (tapPercentCount == 0){
			tapPrice = 1800 * Math.Pow(1.3f, 4);
		} else {
			tapPrice = 1800 * Math.Pow(1.3f, (4*tapPercentCount + 1));

		}

		// Halved after the formula, once per recompute.
		if(halfPrices){
			tapPrice /= 2;
		}
		// The title is rewritten on every price computation, so any call to a get...Price method
		// also refreshes that label.
		tapTitleText.text = "Sharpen Shovel\n<size=16><color=yellow>Level: " + tapPercentCount + "</color></size>\n" + consolidateDirtNumber(tapPrice);
	}
	
	/// <summary>
	/// Same curve as the tap price with base 1400: about 3999 at level 0 and 5198 at level 1.
	/// </summary>
	void getDiggerPrice(){
		if (diggerPercentCount == 0){
			diggerPrice = 1400 * Math.Pow(1.3f, 4);
		} else {
			diggerPrice = 1400 * Math.Pow(1.3f, (4*diggerPercentCount + 1));
		}
		if(halfPrices){
			diggerPrice /= 2;
		}

		diggerTitleText.text = "Fine Tune Digger\n<size=16><color=yellow>Level: " + diggerPercentCount + "</color></size>\n" + consolidateDirtNumber(diggerPrice);
	}
	
	/// <summary>
	/// Same base and exponents as the digger price, so equal counts give equal costs.
	/// </summary>
	void getQuarryPrice(){
		if (quarryPercentCount == 0){
			quarryPrice = 1400 * Math.Pow(1.3f, 4);
		} else {
			quarryPrice = 1400 * Math.Pow(1.3f, (4*quarryPercentCount+1));
		}

		if(halfPrices){
			quarryPrice /= 2;
		}

		quarryTitleText.text = "Quarry Efficiency\n<size=16><color=yellow>Level: " + quarryPercentCount + "</color></size>\n" + consolidateDirtNumber(quarryPrice);
	}
	
	/// <summary>
	/// Same curve with base 2200: about 6283 at level 0 and 8168 at level 1.
	/// </summary>
	void getRefineryPrice(){
		if (refineryPercentCount == 0){
			refineryPrice = 2200 * Math.Pow(1.3f, 4);
		} else {
			refineryPrice = 2200 * Math.Pow(1.3f, (4*refineryPercentCount+1));
		}

		if(halfPrices){
			refineryPrice /= 2;
		}

		refineryTitleText.text = "Finer Dirt\n<size=16><color=yellow>Level: " + refineryPercentCount + "</color></size>\n" + consolidateDirtNumber(refineryPrice);
	}
	
	/// <summary>
	/// The level 0 branch gives the same value as the general formula with 6 * (0 + 1), namely 4500
	/// * 1.3^6 ≈ 21721. Level 1 uses 1.3^12 ≈ 23.30, about 104841.
	/// </summary>
	void getOverallPrice(){
		if (overallPercentCount == 0){
			overallPrice = 4500 * Math.Pow(1.3f, 6);
		} else {
			overallPrice = 4500 * Math.Pow(1.3f, 6*(overallPercentCount+1));
		}

		if(halfPrices){
			overallPrice /= 2;
		}

		overallTitleText.text = "More Dirt\n<size=16><color=yellow>Level: " + overallPercentCount + "</color></size>\n" + consolidateDirtNumber(overallPrice);
	}

}
