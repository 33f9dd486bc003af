/*
 * Fills the statistics panel by appending ": " and a value to each label's own text, with values
 * read from Game_Controller, Percentage_Upgrades, Pretige_Save and Ground_Generator_Optimised.
 * OnEnable records the original label texts once as prefixes, and setStatsText then rewrites each
 * label from those prefixes, so it can run repeatedly without the text growing. Large counts go
 * through getDirtDoubleAsString, which shortens them to a scaled number with a suffix.
 */
using UnityEngine;
using UnityEngine.UI;

public class Statistics : MonoBehaviour {

	public Game_Controller currentGC;
	public Pretige_Save currentPS;
	public Percentage_Upgrades currentPU;
	public Ground_Generator_Optimised currentGGO;

	//Text Objects
	public Text blocks_Per_Tap;
	public Text dirt_Per_Block;
	public Text taps_Per_Block;
	public Text special_Block_Percentage;
	public Text blocks_Mined;
	public Text gnomes_Killed;
	public Text fence_Shock_Time;
	public Text mines_Completed;
	public Text auto_Dig_Count;
	public Text auto_Dig_Time;
	public Text total_Taps;
	public Text day_Cycles;
	public Text base_Dirt;
	public Text tap_Percent;
	public Text digger_Percent;
	public Text quarry_Percent;
	public Text overall_Percent;
	public Text refinery_Percent;
	public Text Prestige_Count;
	public Text Gnome_Blocks_Count;
	public Text Bonus_Dirt;


	//Text holders
	string blocks_Per_Tap_Text;
	string dirt_Per_Block_Text;
	string taps_Per_Block_Text;
	string special_Block_Percentage_Text;
	string blocks_Mined_Text;
	string gnomes_Killed_Text;
	string fence_Shock_Time_Text;
	string mines_Completed_Text;
	string auto_Dig_Count_Text;
	string auto_Dig_Time_Text;
	string total_Taps_Text;
	string day_Cycles_Text;
	string gnome_Blocks_Text;
	string base_Dirt_Text;
	string tap_Percent_Text;
	string digger_Percent_Text;
	string quarry_Percent_Text;
	string overall_Percent_Text;
	string refinery_Percent_Text;
	string Prestige_Count_Text;

	string notApplicable = ": N/A";


	/// <summary>
	/// The prefixes are read from the labels the first time the panel is enabled, before any value
	/// is appended to them; set*Text calls must come after this.
	/// </summary>
	void OnEnable () {
		// Without this guard a second enable would take an already filled label such as "X: 0.5"
		// as the prefix and show "X: 0.5: 0.5".
		if (blocks_Per_Tap_Text != null) {
			return;
		}
		blocks_Per_Tap_Text = blocks_Per_Tap.text;
		dirt_Per_Block_Text = dirt_Per_Block.text;
		special_Block_Percentage_Text = special_Block_Percentage.text;
		blocks_Mined_Text = blocks_Mined.text;
		mines_Completed_Text = mines_Completed.text;
		auto_Dig_Count_Text = auto_Dig_Count.text;
		auto_Dig_Time_Text = auto_Dig_Time.text;
		total_Taps_Text = total_Taps.text;
		day_Cycles_Text = day_Cycles.text;
		base_Dirt_Text = base_Dirt.text;
		tap_Percent_Text = tap_Percent.text;
		digger_Percent_Text = digger_Percent.text;
		quarry_Percent_Text = quarry_Percent.text;
		overall_Percent_Text = overall_Percent.text;
		refinery_Percent_Text = refinery_Percent.text;
		gnome_Blocks_Text = Gnome_Blocks_Count.text;
	}

	/// <summary>
	/// Each setter overwrites its whole label, so the order of calls does not change the result;
	/// they depend on OnEnable having captured the prefixes, or a null prefix leaves only ":
	/// value".
	/// </summary>
	public void setStatsText () {
		setGnomeBlocks ();
		setBonusDirt ();
		setPrestigeCountText ();
		setTapPercentageGains ();
		setDiggerPercentageGains ();
		setQuarryPercentageGains ();
		setOverallTaps ();
		setRefineryPercentageGains ();
		setBaseDirtStat ();
		setBlocksPerTap ();
		setDirtPerBlock ();
		setSpecialBlockPercent ();
		setOverallBlocks ();
		setFullMines ();
		setAutoDigCount ();
		setAutoDigTime ();
		setOverallTaps ();
		setDayCycles ();
		setOverallPercentageGains ();
	}

	void setGnomeBlocks () {
		Gnome_Blocks_Count.text = gnome_Blocks_Text + ": " + getDirtDoubleAsString (currentGC.gnomeBlocks);
	}

