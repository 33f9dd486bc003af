/*
 * Keeps up to four rotating backup slots of the game's state, writing one every sixty seconds and
 * restoring a chosen one on request. Start picks the base directory, builds five file paths per
 * slot and starts a self-restarting timer coroutine. On each tick, autoSave picks a slot, and
 * getSave gathers snapshots from the save manager and four controllers and writes them with
 * BinaryFormatter. Loading needs prepAutosave to pick the slot and then loadFromAuto, which either
 * converts a main file stored as raw struct bytes or deserializes the newer format. A PlayerPrefs
 * flag per slot records which layout the main file holds, and UpdateAutoSaveFiles refreshes the
 * cached file state and slot buttons after each change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.Runtime.InteropServices;
using UnityEngine.UI;

public class Auto_Save : MonoBehaviour
{
    /// <summary>
    /// Supplies the main save snapshot for each backup in getSave and receives the restored main
    /// save in loadFromAuto.
    /// </summary>
    public Save_Load currentSaveManager;
    /// <summary>
    /// Shows the short status messages for completed backups and deletions.
    /// </summary>
    public Announcement_Panel currentAP;

    //Main Data
    Save_Load.saveDataDirtIncTwo currentSave;
    //Skins Data
    Extras_Manager.skinsSave currentSkinsSave;
    //Items Data
    Item_Manager.equipmentSaveFile currentItemSave;
    //Energy Data
    Energy_Controller.energyTapSave currentEnergySave;
    //Achievement Data
    Achievement_Controller.achievementSave currentAchievementSave;

    /// <summary>
    /// Each of these four controllers supplies one part of a backup in getSave and takes it back in
    /// loadParts.
    /// </summary>
    public Energy_Controller currentEC;
    public Extras_Manager currentE;
    public Achievement_Controller currentAC;
    public Item_Manager currentIM;

    //Files
    private FileInfo autoSave1;
    /// <summary>
    /// Each slot has a main file plus four part files. A FileInfo's Exists and LastWriteTime
    /// reflect the file when the object first read them, so UpdateAutoSaveFiles rebuilds all twenty
    /// after every write or delete.
    /// </summary>
    private FileInfo autoSave1Skins;
    private FileInfo autoSave1Energy;
    private FileInfo autoSave1Achievements;
    private FileInfo autoSave1Item;

    private FileInfo autoSave2;
    private FileInfo autoSave2Skins;
    private FileInfo autoSave2Energy;
    private FileInfo autoSave2Achievements;
    private FileInfo autoSave2Item;

    private FileInfo autoSave3;
    private FileInfo autoSave3Skins;
    private FileInfo autoSave3Energy;
    private FileInfo autoSave3Achievements;
    private FileInfo autoSave3Item;

    private FileInfo autoSave4;
    private FileInfo autoSave4Skins;
    private FileInfo autoSave4Energy;
    private FileInfo autoSave4Achievements;
    private FileInfo autoSave4Item;
    //Paths
    private string autoSave1Path;
    /// <summary>
    /// Full paths, set once in Start from the base directory; all five files of a slot share its
    /// prefix and differ by suffix.
    /// </summary>
    private string autoSave1PathSkins;
    private string autoSave1PathEnergy;
    private string autoSave1PathAchievements;
    private string autoSave1PathItem;

    private string autoSave2Path;
    private string autoSave2PathSkins;
    private string autoSave2PathEnergy;
    private string autoSave2PathAchievements;
    private string autoSave2PathItem;

    private string autoSave3Path;
    private string autoSave3PathSkins;
    private string autoSave3PathEnergy;
    private string autoSave3PathAchievements;
    private string autoSave3PathItem;

    private string autoSave4Path;
    private string autoSave4PathSkins;
    private string autoSave4PathEnergy;
    private string autoSave4PathAchievements;
    private string autoSave4PathItem;

    /// <summary>
    /// Slot index 0 to 3, chosen by prepAutosave and read by loadFromAuto; it is 0 until
    /// prepAutosave is first called.
    /// </summary>
    private int fileToLoad;

    /// <summary>
    /// UpdateAutoSaveFiles sets each label to its slot's last write time and enables the button
    /// only when the slot's main file exists.
    /// </summary>
    public Text autoButtonText1;
    public Text autoButtonText2;
    public Text autoButtonText3;
    public Text autoButtonText4;
    //Buttons
    public Button autoButton1;
    public Button autoButton2;
    public Button autoButton3;
    public Button autoButton4;

    /// <summary>
    /// Base directory for all slot files, decided in Start before any path is built.
    /// </summary>
    string path;

    /// <summary>
    /// Shared by most reads and writes below; each operation assigns both again before use, so
    /// these hold only the last formatter and stream opened.
    /// </summary>
    BinaryFormatter currentBF;
    FileStream currentFS;

    private void Start()
    {
        // Asks the Android activity for its internal files directory through JNI; getCanonicalPath
        // returns it with symbolic links resolved, so its text may differ from persistentDataPath.
        using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                path = currentActivity.Call<AndroidJavaObject>("getFilesDir").Call<string>("getCanonicalPath");
            }
        }

        // Falls back to Unity's persistent data path when the JNI call yields no path.
        if (path == null || path == string.Empty)
        {
            path = Application.persistentDataPath;
        }
        else
        {
            // When the two directories differ, backups already in persistentDataPath take
            // priority: finding any of the four main files there switches the base back, so
            // existing slots stay visible and loadable.
            if (path != Application.persistentDataPath)
            {
                FileInfo fi1 = new FileInfo(Application.persistentDataPath + "/AutoOne.dat");
                FileInfo fi2 = new FileInfo(Application.persistentDataPath + "/AutoTwo.dat");
                FileInfo fi3 = new FileInfo(Application.persistentDataPath + "/AutoThree.dat");
                FileInfo fi4 = new FileInfo(Application.persistentDataPath + "/AutoFour.dat");

                if (fi1.Exists || fi2.Exists || fi3.Exists || fi4.Exists)
                {
                    path = Application.persistentDataPath;
                }
            }
        }

        // The paths must exist before UpdateAutoSaveFiles runs, since it builds its FileInfo
        // objects from them.
        autoSave1Path = path + "/AutoOne.dat";
        autoSave1PathSkins = path + "/AutoOneSkins.dat";
        autoSave1PathEnergy = path + "/AutoOneEnergy.dat";
        autoSave1PathAchievements = path + "/AutoOneAchievements.dat";
        autoSave1PathItem = path + "/AutoOneItem.dat";
        autoSave2Path = path + "/AutoTwo.dat";
        autoSave2PathSkins = path + "/AutoTwoSkins.dat";
        autoSave2PathEnergy = path + "/AutoTwoEnergy.dat";
        autoSave2PathAchievements = path + "/AutoTwoAchievements.dat";
        autoSave2PathItem = path + "/AutoTwoItem.dat";
        autoSave3Path = path + "/AutoThree.dat";
        autoSave3PathSkins = path + "/AutoThreeSkins.dat";
        autoSave3PathEnergy = path + "/AutoThreeEnergy.dat";
        autoSave3PathAchievements = path + "/AutoThreeAchievements.dat";
        autoSave3PathItem = path + "/AutoThreeItem.dat";
        autoSave4Path = path + "/AutoFour.dat";
        autoSave4PathSkins = path + "/AutoFourSkins.dat";
        autoSave4PathEnergy = path + "/AutoFourEnergy.dat";
        autoSave4PathAchievements = path + "/AutoFourAchievements.dat";
        autoSave4PathItem = path + "/AutoFourItem.dat";

        UpdateAutoSaveFiles();

        // The first backup happens sixty seconds after Start, not at once.
        StartCoroutine(autoSaveDelay());
    }

    /// <summary>
    /// Waits sixty seconds, writes one backup, then starts a fresh copy of itself and ends. The
    /// result is one backup per minute for as long as this MonoBehaviour keeps running coroutines.
    /// </summary>
    IEnumerator autoSaveDelay()
    {
        yield return new WaitForSeconds(60f);
        autoSave();

        StartCoroutine(autoSaveDelay());
    }

    /// <summary>
    /// Deletes slot 0 to 3 together with its four part files, announces the result and refreshes
    /// the buttons. An index outside 0 to 3 matches no case and does nothing. Existence is judged
    /// from the cached FileInfo as of the last UpdateAutoSaveFiles.
    /// </summary>
    public void clearBackupFile(int fileToClear)
    {
        switch (fileToClear)
        {
            case 0:
                if (autoSave1.Exists)
                {
                    autoSave1.Delete();
                    // A slot may have no part files; FileInfo.Delete does nothing for a missing
                    // file, so this call does not fail in that case.
                    deleteParts(autoSave1Skins, autoSave1Energy, autoSave1Achievements, autoSave1Item);
                    currentAP.addAnnouncement("Autosave 1 deleted!");
                    UpdateAutoSaveFiles();
                }
                else
                {
                    currentAP.addAnnouncement("File does not exist!");
                }
                break;
            case 1:
                if (autoSave2.Exists)
                {
                    autoSave2.Delete();
                    deleteParts(autoSave2Skins, autoSave2Energy, autoSave2Achievements, autoSave2Item);
                    currentAP.addAnnouncement("Autosave 2 deleted!");
                    UpdateAutoSaveFiles();
                }
                else
                {
                    currentAP.addAnnouncement("File does not exist!");
                }
                break;
            case 2:
                if (autoSave3.Exists)
                {
                    autoSave3.Delete();
                    deleteParts(autoSave3Skins, autoSave3Energy, autoSave3Achievements, autoSave3Item);
                    currentAP.addAnnouncement("Autosave 3 deleted!");
                    UpdateAutoSaveFiles();
                }
                else
                {
                    currentAP.addAnnouncement("File does not exist!");
                }
                break;
            case 3:
                if (autoSave4.Exists)
                {
                    autoSave4.Delete();
                    deleteParts(autoSave4Skins, autoSave4Energy, autoSave4Achievements, autoSave4Item);
                    currentAP.addAnnouncement("Autosave 4 deleted!");
                    UpdateAutoSaveFiles();
                }
                else
                {
                    currentAP.addAnnouncement("File does not exist!");
                }
                break;
        }
    }

    /// <summary>
    /// Rebuilds every FileInfo so that Exists and LastWriteTime are read fresh. It then sets each
    /// slot's label and button from its main file alone; the part files do not affect the buttons.
    /// </summary>
    private void UpdateAutoSaveFiles()
    {
        autoSave1 = new FileInfo(autoSave1Path);
        autoSave1Skins = new FileInfo(autoSave1PathSkins);
        autoSave1Energy = new FileInfo(autoSave1PathEnergy);
        autoSave1Achievements = new FileInfo(autoSave1PathAchievements);
        autoSave1Item = new FileInfo(autoSave1PathItem);
        autoSave2 = new FileInfo(autoSave2Path);
        autoSave2Skins = new FileInfo(autoSave2PathSkins);
        autoSave2Energy = new FileInfo(autoSave2PathEnergy);
        autoSave2Achievements = new FileInfo(autoSave2PathAchievements);
        autoSave2Item = new FileInfo(autoSave2PathItem);
        autoSave3 = new FileInfo(autoSave3Path);
        autoSave3Skins = new FileInfo(autoSave3PathSkins);
        autoSave3Energy = new FileInfo(autoSave3PathEnergy);
        autoSave3Achievements = new FileInfo(autoSave3PathAchievements);
        autoSave3Item = new FileInfo(autoSave3PathItem);
        autoSave4 = new FileInfo(autoSave4Path);
        autoSave4Skins = new FileInfo(autoSave4PathSkins);
        autoSave4Energy = new FileInfo(autoSave4PathEnergy);
        autoSave4Achievements = new FileInfo(autoSave4PathAchievements);
        autoSave4Item = new FileInfo(autoSave4PathItem);

        if (autoSave1.Exists)
        {
            // LastWriteTime is local time and is formatted with the current culture.
            autoButtonText1.text = "Load Backup 1\n" + autoSave1.LastWriteTime.ToString();
            autoButton1.interactable = true;
        }
        else
        {
            autoButtonText1.text = "No File";
            autoButton1.interactable = false;
        }

        if (autoSave2.Exists)
        {
            autoButtonText2.text = "Load Backup 2\n" + autoSave2.LastWriteTime.ToString();
            autoButton2.interactable = true;
        }
        else
        {
            autoButtonText2.text = "No File";
            autoButton2.interactable = false;
        }

        if (autoSave3.Exists)
        {
            autoButtonText3.text = "Load Backup 3\n" + autoSave3.LastWriteTime.ToString();
            autoButton3.interactable = true;
        }
        else
        {
            autoButtonText3.text = "No File";
            autoButton3.interactable = false;
        }

        if (autoSave4.Exists)
        {
            autoButtonText4.text = "Load Backup 4\n" + autoSave4.LastWriteTime.ToString();
            autoButton4.interactable = true;
        }
        else
        {
            autoButtonText4.text = "No File";
            autoButton4.interactable = false;
        }
    }

    /// <summary>
    /// Restores the slot chosen by prepAutosave. A flag of 0, which is also what GetInt returns for
    /// a key never set, means the main file holds raw struct bytes. That file is read through
    /// Marshal, rewritten through BinaryFormatter and the flag set to 1, so the next load
    /// deserializes it; this branch restores only the main save. A flag of 1 deserializes the main
    /// file, hands over any parts, then the main save.
    /// </summary>
    public void loadFromAuto()
    {
        switch (fileToLoad)
        {
            case 0:
                if (PlayerPrefs.GetInt("LoadedAutoOne") == 0)
                {
                    currentSave = (Save_Load.saveDataDirtIncTwo)GetNextStructureValueDirtTwo(autoSave1Path);

                    currentBF = new BinaryFormatter();
                    currentFS = new FileStream(autoSave1Path, FileMode.Open);
                    // The file is rewritten and the flag saved before the restore call, so the
                    // slot already counts as new format even if loadDataFromAutosave throws.
                    currentBF.Serialize(currentFS, currentSave);
                    currentFS.Close();

                    // The format flag lives in PlayerPrefs, not in the file, so it must stay in
                    // step with what is written to disk; getSave also sets it to 1 after each
                    // backup.
                    PlayerPrefs.SetInt("LoadedAutoOne", 1);
                    PlayerPrefs.Save();

                    Debug.Log("Overwritten autosave 1 to new format");

                    currentSaveManager.loadDataFromAutosave(currentSave);
                }
                else
                {
                    currentSave = (Save_Load.saveDataDirtIncTwo)loadPart(autoSave1Path);

                    Debug.Log("Loading autosave 1 from new format");

                    // The four parts are handed to their controllers before the main save is
                    // handed to the save manager.
                    loadParts(autoSave1PathSkins, autoSave1PathEnergy, autoSave1PathAchievements, autoSave1PathItem);
                    currentSaveManager.loadDataFromAutosave(currentSave);
                }
                break;
            case 1:
                if (PlayerPrefs.GetInt("LoadedAutoTwo") == 0)
                {
                    currentSave = (Save_Load.saveDataDirtIncTwo)GetNextStructureValueDirtTwo(autoSave2Path);

                    currentBF = new BinaryFormatter();
                    currentFS = new FileStream(autoSave2Path, FileMode.Open);
                    currentBF.Serialize(currentFS, currentSave);
                    currentFS.Close();

                    PlayerPrefs.SetInt("LoadedAutoTwo", 1);
                    PlayerPrefs.Save();

                    Debug.Log("Overwritten autosave 2 to new format");

                    currentSaveManager.loadDataFromAutosave(currentSave);
                }
                else
                {
                    currentSave = (Save_Load.saveDataDirtIncTwo)loadPart(autoSave2Path);

                    Debug.Log("Loading autosave 2 from new format");

                    loadParts(autoSave2PathSkins, autoSave2PathEnergy, autoSave2PathAchievements, autoSave2PathItem);
                    currentSaveManager.loadDataFromAutosave(currentSave);
                }
                break;
            case 2:
                if (PlayerPrefs.GetInt("LoadedAutoThree") == 0)
                {
                    currentSave = (Save_Load.saveDataDirtIncTwo)GetNextStructureValueDirtTwo(autoSave3Path);

                    currentBF = new BinaryFormatter();
                    currentFS = new FileStream(autoSave3Path, FileMode.Open);
                    currentBF.Serialize(currentFS, currentSave);
                    currentFS.Close();

                    PlayerPrefs.SetInt("LoadedAutoThree", 1);
                    PlayerPrefs.Save();

                    Debug.Log("Overwritten autosave 3 to new format");

                    currentSaveManager.loadDataFromAutosave(currentSave);
                }
                else
                {
                    currentSave = (Save_Load.saveDataDirtIncTwo)loadPart(autoSave3Path);

                    Debug.Log("Loading autosave 3 from new format");

                    loadParts(autoSave3PathSkins, autoSave3PathEnergy, autoSave3PathAchievements, autoSave3PathItem);
                    currentSaveManager.loadDataFromAutosave(currentSave);
                }
                break;
            case 3:
                if (PlayerPrefs.GetInt("LoadedAutoFour") == 0)
                {
                    currentSave = (Save_Load.saveDataDirtIncTwo)GetNextStructureValueDirtTwo(autoSave4Path);

                    currentBF = new BinaryFormatter();
                    currentFS = new FileStream(autoSave4Path, FileMode.Open);
                    currentBF.Serialize(currentFS, currentSave);
                    currentFS.Close();

                    PlayerPrefs.SetInt("LoadedAutoFour", 1);
                    PlayerPrefs.Save();

                    Debug.Log("Overwritten autosave 4 to new format");

                    currentSaveManager.loadDataFromAutosave(currentSave);
                }
                else
                {
                    currentSave = (Save_Load.saveDataDirtIncTwo)loadPart(autoSave4Path);

                    Debug.Log("Loading autosave 4 from new format");

                    loadParts(autoSave4PathSkins, autoSave4PathEnergy, autoSave4PathAchievements, autoSave4PathItem);
                    currentSaveManager.loadDataFromAutosave(currentSave);
                }
                break;
        }
    }

    /// <summary>
    /// Must run before loadFromAuto to choose the slot. The value is not checked, and anything
    /// outside 0 to 3 makes loadFromAuto do nothing.
    /// </summary>
    public void prepAutosave(int f)
    {
        fileToLoad = f;
    }

    /// <summary>
    /// Picks the slot for this tick: the first slot whose main file is missing, else the slot whose
    /// main file is strictly older than the other three. Example: write times 10:00, 10:05, 10:01,
    /// 10:03 pick slot 0. If two slots share the oldest time, no comparison passes and nothing is
    /// written this tick, though the refresh below still runs.
    /// </summary>
    private void autoSave()
    {
        if (!autoSave1.Exists)
        {
            // getSave opens the main file with FileMode.Open, which requires the file to exist, so
            // an empty one is created first; Close releases the handle that File.Create returns.
            File.Create(autoSave1Path).Close();
            getSave(0);
        }
        else if (!autoSave2.Exists)
        {
            File.Create(autoSave2Path).Close();
            getSave(1);
        }
        else if (!autoSave3.Exists)
        {
            File.Create(autoSave3Path).Close();
            getSave(2);
        }
        else if (!autoSave4.Exists)
        {
            File.Create(autoSave4Path).Close();
            getSave(3);
        }
        else if (autoSave1.LastWriteTime < autoSave2.LastWriteTime && autoSave1.LastWriteTime < autoSave3.LastWriteTime && autoSave1.LastWriteTime < autoSave4.LastWriteTime)
        {
            getSave(0);
        }
        else if (autoSave2.LastWriteTime < autoSave1.LastWriteTime && autoSave2.LastWriteTime < autoSave3.LastWriteTime && autoSave2.LastWriteTime < autoSave4.LastWriteTime)
        {
            getSave(1);
        }
        else if (autoSave3.LastWriteTime < autoSave1.LastWriteTime && autoSave3.LastWriteTime < autoSave2.LastWriteTime && autoSave3.LastWriteTime < autoSave4.LastWriteTime)
        {
            getSave(2);
        }
        else if (autoSave4.LastWriteTime < autoSave1.LastWriteTime && autoSave4.LastWriteTime < autoSave2.LastWriteTime && autoSave4.LastWriteTime < autoSave3.LastWriteTime)
        {
            getSave(3);
        }
        else
        {
        }

        // Refreshes the cached FileInfo state so the next tick compares against the write just
        // made.
        UpdateAutoSaveFiles();
    }

    /// <summary>
    /// Takes fresh snapshots from all five sources, then writes the main file through
    /// BinaryFormatter and the four parts beside it. It sets the slot's flag to 1 so loadFromAuto
    /// deserializes the file rather than converting it. It is called only from autoSave, with 0 to
    /// 3.
    /// </summary>
    private void getSave(int f)
    {
        currentSave = currentSaveManager.getSaveForAuto();
        currentSkinsSave = currentE.getSkinsSave();
        currentEnergySave = currentEC.getEnergySaveFile();
        currentAchievementSave = currentAC.getAchievementSave();
        currentItemSave = currentIM.getItemFileForSave();

        switch (f)
        {
            case 0:
                currentBF = new BinaryFormatter();
                // FileMode.Open throws if the main file is missing; autoSave creates it first for
                // an empty slot.
                currentFS = new FileStream(autoSave1Path, FileMode.Open);
                currentBF.Serialize(currentFS, currentSave);
                currentFS.Close();

                saveParts(autoSave1PathSkins, autoSave1PathEnergy, autoSave1PathAchievements, autoSave1PathItem);
                PlayerPrefs.SetInt("LoadedAutoOne", 1);
                PlayerPrefs.Save();
                currentAP.addAnnouncement("Backup complete!");
                break;
            case 1:
                // Cases 1 to 3 use local formatter and stream variables instead of the shared
                // fields; the bytes written to the file are produced the same way.
                BinaryFormatter bfTwo = new BinaryFormatter();
                FileStream fileTwo = new FileStream(autoSave2Path, FileMode.Open);
                bfTwo.Serialize(fileTwo, currentSave);
                fileTwo.Close();

                saveParts(autoSave2PathSkins, autoSave2PathEnergy, autoSave2PathAchievements, autoSave2PathItem);
                PlayerPrefs.SetInt("LoadedAutoTwo", 1);
                PlayerPrefs.Save();
                currentAP.addAnnouncement("Backup complete!");
                break;
            case 2:
                BinaryFormatter bfThree = new BinaryFormatter();
                FileStream fileThree = new FileStream(autoSave3Path, FileMode.Open);
                bfThree.Serialize(fileThree, currentSave);
                fileThree.Close();

                saveParts(autoSave3PathSkins, autoSave3PathEnergy, autoSave3PathAchievements, autoSave3PathItem);
                PlayerPrefs.SetInt("LoadedAutoThree", 1);
                PlayerPrefs.Save();
                currentAP.addAnnouncement("Backup complete!");
                break;
            case 3:
                BinaryFormatter bfFour = new BinaryFormatter();
                FileStream fileFour = new FileStream(autoSave4Path, FileMode.Open);
                bfFour.Serialize(fileFour, currentSave);
                fileFour.Close();

                saveParts(autoSave4PathSkins, autoSave4PathEnergy, autoSave4PathAchievements, autoSave4PathItem);
                PlayerPrefs.SetInt("LoadedAutoFour", 1);
                PlayerPrefs.Save();
                currentAP.addAnnouncement("Backup complete!");
                break;
        }
    }

    /// <summary>
    /// Writes the skins, energy, achievement and item parts of a backup beside its main save
    /// </summary>
    private void saveParts(string skinsPath, string energyPath, string achievementsPath, string itemPath)
    {
        savePart(skinsPath, currentSkinsSave);
        savePart(energyPath, currentEnergySave);
        savePart(achievementsPath, currentAchievementSave);
        savePart(itemPath, currentItemSave);
    }

    /// <summary>
    /// FileMode.Create makes the file or truncates an existing one, so a part file holds only the
    /// latest snapshot.
    /// </summary>
    private void savePart(string p, object part)
    {
        currentBF = new BinaryFormatter();
        currentFS = new FileStream(p, FileMode.Create);
        currentBF.Serialize(currentFS, part);
        currentFS.Close();
    }

    /// <summary>
    /// Hands the skins, energy, achievement and item parts of a backup to their controllers. A backup
    /// written before the parts were joined has none, and restores its main save alone.
    /// </summary>
    private void loadParts(string skinsPath, string energyPath, string achievementsPath, string itemPath)
    {
        // Only the skins file is checked. If it exists but another part is missing, the FileStream
        // constructor inside loadPart throws FileNotFoundException partway through.
        if (!File.Exists(skinsPath)) return;
        currentSkinsSave = (Extras_Manager.skinsSave)loadPart(skinsPath);
        currentEnergySave = (Energy_Controller.energyTapSave)loadPart(energyPath);
        currentAchievementSave = (Achievement_Controller.achievementSave)loadPart(achievementsPath);
        currentItemSave = (Item_Manager.equipmentSaveFile)loadPart(itemPath);

        currentE.loadFromAutosave(currentSkinsSave);
        currentEC.loadFromAutosave(currentEnergySave);
        currentAC.loadFromAutosave(currentAchievementSave);
        currentIM.loadFromAutosave(currentItemSave);
    }

    /// <summary>
    /// Deserializes one object from the file; the finally block closes the stream whether
    /// Deserialize returns or throws. A missing file throws in the FileStream constructor, before
    /// the try, when there is no stream to close.
    /// </summary>
    private object loadPart(string p)
    {
        currentBF = new BinaryFormatter();
        currentFS = new FileStream(p, FileMode.Open);
        try
        {
            return currentBF.Deserialize(currentFS);
        }
        finally
        {
            currentFS.Close();
        }
    }

    /// <summary>
    /// Takes the FileInfo objects built by the last UpdateAutoSaveFiles, which clearBackupFile
    /// calls again right after this.
    /// </summary>
    private void deleteParts(FileInfo skins, FileInfo energy, FileInfo achievements, FileInfo item)
    {
        skins.Delete();
        energy.Delete();
        achievements.Delete();
        item.Delete();
    }

    #region Interop Serialization Methods

    /// <summary>
    /// Writes currentSave as raw struct bytes into an existing file: FileMode.Truncate throws if
    /// the file is missing and empties it otherwise. Closing the BinaryWriter also closes the
    /// FileStream under it.
    /// </summary>
    public Boolean WriteStructureAll(string p)
    {
        FileStream objWStream = new FileStream(p, FileMode.Truncate);

        try
        {
            byte[] oBytes = StructToByteArray(currentSave);
            BinaryWriter oBWrite = new BinaryWriter(objWStream);
            oBWrite.Write(oBytes);
            oBWrite.Close();
            oBWrite = null;
            return true;
        }
        catch (System.Exception ex) { throw ex; }
    }

    /// <summary>
    /// Marshal.SizeOf gives the struct's unmanaged size. The byte array is pinned so StructureToPtr
    /// can copy the struct into it at a fixed address, and the handle is freed before the array is
    /// returned. The false argument skips releasing an earlier structure, since the buffer is new.
    /// </summary>
    private byte[] StructToByteArray(Save_Load.saveDataDirtIncTwo _oStruct)
    {
        try
        {
            byte[] oStructBytes = new byte[Marshal.SizeOf(_oStruct)];
            GCHandle oStructHandler = GCHandle.Alloc(oStructBytes, GCHandleType.Pinned);
            Marshal.StructureToPtr(_oStruct, oStructHandler.AddrOfPinnedObject(), false);
            oStructHandler.Free();
            return oStructBytes;
        }
        catch (System.Exception ex) { throw ex; }

    }

    #endregion

    #region Get And Set Data Methods
    /// <summary>
    /// Reads the raw layout: it requests exactly the struct's unmanaged size from the start of the
    /// file and marshals those bytes back into a boxed saveDataDirtIncTwo. For a shorter file, Read
    /// may return fewer bytes, leaving the rest of the buffer zero, and bytes past the struct size
    /// are ignored.
    /// </summary>
    public object GetNextStructureValueDirtTwo(string p)
    {
        //Create Istream to read the data binary file
        System.IO.Stream objRStream = new FileStream(p, FileMode.Open);

        //Buffer initializing
        byte[] oBytes = new byte[Marshal.SizeOf(default(Save_Load.saveDataDirtIncTwo))];
        object oClientData = null;
        try
        {
            //read the current structure bytes from the data file
            objRStream.Read(oBytes, 0, oBytes.Length);
            // Pinning keeps the buffer from moving while PtrToStructure reads from its address;
            // the handle is freed right after the copy.
            GCHandle oHandle = GCHandle.Alloc(oBytes, GCHandleType.Pinned);
            oClientData = Marshal.PtrToStructure(oHandle.AddrOfPinnedObject(), typeof(Save_Load.saveDataDirtIncTwo));
            oHandle.Free();

            return oClientData;
        }
        catch (Exception ex) { throw ex; }
        //CLOSE THE STREAM, ALSO WHEN THE FILE IS LONGER THAN THE STRUCTURE
        finally { objRStream.Close(); }
    }
    #endregion
}
