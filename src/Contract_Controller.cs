/*
 * Manages three randomly generated contracts, each with a goal type, a progress counter, a target
 * and a crate reward, and stores them in a JSON file together with a re-roll counter.
 * beginContracts must run first. It finds the storage folder, then either builds fresh contracts
 * or loads the saved ones, and every later save or delete reuses that folder. Gameplay code
 * reports activity through checkContracts, which advances matching contracts, refreshes their text
 * and saves. Finished contracts are claimed with a normal or tripled reward and replaced by a new
 * random contract, while a set of canvas groups swaps between the contract list and the advert
 * result panels.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class Contract_Controller : MonoBehaviour {

	[Header("Current Contracts")]
	public contract contract1;
	public contract contract2;
	public contract contract3;

	/// <summary>
	/// JsonUtility writes enum fields as integers. Reordering or inserting members therefore
	/// changes what existing save files mean.
	/// </summary>
	public enum contractType{
		mine_Blocks,
		buy_Main_Upgrades,
		buy_Percentage_Upgrades,
		buy_Quarry_Upgrades,
		collect_Crates,
		play_Day_Cycles,
		spawn_Gnomes,
		tap_Tap
	}

	[System.Serializable]
	public struct contract{
		/// <summary>
		/// checkContracts caps this at maxProgress instead of adding past it. The claim button
		/// appears only when the two values are exactly equal.
		/// </summary>
		public float progress;
		public float maxProgress;
		/// <summary>
		/// This is the number of crates granted by a normal claim. The advert claim grants three
		/// times this amount.
		/// </summary>
		public int reward;
		public contractType cT;
	}

	[System.Serializable]
	public struct contractSave{
		public contract c1;
		public contract c2;
		public contract c3;
		/// <summary>
		/// The re-roll and claim methods keep this between 0 and 3. It is reset to 3 only when
		/// fresh contracts are set up.
		/// </summary>
		public int reRolls;
		/// <summary>
		/// When loaded as 1, it switches on the research lab's energy block. Nothing in this class
		/// writes it, so it keeps whatever value the file or other code left in currentSave.
		/// </summary>
		public int energyBlockVar;
	}

	[Space(10)]
	[Header("Save File")]
	FileInfo currentFile;
	/// <summary>
	/// Most file methods rebuild this from path. setupFreshContracts uses it as already set, so it
	/// depends on beginContracts or loadContracts having run.
	/// </summary>
	string filePath;
	public contractSave currentSave;

	[Space(10)]
	[Header("UI Vars")]
	public Text contract1Text;
	public Text contract2Text;
	public Text contract3Text;
	public GameObject contract1Button;
	public GameObject contract2Button;
	public GameObject contract3Button;
	public Text rerollCountText;
	public CanvasGroup uiGroupFailed;
	public CanvasGroup uiGroupComplete;
	public CanvasGroup uiGroupLoading;
	public CanvasGroup contractsGroup;

	[Space(10)]
	[Header("Script Accessors")]
	public Game_Controller currentGC;
	public Item_Manager currentIM;
	public Announcement_Panel currentAP;
	public Achievement_Controller currentAC;
	public New_UI_Contoller currentNUI;
	public Tutorial_Controller currentTC;
	public Research_Lab_Manager currentRLM;

	/// <summary>
	/// beginContracts fills this in. Until then it is null, and the file name would be used with no
	/// folder in front.
	/// </summary>
	string path;

	/// <summary>
	/// Only deleteContractSave sets this, and nothing in this class clears it again.
	/// </summary>
	public bool fileDeleted = false;


	/// <summary>
	/// Asks the Android activity for its internal files folder through the Java bridge, and falls
	/// back to Unity's persistent data path when that gives nothing. It then sets up fresh
	/// contracts if no save file exists, or loads the existing one. Saving, deleting and claiming
	/// all build the file path from the folder found here.
	/// </summary>
	public void beginContracts(){
		using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				path = currentActivity.Call<AndroidJavaObject>("getFilesDir").Call<string>("getCanonicalPath");
			}
		}

		// A null or empty answer means the Java call gave no folder, so persistentDataPath keeps
		// saving working.
		if(path == null || path == string.Empty)
		{
			path = Application.persistentDataPath;
		}

		filePath = path + "/DirtContracts.dat";
		currentFile = new FileInfo (filePath);

		if (!currentFile.Exists) {
			setupFreshContracts ();
		} else {
			loadContracts ();
		}
	}

	/// <summary>
	/// fileDeleted is set whether or not a file existed to be removed.
	/// </summary>
	public void deleteContractSave(){
		// The path is built from the folder that beginContracts found, so deleting before that
		// call targets the bare file name.
		filePath = path + "/DirtContracts.dat";
		currentFile = new FileInfo (filePath);
		if (currentFile.Exists) {
			currentFile.Delete ();
		}
		fileDeleted = true;
	}

	/// <summary>
	/// Rolls three new contracts and grants the full 3 re-rolls, then writes the file and refreshes
	/// all contract text and the re-roll label. energyBlockVar is left at whatever value
	/// currentSave already holds.
	/// </summary>
	public void setupFreshContracts(){
		contract1 = getNewContract ();
		contract2 = getNewContract ();
		contract3 = getNewContract ();
		currentSave.reRolls = 3;
		// File.Create returns an open stream. Closing it at once releases the handle before
		// saveContracts writes the JSON into the same file.
		File.Create (filePath).Close ();
		saveContracts ();
		setAllContractsUI ();
		updateRerollText ();
	}

	/// <summary>
	/// Reads the saved JSON into currentSave and copies each stored contract into its live slot. It
	/// then refreshes all contract text and the re-roll label, and restores the energy block flag.
	/// </summary>
	public void loadContracts(){
		filePath = path + "/DirtContracts.dat";
		string json = File.ReadAllText (filePath);

		try {
			// JsonUtility throws ArgumentException on text it cannot parse. In that case the file
			// is rebuilt with fresh contracts and full re-rolls, and the rest of the load is
			// skipped.
			currentSave = JsonUtility.FromJson<contractSave> (json);
		} catch (System.ArgumentException) {
			setupFreshContracts ();
			return;
		}

		// A stored collect_Crates contract is swapped for a newly rolled one with zero progress,
		// because getNewContract never produces that type. The replacement stays unsaved until the
		// next saveContracts call.
		if (currentSave.c1.cT == contractType.collect_Crates) {
			contract1 = getNewContract ();
		} else {
			contract1 = currentSave.c1;
		}

		if (currentSave.c2.cT == contractType.collect_Crates) {
			contract2 = getNewContract ();
		} else {
			contract2 = currentSave.c2;
		}

		if (currentSave.c3.cT == contractType.collect_Crates) {
			contract3 = getNewContract ();
		} else {
			contract3 = currentSave.c3;
		}

		setAllContractsUI ();
		updateRerollText ();

		// Only the value 1 changes anything. Any other stored value leaves energyBlock as it was.
		if (currentSave.energyBlockVar == 1) {
			currentRLM.energyBlock = 1;
		}
	}

	/// <summary>
	/// Builds a contract with zero progress. It picks one of seven types, rolls a target within
	/// that type's range, and sets the reward by which band of the range the target falls in.
	/// Unity's integer Random.Range excludes its upper bound, so the type roll gives 0 to 6.
	/// collect_Crates has no case here and is never chosen.
	/// </summary>
	contract getNewContract(){
		contract nC;
		nC = new contract ();

		nC.progress = 0;

		int value = Random.Range (0, 7);

		switch (value) {
		case 0:
			nC.cT = contractType.mine_Blocks;
			// The mining target scales with the sum of clickModifier and autoDigAmount. For
			// example, a sum of 10 and a roll of 650 give a target of 6500. That is above 6000 but
			// within 7000, so the reward is 2.
			long clickAmount = currentGC.clickModifier + currentGC.autoDigAmount;
			nC.maxProgress = Random.Range (500, 801) * clickAmount;
			if (nC.maxProgress <= (600 * clickAmount)) {
				nC.reward = 1;
			}else if (nC.maxProgress <= (700 * clickAmount)) {
				nC.reward = 2;
			}else if (nC.maxProgress <= (800 * clickAmount)) {
				nC.reward = 3;
			}
			break;

		case 1:
			nC.cT = contractType.buy_Main_Upgrades;
			// This rolls 5 to 9. A roll of 5 gives reward 2, 6 to 8 give reward 3, and 9 gives
			// reward 4, so the last branch only ever sees 9.
			nC.maxProgress = Random.Range (5, 10);
			if (nC.maxProgress <= 5) {
				nC.reward = 2;
			}else if (nC.maxProgress <= 8) {
				nC.reward = 3;
			}else if(nC.maxProgress <= 10){
				nC.reward = 4;
			}
			break;

		case 2:
			nC.cT = contractType.buy_Percentage_Upgrades;
			// Uses the same 5 to 9 roll and reward bands as main upgrades.
			nC.maxProgress = Random.Range (5, 10);
			if (nC.maxProgress <= 5) {
				nC.reward = 2;
			}else if (nC.maxProgress <= 8) {
				nC.reward = 3;
			}else if(nC.maxProgress <= 10){
				nC.reward = 4;
			}
			break;

		case 3:
			nC.cT = contractType.buy_Quarry_Upgrades;
			// Uses the same 5 to 9 roll and reward bands as main upgrades.
			nC.maxProgress = Random.Range (5, 10);
			if (nC.maxProgress <= 5) {
				nC.reward = 2;
			}else if (nC.maxProgress <= 8) {
				nC.reward = 3;
			}else if(nC.maxProgress <= 10){
				nC.reward = 4;
			}
			break;

		case 4:
			nC.cT = contractType.play_Day_Cycles;
			// This rolls 10 to 25. Rolls of 10 to 15 give reward 2, 16 to 20 give reward 3, and 21
			// to 25 give reward 4.
			nC.maxProgress = Random.Range (10, 26);
			if (nC.maxProgress <= 15) {
				nC.reward = 2;
			}else if (nC.maxProgress <= 20) {
				nC.reward = 3;
			}else if(nC.maxProgress <= 25){
				nC.reward = 4;
			}
			break;

		case 5:
			nC.cT = contractType.spawn_Gnomes;
			// This rolls 100 to 249. Rolls up to 150 give reward 1, 151 to 200 give reward 2, and
			// 201 to 249 give reward 3.
			nC.maxProgress = Random.Range (100, 250);
			if (nC.maxProgress <= 150) {
				nC.reward = 1;
			}else if (nC.maxProgress <= 200) {
				nC.reward = 2;
			}else if(nC.maxProgress <= 250){
				nC.reward = 3;
			}
			break;

		case 6:
			nC.cT = contractType.tap_Tap;
			// This rolls 400 to 1500 inclusive. Rolls up to 800 give reward 3, up to 1200 give
			// reward 4, and the rest give reward 5.
			nC.maxProgress = Random.Range (400, 1501);
			if (nC.maxProgress <= 800) {
				nC.reward = 3;
			}else if (nC.maxProgress <= 1200) {
				nC.reward = 4;
			}else if(nC.maxProgress <= 1500){
				nC.reward = 5;
			}
			break;
		}

		return nC;
	}

	void setAllContractsUI(){
		setContract1UI ();
		setContract2UI ();
		setContract3UI ();
	}

	/// <summary>
	/// Writes the title, goal, progress and reward for slot 1 as rich text with yellow and lime
	/// colour tags. Block and tap counts are formatted through
	/// currentGC.getDirtAsStringForAnnounce, while the other types print the raw float values.
	/// </summary>
	void setContract1UI(){
		switch (contract1.cT) {
		case contractType.mine_Blocks:
			contract1Text.text = "Block Destroyer\n<Color=Yellow>Mine " + currentGC.getDirtAsStringForAnnounce(contract1.maxProgress) + " blocks\nProgress: " + currentGC.getDirtAsStringForAnnounce(contract1.progress) + "/" + currentGC.getDirtAsStringForAnnounce(contract1.maxProgress) + "</Color>\n<Color=Lime>Reward: " + contract1.reward + " item(s)</Color>";
			break;
		case contractType.buy_Main_Upgrades:
			contract1Text.text = "Worker\n<Color=Yellow>Buy " + contract1.maxProgress + " main screen upgrades\nProgress: " + contract1.progress + "/" + contract1.maxProgress + "</Color>\n<Color=Lime>Reward: " + contract1.reward + " item(s)</Color>";
			break;
		case contractType.buy_Percentage_Upgrades:
			contract1Text.text = "A little off the top\n<Color=Yellow>Buy " + contract1.maxProgress + " percentage upgrades\nProgress: " + contract1.progress + "/" + contract1.maxProgress + "</Color>\n<Color=Lime>Reward: " + contract1.reward + " item(s)</Color>";
			break;
		case contractType.buy_Quarry_Upgrades:
			contract1Text.text = "Too Deep\n<Color=Yellow>Buy " + contract1.maxProgress + " quarry upgrades\nProgress: " + contract1.progress + "/" + contract1.maxProgress + "</Color>\n<Color=Lime>Reward: " + contract1.reward + " item(s)</Color>";
			break;
		case contractType.collect_Crates:
			contract1Text.text = "Hoarder\n<Color=Yellow>Collect " + contract1.maxProgress + " crates\nProgress: " + contract1.progress + "/" + contract1.maxProgress + "</Color>\n<Color=Lime>Reward: " + contract1.reward + " item(s)</Color>";
			break;
		case contractType.play_Day_Cycles:
			contract1Text.text = "Day and Night\n<Color=Yellow>Work " + contract1.maxProgress + " day and night cycles\nProgress: " + contract1.progress + "/" + contract1.maxProgress + "</Color>\n<Color=Lime>Reward: " + contract1.reward + " item(s)</Color>";
			break;
		case contractType.spawn_Gnomes:
			contract1Text.text = "Workforce\n<Color=Yellow>Spawn " + contract1.maxProgress + " gnomes\nProgress: " + contract1.progress + "/" + contract1.maxProgress + "</Color>\n<Color=Lime>Reward: " + contract1.reward + " item(s)</Color>";
			break;
		case contractType.tap_Tap:
			contract1Text.text = "Who needs fingers\n<Color=Yellow>Tap " + currentGC.getDirtAsStringForAnnounce(contract1.maxProgress) + " times\nProgress: " + currentGC.getDirtAsStringForAnnounce(contract1.progress) + "/" + currentGC.getDirtAsStringForAnnounce(contract1.maxProgress) + "</Color>\n<Color=Lime>Reward: " + contract1.reward + " item(s)</Color>";
			break;
		}

		// Float equality works here because checkContracts assigns maxProgress directly rather
		// than summing up to it.
		if(contract1.progress == contract1.maxProgress){
			contract1Button.SetActive (true);
		}else{
			if (contract1Button.activeSelf) {
				contract1Button.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Uses the same layout and button rule as setContract1UI, for slot 2. Any wording change must
	/// be repeated in all three slot methods.
	/// </summary>
	void setContract2UI(){
		switch (contract2.cT) {
		case contractType.mine_Blocks:
			contract2Text.text = "Block Destroyer\n<Color=Yellow>Mine " + currentGC.getDirtAsStringForAnnounce(contract2.maxProgress) + " blocks\nProgress: " + currentGC.getDirtAsStringForAnnounce(contract2.progress) + "/" + currentGC.getDirtAsStringForAnnounce(contract2.maxProgress) + "</Color>\n<Color=Lime>Reward: " + contract2.reward + " item(s)</Color>";
			break;
		case contractType.buy_Main_Upgrades:
			contract2Text.text = "Worker\n<Color=Yellow>Buy " + contract2.maxProgress + " main screen upgrades\nProgress: " + contract2.progress + "/" + contract2.maxProgress + "</Color>\n<Color=Lime>Reward: " + contract2.reward + " item(s)</Color>";
			break;
		case contractType.buy_Percentage_Upgrades:
			contract2Text.text = "A little off the top\n<Color=Yellow>Buy " + contract2.maxProgress + " percentage upgrades\nProgress: " + contract2.progress + "/" + contract2.maxProgress + "</Color>\n<Color=Lime>Reward: " + contract2.reward + " item(s)</Color>";
			break;
		case contractType.buy_Quarry_Upgrades:
			contract2Text.text = "Too Deep\n<Color=Yellow>Buy " + contract2.maxProgress + " quarry upgrades\nProgress: " + contract2.progress + "/" + contract2.maxProgress + "</Color>\n<Color=Lime>Reward: " + contract2.reward + " item(s)</Color>";
			break;
		case contractType.collect_Crates:
			contract2Text.text = "Hoarder\n<Color=Yellow>Collect " + contract2.maxProgress + " crates\nProgress: " + contract2.progress + "/" + contract2.maxProgress + "</Color>\n<Color=Lime>Reward: " + contract2.reward + " item(s)</Color>";
			break;
		case contractType.play_Day_Cycles:
			contract2Text.text = "Day and Night\n<Color=Yellow>Work " + contract2.maxProgress + " day and night cycles\nProgress: " + contract2.progress + "/" + contract2.maxProgress + "</Color>\n<Color=Lime>Reward: " + contract2.reward + " item(s)</Color>";
			break;
		case contractType.spawn_Gnomes:
			contract2Text.text = "Workforce\n<Color=Yellow>Spawn " + contract2.maxProgress + " gnomes\nProgress: " + contract2.progress + "/" + contract2.maxProgress + "</Color>\n<Color=Lime>Reward: " + contract2.reward + " item(s)</Color>";
			break;
		case contractType.tap_Tap:
			contract2Text.text = "Who needs fingers\n<Color=Yellow>Tap " + currentGC.getDirtAsStringForAnnounce(contract2.maxProgress) + " times\nProgress: " + currentGC.getDirtAsStringForAnnounce(contract2.progress) + "/" + currentGC.getDirtAsStringForAnnounce(contract2.maxProgress) + "</Color>\n<Color=Lime>Reward: " + contract2.reward + " item(s)</Color>";
			break;
		}

		if(contract2.progress == contract2.maxProgress){
			contract2Button.SetActive (true);
		}else{
			if (contract2Button.activeSelf) {
				contract2Button.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Uses the same layout and button rule as setContract1UI, for slot 3.
	/// </summary>
	void setContract3UI(){
		switch (contract3.cT) {
		case contractType.mine_Blocks:
			contract3Text.text = "Block Destroyer\n<Color=Yellow>Mine " + currentGC.getDirtAsStringForAnnounce(contract3.maxProgress) + " blocks\nProgress: " + currentGC.getDirtAsStringForAnnounce(contract3.progress) + "/" + currentGC.getDirtAsStringForAnnounce(contract3.maxProgress) + "</Color>\n<Color=Lime>Reward: " + contract3.reward + " item(s)</Color>";
			break;
		case contractType.buy_Main_Upgrades:
			contract3Text.text = "Worker\n<Color=Yellow>Buy " + contract3.maxProgress + " main screen upgrades\nProgress: " + contract3.progress + "/" + contract3.maxProgress + "</Color>\n<Color=Lime>Reward: " + contract3.reward + " item(s)</Color>";
			break;
		case contractType.buy_Percentage_Upgrades:
			contract3Text.text = "A little off the top\n<Color=Yellow>Buy " + contract3.maxProgress + " percentage upgrades\nProgress: " + contract3.progress + "/" + contract3.maxProgress + "</Color>\n<Color=Lime>Reward: " + contract3.reward + " item(s)</Color>";
			break;
		case contractType.buy_Quarry_Upgrades:
			contract3Text.text = "Too Deep\n<Color=Yellow>Buy " + contract3.maxProgress + " quarry upgrades\nProgress: " + contract3.progress + "/" + contract3.maxProgress + "</Color>\n<Color=Lime>Reward: " + contract3.reward + " item(s)</Color>";
			break;
		case contractType.collect_Crates:
			contract3Text.text = "Hoarder\n<Color=Yellow>Collect " + contract3.maxProgress + " crates\nProgress: " + contract3.progress + "/" + contract3.maxProgress + "</Color>\n<Color=Lime>Reward: " + contract3.reward + " item(s)</Color>";
			break;
		case contractType.play_Day_Cycles:
			contract3Text.text = "Day and Night\n<Color=Yellow>Work " + contract3.maxProgress + " day and night cycles\nProgress: " + contract3.progress + "/" + contract3.maxProgress + "</Color>\n<Color=Lime>Reward: " + contract3.reward + " item(s)</Color>";
			break;
		case contractType.spawn_Gnomes:
			contract3Text.text = "Workforce\n<Color=Yellow>Spawn " + contract3.maxProgress + " gnomes\nProgress: " + contract3.progress + "/" + contract3.maxProgress + "</Color>\n<Color=Lime>Reward: " + contract3.reward + " item(s)</Color>";
			break;
		case contractType.tap_Tap:
			contract3Text.text = "Who needs fingers\n<Color=Yellow>Tap " + currentGC.getDirtAsStringForAnnounce(contract3.maxProgress) + " times\nProgress: " + currentGC.getDirtAsStringForAnnounce(contract3.progress) + "/" + currentGC.getDirtAsStringForAnnounce(contract3.maxProgress) + "</Color>\n<Color=Lime>Reward: " + contract3.reward + " item(s)</Color>";
			break;
		}

		if(contract3.progress == contract3.maxProgress){
			contract3Button.SetActive (true);
		}else{
			if (contract3Button.activeSelf) {
				contract3Button.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Moves the main camera to a fixed world position, with z kept at -10.
	/// </summary>
	public void moveToContractsScreen(){
		Camera.main.transform.position = new Vector3 (20.23f, 8.79f, -10f);
	}

	/// <summary>
	/// Copies the live contracts into currentSave and overwrites the file with its JSON. The
	/// re-roll count and energyBlockVar are written along with the contracts.
	/// </summary>
	public void saveContracts(){
		filePath = path + "/DirtContracts.dat";
		currentSave.c1 = contract1;
		currentSave.c2 = contract2;
		currentSave.c3 = contract3;
		File.WriteAllText (filePath, JsonUtility.ToJson (currentSave));
	}

	/// <summary>
	/// Adds _progress to every slot whose type matches, so two slots of the same type advance
	/// together. Below the target the amount is simply added. Reaching or passing the target sets
	/// progress to maxProgress, and a slot already at its target is left untouched. For example,
	/// progress 790 with target 800 and _progress 20 ends at 800, not 810, and a later call changes
	/// nothing.
	/// </summary>
	public void checkContracts(contractType _cT, float _progress){
		bool updateUI1 = false;
		bool updateUI2 = false;
		bool updateUI3 = false;

		if (contract1.cT == _cT) {
			if ((contract1.progress + _progress) < contract1.maxProgress) {
				contract1.progress += _progress;
				updateUI1 = true;
			}else if(contract1.progress != contract1.maxProgress){
				contract1.progress = contract1.maxProgress;
				updateUI1 = true;
				// The glow and tutorial fire only on the change to complete, because the else-if
				// skips slots already at maxProgress.
				currentNUI.startContractsGlow ();
				currentTC.startContractsTutorial (false);
			}
		}

		if (contract2.cT == _cT) {
			if ((contract2.progress + _progress) < contract2.maxProgress) {
				contract2.progress += _progress;
				updateUI2 = true;
			}else if(contract2.progress != contract2.maxProgress){
				contract2.progress = contract2.maxProgress;
				updateUI2 = true;
				currentNUI.startContractsGlow ();
				currentTC.startContractsTutorial (false);
			}
		}

		if (contract3.cT == _cT) {
			if ((contract3.progress + _progress) < contract3.maxProgress) {
				contract3.progress += _progress;
				updateUI3 = true;
			}else if(contract3.progress != contract3.maxProgress){
				contract3.progress = contract3.maxProgress;
				updateUI3 = true;
				currentNUI.startContractsGlow ();
				currentTC.startContractsTutorial (false);
			}
		}

		// Only slots that actually changed get their text rebuilt.
		if (updateUI1) {
			setContract1UI ();
		}

		if (updateUI2) {
			setContract2UI ();
		}

		if (updateUI3) {
			setContract3UI ();
		}


		// The file is written only when at least one slot changed, so calls for types with no
		// active contract cost no write.
		if ((updateUI1 == true) || (updateUI2 == true) || (updateUI3 == true)) {
			saveContracts ();
		}
			
	}

	/// <summary>
	/// Grants the reward crates, replaces slot 1 with a new contract, announces the completion and
	/// counts an overall completion. It then gives back one re-roll, up to 3, and saves. It does
	/// not check progress; in this class, the only gate is the claim button that setContract1UI
	/// shows.
	/// </summary>
	public void completeContract1(){
		currentIM.addCrateMultiple (contract1.reward, true);
		contract1 = getNewContract ();
		setContract1UI ();
		currentAP.addAnnouncement ("Contract Complete!");
		currentAC.addOverallContractComplete ();
		// At 3 re-rolls nothing is added, so claiming keeps the count within 0 to 3.
		if (currentSave.reRolls < 3) {
			currentSave.reRolls++;
			updateRerollText ();
		}
		saveContracts ();
	}

	/// <summary>
	/// Uses the same claim steps as completeContract1, for slot 2.
	/// </summary>
	public void completeContract2(){
		currentIM.addCrateMultiple (contract2.reward, true);
		contract2 = getNewContract ();
		setContract2UI ();
		currentAP.addAnnouncement ("Contract Complete!");
		currentAC.addOverallContractComplete ();
		if (currentSave.reRolls < 3) {
			currentSave.reRolls++;
			updateRerollText ();
		}
		saveContracts ();
	}

	/// <summary>
	/// Uses the same claim steps as completeContract1, for slot 3.
	/// </summary>
	public void completeContract3(){
		currentIM.addCrateMultiple (contract3.reward, true);
		contract3 = getNewContract ();
		setContract3UI ();
		currentAP.addAnnouncement ("Contract Complete!");
		currentAC.addOverallContractComplete ();
		if (currentSave.reRolls < 3) {
			currentSave.reRolls++;
			updateRerollText ();
		}
		saveContracts ();
	}

	/// <summary>
	/// Claims with the normal reward through completeContract1 and shows no advert panel.
	/// </summary>
	public void attemptContract1CompleteAD(){
		completeContract1();
	}

	public void attemptContract2CompleteAD(){
		completeContract2();
	}

	public void attemptContract3CompleteAD(){
		completeContract3();
	}

	/// <summary>
	/// Claims slot 1 with three times the reward; for example, a reward of 2 gives 6 crates. It
	/// then follows the same refresh, re-roll refund and save as completeContract1 and shows the
	/// advert complete panel. The reward is read before the slot is replaced, so the old contract's
	/// value counts.
	/// </summary>
	public void contract1CompleteAD(){
		currentIM.addCrateMultiple (contract1.reward*3, true);
		contract1 = getNewContract ();
		setContract1UI ();
		currentAP.addAnnouncement ("Contract 3x Complete!");
		currentAC.addOverallContractComplete ();
		if (currentSave.reRolls < 3) {
			currentSave.reRolls++;
			updateRerollText ();
		}
		saveContracts ();
		showAdComplete ();
	}

	/// <summary>
	/// Uses the same tripled claim as contract1CompleteAD, for slot 2.
	/// </summary>
	public void contract2CompleteAD(){
		currentIM.addCrateMultiple (contract2.reward*3, true);
		contract2 = getNewContract ();
		setContract2UI ();
		currentAP.addAnnouncement ("Contract 3x Complete!");
		currentAC.addOverallContractComplete ();
		if (currentSave.reRolls < 3) {
			currentSave.reRolls++;
			updateRerollText ();
		}
		saveContracts ();
		showAdComplete ();
	}

	/// <summary>
	/// Uses the same tripled claim as contract1CompleteAD, for slot 3.
	/// </summary>
	public void contract3CompleteAD(){
		currentIM.addCrateMultiple (contract3.reward*3, true);
		contract3 = getNewContract ();
		setContract3UI ();
		currentAP.addAnnouncement ("Contract 3x Complete!");
		currentAC.addOverallContractComplete ();
		if (currentSave.reRolls < 3) {
			currentSave.reRolls++;
			updateRerollText ();
		}
		saveContracts ();
		showAdComplete ();
	}

	/// <summary>
	/// Replaces slot 1 with a new contract only while re-rolls remain, and any progress on the old
	/// contract is lost. With 0 re-rolls left, nothing changes and no announcement shows.
	/// </summary>
	public void reRollContract1(){
		if (currentSave.reRolls > 0) {
			contract1 = getNewContract ();
			setContract1UI ();
			currentAP.addAnnouncement ("Contract Re-rolled!");
			currentSave.reRolls--;
			saveContracts ();
			updateRerollText ();
		}
	}

	/// <summary>
	/// Uses the same re-roll rule as reRollContract1, for slot 2.
	/// </summary>
	public void reRollContract2(){
		if (currentSave.reRolls > 0) {
			contract2 = getNewContract ();
			setContract2UI ();
			currentAP.addAnnouncement ("Contract Re-rolled!");
			currentSave.reRolls--;
			saveContracts ();
			updateRerollText ();
		}
	}

	/// <summary>
	/// Uses the same re-roll rule as reRollContract1, for slot 3.
	/// </summary>
	public void reRollContract3(){
		if (currentSave.reRolls > 0) {
			contract3 = getNewContract ();
			setContract3UI ();
			currentAP.addAnnouncement ("Contract Re-rolled!");
			currentSave.reRolls--;
			saveContracts ();
			updateRerollText ();
		}
	}

	/// <summary>
	/// Shows the remaining count against the fixed cap of 3 used by the claim methods.
	/// </summary>
	public void updateRerollText(){
		rerollCountText.text = "Contract re-rolls remaining " + currentSave.reRolls + "/3";
	}

	/// <summary>
	/// Sets the menu state to the advert contracts screen, hides the main tabs and the contract
	/// list, and shows only the failed panel. Alpha, interactable and blocksRaycasts are set
	/// together, so a hidden group neither draws nor catches taps.
	/// </summary>
	public void showAdFailed(){
		currentNUI.currentMenu = New_UI_Contoller.activeMenu.advertContracts;
		currentNUI.hideMainTabs ();
		contractsGroup.alpha = 0;
		contractsGroup.interactable = false;
		contractsGroup.blocksRaycasts = false;

		uiGroupFailed.alpha = 1;
		uiGroupFailed.interactable = true;
		uiGroupFailed.blocksRaycasts = true;

		uiGroupLoading.alpha = 0;
		uiGroupLoading.interactable = false;
		uiGroupLoading.blocksRaycasts = false;

		uiGroupComplete.alpha = 0;
		uiGroupComplete.interactable = false;
		uiGroupComplete.blocksRaycasts = false;
	}

	/// <summary>
	/// Follows the same steps as showAdFailed, but shows only the loading panel.
	/// </summary>
	public void showAdLoading(){
		currentNUI.currentMenu = New_UI_Contoller.activeMenu.advertContracts;
		currentNUI.hideMainTabs ();
		contractsGroup.alpha = 0;
		contractsGroup.interactable = false;
		contractsGroup.blocksRaycasts = false;

		uiGroupFailed.alpha = 0;
		uiGroupFailed.interactable = false;
		uiGroupFailed.blocksRaycasts = false;

		uiGroupLoading.alpha = 1;
		uiGroupLoading.interactable = true;
		uiGroupLoading.blocksRaycasts = true;

		uiGroupComplete.alpha = 0;
		uiGroupComplete.interactable = false;
		uiGroupComplete.blocksRaycasts = false;
	}

	/// <summary>
	/// Reverses the advert screens. It clears the menu state, shows the contract list and main tabs
	/// again, and hides all three advert panels.
	/// </summary>
	public void closeAdvertUI(){
		currentNUI.currentMenu = New_UI_Contoller.activeMenu.none;
		contractsGroup.alpha = 1;
		contractsGroup.interactable = true;
		contractsGroup.blocksRaycasts = true;
		currentNUI.showMainTabs ();

		uiGroupFailed.alpha = 0;
		uiGroupFailed.interactable = false;
		uiGroupFailed.blocksRaycasts = false;

		uiGroupLoading.alpha = 0;
		uiGroupLoading.interactable = false;
		uiGroupLoading.blocksRaycasts = false;

		uiGroupComplete.alpha = 0;
		uiGroupComplete.interactable = false;
		uiGroupComplete.blocksRaycasts = false;
	}

	/// <summary>
	/// Shows only the complete panel. The tripled claim methods call it at their end, so
	/// closeAdvertUI is what returns to the contract list.
	/// </summary>
	void showAdComplete(){
		currentNUI.currentMenu = New_UI_Contoller.activeMenu.advertContracts;
		currentNUI.hideMainTabs ();
		contractsGroup.alpha = 0;
		contractsGroup.interactable = false;
		contractsGroup.blocksRaycasts = false;

		uiGroupFailed.alpha = 0;
		uiGroupFailed.interactable = false;
		uiGroupFailed.blocksRaycasts = false;

		uiGroupLoading.alpha = 0;
		uiGroupLoading.interactable = false;
		uiGroupLoading.blocksRaycasts = false;

		uiGroupComplete.alpha = 1;
		uiGroupComplete.interactable = true;
		uiGroupComplete.blocksRaycasts = true;
	}
}
