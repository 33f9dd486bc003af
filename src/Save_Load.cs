/*
 * Keeps the game's progress on disk. At startup it picks a storage folder, then does one of three
 * things: makes a fresh save, loads the current save file, or converts an older raw-struct save
 * file into the current format. It then pushes the values into the game's controller objects.
 * currentSaveDirtTwo is the live record; each save path first copies values out of the controllers
 * into it and then writes it to filePath with BinaryFormatter. Saves come from a coroutine that
 * restarts itself after 60 seconds of frame time, from losing focus, from quitting, and from
 * public methods that other components call. The PlayerPrefs key LoadedDirtTwo records whether
 * DirtTwoData.dat has been rewritten in BinaryFormatter form, and that decides how the next
 * startup reads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.InteropServices;
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Start calls into the controller fields below, so each must be assigned before Start runs.
/// </summary>
public class Save_Load : MonoBehaviour {

	/// <summary>
	/// Layout of the older file DirtData.dat. It is read straight from raw bytes with
	/// Marshal.PtrToStructure, so the order and types of the fields define the byte layout.
	/// Reordering, retyping or adding fields changes how existing files decode. Only
	/// loadDataFromQuarryPrestige reads it, during conversion.
	/// </summary>
	public struct saveDataQuarryPrestige
	{
		//packages 1-5
		public bool click1;
		/// <summary>
		/// The click, dirt-modify, auto-dig, fence, cost, character and generator-flag fields are
		/// not copied by the conversion. They must stay anyway, because their bytes set the offset
		/// of each later field.
		/// </summary>
		public bool click2;
		public int clickModifier;
		public float dirtModify;
		public bool autoDig;
		//packages 6-10
		public int autoDigTime;
		public int autoDigAmount;
		public bool fenceActive;
		public float fenceTime;
		public int fencePanelCount;
		//packages 11-15
		public int fenceTimeModifier;
		public float formanPercent;
		public float dirtAmount;
		public float overallBlocks;
		public float killedGnomes;
		//packages 16-20
		public float fullMinesMined;
		public float tapCount;
		public float dayCycles;
		public int upgradeTapCount;
		public int upgradeDiggerCount;	
		//packages 21-25
		public int upgradeFenceCount;
		public int upgradeForemanCount;
		public int upgradeRefineryCount;
		public float tapCost;
		public float diggerCost;
		//packages 26-30
		public float fenceCost;
		public float foremanCost;
		public float refineryCost;
		public int currentCharacter;
		public bool generatorUpgrade1;
		//packages 31-35
		public bool generatorUpgrade2;
		public bool generatorUpgrade3;
		/// <summary>
		/// Not carried over by the conversion; the converted record takes the current time instead.
		/// </summary>
		public long lastQuitTime;
		/// <summary>
		/// Workers, mines, machines, the collected dirt fields and the yard and warehouse counts
		/// have no field in the new record. After conversion they are handed to refundDirt instead.
		/// </summary>
		public int workers;
		public int mines;
		//packages 36-40
		public int machines;
		public float collectedQuarryDirt;
		public float collectedOfflineDirt;
		public int deliveryYardCount;
		public int warehouseCount;
		//packages 41-45
		public bool workerInfoView;
		public bool truckInfoView;
		public bool mineInfoView;
		public bool warehouseInfoView;
		public bool deliveryYardInfoView;
		//packages 46-50
		public bool hasDemonSkin;
		public bool hasDiggerSkin;
		public bool hasFactorySkin;
		public bool hasNameCompany;
		public int demonSkinActive;
		//packages 51-55
		public int diggerskinActive;
		public int factorySkinActive;
		/// <summary>
		/// A fixed inline string gives the struct a defined marshalled size, and the name takes a
		/// fixed span of the raw bytes; a longer name is truncated to fit when marshalled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
		public string nameCompany;
		public float extraBlocksPerMine;
		public float prestigeCount;
		//packages 56-60
		public float lastBlocksMined;
		public int tapPercentage;
		public int diggerPercentage;
		public int quarryPercentage;
		public int refineryPercentage;
		//packages 61-65
		public int overallPercentage;
		public float challengeCount;
	}

	/// <summary>
	/// The current save record. Serializable lets BinaryFormatter write it. As a struct it also has
	/// a sequential layout, so GetNextStructureValueDirtTwo can decode a DirtTwoData.dat that still
	/// holds raw bytes written by StructToByteArray. Field order therefore matters for that raw
	/// path.
	/// </summary>
	[Serializable]
	public struct saveDataDirtIncTwo
	{
		//packages 1-5
		public double dirtAmount;
		public double overallBlocks;
		public float killedGnomes;
		public double fullMinesMined;
		public double tapCount;
		//packages 6-10
		public double dayCycles;
		public int upgradeTapCount;
		public int upgradeDiggerCount;
		public int upgradeFenceCount;
		public int upgradeForemanCount;
		//packages 11-15
		public int upgradeRefineryCount;
		/// <summary>
		/// A second count taken from DateTime.Now.Ticks divided by TicksPerSecond, so it counts
		/// local-time seconds from year one, not Unix time.
		/// </summary>
		public long lastQuitTime;
		public bool hasDemonSkin;
		public bool hasDiggerSkin;
		public bool hasFactorySkin;
		//packages 16-20
		public bool hasNameCompany;
		public int demonSkinActive;
		public int diggerskinActive;
		public int factorySkinActive;
		/// <summary>
		/// Same fixed 50-character marshalling as the old layout, so raw struct bytes keep a
		/// constant size.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
		public string nameCompany;
		//packages 21-25
		public double extraBlocksPerMine;
		public float prestigeCount;
		public double lastBlocksMined;
		public int tapPercentage;
		public int diggerPercentage;
		//packages 26-30
		public int quarryPercentage;
		public int refineryPercentage;
		public int overallPercentage;
		/// <summary>
		/// During conversion this is derived from the old fence count; loadGameData passes it to
		/// the generator manager's setUpgrades.
		/// </summary>
		public int generatorUpgradeCount;
		public int dirtMineUpgradeCount;
		//packages 31-35
		public int coalMineUpgradeCount;
		public int copperMineUpgradeCount;
		public int silverMineUpgradeCount;
		public int goldMineUpgradeCount;
		public int diamondMineUpgradeCount;
		//packages 36-40
		public int maxBlocks;
		public double overallDirt;
		public int currentLand;
		public int offlineDigger;
		public int offlineMines;
		//packages 41-45
		public int specialBlockBoost;
		public int autoGenerator;
		public int gnomeBoost;
		public int tapMultiplier;
		public int allDiamondMines;
		//packages 46-50
		public int priceReduction;
}

	/// <summary>
	/// Filled only while an old DirtData.dat is being converted.
	/// </summary>
	public saveDataQuarryPrestige currentSaveQuarryPrestige;
	/// <summary>
	/// The in-memory save. The save methods overwrite its fields from the controllers just before
	/// writing, so between saves it can lag behind the game.
	/// </summary>
	public saveDataDirtIncTwo currentSaveDirtTwo;

	/// <summary>
	/// Used in Start and the conversion to test for and delete save files.
	/// </summary>
	private FileInfo saveFile;

	/// <summary>
	/// Full path used by each read and write. Start sets it to DirtData.dat or DirtTwoData.dat, and
	/// the conversion switches it to DirtTwoData.dat after deleting the old file.
	/// </summary>
	private string filePath;

	/// <summary>
	/// Source of the dirt, block, gnome, mine, tap, day, land and max-block values in each
	/// snapshot, and the receiver of setVars and setLandModifier when loading.
	/// </summary>
	public Game_Controller currentGC;

	public Ground_Generator_Optimised currentGG;

	/// <summary>
	/// Supplies the five upgrade counts to snapshots and receives them through setUpgrades on load.
	/// </summary>
	public Upgrades currentU;

	public Generator_Manager currentGM;

	/// <summary>
	/// Holds the five percentage counts that are copied in on load and read back out on save.
	/// </summary>
	public Percentage_Upgrades currentPU;

	public Music_Manager currentMM;

	public Extras_Manager currentEM;

	/// <summary>
	/// Mine controller: started with the quit time and the mine upgrade counts, paused on regaining
	/// focus, and given the refund after conversion.
	/// </summary>
	public Mine_Controller currentMC;

	public New_UI_Contoller currentNUI;

	public AudioSource backgroundAS;

	/// <summary>
	/// Stays true until loadGameData has pushed the data into the controllers; getLoading exposes
	/// it.
	/// </summary>
	public bool isLoading = true;

	/// <summary>
	/// Its currentData holds the quit time, skin flags and company name that the snapshots read
	/// back, so loading must fill it first.
	/// </summary>
	public Quarry_Save currentQS;

	/// <summary>
	/// Its currentPrestige carries the extra blocks per mine, the prestige count and the last
	/// blocks mined, both into and out of the save.
	/// </summary>
	public Pretige_Save currentPS;

	/// <summary>
	/// Used only to show the announcement after setConfig writes the file.
	/// </summary>
	public Announcement_Panel currentAP;

	/// <summary>
	/// Research values come from here for each snapshot and go back through setResearchVars on
	/// load.
	/// </summary>
	public Research_Lab_Manager currentRLM;

	public Achievement_Controller currentAC;

	public Contract_Controller currentCC;

	public Tutorial_Controller currentTC;

	/// <summary>
	/// Gates only the periodic save and the save on quit; the focus, external and config saves
	/// ignore it.
	/// </summary>
	public bool saveOnQuit = true;

	/// <summary>
	/// Set in OnApplicationQuit so that a focus event during shutdown does not write the file a
	/// second time.
	/// </summary>
	private bool isQuitting;

	/// <summary>
	/// Folder that holds the save files, chosen in Start.
	/// </summary>
	public string path;

	public bool updatedFileSpace;

	// Use this for initialization
	void Start () {

		// A Mute value of 1 is written only when the key is missing, so a choice the player
		// already made is kept.
		if (!PlayerPrefs.HasKey ("Mute")) {
			PlayerPrefs.SetInt ("Mute", 1);
			PlayerPrefs.Save ();
		}

		// The FPS preference defaults to 0 in the same way, only on first run.
		if (!PlayerPrefs.HasKey ("FPS")) {
			PlayerPrefs.SetInt ("FPS", 0);
			PlayerPrefs.Save ();
		}
			

		// Asks the current Android activity for its internal files folder through Unity's Java
		// bridge. The using blocks release both Java references once the path string is read.
		using (AndroidJavaClass up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject context = up.GetStatic<AndroidJavaObject> ("currentActivity")) {
				path = context.Call<AndroidJavaObject> ("getFilesDir").Call<string> ("getCanonicalPath");
			}
		} 

		// A null or empty result falls back to Unity's persistent data path.
		if (path == null  || path == string.Empty) {
			path = Application.persistentDataPath;
		} else {
			//keep using the persistent data path while the save is only stored there
			if (path != Application.persistentDataPath) {
				// Example: DirtTwoData.dat exists under persistentDataPath, and neither file
				// exists in the internal folder. Then path goes back to persistentDataPath, so the
				// existing save is found. If either file already exists internally, the internal
				// folder wins.
				FileInfo persistentDirt = new FileInfo(Application.persistentDataPath + "/DirtData.dat");
				FileInfo persistentDirtTwo = new FileInfo(Application.persistentDataPath + "/DirtTwoData.dat");

				FileInfo internalDirt = new FileInfo(path + "/DirtData.dat");
				FileInfo internalDirtTwo = new FileInfo(path + "/DirtTwoData.dat");

				if (persistentDirt.Exists || persistentDirtTwo.Exists) {
					if (!internalDirt.Exists && !internalDirtTwo.Exists) {
						path = Application.persistentDataPath;
					}
				}
			}
		}

		// The older DirtData.dat takes priority and is converted if present. Otherwise
		// DirtTwoData.dat is loaded. If neither exists, an empty DirtTwoData.dat is created and a
		// fresh save is built.
		filePath = path + "/DirtData.dat";
		saveFile = new FileInfo ( filePath );

		if (!saveFile.Exists) {
			filePath = path + "/DirtTwoData.dat";
			saveFile = new FileInfo (filePath);

			if (!saveFile.Exists) {
				// The empty file has to exist first, because setConfig, reached from
				// setDataFromFresh, opens it with FileMode.Open, which throws on a missing file.
				File.Create (filePath).Close ();
				setDataFromFresh ();
			} else {
				loadDataFromDirtTwo ();
			}
		} else {
			loadDataFromQuarryPrestige ();
		}

		// Starts the autosave loop only after one of the load paths above has run.
		StartCoroutine (savePeriod ());
	}

	/// <summary>
	/// Pushes currentSaveDirtTwo into the game controller, upgrades, generator manager and extras,
	/// builds the ground, then starts research, achievements and contracts. Callers must first fill
	/// currentSaveDirtTwo and the quarry, prestige, percentage and research state. isLoading is
	/// cleared just before setContinue, so anything checking getLoading from that call on sees
	/// loading as done.
	/// </summary>
	public void loadGameData()
	{
		// Argument order differs from setUpgrades below: the fence and refinery counts come before
		// the digger count here, followed by maxBlocks and overallDirt.
		currentGC.setVars(currentSaveDirtTwo.dirtAmount,currentSaveDirtTwo.overallBlocks,currentSaveDirtTwo.killedGnomes,currentSaveDirtTwo.fullMinesMined, currentSaveDirtTwo.tapCount, currentSaveDirtTwo.dayCycles, currentSaveDirtTwo.upgradeTapCount, currentSaveDirtTwo.upgradeFenceCount, currentSaveDirtTwo.upgradeRefineryCount, currentSaveDirtTwo.upgradeDiggerCount, currentSaveDirtTwo.maxBlocks, currentSaveDirtTwo.overallDirt);
		currentU.setUpgrades (currentSaveDirtTwo.upgradeTapCount, currentSaveDirtTwo.upgradeDiggerCount, currentSaveDirtTwo.upgradeFenceCount, currentSaveDirtTwo.upgradeForemanCount,currentSaveDirtTwo.upgradeRefineryCount);
		currentGM.setUpgrades(currentSaveDirtTwo.generatorUpgradeCount);
		currentEM.setupExtras (currentSaveDirtTwo.hasDemonSkin,
			currentSaveDirtTwo.hasDiggerSkin,
			currentSaveDirtTwo.hasFactorySkin,
			currentSaveDirtTwo.hasNameCompany,
			currentSaveDirtTwo.demonSkinActive,
			currentSaveDirtTwo.diggerskinActive,
			currentSaveDirtTwo.factorySkinActive,
			currentSaveDirtTwo.nameCompany);
		// createGround is given the foreman upgrade count.
		currentGG.createGround (currentSaveDirtTwo.upgradeForemanCount);
		currentRLM.setActiveResearchVars ();
		currentAC.beginAchievements ();
		currentCC.beginContracts ();
		isLoading = false;
		currentGC.setContinue ();
	}

	/// <summary>
	/// Reads DirtTwoData.dat. If LoadedDirtTwo reads 0, which GetInt returns for a missing key, the
	/// file is taken to hold raw struct bytes. It is decoded and at once rewritten with
	/// BinaryFormatter, and the flag is set so later starts deserialize instead. The values are
	/// then spread into the quarry, prestige, percentage and research components before the mine
	/// control and loadGameData run.
	/// </summary>
	void loadDataFromDirtTwo()
	{
		if (PlayerPrefs.GetInt ("LoadedDirtTwo") == 0) {
			currentSaveDirtTwo = (saveDataDirtIncTwo)GetNextStructureValueDirtTwo ();
			PlayerPrefs.SetInt("LoadedDirtTwo",1);
			PlayerPrefs.Save();

			// FileMode.Open writes over the file from its first byte.
			BinaryFormatter bf = new BinaryFormatter ();
			FileStream file = new FileStream (filePath, FileMode.Open);
			bf.Serialize (file, currentSaveDirtTwo);
			file.Close ();

			Debug.Log ("Overwritten dirt 2 to new format");
		} else {
			saveFile = new FileInfo (filePath);
			BinaryFormatter bf = new BinaryFormatter ();
			FileStream file = new FileStream (filePath, FileMode.Open);
			// The finally closes the stream even if Deserialize throws; the exception still
			// propagates and stops the rest of loading.
			try {
				currentSaveDirtTwo = (saveDataDirtIncTwo)bf.Deserialize (file);
			} finally {
				file.Close ();
			}

			Debug.Log ("Loading save data dirt 2 from new format");
		}



		// The snapshot methods read these back from the quarry save, so if they were not set here,
		// the next save would write that component's current values instead of the loaded ones.
		currentQS.currentData.lastQuitTime = currentSaveDirtTwo.lastQuitTime;
		currentQS.currentData.hasDemonSkin = currentSaveDirtTwo.hasDemonSkin;
		currentQS.currentData.hasDiggerSkin = currentSaveDirtTwo.hasDiggerSkin;
		currentQS.currentData.hasFactorySkin = currentSaveDirtTwo.hasFactorySkin;
		currentQS.currentData.hasNameCompany = currentSaveDirtTwo.hasNameCompany;
		currentQS.currentData.demonSkinActive = currentSaveDirtTwo.demonSkinActive;
		currentQS.currentData.diggerskinActive = currentSaveDirtTwo.diggerskinActive;
		currentQS.currentData.factorySkinActive = currentSaveDirtTwo.factorySkinActive;
		currentQS.currentData.nameCompany = currentSaveDirtTwo.nameCompany;
		currentPS.currentPrestige.extraBlocksPerMine = currentSaveDirtTwo.extraBlocksPerMine;
		currentPS.currentPrestige.prestigeCount = currentSaveDirtTwo.prestigeCount;
		currentPS.currentPrestige.lastBlocksMined = currentSaveDirtTwo.lastBlocksMined;
		currentPU.tapPercentCount = currentSaveDirtTwo.tapPercentage;
		currentPU.diggerPercentCount = currentSaveDirtTwo.diggerPercentage;
		currentPU.quarryPercentCount = currentSaveDirtTwo.quarryPercentage;
		currentPU.refineryPercentCount = currentSaveDirtTwo.refineryPercentage;
		currentPU.overallPercentCount = currentSaveDirtTwo.overallPercentage;
		// Hands the eight research values over before mine control and loadGameData, and
		// loadGameData later calls setActiveResearchVars.
		currentRLM.setResearchVars (currentSaveDirtTwo.offlineDigger, currentSaveDirtTwo.offlineMines, currentSaveDirtTwo.specialBlockBoost, currentSaveDirtTwo.autoGenerator, currentSaveDirtTwo.gnomeBoost, currentSaveDirtTwo.tapMultiplier, currentSaveDirtTwo.allDiamondMines, currentSaveDirtTwo.priceReduction);
		// Runs after the three prestige fields above are assigned.
		currentPS.loadPrestigeData();
		currentGC.setLandModifier (currentSaveDirtTwo.currentLand);

		// Mine control gets the stored quit time and the six mine upgrade counts. It runs before
		// loadGameData, which runs before setupPercentageUpgrades.
		currentMC.StartMineControl (currentSaveDirtTwo.lastQuitTime,currentSaveDirtTwo.dirtMineUpgradeCount,currentSaveDirtTwo.coalMineUpgradeCount,currentSaveDirtTwo.copperMineUpgradeCount,currentSaveDirtTwo.silverMineUpgradeCount,currentSaveDirtTwo.goldMineUpgradeCount,currentSaveDirtTwo.diamondMineUpgradeCount);
		loadGameData ();
		currentPU.setupPercentageUpgrades ();
	}

	/// <summary>
	/// Replaces the save with a record supplied by the caller. It writes the record to filePath,
	/// sets the format flag, and then loads scene 0.
	/// </summary>
	public void loadDataFromAutosave(saveDataDirtIncTwo sf)
	{
		currentSaveDirtTwo = sf;

		FileInfo autosaveFile = new FileInfo (filePath);
		// Creates the file if it is missing, because FileMode.Open throws on a missing file.
		if (!autosaveFile.Exists) {
			File.Create (filePath).Close ();
		}
		BinaryFormatter bf = new BinaryFormatter ();
		FileStream file = new FileStream (filePath, FileMode.Open);
		bf.Serialize (file, currentSaveDirtTwo);
		file.Close ();


		// Setting the flag before the scene load means the next read of DirtTwoData.dat
		// deserializes it rather than decoding it as raw struct bytes.
		if (PlayerPrefs.GetInt ("LoadedDirtTwo") == 0) {
			PlayerPrefs.SetInt("LoadedDirtTwo",1);
			PlayerPrefs.Save();
		}
		Debug.Log ("Overwritten dirt 2 to new format/loaded from save");
		SceneManager.LoadScene (0);
	}

	/// <summary>
	/// Converts the old DirtData.dat. It decodes the raw bytes, maps the shared fields into a new
	/// saveDataDirtIncTwo, zeroes the fields the old layout lacks, deletes the old file and writes
	/// DirtTwoData.dat with BinaryFormatter. It then runs the same load sequence as
	/// loadDataFromDirtTwo, and last refunds the old quarry holdings.
	/// </summary>
	void loadDataFromQuarryPrestige()
	{
		currentSaveQuarryPrestige = (saveDataQuarryPrestige)GetNextStructureValueQuarryPrestige ();

		// A new struct starts with each field zero, false or null; the float values below widen
		// into the double fields unchanged.
		currentSaveDirtTwo = new saveDataDirtIncTwo();
		currentSaveDirtTwo.dirtAmount = currentSaveQuarryPrestige.dirtAmount;
		currentSaveDirtTwo.overallBlocks = currentSaveQuarryPrestige.overallBlocks;
		currentSaveDirtTwo.killedGnomes = currentSaveQuarryPrestige.killedGnomes;
		currentSaveDirtTwo.fullMinesMined = currentSaveQuarryPrestige.fullMinesMined;
		currentSaveDirtTwo.tapCount = currentSaveQuarryPrestige.tapCount;
		currentSaveDirtTwo.dayCycles = currentSaveQuarryPrestige.dayCycles;
		currentSaveDirtTwo.upgradeTapCount = currentSaveQuarryPrestige.upgradeTapCount;
		currentSaveDirtTwo.upgradeDiggerCount = currentSaveQuarryPrestige.upgradeDiggerCount;
		currentSaveDirtTwo.upgradeFenceCount = currentSaveQuarryPrestige.upgradeFenceCount;
		currentSaveDirtTwo.upgradeForemanCount = currentSaveQuarryPrestige.upgradeForemanCount;
		currentSaveDirtTwo.upgradeRefineryCount = currentSaveQuarryPrestige.upgradeRefineryCount;
		// Quit time is set to now, in seconds, rather than carried over from the old file.
		currentSaveDirtTwo.lastQuitTime = (System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond);
		currentSaveDirtTwo.hasDemonSkin = currentSaveQuarryPrestige.hasDemonSkin;
		currentSaveDirtTwo.hasDiggerSkin = currentSaveQuarryPrestige.hasDiggerSkin;
		currentSaveDirtTwo.hasFactorySkin = currentSaveQuarryPrestige.hasFactorySkin;
		currentSaveDirtTwo.hasNameCompany = currentSaveQuarryPrestige.hasNameCompany;
		currentSaveDirtTwo.demonSkinActive = currentSaveQuarryPrestige.demonSkinActive;
		currentSaveDirtTwo.diggerskinActive = currentSaveQuarryPrestige.diggerskinActive;
		currentSaveDirtTwo.factorySkinActive = currentSaveQuarryPrestige.factorySkinActive;
		currentSaveDirtTwo.nameCompany = currentSaveQuarryPrestige.nameCompany;
		currentSaveDirtTwo.extraBlocksPerMine = currentSaveQuarryPrestige.extraBlocksPerMine;
		currentSaveDirtTwo.prestigeCount = currentSaveQuarryPrestige.prestigeCount;
		currentSaveDirtTwo.lastBlocksMined = currentSaveQuarryPrestige.lastBlocksMined;
		currentSaveDirtTwo.tapPercentage = currentSaveQuarryPrestige.tapPercentage;
		currentSaveDirtTwo.diggerPercentage = currentSaveQuarryPrestige.diggerPercentage;
		currentSaveDirtTwo.quarryPercentage = currentSaveQuarryPrestige.quarryPercentage;
		currentSaveDirtTwo.refineryPercentage = currentSaveQuarryPrestige.refineryPercentage;
		currentSaveDirtTwo.overallPercentage = currentSaveQuarryPrestige.overallPercentage;
		// maxBlocks starts at 132, the same value setDataFromFresh uses.
		currentSaveDirtTwo.maxBlocks = 132;

		// Maps the old fence count to a generator count: 16 gives 1, 17 gives 2, 18 gives 3 and 19
		// gives 4. Any other value leaves the 0 from the new struct.
		if (currentSaveDirtTwo.upgradeFenceCount == 16) {
			currentSaveDirtTwo.generatorUpgradeCount = 1;
		} else if (currentSaveDirtTwo.upgradeFenceCount == 17) {
			currentSaveDirtTwo.generatorUpgradeCount = 2;
		} else if (currentSaveDirtTwo.upgradeFenceCount == 18) {
			currentSaveDirtTwo.generatorUpgradeCount = 3;
		} else if (currentSaveDirtTwo.upgradeFenceCount == 19) {
			currentSaveDirtTwo.generatorUpgradeCount = 4;
		}

		// Mine upgrades, land, overall dirt and the research values have no field in the old
		// layout, so they start at zero.
		currentSaveDirtTwo.dirtMineUpgradeCount = 0;
		currentSaveDirtTwo.coalMineUpgradeCount = 0;
		currentSaveDirtTwo.copperMineUpgradeCount = 0;
		currentSaveDirtTwo.silverMineUpgradeCount = 0;
		currentSaveDirtTwo.goldMineUpgradeCount = 0;
		currentSaveDirtTwo.diamondMineUpgradeCount = 0;
		currentSaveDirtTwo.currentLand = 0;
		currentSaveDirtTwo.overallDirt = 0.0f;
		currentSaveDirtTwo.offlineDigger = 0;
		currentSaveDirtTwo.offlineMines = 0;
		currentSaveDirtTwo.specialBlockBoost = 0;
		currentSaveDirtTwo.autoGenerator = 0;
		currentSaveDirtTwo.gnomeBoost = 0;
		currentSaveDirtTwo.tapMultiplier = 0;
		currentSaveDirtTwo.allDiamondMines = 0;
		currentSaveDirtTwo.priceReduction = 0;

		// The quarry save gets the same fresh quit time, so the next snapshot copies it back
		// unchanged.
		currentQS.currentData.lastQuitTime = (System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond);

		currentQS.currentData.hasDemonSkin = currentSaveQuarryPrestige.hasDemonSkin;
		currentQS.currentData.hasDiggerSkin = currentSaveQuarryPrestige.hasDiggerSkin;
		currentQS.currentData.hasFactorySkin = currentSaveQuarryPrestige.hasFactorySkin;
		currentQS.currentData.hasNameCompany = currentSaveQuarryPrestige.hasNameCompany;
		currentQS.currentData.demonSkinActive = currentSaveQuarryPrestige.demonSkinActive;
		currentQS.currentData.diggerskinActive = currentSaveQuarryPrestige.diggerskinActive;
		currentQS.currentData.factorySkinActive = currentSaveQuarryPrestige.factorySkinActive;
		currentQS.currentData.nameCompany = currentSaveQuarryPrestige.nameCompany;



		currentPS.currentPrestige.extraBlocksPerMine = currentSaveQuarryPrestige.extraBlocksPerMine;
		currentPS.currentPrestige.prestigeCount = currentSaveQuarryPrestige.prestigeCount;
		currentPS.currentPrestige.lastBlocksMined = currentSaveQuarryPrestige.lastBlocksMined;

		currentPU.tapPercentCount = currentSaveQuarryPrestige.tapPercentage;
		currentPU.diggerPercentCount = currentSaveQuarryPrestige.diggerPercentage;
		currentPU.quarryPercentCount = currentSaveQuarryPrestige.quarryPercentage;
		currentPU.refineryPercentCount = currentSaveQuarryPrestige.refineryPercentage;
		currentPU.overallPercentCount = currentSaveQuarryPrestige.overallPercentage;

		// Deleting the old file before writing the new one means the next start finds no
		// DirtData.dat and takes the DirtTwo branch.
		saveFile = new FileInfo(filePath);
		saveFile.Delete ();

		// From here filePath points at the new file, which all later saves write to.
		filePath = path + "/DirtTwoData.dat";

		// Creates the file first, because the FileStream below uses FileMode.Open.
		File.Create (filePath).Close ();
		BinaryFormatter bf = new BinaryFormatter ();
		FileStream file = new FileStream (filePath, FileMode.Open);
		bf.Serialize (file, currentSaveDirtTwo);
		file.Close ();

		Debug.Log ("Saved dirt 2 as new format from old save");

		// Marks the new file as BinaryFormatter output, so the next start deserializes it.
		if (PlayerPrefs.GetInt ("LoadedDirtTwo") == 0) {
			PlayerPrefs.SetInt("LoadedDirtTwo",1);
			PlayerPrefs.Save();
		}

		currentRLM.setResearchVars (currentSaveDirtTwo.offlineDigger, currentSaveDirtTwo.offlineMines, currentSaveDirtTwo.specialBlockBoost, currentSaveDirtTwo.autoGenerator, currentSaveDirtTwo.gnomeBoost, currentSaveDirtTwo.tapMultiplier, currentSaveDirtTwo.allDiamondMines, currentSaveDirtTwo.priceReduction);
		// Instead of loadPrestigeData, the merge variant is called with the carried-over overall
		// block count.
		currentPS.loadPrestigeDataMerge (currentSaveDirtTwo.overallBlocks);
		currentGC.setLandModifier (currentSaveDirtTwo.currentLand);
	

		currentMC.StartMineControl (currentSaveDirtTwo.lastQuitTime,currentSaveDirtTwo.dirtMineUpgradeCount,currentSaveDirtTwo.coalMineUpgradeCount,currentSaveDirtTwo.copperMineUpgradeCount,currentSaveDirtTwo.silverMineUpgradeCount,currentSaveDirtTwo.goldMineUpgradeCount,currentSaveDirtTwo.diamondMineUpgradeCount);
		// loadGameData and the percentage setup finish before the refund call below, so the refund
		// reaches controllers that already hold the converted values.
		loadGameData ();
		currentPU.setupPercentageUpgrades ();

		//refund old quarry items to the original player
		currentMC.refundDirt(currentSaveQuarryPrestige.collectedQuarryDirt,currentSaveQuarryPrestige.collectedOfflineDirt,currentSaveQuarryPrestige.workers,currentSaveQuarryPrestige.mines,currentSaveQuarryPrestige.machines,currentSaveQuarryPrestige.deliveryYardCount,currentSaveQuarryPrestige.warehouseCount);

	}

	/// <summary>
	/// Builds a zeroed save for a first run, with the quit time set to now, maxBlocks at 132 and a
	/// default company name; the percentage fields keep the 0 from the new struct. It sets up base
	/// prestige, runs the same load sequence, then calls setConfig to write the file created in
	/// Start.
	/// </summary>
	void setDataFromFresh()
	{
		currentSaveDirtTwo = new saveDataDirtIncTwo();
		currentSaveDirtTwo.dirtAmount = 0.0f;
		currentSaveDirtTwo.overallBlocks = 0.0f;
		currentSaveDirtTwo.killedGnomes = 0.0f;
		currentSaveDirtTwo.fullMinesMined = 0.0f;
		currentSaveDirtTwo.tapCount = 0.0f;
		currentSaveDirtTwo.dayCycles = 0.0f;
		currentSaveDirtTwo.upgradeTapCount = 0;
		currentSaveDirtTwo.upgradeDiggerCount = 0;
		currentSaveDirtTwo.upgradeFenceCount = 0;
		currentSaveDirtTwo.upgradeForemanCount = 0;
		currentSaveDirtTwo.upgradeRefineryCount = 0;
		currentSaveDirtTwo.lastQuitTime = (System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond);
		currentSaveDirtTwo.hasDemonSkin = false;
		currentSaveDirtTwo.hasDiggerSkin = false;
		currentSaveDirtTwo.hasFactorySkin = false;
		currentSaveDirtTwo.hasNameCompany = false;
		currentSaveDirtTwo.demonSkinActive = 0;
		currentSaveDirtTwo.diggerskinActive = 0;
		currentSaveDirtTwo.factorySkinActive = 0;
		// Default shown until the player sets a name.
		currentSaveDirtTwo.nameCompany = "Dirt Inc";
		currentSaveDirtTwo.extraBlocksPerMine = 0.0f;
		currentSaveDirtTwo.prestigeCount = 0.0f;
		currentSaveDirtTwo.lastBlocksMined = 0.0f;
		currentSaveDirtTwo.maxBlocks = 132;
		currentSaveDirtTwo.generatorUpgradeCount = 0;
		currentSaveDirtTwo.dirtMineUpgradeCount = 0;
		currentSaveDirtTwo.coalMineUpgradeCount = 0;
		currentSaveDirtTwo.copperMineUpgradeCount = 0;
		currentSaveDirtTwo.silverMineUpgradeCount = 0;
		currentSaveDirtTwo.goldMineUpgradeCount = 0;
		currentSaveDirtTwo.diamondMineUpgradeCount = 0;
		currentSaveDirtTwo.overallDirt = 0.0f;
		currentSaveDirtTwo.currentLand = 0;
		currentSaveDirtTwo.overallDirt = 0.0f;
		currentSaveDirtTwo.offlineDigger = 0;
		currentSaveDirtTwo.offlineMines = 0;
		currentSaveDirtTwo.specialBlockBoost = 0;
		currentSaveDirtTwo.autoGenerator = 0;
		currentSaveDirtTwo.gnomeBoost = 0;
		currentSaveDirtTwo.tapMultiplier = 0;
		currentSaveDirtTwo.allDiamondMines = 0;
		currentSaveDirtTwo.priceReduction = 0;
		// Base prestige setup takes the place of the prestige field assignments that the other
		// load paths make.
		currentPS.setupBasePrestige ();
		currentGC.setLandModifier (currentSaveDirtTwo.currentLand);

		currentMC.StartMineControl (currentSaveDirtTwo.lastQuitTime,currentSaveDirtTwo.dirtMineUpgradeCount,currentSaveDirtTwo.coalMineUpgradeCount,currentSaveDirtTwo.copperMineUpgradeCount,currentSaveDirtTwo.silverMineUpgradeCount,currentSaveDirtTwo.goldMineUpgradeCount,currentSaveDirtTwo.diamondMineUpgradeCount);
		loadGameData ();
		currentPU.setupPercentageUpgrades ();
		// setConfig refills currentSaveDirtTwo from the controllers, so the file holds their state
		// after loading rather than these literals, and a Game Saved announcement is shown.
		setConfig ();
	}

	/// <summary>
	/// Saves the game every 60 seconds while saveOnQuit is set
	/// </summary>

	IEnumerator savePeriod()
	{
		// Sums scaled Time.deltaTime, so time with Time.timeScale at 0 adds nothing. Example: at
		// 30 frames a second, each frame adds about 0.033, and the loop ends after about 1800
		// frames.
		float currentPeriod = 0.0f;

		while (currentPeriod < 60.0f) {
			currentPeriod += Time.deltaTime;
			yield return null;
		}

		// With saveOnQuit false nothing is written, but the loop still restarts at the end.
		if (saveOnQuit) {


			// setLastQuit runs first, because lastQuitTime is copied from the quarry save a few
			// lines down.
			currentQS.setLastQuit ();

			// Snapshot of the controllers into the record. The same field list appears in
			// OnApplicationQuit, saveFromExternalMethod, OnApplicationFocus, setConfig and
			// getSaveForAuto, so a new save field has to be added to each of them.
			currentSaveDirtTwo.dirtAmount = currentGC.dirt;
			currentSaveDirtTwo.overallBlocks = currentGC.overallBlocks;
			currentSaveDirtTwo.killedGnomes = currentGC.killedGnomes;
			currentSaveDirtTwo.fullMinesMined = currentGC.fullMinesMined;
			currentSaveDirtTwo.tapCount = currentGC.tapCount;
			currentSaveDirtTwo.dayCycles = currentGC.dayCycles;
			currentSaveDirtTwo.upgradeTapCount = currentU.upgradeTapCount;
			currentSaveDirtTwo.upgradeDiggerCount = currentU.upgradeDiggerCount;
			currentSaveDirtTwo.upgradeFenceCount = currentU.upgradeFenceCount;
			currentSaveDirtTwo.upgradeForemanCount = currentU.upgradeForemanCount;
			currentSaveDirtTwo.upgradeRefineryCount = currentU.upgradeRefineryCount;
			currentSaveDirtTwo.lastQuitTime = currentQS.currentData.lastQuitTime;
			currentSaveDirtTwo.hasDemonSkin = currentQS.currentData.hasDemonSkin;
			currentSaveDirtTwo.hasDiggerSkin = currentQS.currentData.hasDiggerSkin;
			currentSaveDirtTwo.hasFactorySkin = currentQS.currentData.hasFactorySkin;
			currentSaveDirtTwo.hasNameCompany = currentQS.currentData.hasNameCompany;
			currentSaveDirtTwo.demonSkinActive = currentQS.currentData.demonSkinActive;
			currentSaveDirtTwo.diggerskinActive = currentQS.currentData.diggerskinActive;
			currentSaveDirtTwo.factorySkinActive = currentQS.currentData.factorySkinActive;
			currentSaveDirtTwo.nameCompany = currentQS.currentData.nameCompany;
			currentSaveDirtTwo.extraBlocksPerMine = currentPS.currentPrestige.extraBlocksPerMine;
			currentSaveDirtTwo.prestigeCount = currentPS.currentPrestige.prestigeCount;
			currentSaveDirtTwo.lastBlocksMined = currentPS.currentPrestige.lastBlocksMined;
			currentSaveDirtTwo.tapPercentage = currentPU.tapPercentCount;
			currentSaveDirtTwo.diggerPercentage = currentPU.diggerPercentCount;
			currentSaveDirtTwo.quarryPercentage = currentPU.quarryPercentCount;
			currentSaveDirtTwo.refineryPercentage = currentPU.refineryPercentCount;
			currentSaveDirtTwo.overallPercentage = currentPU.overallPercentCount;
			currentSaveDirtTwo.overallDirt = currentGC.overallDirt;
			currentSaveDirtTwo.currentLand = currentGC.currentLand;
			currentSaveDirtTwo.maxBlocks = currentGC.maxBlocks;
			currentSaveDirtTwo.offlineDigger = currentRLM.offlineDigger;
			currentSaveDirtTwo.offlineMines = currentRLM.offlineMines;
			currentSaveDirtTwo.specialBlockBoost = currentRLM.specialBlockBoost;
			currentSaveDirtTwo.autoGenerator = currentRLM.autoGenerator;
			currentSaveDirtTwo.gnomeBoost = currentRLM.gnomeBoost;
			currentSaveDirtTwo.tapMultiplier = currentRLM.tapMultiplier;
			currentSaveDirtTwo.allDiamondMines = currentRLM.allDiamondMines;
			currentSaveDirtTwo.priceReduction = currentRLM.priceReduction;


			// BinaryFormatter output goes over the existing file opened with FileMode.Open.
			BinaryFormatter bf = new BinaryFormatter ();
			FileStream file = new FileStream (filePath, FileMode.Open);
			bf.Serialize (file, currentSaveDirtTwo);
			file.Close ();

			// Sets the format flag so the file written just above is deserialized on the next
			// start.
			if (PlayerPrefs.GetInt ("LoadedDirtTwo") == 0) {
				PlayerPrefs.SetInt("LoadedDirtTwo",1);
				PlayerPrefs.Save();
			}
		}
		// Starts a fresh coroutine instead of looping, so each 60-second count begins after the
		// previous save.
		StartCoroutine (savePeriod ());
	}


	void OnApplicationQuit()
	{
		// isQuitting is set before saving, so OnApplicationFocus skips its own save during
		// shutdown.
		if (saveOnQuit) {
			isQuitting = true;
			currentQS.setLastQuit ();


			currentSaveDirtTwo.dirtAmount = currentGC.dirt;
			currentSaveDirtTwo.overallBlocks = currentGC.overallBlocks;
			currentSaveDirtTwo.killedGnomes = currentGC.killedGnomes;
			currentSaveDirtTwo.fullMinesMined = currentGC.fullMinesMined;
			currentSaveDirtTwo.tapCount = currentGC.tapCount;
			currentSaveDirtTwo.dayCycles = currentGC.dayCycles;
			currentSaveDirtTwo.upgradeTapCount = currentU.upgradeTapCount;
			currentSaveDirtTwo.upgradeDiggerCount = currentU.upgradeDiggerCount;
			currentSaveDirtTwo.upgradeFenceCount = currentU.upgradeFenceCount;
			currentSaveDirtTwo.upgradeForemanCount = currentU.upgradeForemanCount;
			currentSaveDirtTwo.upgradeRefineryCount = currentU.upgradeRefineryCount;
			currentSaveDirtTwo.lastQuitTime = currentQS.currentData.lastQuitTime;
			currentSaveDirtTwo.hasDemonSkin = currentQS.currentData.hasDemonSkin;
			currentSaveDirtTwo.hasDiggerSkin = currentQS.currentData.hasDiggerSkin;
			currentSaveDirtTwo.hasFactorySkin = currentQS.currentData.hasFactorySkin;
			currentSaveDirtTwo.hasNameCompany = currentQS.currentData.hasNameCompany;
			currentSaveDirtTwo.demonSkinActive = currentQS.currentData.demonSkinActive;
			currentSaveDirtTwo.diggerskinActive = currentQS.currentData.diggerskinActive;
			currentSaveDirtTwo.factorySkinActive = currentQS.currentData.factorySkinActive;
			currentSaveDirtTwo.nameCompany = currentQS.currentData.nameCompany;
			currentSaveDirtTwo.extraBlocksPerMine = currentPS.currentPrestige.extraBlocksPerMine;
			currentSaveDirtTwo.prestigeCount = currentPS.currentPrestige.prestigeCount;
			currentSaveDirtTwo.lastBlocksMined = currentPS.currentPrestige.lastBlocksMined;
			currentSaveDirtTwo.tapPercentage = currentPU.tapPercentCount;
			currentSaveDirtTwo.diggerPercentage = currentPU.diggerPercentCount;
			currentSaveDirtTwo.quarryPercentage = currentPU.quarryPercentCount;
			currentSaveDirtTwo.refineryPercentage = currentPU.refineryPercentCount;
			currentSaveDirtTwo.overallPercentage = currentPU.overallPercentCount;
			currentSaveDirtTwo.overallDirt = currentGC.overallDirt;
			currentSaveDirtTwo.currentLand = currentGC.currentLand;
			currentSaveDirtTwo.maxBlocks = currentGC.maxBlocks;
			currentSaveDirtTwo.offlineDigger = currentRLM.offlineDigger;
			currentSaveDirtTwo.offlineMines = currentRLM.offlineMines;
			currentSaveDirtTwo.specialBlockBoost = currentRLM.specialBlockBoost;
			currentSaveDirtTwo.autoGenerator = currentRLM.autoGenerator;
			currentSaveDirtTwo.gnomeBoost = currentRLM.gnomeBoost;
			currentSaveDirtTwo.tapMultiplier = currentRLM.tapMultiplier;
			currentSaveDirtTwo.allDiamondMines = currentRLM.allDiamondMines;
			currentSaveDirtTwo.priceReduction = currentRLM.priceReduction;


			BinaryFormatter bf = new BinaryFormatter ();
			FileStream file = new FileStream (filePath, FileMode.Open);
			bf.Serialize (file, currentSaveDirtTwo);
			file.Close ();

			if (PlayerPrefs.GetInt ("LoadedDirtTwo") == 0) {
				PlayerPrefs.SetInt("LoadedDirtTwo",1);
				PlayerPrefs.Save();
			}
		}
	}

	public void saveFromExternalMethod()
	{
		// Stamps the quit time directly with the current second count instead of calling
		// setLastQuit. This save ignores saveOnQuit and does not touch LoadedDirtTwo.
		currentQS.currentData.lastQuitTime = (System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond);

		currentSaveDirtTwo.dirtAmount = currentGC.dirt;
		currentSaveDirtTwo.overallBlocks = currentGC.overallBlocks;
		currentSaveDirtTwo.killedGnomes = currentGC.killedGnomes;
		currentSaveDirtTwo.fullMinesMined = currentGC.fullMinesMined;
		currentSaveDirtTwo.tapCount = currentGC.tapCount;
		currentSaveDirtTwo.dayCycles = currentGC.dayCycles;
		currentSaveDirtTwo.upgradeTapCount = currentU.upgradeTapCount;
		currentSaveDirtTwo.upgradeDiggerCount = currentU.upgradeDiggerCount;
		currentSaveDirtTwo.upgradeFenceCount = currentU.upgradeFenceCount;
		currentSaveDirtTwo.upgradeForemanCount = currentU.upgradeForemanCount;
		currentSaveDirtTwo.upgradeRefineryCount = currentU.upgradeRefineryCount;
		currentSaveDirtTwo.lastQuitTime = currentQS.currentData.lastQuitTime;
		currentSaveDirtTwo.hasDemonSkin = currentQS.currentData.hasDemonSkin;
		currentSaveDirtTwo.hasDiggerSkin = currentQS.currentData.hasDiggerSkin;
		currentSaveDirtTwo.hasFactorySkin = currentQS.currentData.hasFactorySkin;
		currentSaveDirtTwo.hasNameCompany = currentQS.currentData.hasNameCompany;
		currentSaveDirtTwo.demonSkinActive = currentQS.currentData.demonSkinActive;
		currentSaveDirtTwo.diggerskinActive = currentQS.currentData.diggerskinActive;
		currentSaveDirtTwo.factorySkinActive = currentQS.currentData.factorySkinActive;
		currentSaveDirtTwo.nameCompany = currentQS.currentData.nameCompany;
		currentSaveDirtTwo.extraBlocksPerMine = currentPS.currentPrestige.extraBlocksPerMine;
		currentSaveDirtTwo.prestigeCount = currentPS.currentPrestige.prestigeCount;
		currentSaveDirtTwo.lastBlocksMined = currentPS.currentPrestige.lastBlocksMined;
		currentSaveDirtTwo.tapPercentage = currentPU.tapPercentCount;
		currentSaveDirtTwo.diggerPercentage = currentPU.diggerPercentCount;
		currentSaveDirtTwo.quarryPercentage = currentPU.quarryPercentCount;
		currentSaveDirtTwo.refineryPercentage = currentPU.refineryPercentCount;
		currentSaveDirtTwo.overallPercentage = currentPU.overallPercentCount;
		currentSaveDirtTwo.overallDirt = currentGC.overallDirt;
		currentSaveDirtTwo.currentLand = currentGC.currentLand;
		currentSaveDirtTwo.maxBlocks = currentGC.maxBlocks;
		currentSaveDirtTwo.offlineDigger = currentRLM.offlineDigger;
		currentSaveDirtTwo.offlineMines = currentRLM.offlineMines;
		currentSaveDirtTwo.specialBlockBoost = currentRLM.specialBlockBoost;
		currentSaveDirtTwo.autoGenerator = currentRLM.autoGenerator;
		currentSaveDirtTwo.gnomeBoost = currentRLM.gnomeBoost;
		currentSaveDirtTwo.tapMultiplier = currentRLM.tapMultiplier;
		currentSaveDirtTwo.allDiamondMines = currentRLM.allDiamondMines;
		currentSaveDirtTwo.priceReduction = currentRLM.priceReduction;


		BinaryFormatter bf = new BinaryFormatter ();
		FileStream file = new FileStream (filePath, FileMode.Open);
		bf.Serialize (file, currentSaveDirtTwo);
		file.Close ();
	}

	/// <summary>
	/// Saves the game when the application loses focus
	/// </summary>
	/// <param name="pausedStatus"><c>true</c> when the application gains focus.</param>
	void OnApplicationFocus( bool pausedStatus)
	{
		// Ignores focus events in the first 0.5 seconds of play time and once OnApplicationQuit
		// has started.
		if (Time.time > 0.5f && !isQuitting) {

			// While either advert menu is open, neither the save nor the pause call happens.
			if ((currentNUI.currentMenu != New_UI_Contoller.activeMenu.advertContracts) && (currentNUI.currentMenu != New_UI_Contoller.activeMenu.advertSkins)) {
				// Losing focus (false) saves with a fresh quit time, and gaining focus hands the
				// stored quit time to externalDirtPause.
				if (!pausedStatus) {

						currentQS.currentData.lastQuitTime = (System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond);


						currentSaveDirtTwo.dirtAmount = currentGC.dirt;
						currentSaveDirtTwo.overallBlocks = currentGC.overallBlocks;
						currentSaveDirtTwo.killedGnomes = currentGC.killedGnomes;
						currentSaveDirtTwo.fullMinesMined = currentGC.fullMinesMined;
						currentSaveDirtTwo.tapCount = currentGC.tapCount;
						currentSaveDirtTwo.dayCycles = currentGC.dayCycles;
						currentSaveDirtTwo.upgradeTapCount = currentU.upgradeTapCount;
						currentSaveDirtTwo.upgradeDiggerCount = currentU.upgradeDiggerCount;
						currentSaveDirtTwo.upgradeFenceCount = currentU.upgradeFenceCount;
						currentSaveDirtTwo.upgradeForemanCount = currentU.upgradeForemanCount;
						currentSaveDirtTwo.upgradeRefineryCount = currentU.upgradeRefineryCount;
						currentSaveDirtTwo.lastQuitTime = currentQS.currentData.lastQuitTime;
						currentSaveDirtTwo.hasDemonSkin = currentQS.currentData.hasDemonSkin;
						currentSaveDirtTwo.hasDiggerSkin = currentQS.currentData.hasDiggerSkin;
						currentSaveDirtTwo.hasFactorySkin = currentQS.currentData.hasFactorySkin;
						currentSaveDirtTwo.hasNameCompany = currentQS.currentData.hasNameCompany;
						currentSaveDirtTwo.demonSkinActive = currentQS.currentData.demonSkinActive;
						currentSaveDirtTwo.diggerskinActive = currentQS.currentData.diggerskinActive;
						currentSaveDirtTwo.factorySkinActive = currentQS.currentData.factorySkinActive;
						currentSaveDirtTwo.nameCompany = currentQS.currentData.nameCompany;
						currentSaveDirtTwo.extraBlocksPerMine = currentPS.currentPrestige.extraBlocksPerMine;
						currentSaveDirtTwo.prestigeCount = currentPS.currentPrestige.prestigeCount;
						currentSaveDirtTwo.lastBlocksMined = currentPS.currentPrestige.lastBlocksMined;
						currentSaveDirtTwo.tapPercentage = currentPU.tapPercentCount;
						currentSaveDirtTwo.diggerPercentage = currentPU.diggerPercentCount;
						currentSaveDirtTwo.quarryPercentage = currentPU.quarryPercentCount;
						currentSaveDirtTwo.refineryPercentage = currentPU.refineryPercentCount;
						currentSaveDirtTwo.overallPercentage = currentPU.overallPercentCount;
						currentSaveDirtTwo.overallDirt = currentGC.overallDirt;
						currentSaveDirtTwo.currentLand = currentGC.currentLand;
						currentSaveDirtTwo.maxBlocks = currentGC.maxBlocks;
						currentSaveDirtTwo.offlineDigger = currentRLM.offlineDigger;
						currentSaveDirtTwo.offlineMines = currentRLM.offlineMines;
						currentSaveDirtTwo.specialBlockBoost = currentRLM.specialBlockBoost;
						currentSaveDirtTwo.autoGenerator = currentRLM.autoGenerator;
						currentSaveDirtTwo.gnomeBoost = currentRLM.gnomeBoost;
						currentSaveDirtTwo.tapMultiplier = currentRLM.tapMultiplier;
						currentSaveDirtTwo.allDiamondMines = currentRLM.allDiamondMines;
						currentSaveDirtTwo.priceReduction = currentRLM.priceReduction;


						BinaryFormatter bf = new BinaryFormatter ();
						FileStream file = new FileStream (filePath, FileMode.Open);
						bf.Serialize (file, currentSaveDirtTwo);
						file.Close ();

						if (PlayerPrefs.GetInt ("LoadedDirtTwo") == 0) {
							PlayerPrefs.SetInt("LoadedDirtTwo",1);
							PlayerPrefs.Save();
						}

				} else {
					// The value passed is the quit time stamped when focus was lost. If no save
					// has happened since, it is the loaded quit time.
					currentMC.externalDirtPause (currentQS.currentData.lastQuitTime);
				}
			}
		}
	}

	/// <summary>
	/// Manual save. It takes the snapshot, writes the file, sets the format flag and announces
	/// "Game Saved!". It does not refresh lastQuitTime, so it writes whatever the quarry save last
	/// held.
	/// </summary>
	public void setConfig()
	{

		currentSaveDirtTwo.dirtAmount = currentGC.dirt;
		currentSaveDirtTwo.overallBlocks = currentGC.overallBlocks;
		currentSaveDirtTwo.killedGnomes = currentGC.killedGnomes;
		currentSaveDirtTwo.fullMinesMined = currentGC.fullMinesMined;
		currentSaveDirtTwo.tapCount = currentGC.tapCount;
		currentSaveDirtTwo.dayCycles = currentGC.dayCycles;
		currentSaveDirtTwo.upgradeTapCount = currentU.upgradeTapCount;
		currentSaveDirtTwo.upgradeDiggerCount = currentU.upgradeDiggerCount;
		currentSaveDirtTwo.upgradeFenceCount = currentU.upgradeFenceCount;
		currentSaveDirtTwo.upgradeForemanCount = currentU.upgradeForemanCount;
		currentSaveDirtTwo.upgradeRefineryCount = currentU.upgradeRefineryCount;
		currentSaveDirtTwo.lastQuitTime = currentQS.currentData.lastQuitTime;
		currentSaveDirtTwo.hasDemonSkin = currentQS.currentData.hasDemonSkin;
		currentSaveDirtTwo.hasDiggerSkin = currentQS.currentData.hasDiggerSkin;
		currentSaveDirtTwo.hasFactorySkin = currentQS.currentData.hasFactorySkin;
		currentSaveDirtTwo.hasNameCompany = currentQS.currentData.hasNameCompany;
		currentSaveDirtTwo.demonSkinActive = currentQS.currentData.demonSkinActive;
		currentSaveDirtTwo.diggerskinActive = currentQS.currentData.diggerskinActive;
		currentSaveDirtTwo.factorySkinActive = currentQS.currentData.factorySkinActive;
		currentSaveDirtTwo.nameCompany = currentQS.currentData.nameCompany;
		currentSaveDirtTwo.extraBlocksPerMine = currentPS.currentPrestige.extraBlocksPerMine;
		currentSaveDirtTwo.prestigeCount = currentPS.currentPrestige.prestigeCount;
		currentSaveDirtTwo.lastBlocksMined = currentPS.currentPrestige.lastBlocksMined;
		currentSaveDirtTwo.tapPercentage = currentPU.tapPercentCount;
		currentSaveDirtTwo.diggerPercentage = currentPU.diggerPercentCount;
		currentSaveDirtTwo.quarryPercentage = currentPU.quarryPercentCount;
		currentSaveDirtTwo.refineryPercentage = currentPU.refineryPercentCount;
		currentSaveDirtTwo.overallPercentage = currentPU.overallPercentCount;
		currentSaveDirtTwo.overallDirt = currentGC.overallDirt;
		currentSaveDirtTwo.currentLand = currentGC.currentLand;
		currentSaveDirtTwo.maxBlocks = currentGC.maxBlocks;
		currentSaveDirtTwo.offlineDigger = currentRLM.offlineDigger;
		currentSaveDirtTwo.offlineMines = currentRLM.offlineMines;
		currentSaveDirtTwo.specialBlockBoost = currentRLM.specialBlockBoost;
		currentSaveDirtTwo.autoGenerator = currentRLM.autoGenerator;
		currentSaveDirtTwo.gnomeBoost = currentRLM.gnomeBoost;
		currentSaveDirtTwo.tapMultiplier = currentRLM.tapMultiplier;
		currentSaveDirtTwo.allDiamondMines = currentRLM.allDiamondMines;
		currentSaveDirtTwo.priceReduction = currentRLM.priceReduction;


		BinaryFormatter bf = new BinaryFormatter ();
		FileStream file = new FileStream (filePath, FileMode.Open);
		bf.Serialize (file, currentSaveDirtTwo);
		file.Close ();

		if (PlayerPrefs.GetInt ("LoadedDirtTwo") == 0) {
			PlayerPrefs.SetInt("LoadedDirtTwo",1);
			PlayerPrefs.Save();
		}

		Debug.Log ("Overwritten dirt 2 to new format from setconfig");

		currentAP.addAnnouncement ("Game Saved!");
	}

	/// <summary>
	/// Refreshes currentSaveDirtTwo from the controllers and returns it without writing. Since the
	/// record is a struct, the caller gets a copy that later snapshots here do not change.
	/// </summary>
	public saveDataDirtIncTwo getSaveForAuto()
	{
		currentSaveDirtTwo.dirtAmount = currentGC.dirt;
		currentSaveDirtTwo.overallBlocks = currentGC.overallBlocks;
		currentSaveDirtTwo.killedGnomes = currentGC.killedGnomes;
		currentSaveDirtTwo.fullMinesMined = currentGC.fullMinesMined;
		currentSaveDirtTwo.tapCount = currentGC.tapCount;
		currentSaveDirtTwo.dayCycles = currentGC.dayCycles;
		currentSaveDirtTwo.upgradeTapCount = currentU.upgradeTapCount;
		currentSaveDirtTwo.upgradeDiggerCount = currentU.upgradeDiggerCount;
		currentSaveDirtTwo.upgradeFenceCount = currentU.upgradeFenceCount;
		currentSaveDirtTwo.upgradeForemanCount = currentU.upgradeForemanCount;
		currentSaveDirtTwo.upgradeRefineryCount = currentU.upgradeRefineryCount;
		currentSaveDirtTwo.lastQuitTime = currentQS.currentData.lastQuitTime;
		currentSaveDirtTwo.hasDemonSkin = currentQS.currentData.hasDemonSkin;
		currentSaveDirtTwo.hasDiggerSkin = currentQS.currentData.hasDiggerSkin;
		currentSaveDirtTwo.hasFactorySkin = currentQS.currentData.hasFactorySkin;
		currentSaveDirtTwo.hasNameCompany = currentQS.currentData.hasNameCompany;
		currentSaveDirtTwo.demonSkinActive = currentQS.currentData.demonSkinActive;
		currentSaveDirtTwo.diggerskinActive = currentQS.currentData.diggerskinActive;
		currentSaveDirtTwo.factorySkinActive = currentQS.currentData.factorySkinActive;
		currentSaveDirtTwo.nameCompany = currentQS.currentData.nameCompany;
		currentSaveDirtTwo.extraBlocksPerMine = currentPS.currentPrestige.extraBlocksPerMine;
		currentSaveDirtTwo.prestigeCount = currentPS.currentPrestige.prestigeCount;
		currentSaveDirtTwo.lastBlocksMined = currentPS.currentPrestige.lastBlocksMined;
		currentSaveDirtTwo.tapPercentage = currentPU.tapPercentCount;
		currentSaveDirtTwo.diggerPercentage = currentPU.diggerPercentCount;
		currentSaveDirtTwo.quarryPercentage = currentPU.quarryPercentCount;
		currentSaveDirtTwo.refineryPercentage = currentPU.refineryPercentCount;
		currentSaveDirtTwo.overallPercentage = currentPU.overallPercentCount;
		currentSaveDirtTwo.overallDirt = currentGC.overallDirt;
		currentSaveDirtTwo.currentLand = currentGC.currentLand;
		currentSaveDirtTwo.maxBlocks = currentGC.maxBlocks;
		currentSaveDirtTwo.offlineDigger = currentRLM.offlineDigger;
		currentSaveDirtTwo.offlineMines = currentRLM.offlineMines;
		currentSaveDirtTwo.specialBlockBoost = currentRLM.specialBlockBoost;
		currentSaveDirtTwo.autoGenerator = currentRLM.autoGenerator;
		currentSaveDirtTwo.gnomeBoost = currentRLM.gnomeBoost;
		currentSaveDirtTwo.tapMultiplier = currentRLM.tapMultiplier;
		currentSaveDirtTwo.allDiamondMines = currentRLM.allDiamondMines;
		currentSaveDirtTwo.priceReduction = currentRLM.priceReduction;

		return currentSaveDirtTwo;
	}

	/// <summary>
	/// Writes currentSaveDirtTwo exactly as it stands, without a snapshot from the controllers,
	/// then loads scene 0. Callers must set the record's fields before calling.
	/// </summary>
	public void setConfigPrestige()
	{
		BinaryFormatter bf = new BinaryFormatter ();
		FileStream file = new FileStream (filePath, FileMode.Open);
		bf.Serialize (file, currentSaveDirtTwo);
		file.Close ();

		if (PlayerPrefs.GetInt ("LoadedDirtTwo") == 0) {
			PlayerPrefs.SetInt("LoadedDirtTwo",1);
			PlayerPrefs.Save();
		}

		Debug.Log ("Overwritten dirt 2 to new format from prestige");
		SceneManager.LoadScene (0);
	}

	/// <summary>
	/// Lets other components wait until loadGameData has finished.
	/// </summary>
	public bool getLoading()
	{
		return isLoading;
	}

	/// <summary>
	/// Writes the current save as a raw structure, replacing the file's contents
	/// </summary>
	/// <returns><c>true</c>, if the structure was written.</returns>
	public bool WriteStructureAll()
	{
		// FileMode.Truncate empties the existing file and throws if it is missing. The bytes
		// written are a raw struct, not BinaryFormatter output, and a load decodes them only while
		// LoadedDirtTwo is 0.
		Stream destination = new FileStream (filePath, FileMode.Truncate);
		try
		{
			byte[] buffer = StructToByteArray (currentSaveDirtTwo);
			BinaryWriter bWriter = new BinaryWriter(destination);
			bWriter.Write (buffer); 
			// Closing the BinaryWriter also closes the FileStream underneath it.
			bWriter.Close();
			bWriter = null;
			return true;
		}catch (Exception ex)
		{
			throw ex;
		}
	}

	/// <summary>
	/// Structs to byte array (Convert struct to byte array)
	/// </summary>
	/// <returns>The to byte array.</returns>
	/// <param name="_oStruct">O struct.</param>
	byte[] StructToByteArray( saveDataDirtIncTwo _oStruct)
	{
		try
		{
			// The buffer length is the marshalled size, which includes the fixed name span.
			// Pinning keeps the array from moving while its address is used for the copy.
			byte[] buffer = new byte[Marshal.SizeOf(_oStruct)];
			GCHandle gch = GCHandle.Alloc(buffer, GCHandleType.Pinned);
			// false tells StructureToPtr not to release the destination's old contents, which is
			// right for a freshly allocated zeroed buffer.
			Marshal.StructureToPtr(_oStruct, gch.AddrOfPinnedObject(), false);
			gch.Free();
			return buffer;
			}
		catch (Exception ex)
		{
			throw ex;
		}
	}

	/// <summary>
	/// Reads one marshalled-size block from the start of filePath and decodes it as the old layout.
	/// It returns a boxed struct that the caller casts.
	/// </summary>
	public object GetNextStructureValueQuarryPrestige()
	{
		Stream streamToRead = new FileStream (filePath, FileMode.Open);
		byte[] buffer = new byte[Marshal.SizeOf(typeof(saveDataQuarryPrestige))];
		object _message = null;
		try
		{
			// One Read call fills the buffer. If the file is shorter than the struct, the bytes it
			// doesn't cover stay zero and decode as zero, false or empty fields.
			int numBytesRead = streamToRead.Read(buffer, 0, buffer.Length);
			GCHandle gch = GCHandle.Alloc(buffer, GCHandleType.Pinned);
			_message = Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(saveDataQuarryPrestige));
			gch.Free();
			return _message;
		}
		catch (Exception ex)
		{
			throw ex;
		}
		finally
		{
			// Closes the stream whether decoding succeeds or throws.
			streamToRead.Close();
		}
	}

	/// <summary>
	/// Same raw decode as the method above but for the current layout. loadDataFromDirtTwo calls it
	/// only while LoadedDirtTwo is 0.
	/// </summary>
	public object GetNextStructureValueDirtTwo()
	{
		Stream streamToRead = new FileStream (filePath, FileMode.Open);
		byte[] buffer = new byte[Marshal.SizeOf(typeof(saveDataDirtIncTwo))];
		object _message = null;
		try
		{
			int numBytesRead = streamToRead.Read(buffer, 0, buffer.Length);
			GCHandle gch = GCHandle.Alloc(buffer, GCHandleType.Pinned);
			// Decoding reads the name from its fixed span, so the fields before it must match the
			// layout in which WriteStructureAll wrote them.
			_message = Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(saveDataDirtIncTwo));
			gch.Free();
			return _message;
		}
		catch (Exception ex)
		{
			throw ex;
		}
		finally
		{
			// Closes the stream here, because the caller opens its own FileStream on the same path
			// right after.
			streamToRead.Close();
		}
	}
}
