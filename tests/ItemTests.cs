/*
 * Checks item finds, stored crates, equipping, the red-set merge into the robot, selling, gender
 * and skins by playing the scene with Game's commands. Checks read both the live Item_Manager
 * lists and the BinaryFormatter save ItemData.dat in the game's data folder. Most facts reseed
 * UnityEngine.Random after Game's constructor, so each gets its own fixed run of finds. Helpers
 * count the five lists, press A until a condition holds, read the save back, and restart the scene
 * from disk after a quit.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

#pragma warning disable SYSLIB0011 // the game's ItemData.dat is a BinaryFormatter file

public class ItemTests
{
    /// <summary>
    /// Builds the createVisual{name}ItemList command names; the order (hat, jacket, boot, glove,
    /// shovel) matches the stat readers and display names below.
    /// </summary>
    static readonly string[] lists = { "Hat", "Jacket", "Boot", "Glove", "Shovel" };

    static int Items()
    {
        Item_Manager im = Game.Get<Item_Manager>();
        // Total items over the five equipment lists, used to compare the live lists with the save
        // and a reload.
        return im.hatList.Count + im.jacketList.Count + im.bootList.Count + im.gloveList.Count + im.shovelList.Count;
    }

    /// <summary>Presses the A key, which the item manager answers with a found item, until the lists hold enough.</summary>
    static void FindItems(Game game, Func<Item_Manager, bool> enough)
    {
        // At most 200 presses, so a seed that never meets the condition still ends the loop and
        // leaves the caller's checks to decide.
        for (int i = 0; i < 200 && !enough(Game.Get<Item_Manager>()); i++) game.Run("key A");
    }

    static Item_Manager.equipmentSaveFile Saved(Game game)
    {
        // The file is opened again on each call, so every read sees the latest write.
        using (FileStream file = File.OpenRead(Path.Combine(game.Folder, "ItemData.dat")))
        {
            return (Item_Manager.equipmentSaveFile)new BinaryFormatter().Deserialize(file);
        }
    }

    static string Restart(Game game)
    {
        // Quit writes the saves; after Engine.Clear, Start rebuilds the scene from disk, and all
        // the printed text, including the 10 s after load, is returned for searching.
        game.Run("quit");
        Engine.Clear();
        return game.Start() + "\n" + game.Run("wait 10");
    }

    [Fact]
    public void DigTapsFindItemsNowAndThenThatLandInTheirListsAndTheSave()
    {
        using (Game game = new Game())
        {
            UnityEngine.Random.generator = new System.Random(8);
            game.StartDeclined();
            string dug = "";
            // Taps the same spot up to 1000 times, stopping at the first tap whose text has a
            // find.
            for (int i = 0; i < 1000 && !dug.Contains("You have found"); i++) dug = game.Run("tap 0 -3");
            // The article is optional since some names, like "Boots", print without "a".
            Assert.Matches("crateAnimText: You have found (a )?(Basic|Worn|Solid|Rare|Attuned) (Helmet|Jacket|Boots|Gloves|Tool)", dug);
            int items = Items();
            Assert.True(items > 0);
            // Each Saved call opens the file anew; the five saved lists together must hold every
            // live item.
            Assert.Equal(items, Saved(game).helmets.Count + Saved(game).jackets.Count + Saved(game).bootsL.Count + Saved(game).glovesL.Count + Saved(game).shovels.Count);
            Restart(game);
            // After a reload from disk the lists hold the same count again.
            Assert.Equal(items, Items());
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void StoredCratesOpenWithTheScrollThenAllAtOnceUntilNoneAreLeft()
    {
        using (Game game = new Game())
        {
            UnityEngine.Random.generator = new System.Random(2);
            game.StartDeclined();
            game.Run("quit");
            Item_Manager.equipmentSaveFile save = Saved(game);
            // The crate count is edited while the game is quit and written back before Start, so
            // the load sees three crates.
            save.crateCount = 3;
            using (FileStream file = File.Create(Path.Combine(game.Folder, "ItemData.dat"))) new BinaryFormatter().Serialize(file, save);
            Engine.Clear();
            // No newline joins these two texts, which does not matter to the Contains checks.
            string loaded = game.Start() + game.Run("wait 10");
            Assert.Contains("startText: Tap the button below to unlock your crates!", loaded);
            Assert.Contains("crateCountText: x3", loaded);

            int items = Items();
            // After the move to the scroller, two open presses take only one crate, leaving two.
            Assert.Contains("crateCountText: x2", game.Run("click Scroll_Items.moveToItemScroller", "click Scroll_Items.openButton", "click Scroll_Items.openButton"));
            Assert.Contains("UIText: ", game.Run("wait 12"));
            // Twelve seconds after the open, the opening has ended with an item added to the
            // lists.
            Assert.True(Items() > items);
            // Opening all empties the count.
            Assert.Contains("crateCountText: x0", game.Run("click Scroll_Items.openAllCrates", "wait 2"));
            // With none left, a press is refused.
            Assert.Contains("announceText: Not enough crates!", game.Run("click Scroll_Items.openButton", "wait 2"));
            // The empty count is written to the save.
            Assert.Equal(0, Saved(game).crateCount);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void EachCategoryListsItsRowsAndEquippingARowFillsTheSlotWithItsStat()
    {
        using (Game game = new Game())
        {
            UnityEngine.Random.generator = new System.Random(3);
            game.StartDeclined();
            FindItems(game, im => new[] { im.hatList, im.jacketList, im.bootList, im.gloveList, im.shovelList }.All(l => l.Count > 0));
            game.Run("click Scroll_Items.moveToEquipmentManager");
            Game_Controller gc = Game.Get<Game_Controller>();
            // dirtMineTime is private, so the jacket's stat is read through reflection.
            FieldInfo mineTime = typeof(Mine_Controller).GetField("dirtMineTime", BindingFlags.Instance | BindingFlags.NonPublic);
            // Each reader turns one slot's stat into a whole percent, in the order of lists; the
            // jacket's mine time maps back as (5 − time) × 20, so 4.5 s reads as 10.
            Func<int>[] stats =
            {
                () => Game.Get<Ground_Generator_Optimised>().gnomeDiamondPercentage,
                () => (int)Math.Round((5 - (float)mineTime.GetValue(Game.Get<Mine_Controller>())) * 20),
                () => gc.increaseAutoDiggerSpeed,
                () => Game.Get<Boost_Controller>().increaseBoostTime,
                () => gc.increasedTappedDirt,
            };
            string[] names = { "Helmet", "Jacket", "Boots", "Gloves", "Tool" };
            for (int n = 0; n < 5; n++)
            {
                string rows = game.Run("click Item_Manager.createVisual" + lists[n] + "ItemList");
                Assert.Matches("UIText: [^\n]*" + names[n], rows);
                // No row is marked equipped yet: a found item never shares the ID of an empty slot.
                Assert.DoesNotContain("(*)", rows);
                // The first percentage printed in the rows belongs to row #0, the row equipped
                // next.
                int percent = int.Parse(Regex.Match(rows, @"percentageText: \D*(\d+)%").Groups[1].Value);
                Assert.Contains("itemName: <color=lime>(Equipped)</color>", game.Run("click Item_Container#0.equipThisItem"));
                // Equipping row #0 sets the slot's stat to exactly that percentage.
                Assert.Equal(percent, stats[n]());
                // Rebuilding the list marks the equipped row with a yellow "(*)".
                Assert.Contains(names[n] + " <Color=yellow>(*)</color>", game.Run("click Item_Manager.createVisual" + lists[n] + "ItemList"));
            }
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void AFullRedSetMergesIntoTheRobotAndFreesTheLaserEveryFiveMinutes()
    {
        using (Game game = new Game())
        {
            UnityEngine.Random.generator = new System.Random(4);
            game.StartDeclined();
            // The energy tap and the laser upgrade cost more dirt than a short test can dig.
            Game.Get<Game_Controller>().dirt = 1e13;
            // Buys the energy tap and the drill unlock so the laser can be checked later.
            game.Run("click Energy_Controller.upgradeEnergyTap", "click Energy_Controller.buyDrillUpgrade");
            // The Y key gives a red item of each kind and of each set.
            game.Run("key Y", "click Scroll_Items.moveToEquipmentManager");
            Item_Manager im = Game.Get<Item_Manager>();
            foreach (string list in lists)
            {
                // The robot stays off until the last piece of the set is on.
                Assert.False(im.mainGreenRobot.enabled);
                Assert.Contains("of Digging", game.Run("click Item_Manager.createVisual" + list + "ItemList", "click Item_Container#0.equipThisItem"));
            }
            Assert.False(Game.Get<Item_Merger>().button1.interactable);
            game.Run("wait 3");
            // The merge button turns on within 3 s of the set being complete.
            Assert.True(Game.Get<Item_Merger>().button1.interactable);
            Assert.True(im.mainGreenRobot.enabled && im.greenRobotImage.enabled);
            // The robot replaces the male character art and hides its button.
            Assert.False(im.maleMain.enabled || im.maleButton.activeSelf);
            // Five minutes on, the laser shows as free.
            Assert.Contains("laserEnergyText: Free", game.Run("wait 300"));
            // Using the free laser brings its price back to 500.
            Assert.Contains("laserEnergyText: 500", game.Run("click Energy_Controller.laserDrill"));
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void ChosenItemsAndAllOfACategorySellForDirtButNeverTheEquippedOne()
    {
        using (Game game = new Game())
        {
            UnityEngine.Random.generator = new System.Random(5);
            game.StartDeclined();
            // Needs at least three helmets, so one is equipped and others are left to sell, plus a
            // tool to prove "sell all" leaves it alone.
            FindItems(game, im => im.hatList.Count >= 3 && im.shovelList.Count > 0);
            Item_Manager items = Game.Get<Item_Manager>();
            Game_Controller gc = Game.Get<Game_Controller>();
            int hats = items.hatList.Count, tools = items.shovelList.Count;
            // Equips helmet row #0, then rebuilds the list so the rows show it as equipped.
            game.Run("click Scroll_Items.moveToEquipmentManager", "click Item_Manager.createVisualHatItemList", "click Item_Container#0.equipThisItem",
                "click Item_Manager.createVisualHatItemList");
            // Turning sell mode on and then calling it again with nothing picked announces that no
            // item was chosen.
            Assert.Contains("announceText: No items selected!", game.Run("click Item_Manager.activateSellMode true", "click Item_Manager.activateSellMode true", "wait 2"));
            // In sell mode, picking the equipped row is refused.
            Assert.Contains("announceText: Cannot sell an equipped item!", game.Run("click Item_Container#0.equipThisItem", "wait 2"));

            double dirt = gc.dirt;
            // Picking row 1 and calling sell mode again sells that helmet.
            string sold = game.Run("click Item_Container#1.equipThisItem", "click Item_Manager.activateSellMode true", "wait 2");
            Assert.Matches("announceText: Items sold for [0-9.]+ Dirt", sold);
            Assert.True(gc.dirt > dirt);
            // The save loses exactly the one sold helmet.
            Assert.Equal(hats - 1, Saved(game).helmets.Count);
            // "Sell all" then goes on with the helmets on show, not with the tools.
            Assert.Contains("buttonSellAllText: Sell all non-equipped helmets", sold);

            // The confirm is refused while its panel is not on show.
            Assert.StartsWith("not shown", game.Run("click Item_Manager.sellAllConfirm"));
            game.Run("click Item_Manager.activateSellAll", "click Item_Manager.sellAllCancel");
            // Cancel sells nothing.
            Assert.Equal(hats - 1, items.hatList.Count);
            double before = gc.dirt;
            game.Run("click Item_Manager.activateSellAll", "click Item_Manager.sellAllConfirm");
            Assert.True(gc.dirt > before);
            // The helmets left are the equipped one and any of rarity red1 or above.
            Assert.All(items.hatList, h => Assert.True(h.itemID == items.equippedHelmet.itemID || h.rarity >= Scroll_Items.itemRarities.red1));
            Assert.Contains(items.hatList, h => h.itemID == items.equippedHelmet.itemID);
            // Tools are never touched by selling all helmets.
            Assert.Equal(tools, items.shovelList.Count);
            // The save matches the live helmet list after selling all.
            Assert.Equal(items.hatList.Count, Saved(game).helmets.Count);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void ChangingGenderSwitchesTheCharacterArtAndIsSaved()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            // Gender 1 shows the female art and hides the male art.
            game.Run("click Item_Manager.changeGender 1");
            Item_Manager im = Game.Get<Item_Manager>();
            Assert.True(im.femaleBaseObject.activeSelf && im.femaleNoHatMain.enabled);
            Assert.False(im.maleBaseObj.activeSelf || im.maleMain.enabled);

            Restart(game);
            im = Game.Get<Item_Manager>();
            // The gender comes back from disk after the restart.
            Assert.Equal(1, im.currentSave.gender);
            Assert.True(im.femaleBaseObject.activeSelf && im.femaleNoHatMain.enabled);
            game.Run("click Item_Manager.changeGender 0");
            Assert.True(im.maleBaseObj.activeSelf && im.maleMain.enabled);
            Assert.False(im.femaleBaseObject.activeSelf || im.femaleNoHatMain.enabled);
            // Switching back to 0 is written to the save at once.
            Assert.Equal(0, Saved(game).gender);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void AnOwnedSkinSwitchesOnAndBackAndIsSavedWhileAnUnownedOneDoesNothing()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Extras_Manager em = Game.Get<Extras_Manager>();
            // Owning a skin is a purchase: the test grants these itself, as the store would; the player refuses to.
            em.unlockDiverSkin();
            em.unlockCompanyName();
            em.unlockDemonSkin();
            Assert.StartsWith("refused", game.Run("click Extras_Manager.unlockKing"));
            // The king is not owned, so asking for it leaves the diver skin active and the king
            // art off.
            game.Run("click Game_Controller.getKingSkin");
            Assert.Equal(Extras_Manager.activeSkin.diver, em.currentSave.currentActiveSkin);
            Assert.False(em.kingObj.enabled);

            game.Run("click Extras_Manager.activateNoSkin");
            // With no skin, the male art shows and the diver is hidden.
            Assert.True(Game.Get<Item_Manager>().maleMain.enabled && !em.diverObj.enabled);
            game.Run("click Game_Controller.getDiverSkin");
            // The owned diver turns back on and replaces the male art.
            Assert.True(em.diverObj.enabled && !Game.Get<Item_Manager>().maleMain.enabled);

            // The demon foreman shows once the foreman is bought.
            Game.Get<Game_Controller>().dirt = 1000;
            game.Run("click Upgrades.buttonDownSound 3", "click Upgrades.buttonUpSound 3");
            Assert.True(em.demonForeman.enabled);

            string loaded = Restart(game);
            em = Game.Get<Extras_Manager>();
            // The company name bought above shows after the restart.
            Assert.Contains("currentCompanySign: Dirt Inc", loaded);
            Assert.Equal(Extras_Manager.activeSkin.diver, em.currentSave.currentActiveSkin);
            Assert.True(em.diverObj.enabled);
            // The load sets the skins up before it lays the ground, whose foreman reads them.
            Assert.True(em.demonForeman.enabled && !em.defaultForeman.enabled);
            game.Run("click Game_Controller.getDemonSkin");
            // Asking for the demon skin while it is active swaps the foreman back to the default.
            Assert.True(em.defaultForeman.enabled && !em.demonForeman.enabled);
            Assert.Empty(Engine.Errors);
        }
    }
}
