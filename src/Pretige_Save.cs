/*
 * Keeps the prestige record and carries out a prestige reset. The record holds the bonus base
 * dirt, the prestige count and the block total at the last prestige. startPrestige passes the
 * bonus to Game_Controller; the setup path zeroes the record first, and the load path passes it on
 * as it is. applyPrestige adds the new bonus from Prestige_Manager to the saved one. It then
 * resets most fields of the save data and asks four controllers to delete their save files. Only
 * after all four report fileDeleted does it call setConfigPrestige.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;

public class Pretige_Save : MonoBehaviour {

	public prestigeData currentPrestige;

	private FileInfo prestigeFile;
	private string filePath;

	public Game_Controller currentGC;
	public Prestige_Manager currentPM;
	public Save_Load currentSL;
	public Quarry_Save currentQS;
	public Percentage_Upgrades currentPU;
	public Extras_Manager currentEM;
	public Statistics currentStats;
	public Notification_Panel currentNP;
	public Energy_Controller currentEC;
	public Item_Manager currentIM;
	public Contract_Controller currentCC;
	public Achievement_Controller currentAC;

	/// <summary>
	/// lastBlocksMined is the overallBlocks value recorded at the last prestige. The merge path
	/// uses it as its baseline.
	/// </summary>
	public struct prestigeData {
		public double extraBlocksPerMine;
		public float prestigeCount;
		public double lastBlocksMined;
	}
		
	public void startPrestige() {
		currentGC.setPrestigeAmount(currentPrestige.extraBlocksPerMine);
	}

	public void setupBasePrestige () {
		currentPrestige.extraBlocksPerMine = 0.0;
		currentPrestige.prestigeCount = 0f;
		currentPrestige.lastBlocksMined = 0;
		startPrestige ();
	}

	public void loadPrestigeData () {
		startPrestige ();
	}

	/// <summary>
	/// Converts the blocks mined since lastBlocksMined into bonus base dirt at one ten-thousandth
	/// per block. For example, 1,500,000 overall with 500,000 last gives 1,000,000 / 100 / 100 =
	/// 100. A total below lastBlocksMined gives a negative amount.
	/// </summary>
	public void loadPrestigeDataMerge (double ob) {
		double overallBlocks = ob;
		double oldOverallBlocks = currentPrestige.lastBlocksMined;

		double result = ((overallBlocks - oldOverallBlocks) / 100);

		double newResult = result / 100;

		currentPrestige.extraBlocksPerMine += newResult;

		currentGC.setPrestigeAmount(currentPrestige.extraBlocksPerMine);

		// The notice shows only the amount added here, not the new total.
		currentNP.addTextToQueue ("Due to changes. Your old prestige value has been applied <color=lime>+" + currentGC.getDirtAsStringForAnnounce (newResult) + " base dirt!</color>", 0);
	}

	public void applyPrestige () {

		// setConfig is called before the save data fields below are read and overwritten.
		currentSL.setConfig ();

		double amountInc = 0;
		amountInc = currentPM.getPrestigePercent ();

		// Both copies get the same sum, taken from the save data value rather than from
		// currentPrestige. For example, 0.5 saved plus 1.40 new gives 1.90 in each.
		currentPrestige.extraBlocksPerMine = amountInc + currentSL.currentSaveDirtTwo.extraBlocksPerMine;
		currentSL.currentSaveDirtTwo.extraBlocksPerMine = amountInc + currentSL.currentSaveDirtTwo.extraBlocksPerMine;

		currentPrestige.prestigeCount = currentPrestige.prestigeCount + 1;
		currentSL.currentSaveDirtTwo.prestigeCount = currentPrestige.prestigeCount;

		// This becomes the baseline that loadPrestigeDataMerge subtracts from.
		currentSL.currentSaveDirtTwo.lastBlocksMined = currentGC.overallBlocks;

		currentSL.currentSaveDirtTwo.dirtAmount = 0;

		currentSL.currentSaveDirtTwo.upgradeTapCount = 0;
		currentSL.currentSaveDirtTwo.upgradeDiggerCount = 0;
		currentSL.currentSaveDirtTwo.upgradeFenceCount = 0;
		currentSL.currentSaveDirtTwo.upgradeForemanCount = 0;
		currentSL.currentSaveDirtTwo.upgradeRefineryCount = 0;

		// The time is stored in whole seconds: local ticks divided by 10,000,000.
		currentSL.currentSaveDirtTwo.lastQuitTime = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond;

		currentSL.currentSaveDirtTwo.hasDemonSkin = false;
		currentSL.currentSaveDirtTwo.hasDiggerSkin = false;
		currentSL.currentSaveDirtTwo.hasFactorySkin = false;
		currentSL.currentSaveDirtTwo.hasNameCompany = false;

		currentSL.currentSaveDirtTwo.demonSkinActive = 0;
		currentSL.currentSaveDirtTwo.diggerskinActive = 0;
		currentSL.currentSaveDirtTwo.factorySkinActive = 0;
		currentSL.currentSaveDirtTwo.nameCompany = "Dirt Inc";

		currentSL.currentSaveDirtTwo.tapPercentage = 0;
		currentSL.currentSaveDirtTwo.diggerPercentage = 0;
		currentSL.currentSaveDirtTwo.quarryPercentage = 0;
		currentSL.currentSaveDirtTwo.refineryPercentage = 0;
		currentSL.currentSaveDirtTwo.overallPercentage = 0;

		// maxBlocks resets to 132, not to zero.
		currentSL.currentSaveDirtTwo.maxBlocks = 132;
		currentSL.currentSaveDirtTwo.generatorUpgradeCount = 0;
		currentSL.currentSaveDirtTwo.dirtMineUpgradeCount = 0;
		currentSL.currentSaveDirtTwo.coalMineUpgradeCount = 0;
		currentSL.currentSaveDirtTwo.copperMineUpgradeCount = 0;
		currentSL.currentSaveDirtTwo.silverMineUpgradeCount = 0;
		currentSL.currentSaveDirtTwo.goldMineUpgradeCount = 0;
		currentSL.currentSaveDirtTwo.diamondMineUpgradeCount = 0;
		currentSL.currentSaveDirtTwo.currentLand = 0;
		currentSL.currentSaveDirtTwo.overallDirt = 0;
		currentSL.currentSaveDirtTwo.offlineDigger = 0;
		currentSL.currentSaveDirtTwo.offlineMines = 0;
		currentSL.currentSaveDirtTwo.specialBlockBoost = 0;
		currentSL.currentSaveDirtTwo.autoGenerator = 0;
		currentSL.currentSaveDirtTwo.gnomeBoost = 0;

		currentSL.currentSaveDirtTwo.tapMultiplier = 0;
		currentSL.currentSaveDirtTwo.allDiamondMines = 0;
		currentSL.currentSaveDirtTwo.priceReduction = 0;

		// These four deletions are what waitFileDeletions waits for.
		currentEC.deleteEergySave ();
		currentIM.deleteItemSave ();
		currentCC.deleteContractSave ();
		currentAC.deleteAchievementSave ();

		StartCoroutine (waitFileDeletions ());
	}

	/// <summary>
	/// If any of the four flags never turns true, setConfigPrestige is never called.
	/// </summary>
	IEnumerator waitFileDeletions () {
		// Polled once per frame until all four deletions report they are done.
		while ((!currentEC.fileDeleted) || (!currentIM.fileDeleted) || (!currentCC.fileDeleted) || (!currentAC.fileDeleted)) {
			yield return null;
		}
		currentSL.setConfigPrestige ();
	}
}
