/*
 * Works out the prestige bonus from how many upgrades were bought and writes it into two
 * explanation texts. The point total is the sum of sixteen counters from Upgrades,
 * Percentage_Upgrades and Mine_Controller. getPrestigePercent recomputes this total, refreshes
 * both texts, and then returns the value.
 */
using UnityEngine;
using UnityEngine.UI;

public class Prestige_Manager : MonoBehaviour {

	public Game_Controller currentGC;
	public Upgrades currentU;
	public Percentage_Upgrades currentPU;
	public Mine_Controller currentMC;
	public Save_Load currentS;

	/// <summary>
	/// A fraction of base dirt, for example 0.4 for a 40 percent gain.
	/// </summary>
	private double currentPercent;

	public Pretige_Save currentPS;

	public Text percentageText;
	public Text percentageTextWindow;

	public void setPrestigePercent () {
		int currentPrestigePoints = 0;

		currentPrestigePoints += currentU.upgradeTapCount;
		currentPrestigePoints += currentU.upgradeDiggerCount;
		currentPrestigePoints += currentU.upgradeFenceCount;
		currentPrestigePoints += currentU.upgradeForemanCount;
		currentPrestigePoints += currentU.upgradeRefineryCount;

		currentPrestigePoints += currentPU.tapPercentCount;
		currentPrestigePoints += currentPU.diggerPercentCount;
		currentPrestigePoints += currentPU.quarryPercentCount;
		currentPrestigePoints += currentPU.refineryPercentCount;
		currentPrestigePoints += currentPU.overallPercentCount;

		currentPrestigePoints += currentMC.dirtUpgradeCount;
		currentPrestigePoints += currentMC.coalUpgradeCount;
		currentPrestigePoints += currentMC.copperUpgradeCount;
		currentPrestigePoints += currentMC.silverUpgradeCount;
		currentPrestigePoints += currentMC.goldUpgradeCount;
		currentPrestigePoints += currentMC.diamondUpgradeCount;

		// The first 20 points give no bonus.
		currentPrestigePoints -= 20;

		if (currentPrestigePoints > 0) {
			// The bonus is 1.0088 raised to the points, minus 1. For example, counters that add up
			// to 120 leave 100 points, which gives about 2.40 − 1 = 1.40.
			currentPercent = System.Math.Pow (1.0088f, currentPrestigePoints);
			currentPercent -= 1;
		} else {
			// A total of 20 or fewer points gives exactly zero.
			currentPercent = 0;
		}

		percentageText.text = "A Prestige will help you to continue your game once you hit a point where progression seems to stop.\n\nYour game will completely reset, including items and achievements, but your base dirt will increase based upon the progression of your previous session.\n\nA Prestige at this point will give you +" + currentGC.getDirtAsStringForAnnounce (currentPercent) + " base dirt!";

		percentageTextWindow.text = "When you prestige:\n\n- All current data will be wiped, including items and achievements!\n\n- Statistics will remain!\n\n- Your base dirt will increase by " + currentGC.getDirtAsStringForAnnounce (currentPercent) + "!\n\n" + "Are you sure you want to prestige?";
	}

	/// <summary>
	/// Calling this also rewrites both texts as a side effect.
	/// </summary>
	public double getPrestigePercent () {
		setPrestigePercent ();
		return currentPercent;
	}
}