	void setBonusDirt () {
		// landDirtModifier is shown as a percentage with no decimals, so 0.25 shows as "25%"; the
		// prefix is fixed here rather than read from the label.
		Bonus_Dirt.text = "Bonus dirt: " + (currentGC.landDirtModifier * 100).ToString ("n0") + "%";
	}

	void setPrestigeCountText () {
		// This prefix is captured lazily on first use rather than in OnEnable, so the null check
		// keeps it from being taken again from the filled label.
		if (Prestige_Count_Text == null) {
			Prestige_Count_Text = Prestige_Count.text;
		}
		Prestige_Count.text = Prestige_Count_Text + ": " + currentPS.currentPrestige.prestigeCount.ToString ();
	}

	void setTapPercentageGains () {
		// Each upgrade count is worth 2 percent, so a count of 7 shows "14%"; the other percentage
		// setters follow the same rule.
		tap_Percent.text = tap_Percent_Text + ": " + (currentPU.tapPercentCount * 2).ToString () + "%";
	}

	void setDiggerPercentageGains () {
		digger_Percent.text = digger_Percent_Text + ": " + (currentPU.diggerPercentCount * 2).ToString () + "%";
	}

	void setQuarryPercentageGains () {
		quarry_Percent.text = quarry_Percent_Text + ": " + (currentPU.quarryPercentCount * 2).ToString () + "%";
	}

	void setOverallPercentageGains () {
		overall_Percent.text = overall_Percent_Text + ": " + (currentPU.overallPercentCount * 2).ToString () + "%";
	}

	void setRefineryPercentageGains () {
		refinery_Percent.text = refinery_Percent_Text + ": " + (currentPU.refineryPercentCount * 2).ToString () + "%";
	}

	void setBaseDirtStat () {
		base_Dirt.text = base_Dirt_Text + ": " + getDirtDoubleAsString (currentGC.getBaseDirt ());
	}

	void setBlocksPerTap () {
		// Neither click upgrade shows 0.33, only click1 shows 0.5; click2 alone or both fall to
		// the else branch and show clickModifier as is.
		if (!currentGC.click1 && !currentGC.click2) {
			blocks_Per_Tap.text = blocks_Per_Tap_Text + ": 0.33";
		} else if (currentGC.click1 && !currentGC.click2) {
			blocks_Per_Tap.text = blocks_Per_Tap_Text + ": 0.5";
		} else {
			blocks_Per_Tap.text = blocks_Per_Tap_Text + ": " + currentGC.clickModifier;
		}
	}

	void setDirtPerBlock () {
		dirt_Per_Block.text = dirt_Per_Block_Text + ": " + getDirtDoubleAsString (currentGC.dirtModifierPlusBase);
	}

	void setSpecialBlockPercent () {
		// getForeman() + 1 is shown as the percentage, so a foreman value of 4 shows "5%".
		special_Block_Percentage.text = special_Block_Percentage_Text + ": " + (currentGGO.getForeman () + 1).ToString ("n0") + "%";
	}

	void setOverallBlocks () {
		blocks_Mined.text = blocks_Mined_Text + ": " + getDirtDoubleAsString (currentGC.overallBlocks);
	}

	void setFullMines () {
		mines_Completed.text = mines_Completed_Text + ": " + getDirtDoubleAsString (currentGC.fullMinesMined);
	}

	void setAutoDigCount () {
		// Without auto dig both the count and the time labels show ": N/A" instead of a value.
		if (currentGC.autoDig) {
			auto_Dig_Count.text = auto_Dig_Count_Text + ": " + currentGC.autoDigAmount.ToString ("n0");
		} else {
			auto_Dig_Count.text = auto_Dig_Count_Text + notApplicable;
		}
	}

	void setAutoDigTime () {
		if (currentGC.autoDig) {
			auto_Dig_Time.text = auto_Dig_Time_Text + ": " + currentGC.autoDigTime.ToString ("n0");
		} else {
			auto_Dig_Time.text = auto_Dig_Time_Text + notApplicable;
		}
	}

	void setOverallTaps () {
		total_Taps.text = total_Taps_Text + ": " + getDirtDoubleAsString (currentGC.tapCount);
	}

	void setDayCycles () {
		day_Cycles.text = day_Cycles_Text + ": " + getDirtDoubleAsString (currentGC.dayCycles);
	}

