/*
 * Checks the energy tap, its five power-ups, the quarry mines, glove-lengthened generator boosts,
 * mine cost texts and the gnome's foreman hits by playing the scene with Game's commands. Each
 * fact builds a fresh Game in a using block, so Dispose clears the engine and deletes its data
 * folder. Play reaches the game through StartDeclined or the TapBought helper before it reads
 * controllers with Game.Get. Most checks search the "name: value" text that Run returns and then
 * compare controller fields directly. Where a fact ends on Engine.Errors being empty, no script
 * may have logged an error during the run.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EnergyQuarryTests
{
    /// <summary>A declined fresh start with dirt to spare and the energy tap bought.</summary>
    static Energy_Controller TapBought(Game game)
    {
        game.StartDeclined();
        // 1e16 covers the tap's 250,000,000,000 price and all four unlocks bought after it in the
        // power-up fact (251.65e12 together), so callers need not top up dirt.
        Game.Get<Game_Controller>().dirt = 1e16;
        game.Run("click Energy_Controller.upgradeEnergyTap");
        return Game.Get<Energy_Controller>();
    }

    [Fact]
    public void EnergyTapIsBoughtOnceThenFillsWithTimeAndEnergyBlocksAndIsSaved()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            // A fresh start has no dirt for the tap, so the first click only announces.
            Assert.Contains("announceText: Not enough dirt!", game.Run("click Energy_Controller.upgradeEnergyTap"));
            Game_Controller gc = Game.Get<Game_Controller>();
            Energy_Controller energy = Game.Get<Energy_Controller>();
            gc.dirt = 1e15;
            // With enough dirt the click buys the tap and shows an empty meter of 1000.
            Assert.Contains("energyText: Energy\n0/1000", game.Run("click Energy_Controller.upgradeEnergyTap"));
            // A second click must not charge again: dirt falls by the 250,000,000,000 price once.
            game.Run("click Energy_Controller.upgradeEnergyTap");
            Assert.Equal(1e15 - 250000000000, gc.dirt);
            Assert.True(energy.energyTap.activeSelf);

            // Fifteen seconds of play put 5 energy on the meter.
            Assert.Contains("energyText: Energy\n5/1000", game.Run("wait 15"));
            // The bar's y scale is the filled share times 1.054: 5/1000 = 0.005 gives 0.00527,
            // checked to 5 decimals.
            Assert.Equal(1.054f * 0.005f, energy.energyBarMain.localScale.y, 5);
            // An energy block dug at two taps a level gives 3 energy with its "+3".
            game.Run("click Upgrades.buttonDownSound 0", "click Upgrades.buttonUpSound 0", "click Upgrades.buttonDownSound 0", "click Upgrades.buttonUpSound 0");
            Change_Block_Events block = Game.Get<Ground_Generator_Optimised>().currentBlocks[0];
            block.setEnergyBlock();
            block.setType(8);
            // The tap at (0, -3) digs that block.
            string dug = game.Run("tap 0 -3");
            Assert.Contains("energyAddToTapText: +3", dug);
            // The 5 already held plus the block's 3 make 8.
            Assert.Contains("energyText: Energy\n8/1000", dug);
            energy.currentSave.currentTapEnergy = 998;
            // 998 plus another 15 s of filling would pass 1000, so the meter shows it held at its
            // cap.
            Assert.Contains("energyText: Energy\n1000/1000", game.Run("wait 15"));

            game.Run("quit");
            // Clearing before Start, as Game's constructor does, makes the second Start build a
            // new scene that can only get the full meter back from the files in the folder.
            Engine.Clear();
            Assert.Contains("energyText: Energy\n1000/1000", game.Start());
            Assert.True(File.Exists(Path.Combine(game.Folder, "EnergyData.dat")));
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void PowerUpsAreUnlockedForDirtAndRunOneAtATimeOnTheirEnergy()
    {
        using (Game game = new Game())
        {
            Energy_Controller energy = TapBought(game);
            Game_Controller gc = Game.Get<Game_Controller>();
            string bought = game.Run("click Energy_Controller.buyTapUpgrade", "click Energy_Controller.buyDrillUpgrade",
                "click Energy_Controller.buyGnomeUpgrade", "click Energy_Controller.buyQuarryUpgrade");
            Assert.Contains("tapText: Tap Lord\nPurchased", bought);
            Assert.Contains("quarryText: Hyper Quarry\nPurchased", bought);
            // The tap's price and the four unlocks, in click order, come to 251.65e12 taken from
            // 1e16.
            Assert.Equal(1e16 - 250000000000 - 400000000000 - 1000000000000 - 50000000000000 - 200000000000000, gc.dirt);
            // The wait lets the purchase messages run out first, since the strip shows each for
            // about 1.2 s; the empty tap then cannot pay for the quarry.
            Assert.Contains("announceText: Not enough energy!", game.Run("wait 1.2", "click Energy_Controller.hyperQuarry"));
            // With no dirt left, every later rise comes from the power-ups alone.
            gc.dirt = 0;
            // Each power-up takes its price from a tap that holds just that much.
            string Use(string powerUp, int price)
            {
                energy.currentSave.currentTapEnergy = price;
                string shown = game.Run("click Energy_Controller." + powerUp);
                // A use must spend the whole price, leaving exactly 0.
                Assert.Equal(0, energy.currentSave.currentTapEnergy);
                return shown;
            }

            Use("hyperQuarry", 1000);
            Assert.True(Game.Get<Mine_Controller>().mineReduced);
            // Even with a full 1000 the drill is refused while the quarry effect runs, so only one
            // power-up is active at a time.
            energy.currentSave.currentTapEnergy = 1000;
            Assert.Contains("announceText: Effect currently active!", game.Run("wait 1.2", "click Energy_Controller.laserDrill"));
            game.Run("wait 10");
            // Within 10 s the quarry effect has ended and the mines are no longer reduced.
            Assert.False(Game.Get<Mine_Controller>().mineReduced);

            Ground_Generator_Optimised ground = Game.Get<Ground_Generator_Optimised>();
            Use("superBlocks", 100);
            game.Run("wait 1.1");
            // About a second after use, every current block carries the super overlay; 20 s later
            // both the flag and the overlays are gone.
            Assert.True(ground.currentBlocks.All(b => b.superBlockGO.activeSelf));
            game.Run("wait 20");
            Assert.False(ground.superBoostActive || ground.currentBlocks[0].superBlockGO.activeSelf);

            // The gnome pays its dirt in equal tenths, one a throw, and lifetime dirt rises by what was paid.
            double dirt = gc.dirt, overall = gc.overallDirt;
            string thrown = Use("powerGnome", 700) + game.Run("wait 0.85");
            // After 0.85 s only the first throw has landed, so this gain is one tenth.
            double tenth = gc.dirt - dirt;
            Assert.Contains("announceText: +" + gc.getDirtAsStringForAnnounce(tenth), thrown);
            game.Run("wait 3");
            Assert.False(Game.Get<Gnome_Throw>().throwing);
            // Three more seconds bring all ten throws: the total is 10 times the first, to 3
            // decimals.
            Assert.Equal(10 * tenth, gc.dirt - dirt, 3);
            Assert.Equal(gc.dirt - dirt, gc.overallDirt - overall, 3);

            // Tap frenzy pools what the taps of its 12 s dig and then pays ten times the pool.
            Use("tapEffect", 250);
            dirt = gc.dirt;
            game.Run("tap 0 -3", "tap 0 -3", "tap 0 -3");
            // C# builds the expected string before it runs "wait 12", so the pool is what the
            // three taps dug before the frenzy ends, and the announcement must show ten times it.
            Assert.Contains("announcementObject: +" + gc.getDirtAsStringForAnnounce(10 * (gc.dirt - dirt)), game.Run("wait 12"));

            dirt = gc.dirt;
            overall = gc.overallDirt;
            double blocks = gc.overallBlocks;
            Use("laserDrill", 500);
            game.Run("wait 5");
            Assert.False(Game.Get<Laser_Drill_Effect>().pewing);
            // The 500-energy drill runs out within 5 s and counts exactly 10,000 blocks.
            Assert.Equal(10000, gc.overallBlocks - blocks);
            Assert.True(gc.dirt > dirt);
            // All the dirt it adds is also added to lifetime dirt.
            Assert.Equal(gc.dirt - dirt, gc.overallDirt - overall, 3);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void QuarryMinesAreBuiltAndUpgradedAndPayTheirDirtEachCycle()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            // A press and release on button 0 (the dirt mine) is refused while dirt is 0.
            Assert.Contains("announceText: Not enough dirt!", game.Run("click Mine_Controller.buttonDownSound 0", "click Mine_Controller.buttonUpSound 0"));
            Game_Controller gc = Game.Get<Game_Controller>();
            Mine_Controller mines = Game.Get<Mine_Controller>();
            gc.dirt = 1e40;
            // Holding button 1 for 0.6 s between press and release takes coal to level 10, where a
            // plain click gives one level as buttons 3 to 5 do below.
            Assert.Contains("coalMineLevel: lvl. 10", game.Run("click Mine_Controller.buttonDownSound 1", "wait 0.6", "click Mine_Controller.buttonUpSound 1"));
            Assert.Contains("copperMineLevel: lvl. 100", game.Run("click Mine_Controller.UpgradeCopperMineHundred"));
            for (int mine = 3; mine <= 5; mine++) game.Run("click Mine_Controller.buttonDownSound " + mine, "click Mine_Controller.buttonUpSound " + mine);
            // Coal at 10, copper at 100 from the hundred-level button, and silver, gold and
            // diamond at 1 from buttons 3 to 5.
            Assert.Equal(new[] { 10, 100, 1, 1, 1 }, new[] { mines.coalUpgradeCount, mines.copperUpgradeCount, mines.silverUpgradeCount, mines.goldUpgradeCount, mines.diamondUpgradeCount });

            // The first dirt mine costs 1640 and pays 110 every 5 s, its bar filling on the way.
            gc.dirt = 2000;
            string built = game.Run("click Mine_Controller.buttonDownSound 0", "click Mine_Controller.buttonUpSound 0");
            Assert.Contains("dirtMineLevel: lvl. 1", built);
            Assert.Contains("dirtMineDPS: Generating <color=lime>110</color> Dirt per <color=lime>5s</color>", built);
            // 2000 − 1640 = 360.
            Assert.Equal(360, gc.dirt);
            game.Run("wait 2.5");
            // Halfway through the 5 s cycle the bar's width must lie between 60 and 80.
            Assert.InRange(mines.dirtBar.rectTransform.sizeDelta.x, 60, 80);
            game.Run("wait 2.6");
            // After 5.1 s one payment has come: 360 + 110 = 470.
            Assert.Equal(470, gc.dirt);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void GlovesLengthenTheGeneratorBoost()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Game.Get<Game_Controller>().dirt = 1e9;
            // Buys a generator and the upgrade on button 1 before any glove is worn.
            game.Run("click Generator_Manager.buyGenerator", "click Upgrades.buttonDownSound 1", "click Upgrades.buttonUpSound 1");
            // Blue gloves rolled 10: +20% boost time. The row that shows them is the pool's entry at their place in the list.
            Item_Manager items = Game.Get<Item_Manager>();
            items.addGlove(new Scroll_Items.Item { type = Scroll_Items.itemTypes.gloves, rarity = Scroll_Items.itemRarities.blue, itemRoll = 10, itemID = 7 });
            game.Run("click Item_Manager.createVisualGloveItemList");
            // Rows are matched to list places, so the row for item ID 7 sits at that item's index
            // in gloveList.
            Item_Container row = items.UIPoolList[items.gloveList.FindIndex(g => g.itemID == 7)];
            // The "#n" in the command is the row's place among every Item_Container the engine
            // holds.
            Assert.Contains("+20% generator boost time", game.Run("click Item_Container#" + Engine.FindAll<Item_Container>().ToList().IndexOf(row) + ".equipThisItem"));

            Assert.Contains("timeTillNext: Boost Ready!", game.Run("wait 20"));
            // The tap at (−6, 3) starts the ready boost.
            Assert.Contains("timeTillNext: Digger\nBoost Active!", game.Run("tap -6 3"));
            Assert.DoesNotContain("timeTillNext", game.Run("wait 23.5"));
            // With the gloves the boost outlasts 23.5 s and is over by 25.5 s, when the countdown
            // to the next boost shows.
            Assert.Contains("timeTillNext: Boost in", game.Run("wait 2"));
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void MineTextsTakeTheLargestSuffixAndTheDiamondResearchPreviewIsTheFirstLevel()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Game.Get<Game_Controller>().dirt = 1e200;
            // After all diamond mines are researched, the unbuilt dirt mine previews 11,110 a
            // cycle.
            Assert.Contains("dirtMineDPS: Build a Dirt Mine +<color=lime>11,110</color>", game.Run("click Research_Lab_Manager.buyAllDiamondMines"));
            // Building the first level generates the same 11,110 the preview showed.
            Assert.Contains("dirtMineDPS: Generating <color=lime>11,110</color>", game.Run("click Mine_Controller.UpgradeDirtMine"));
            // Six hundred-level and two ten-level upgrades take the mine from level 1 to 621.
            string costs = game.Run(Enumerable.Repeat("click Mine_Controller.UpgradeDirtMineHundred", 6).Concat(new[] { "click Mine_Controller.UpgradeDirtMineTen", "click Mine_Controller.UpgradeDirtMineTen" }).ToArray());
            Assert.Contains("tabDirtMineCost: Upgrade\n2.66tg", costs);
        }
    }

    [Fact]
    public void TapFrenzyGlowTurnsToTheStartColourAtFullAlpha()
    {
        using (Game game = new Game())
        {
            Energy_Controller energy = TapBought(game);
            Tap_Effect frenzy = Game.Get<Tap_Effect>();
            // A coloured, see-through glow as the art has it, read again as the script reads it at its start.
            frenzy.glowCharacter.color = new Color(1, 0.5f, 0, 0);
            // Start is private, so reflection calls it again to make the script take in the colour
            // set above.
            typeof(Tap_Effect).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frenzy, null);
            energy.currentSave.currentTapEnergy = 250;
            // 250 energy pays for one frenzy after the unlock, and 10.5 s later its glow is
            // checked.
            game.Run("click Energy_Controller.buyTapUpgrade", "wait 1.2", "click Energy_Controller.tapEffect", "wait 10.5");
            // Red, green and blue stay at 1, 0.5 and 0 (255, 128, 0 as bytes) while alpha rises
            // from 0 to full.
            Assert.Equal(new Color32(255, 128, 0, 255), (Color32)frenzy.glowCharacter.color);
        }
    }

    [Fact]
    public void ThePowerGnomesForemanHitsReachTheRarerOres()
    {
        using (Game game = new Game())
        {
            Energy_Controller energy = TapBought(game);
            Game_Controller gc = Game.Get<Game_Controller>();
            game.Run("click Energy_Controller.buyGnomeUpgrade", "wait 1.2");
            // Every roll a foreman hit pays over 3 with the rarer ores, where dirt and coal alone pay at most 2; ten times 100 rolls a gnome block.
            gc.currentGenerator.foremanPercentage = 99;
            energy.currentSave.currentTapEnergy = 700;
            double dirt = gc.dirt;
            game.Run("click Energy_Controller.powerGnome", "wait 4");
            Assert.False(Game.Get<Gnome_Throw>().throwing);
            // Ten throws of 100 rolls for each gnome block must pay over 3 a roll.
            Assert.True(gc.dirt - dirt > 3 * 10 * 100 * gc.gnomeBlocks);
            Assert.Empty(Engine.Errors);
        }
    }
}
