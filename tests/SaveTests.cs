/*
 * These tests check how the game's save files load and save, each inside a Game whose Folder holds
 * that test's files. Read and Write handle the BinaryFormatter form of the main save. WriteRaw
 * writes a struct's marshalled bytes, the layout older files use. Saved builds a main save with a
 * quit time some seconds back. A test seeds or edits files, starts the game, drives it with
 * scripted commands, then reads the files and controllers to see what was loaded, converted,
 * refunded or written. Tests that restart call Engine.Clear before starting again, so the second
 * start works from what the first left on disk.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

#pragma warning disable SYSLIB0011 // the game's saves are BinaryFormatter files

public class SaveTests
{
    /// <summary>
    /// Whole seconds from local time, the unit Saved stores in lastQuitTime; Saved(3600) gives a
    /// quit time 3600 seconds before now.
    /// </summary>
    static long Now() { return DateTime.Now.Ticks / TimeSpan.TicksPerSecond; }

    static Save_Load.saveDataDirtIncTwo Read(string file)
    {
        // The cast throws InvalidCastException when the file holds another type, so a passing Read
        // also shows the file is a BinaryFormatter main save.
        using (FileStream s = File.OpenRead(file)) return (Save_Load.saveDataDirtIncTwo)new BinaryFormatter().Deserialize(s);
    }

    static void Write(string file, object save)
    {
        using (FileStream s = File.Create(file)) new BinaryFormatter().Serialize(s, save);
    }

    /// <summary>An old version's file: the struct's bytes as Marshal lays them out.</summary>
    static void WriteRaw(string file, object save)
    {
        // The buffer is sized by Marshal.SizeOf on the boxed struct, so the file is exactly as
        // long as the struct's unmanaged layout.
        byte[] bytes = new byte[Marshal.SizeOf(save)];
        // Pinning keeps the array at a fixed address while StructureToPtr writes through the raw
        // pointer.
        GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
        // false because the buffer is freshly zeroed and has no old unmanaged contents to release.
        Marshal.StructureToPtr(save, handle.AddrOfPinnedObject(), false);
        handle.Free();
        File.WriteAllBytes(file, bytes);
    }

    /// <summary>A BinaryFormatter main save, as the game writes it, of a game left a while ago.</summary>
    static Save_Load.saveDataDirtIncTwo Saved(long secondsAgo)
    {
        // Callers overwrite fields such as dirtAmount or the upgrade counts. Saved(0) stands for a
        // game quit just now.
        Save_Load.saveDataDirtIncTwo save = new Save_Load.saveDataDirtIncTwo();
        save.maxBlocks = 132;
        save.nameCompany = "Dirt Inc";
        save.lastQuitTime = Now() - secondsAgo;
        return save;
    }

    [Fact]
    public void LoadBringsBackTheMainSaveAndEachControllersOwnFile()
    {
        // The first run only produces the files: the controllers' saves are captured after quit,
        // so they are exactly what quitting wrote.
        using (Game game = new Game())
        {
            Assert.Contains("announceText: Game Saved!", game.StartDeclined());
            Game_Controller gc = Game.Get<Game_Controller>();
            // Enough dirt for the energy tap upgrade. overallBlocks is raised with it.
            gc.dirt = 3e11; // as if dug
            gc.overallBlocks = 1000;
            game.Run("click Item_Manager.changeGender 1", "click Energy_Controller.upgradeEnergyTap", "tap 0 -3", "tap 0 -3");
            Game.Get<Extras_Manager>().unlockDiverSkin(); // a store purchase, which the test grants itself
            Assert.Equal(1, Game.Get<Energy_Controller>().currentSave.energyTapUpgrades);
            Assert.NotEqual(0, Game.Get<Achievement_Controller>().currentSave.dirtBlockAchievement);
            game.Run("quit");
            Extras_Manager.skinsSave skins = Game.Get<Extras_Manager>().currentSave;
            Energy_Controller.energyTapSave energy = Game.Get<Energy_Controller>().currentSave;
            Achievement_Controller.achievementSave achievements = Game.Get<Achievement_Controller>().currentSave;
            Contract_Controller.contractSave contracts = Game.Get<Contract_Controller>().currentSave;

            // Only the main save is edited. The controllers' own files stay as quit wrote them, so
            // the struct comparisons below show those files load unchanged alongside an altered
            // main save.
            Save_Load.saveDataDirtIncTwo save = Read(Path.Combine(game.Folder, "DirtTwoData.dat"));
            save.dirtAmount = 12345;
            save.overallBlocks = 50;
            save.overallDirt = 9000;
            save.upgradeTapCount = 4;
            save.tapPercentage = 3;
            save.dirtMineUpgradeCount = 2;
            save.generatorUpgradeCount = 1;
            save.offlineDigger = 1;
            save.currentLand = 1;
            save.extraBlocksPerMine = 2.5;
            save.hasNameCompany = true;
            save.nameCompany = "Mole Co";
            save.hasDemonSkin = true;
            Write(Path.Combine(game.Folder, "DirtTwoData.dat"), save);

            Engine.Clear();
            // "wait 3" is appended so the counter text shown after loading is part of what is
            // searched.
            Assert.Contains("dirtCounterNew: 12,345 Dirt", game.Start() + game.Run("wait 3"));
            gc = Game.Get<Game_Controller>();
            // The edited fields must reach Game_Controller. Base dirt must read 3.5 after
            // extraBlocksPerMine was set to 2.5.
            Assert.Equal(new double[] { 50, 9000, 1, 3.5 }, new[] { gc.overallBlocks, gc.overallDirt, gc.currentLand, gc.getBaseDirt() });
            // Order matches the edits: upgradeTapCount 4, tapPercentage 3, dirtMineUpgradeCount 2,
            // generatorUpgradeCount 1, offlineDigger 1.
            Assert.Equal(new[] { 4, 3, 2, 1, 1 }, new[] { Game.Get<Upgrades>().upgradeTapCount, Game.Get<Percentage_Upgrades>().tapPercentCount,
                Game.Get<Mine_Controller>().dirtUpgradeCount, Game.Get<Generator_Manager>().generatorInt, Game.Get<Research_Lab_Manager>().offlineDigger });
            Assert.Equal("Mole Co", Game.Get<Quarry_Save>().currentData.nameCompany);
            Assert.True(Game.Get<Extras_Manager>().hasDemonSkin);
            // Gender 1 was set through Item_Manager before quit, so it comes from that manager's
            // own file, not the edited main save.
            Assert.Equal(1, Game.Get<Item_Manager>().currentSave.gender);
            Assert.Equal(skins, Game.Get<Extras_Manager>().currentSave);
            Assert.Equal(energy, Game.Get<Energy_Controller>().currentSave);
            Assert.Equal(achievements, Game.Get<Achievement_Controller>().currentSave);
            Assert.Equal(contracts, Game.Get<Contract_Controller>().currentSave);
            Assert.True(Game.Get<Tutorial_Controller>().currentSave.mainTutorialComplete);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void SavesOnFocusLossOnAPurchaseAndEveryMinute()
    {
        using (Game game = new Game())
        {
            // Three save triggers are checked in turn, each by reading the file straight after:
            // losing focus, buying a generator, and the minute timer.
            game.StartDeclined();
            string file = Path.Combine(game.Folder, "DirtTwoData.dat");
            Game_Controller gc = Game.Get<Game_Controller>();
            gc.dirt = 123; // as if dug
            game.Run("focus false");
            Assert.Equal(123, Read(file).dirtAmount);
            gc.dirt = 2e7;
            // The generator costs 1e7, so 2e7 falls to the 1e7 the saved file must show.
            Assert.Contains("Generator Built!", game.Run("click Generator_Manager.buyGenerator", "wait 1"));
            Assert.Equal(1, Read(file).generatorUpgradeCount);
            Assert.Equal(1e7, Read(file).dirtAmount);
            gc.dirt = 5e7;
            game.Run("wait 60");
            // The range lets the minute's income add to the 5e7 set before the timer saves.
            Assert.InRange(Read(file).dirtAmount, 5e7, 6e7);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void AnOldSaveBecomesTheNewSaveWithItsQuarryRefundedAndItsProgressAsBaseDirt()
    {
        using (Game game = new Game())
        {
            Save_Load.saveDataQuarryPrestige old = new Save_Load.saveDataQuarryPrestige();
            old.dirtAmount = 5000;
            old.overallBlocks = 2000;
            old.lastBlocksMined = 1000;
            old.upgradeFenceCount = 17;
            old.nameCompany = "Old Co";
            old.collectedQuarryDirt = 40;
            old.workers = 2;
            old.mines = 3;
            old.tapPercentage = 3;
            old.overallPercentage = 5;
            // The old game kept its save in DirtData.dat as raw struct bytes, not a
            // BinaryFormatter stream.
            WriteRaw(Path.Combine(game.Folder, "DirtData.dat"), old);

            string shown = game.Start();
            // The new save holds the percentage levels from the start, before the game saves again.
            Save_Load.saveDataDirtIncTwo converted = Read(Path.Combine(game.Folder, "DirtTwoData.dat"));
            // Read before any notification is closed, so this is the converted file written at
            // start.
            Assert.Equal(new[] { 3, 5 }, new[] { converted.tapPercentage, converted.overallPercentage });
            shown += game.Declined() + game.Run("click Notification_Panel.closeNotify", "wait 2");
            Assert.Contains("Your old prestige value has been applied <color=lime>+0.1 base dirt!", shown);
            // 40 collected, workers 100 + 150, mines 100 + 100 * 1.5^3 + 100 * 1.5^6
            Assert.Contains("all quarry upgrades have been refunded <color=lime>+1,866.56 Dirt", shown);
            // 40 + 250 for workers + (100 + 337.5 + 1139.0625) for mines = 1866.5625, added to the
            // old 5000 dirt.
            Assert.Equal(6866.5625, Game.Get<Game_Controller>().dirt);
            // After converting, the old file is removed, so the conversion cannot repeat on a
            // later start.
            Assert.False(File.Exists(Path.Combine(game.Folder, "DirtData.dat")));
            converted = Read(Path.Combine(game.Folder, "DirtTwoData.dat"));
            // The file still holds the old 5000 dirt. The refund so far is only in memory, while
            // the company name and the generator count 2 were carried into the new save.
            Assert.Equal(new object[] { 5000.0, 2, "Old Co" }, new object[] { converted.dirtAmount, converted.generatorUpgradeCount, converted.nameCompany });
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void ARawNewSaveIsReadThenWrittenBackInTheBinaryFormat()
    {
        using (Game game = new Game())
        {
            Save_Load.saveDataDirtIncTwo raw = Saved(0);
            raw.dirtAmount = 777;
            raw.nameCompany = "Raw Co";
            // A new-format save is written in the raw layout to check that the loader accepts that
            // form too.
            WriteRaw(Path.Combine(game.Folder, "DirtTwoData.dat"), raw);

            Assert.Contains("dirtCounterNew: 777 Dirt", game.Start());
            // Read would throw on a raw file, so a readable name shows the game rewrote it with
            // BinaryFormatter.
            Assert.Equal("Raw Co", Read(Path.Combine(game.Folder, "DirtTwoData.dat")).nameCompany);
            // Loading a raw new save also sets this PlayerPrefs flag to 1.
            Assert.Equal(1, PlayerPrefs.GetInt("LoadedDirtTwo"));
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void TheMinesAndTheDiggerPayForTimeAwayAtStartAndOnFocusRegain()
    {
        using (Game game = new Game())
        {
            // Quit an hour ago with a mine level, digger upgrades, and both offline earners owned.
            Save_Load.saveDataDirtIncTwo away = Saved(3600);
            away.dirtMineUpgradeCount = 2;
            away.upgradeDiggerCount = 3;
            away.offlineDigger = 1;
            away.offlineMines = 1;
            Write(Path.Combine(game.Folder, "DirtTwoData.dat"), away);
            // Set before start, as a game that has already loaded this file once would have it.
            PlayerPrefs.SetInt("LoadedDirtTwo", 1);

            // Each of the two away notifications is closed, with a wait, so the next can show.
            string shown = game.StartDeclined() + game.Run("click Notification_Panel.closeNotify", "wait 2", "click Notification_Panel.closeNotify", "wait 2");
            // The pattern allows a few seconds between writing the file and the start measuring
            // time away.
            Assert.Matches("While you were away for: <color=lime>3,6[0-9][0-9] seconds</color>. Your digger mined", shown);
            Assert.Contains("seconds</color>. Your mines generated: <color=lime>", shown);

            game.Run("focus false");
            // Losing focus wrote a fresh quit time into Quarry_Save. Moving it back makes focus
            // regain compute about 600 seconds.
            Game.Get<Quarry_Save>().currentData.lastQuitTime -= 600; // ten minutes away
            // A second may tick between leaving and coming back.
            Assert.Matches("While you were away for: <color=lime>60[01] seconds</color>", game.Run("focus true", "wait 1"));
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void ABackupRestoresTheDirtSkinsItemsEnergyAndAchievementsAndCanBeDeleted()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Game_Controller gc = Game.Get<Game_Controller>();
            gc.dirt = 4321; // as if dug
            // A backup goes to slot 1 (files AutoOne*) after the minute wait, holding the 4321
            // dirt.
            string backup = game.Run("wait 60");
            Assert.Contains("announceText: Backup complete!", backup);
            Assert.Contains("autoButtonText1: Load Backup 1\n", backup);

            gc.dirt = 3e11;
            gc.overallBlocks = 1000;
            // Every part the backup covers is changed after it, so the restore has something to
            // undo in each.
            game.Run("click Item_Manager.changeGender 1", "click Energy_Controller.upgradeEnergyTap", "tap 0 -3", "tap 0 -3");
            Game.Get<Extras_Manager>().unlockDiverSkin(); // a store purchase, which the test grants itself
            // Slot indices are zero-based: index 1 is backup 2, which was never written.
            Assert.Contains("announceText: File does not exist!", game.Run("click Auto_Save.clearBackupFile 1", "wait 1"));

            // prepAutosave picks slot 0 and loadFromAuto restores it. The range allows income
            // earned in the three seconds after loading.
            game.Run("click Auto_Save.prepAutosave 0", "click Auto_Save.loadFromAuto", "wait 3");
            Assert.InRange(Game.Get<Game_Controller>().dirt, 4321, 5000);
            Assert.Equal(0, Game.Get<Item_Manager>().currentSave.gender);
            Assert.False(Game.Get<Extras_Manager>().currentSave.hasDiverSkin);
            Assert.Equal(0, Game.Get<Energy_Controller>().currentSave.energyTapUpgrades);
            Assert.Equal(0, Game.Get<Achievement_Controller>().currentSave.dirtBlockAchievement);
            // A backup from before its parts were joined restores its main save alone.
            foreach (string part in new[] { "Skins", "Energy", "Achievements", "Item" }) File.Delete(Path.Combine(game.Folder, "AutoOne" + part + ".dat"));
            // Zeroing dirt makes the second restore's effect visible in the same range check.
            Game.Get<Game_Controller>().dirt = 0;
            game.Run("click Auto_Save.prepAutosave 0", "click Auto_Save.loadFromAuto", "wait 3");
            Assert.InRange(Game.Get<Game_Controller>().dirt, 4321, 5000);

            // Index 0 maps to the label "Autosave 1", and every AutoOne file, main and parts, is
            // removed.
            string deleted = game.Run("click Auto_Save.clearBackupFile 0", "wait 1");
            Assert.Contains("announceText: Autosave 1 deleted!", deleted);
            Assert.Contains("autoButtonText1: No File", deleted);
            Assert.Empty(Directory.GetFiles(game.Folder, "AutoOne*"));
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void ABackupReplacesTheOldestOfFourAndAnOldRawBackupRestoresTheMainSave()
    {
        using (Game game = new Game())
        {
            // The four backup slots' base names; each backup is the slot's .dat plus part files
            // named after it.
            string[] slots = { "AutoOne", "AutoTwo", "AutoThree", "AutoFour" };
            for (int i = 0; i < 4; i++)
            {
                Save_Load.saveDataDirtIncTwo raw = Saved(0);
                raw.dirtAmount = 1000 * (i + 1);
                string file = Path.Combine(game.Folder, slots[i] + ".dat");
                WriteRaw(file, raw);
                // Slot 3 is set two hours back and the others one hour, so AutoThree is the
                // oldest.
                File.SetLastWriteTime(file, DateTime.Now.AddHours(i == 2 ? -2 : -1));
            }

            // All four slots exist at start, so every button reads Load Backup.
            Assert.Contains("autoButtonText4: Load Backup 4\n", game.StartDeclined());
            Assert.Contains("autoButtonText3: Load Backup 3\n", game.Run("wait 60"));
            // The minute's backup went into the oldest slot, AutoThree, with its parts beside it,
            // while AutoOne keeps its old time.
            Assert.True(File.GetLastWriteTime(Path.Combine(game.Folder, "AutoThree.dat")) > DateTime.Now.AddMinutes(-1));
            Assert.True(File.Exists(Path.Combine(game.Folder, "AutoThreeSkins.dat")));
            Assert.True(File.GetLastWriteTime(Path.Combine(game.Folder, "AutoOne.dat")) < DateTime.Now.AddMinutes(-30));

            // Index 1 loads AutoTwo, a raw file holding 2000 dirt. The range allows a little
            // income after the load.
            game.Run("click Auto_Save.prepAutosave 1", "click Auto_Save.loadFromAuto", "wait 3");
            Assert.InRange(Game.Get<Game_Controller>().dirt, 2000, 2100);
            // Loading a raw backup sets that slot's PlayerPrefs flag, as loading a raw main save
            // does.
            Assert.Equal(1, PlayerPrefs.GetInt("LoadedAutoTwo"));
            Assert.Empty(Engine.Errors);
        }
    }
}