	/// <summary>
	/// Picks the largest threshold the value reaches, divides by it and appends that suffix with
	/// two decimals; below 1e9 the number is shown in full, grouped.
	/// </summary>
	string getDirtDoubleAsString (double dirtOverall) {
		string dirtValueString = string.Empty;

		// Tested from the top down, so each branch only sees values under the threshold above it;
		// for example 2.5e12 fails every test down to 1e12 and becomes "2.50t".
		if (dirtOverall >= 1E+100) {		
			// Above 1e100 the quotient is unbounded, so 5e105 shows as "500,000.00g".
			dirtValueString = (dirtOverall / 1E+100).ToString ("n2") + "g";
		} else if (dirtOverall >= 1E+99) {		
			dirtValueString = (dirtOverall / 1E+99).ToString ("n2") + "ddv";
		} else if (dirtOverall >= 1E+93) {		
			// From 1e63 to 1e99 the steps are 1e6 wide, so the quotient can reach six digits, e.g.
			// 5e97 gives "50,000.00dv"; n2 adds group separators there, while F2 below 1e63 does
			// not.
			dirtValueString = (dirtOverall / 1E+93).ToString ("n2") + "dv";
		} else if (dirtOverall >= 1E+87) {		
			dirtValueString = (dirtOverall / 1E+87).ToString ("n2") + "ov";
		} else if (dirtOverall >= 1E+81) {		
			dirtValueString = (dirtOverall / 1E+81).ToString ("n2") + "sv";
		} else if (dirtOverall >= 1E+75) {		
			dirtValueString = (dirtOverall / 1E+75).ToString ("n2") + "qv";
		} else if (dirtOverall >= 1E+69) {		
			dirtValueString = (dirtOverall / 1E+69).ToString ("n2") + "mv";
		} else if (dirtOverall >= 1E+63) {		
			dirtValueString = (dirtOverall / 1E+63).ToString ("n2") + "v";
		} else if (dirtOverall >= 1E+60) {		
			dirtValueString = (dirtOverall / 1E+60).ToString ("F2") + "nd";
		} else if (dirtOverall >= 1E+57) {		
			dirtValueString = (dirtOverall / 1E+57).ToString ("F2") + "od";
		} else if (dirtOverall >= 1E+54) {		
			dirtValueString = (dirtOverall / 1E+54).ToString ("F2") + "snd";
		} else if (dirtOverall >= 1E+51) {		
			dirtValueString = (dirtOverall / 1E+51).ToString ("F2") + "sd";
		} else if (dirtOverall >= 1E+48) {		
			dirtValueString = (dirtOverall / 1E+48).ToString ("F2") + "qnd";
		} else if (dirtOverall >= 1E+45) {		
			dirtValueString = (dirtOverall / 1E+45).ToString ("F2") + "qd";
		} else if (dirtOverall >= 1E+42) {		
			dirtValueString = (dirtOverall / 1E+42).ToString ("F2") + "td";
		} else if (dirtOverall >= 1E+39) {		
			dirtValueString = (dirtOverall / 1E+39).ToString ("F2") + "dd";
		} else if (dirtOverall >= 1E+36) {		
			dirtValueString = (dirtOverall / 1E+36).ToString ("F2") + "ud";
		} else if (dirtOverall >= 1E+33) {		
			dirtValueString = (dirtOverall / 1E+33).ToString ("F2") + "d";
		} else if (dirtOverall >= 1E+30) {		
			dirtValueString = (dirtOverall / 1E+30).ToString ("F2") + "n";
		} else if (dirtOverall >= 1E+27) {		
			dirtValueString = (dirtOverall / 1E+27).ToString ("F2") + "oct";
		} else if (dirtOverall >= 1E+24) {		
			dirtValueString = (dirtOverall / 1E+24).ToString ("F2") + "spt";
		} else if (dirtOverall >= 1E+21) {		
			dirtValueString = (dirtOverall / 1E+21).ToString ("F2") + "s";
		} else if (dirtOverall >= 1E+18) {		
			dirtValueString = (dirtOverall / 1E+18).ToString ("F2") + "qnt";
		} else if (dirtOverall >= 1E+15) {		
			dirtValueString = (dirtOverall / 1E+15).ToString ("F2") + "q";
		} else if (dirtOverall >= 1E+12) {		
			dirtValueString = (dirtOverall / 1E+12).ToString ("F2") + "t";
		} else if (dirtOverall >= 1E+09) {		
			// Up to here the steps are 1e3 wide, so the quotient is at least 1 and under 1000,
			// e.g. 3.4e9 gives "3.40b".
			dirtValueString = (dirtOverall / 1E+09).ToString ("F2") + "b";
		} else if (dirtOverall % 1 == 0) {		
			dirtValueString = dirtOverall.ToString ("n0");
		} else {
			dirtValueString = dirtOverall.ToString ("n2");
		}

		return dirtValueString;

	}

}
