using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Upgrades, percentage upgrades, the generator, the research lab, prestige, statistics and
/// settings. The dirt a long game would have earned is handed to Game_Controller directly.
/// </summary>
public class UpgradeTests
{
    /// <summary>
    /// Fetched on every use, so it stays valid after a prestige replaces the controllers.
    /// </summary>
    static Game_Controller GC { get { return Game.Get<Game_Controller>(); } }

    [Fact]
    public void MainUpgradesBuyOneOnAPressTenOnAHoldAndAHundredAndTheGameFollows()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            // A single press and a buy of ten fail with different texts; each wait lets its
            // announcement show.
            string shortOf = game.Run("click Upgrades.buttonDownSound 0", "click Upgrades.buttonUpSound 0", "wait 1.3", "click Upgrades.upgradeTapTen", "wait 1.3");
            Assert.Contains("announceText: Need more dirt!", shortOf);
            Assert.Contains("announceText: Not enough dirt!", shortOf);

            GC.dirt = 250;
            string pressed = game.Run("click Upgrades.buttonDownSound 0", "click Upgrades.buttonUpSound 0");
            // The first tap upgrade costs 100: 250 - 100 = 150.
            Assert.Contains("dirtCounterNew: 150 Dirt", pressed);
            Assert.Contains("tapLevelMesh: Upgrade Tap<size=16><color=yellow>\nLevel: 1</color></size>\nCost: 155.00", pressed);
            Assert.True(GC.click1 && !GC.click2);

            GC.dirt = 1e20;
            // Holding the digger button for 0.6 s buys ten.
            string bought = game.Run("click Upgrades.buttonDownSound 1", "wait 0.6", "click Upgrades.buttonUpSound 1", "click Upgrades.upgradeFenceHundred",
                "click Upgrades.buttonDownSound 3", "click Upgrades.buttonUpSound 3", "click Upgrades.upgradeRefineryTen");
            Assert.Contains("Level: 10</color></size>\nCost: 2,054.24", bought);
            Assert.Contains("fenceDescMesh: Gnomes deliver +32 extra blocks", bought);
            Upgrades upgrades = Game.Get<Upgrades>();
            Assert.Equal(new[] { 1, 10, 100, 1, 10 }, new[] { upgrades.upgradeTapCount, upgrades.upgradeDiggerCount, upgrades.upgradeFenceCount,
                upgrades.upgradeForemanCount, upgrades.upgradeRefineryCount });
            Assert.Equal(new[] { 1.0, 7, 1271, 1, 11 }, new[] { GC.autoDigTime, GC.autoDigAmount, GC.gnomeBlocks, Game.Get<Ground_Generator_Optimised>().getForeman(), GC.dirtModifierPlusBase });
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void PercentageUpgradesBuyOneTenAndAHundredAndPushTheirPercentages()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Assert.Contains("announceText: Not enough dirt!", game.Run("click Percentage_Upgrades.upgradeTapPercent", "wait 0.1"));

            GC.dirt = 1e50;
            string bought = game.Run("click Percentage_Upgrades.buttonDownSound 0", "click Percentage_Upgrades.buttonUpSound 0",
                "click Percentage_Upgrades.buttonDownSound 1", "wait 0.6", "click Percentage_Upgrades.buttonUpSound 1",
                "click Percentage_Upgrades.UpgradeHundredPercentageQuarry", "click Percentage_Upgrades.buttonDownSound 3", "click Percentage_Upgrades.buttonUpSound 3",
                "click Percentage_Upgrades.buttonDownSound 4", "click Percentage_Upgrades.buttonUpSound 4");
            Percentage_Upgrades percent = Game.Get<Percentage_Upgrades>();
            Assert.Equal(new[] { 1, 10, 100, 1, 1 }, new[] { percent.tapPercentCount, percent.diggerPercentCount, percent.quarryPercentCount,
                percent.refineryPercentCount, percent.overallPercentCount });
            Assert.Contains("tapDescText: Increase tap dirt modifier to 4%", bought);
            Assert.Contains("quarryTitleText: Quarry Efficiency\n<size=16><color=yellow>Level: 100</color></size>", bought);
            // Ten digger levels at 2% each give 1.2; one refinery or overall level gives 1.02.
            Assert.Equal(new[] { 1.2f, 1.02f, 1.02f }, new[] { GC.diggerPercentage, GC.refineryPercentage, GC.overallPercentage });
            // The dirt mine's 110 a dig with +200% quarry and +2% overall.
            Assert.Contains("dirtMineDPS: Build a Dirt Mine +<color=lime>332", bought);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void TheGeneratorIsBuiltThenItsThreeStagesAndTheCountdownRuns()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            // The generator's text is capitalised differently from the upgrades' text.
            Assert.Contains("announceText: Need More Dirt!", game.Run("click Generator_Manager.buyGenerator", "wait 0.1"));

            GC.dirt = 2e9;
            // Stage two before the build fails first; then 1e7 + 4e7 + 2e8 + 1e9 = 1.25e9 is
            // spent.
            string built = game.Run("click Generator_Manager.getUpgrade2", "click Generator_Manager.buyGenerator", "click Generator_Manager.getUpgrade1",
                "click Generator_Manager.getUpgrade2", "click Generator_Manager.getUpgrade3", "wait 2");
            Assert.Equal(4, Game.Get<Generator_Manager>().generatorInt);
            // 2e9 - 1.25e9 = 7.5e8.
            Assert.Equal(7.5e8, GC.dirt);
            Assert.Contains("u3Price: Dirt Pile Boost\nPurchased", built);
            Assert.Contains("timeTillNext: Boost in\n", built);
            Assert.Equal(new[] { "Requires Upgrade 1!", "Generator Built!", "Generator Upgraded!" }, Game.Get<Announcement_Panel>().announceQueue.Take(3));
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void TheGeneratorStagesAndTheEnergyTapSellAtExactlyTheirPrice()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Generator_Manager generator = Game.Get<Generator_Manager>();
            // Each stage is bought with exactly its price, so a price equal to the dirt is enough.
            foreach (string stage in new[] { "10000000 buyGenerator", "40000000 getUpgrade1", "200000000 getUpgrade2", "1000000000 getUpgrade3" })
            {
                GC.dirt = double.Parse(stage.Split(' ')[0]);
                game.Run("click Generator_Manager." + stage.Split(' ')[1]);
                // Nothing is left over, so the whole price was taken.
                Assert.Equal(0, GC.dirt);
            }
            Assert.Equal(4, generator.generatorInt);

            GC.dirt = 250000000000;
            game.Run("click Energy_Controller.upgradeEnergyTap");
            Assert.Equal(1, Game.Get<Energy_Controller>().getEnergySaveFile().energyTapUpgrades);
        }
    }

    [Fact]
    public void EachResearchIsBoughtOnceWithItsEffect()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            GC.dirt = 3e29;
            string[] buys = { "buyOfflineDigger", "buyOfflineMines", "buySpecialBlockBoost", "buyAutoGenerator", "buyGnomeBoost", "buyTapMultiplierFirst",
                "buyTapMultiplier", "buyAllDiamondMines", "buyPriceReduction", "buyEnergyBlock" };
            // The second tap multiplier is refused until the first one is bought.
            Assert.Contains("announceText: Tap Tap Tap required!", game.Run("click Research_Lab_Manager.moveCamToResearch", "click Research_Lab_Manager.buyTapMultiplier"));
            string bought = game.Run(buys.Select(b => "click Research_Lab_Manager." + b).ToArray());
            double left = 3e29 - (1e4 + 5e4 + 1e8 + 1e11 + 1e13 + 1e16 + 1e19 + 1e21 + 1e29 + 1e29);
            // Next to 1e29 a double steps by about 7e13, so the small prices round away; the
            // tolerance absorbs that.
            Assert.Equal(left, GC.dirt, 1e15);
            // A second round takes no dirt: each research is bought once.
            game.Run(buys.Select(b => "click Research_Lab_Manager." + b).ToArray());
            Assert.Equal(left, GC.dirt, 1e15);

            Assert.Equal(10, bought.Split('\n').Count(line => line.EndsWith("Text: ACTIVE")));
            Mine_Controller mines = Game.Get<Mine_Controller>();
            Assert.True(mines.offlineDigger && mines.offlineMine && GC.specialBoostActive && Game.Get<Boost_Controller>().autoGen && GC.gnomeBoostActive && GC.tapMultiplierActive);
            Assert.Equal(2, Game.Get<Research_Lab_Manager>().tapMultiplier);
            Assert.Contains("dirtMineDPS: Build a Dirt Mine +<color=lime>11,110</color>", bought);
            // The price reduction halves the first tap upgrade's cost from 100 to 50.
            Assert.Contains("tapLevelMesh: Upgrade Tap<size=16><color=yellow>\nLevel: 0</color></size>\nCost: 50", bought);
            Assert.Equal(1, Game.Get<Contract_Controller>().currentSave.energyBlockVar);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void PrestigeShowsItsBonusThenResetsTheRunAndReloadsWithMoreBaseDirt()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            GC.dirt = 1e31;
            game.Run("click Upgrades.upgradeFenceHundred", "click Upgrades.upgradeTapHundred");
            // The bonus is shown to one decimal place.
            Assert.Contains("A Prestige at this point will give you +3.8 base dirt!", game.Run("click Prestige_Manager.setPrestigePercent"));
            Assert.NotEqual(0, Game.Get<Achievement_Controller>().currentSave.upgradeCountAchievement);

            Upgrades before = Game.Get<Upgrades>();
            game.Run("click Pretige_Save.applyPrestige", "wait 1");
            // A prestige replaces the controllers, so references taken before it are stale.
            Assert.NotSame(before, Game.Get<Upgrades>());
            Assert.Equal(0, Game.Get<Upgrades>().upgradeTapCount);
            Assert.Equal(0, GC.dirt);
            // 1 before plus a bonus of 3.84 gives 4.84, checked to two decimal places.
            Assert.Equal(4.84, GC.getBaseDirt(), 2);
            Assert.Equal(1, Game.Get<Pretige_Save>().currentPrestige.prestigeCount);
            // Achievement progress is reset along with the run.
            Assert.Equal(0, Game.Get<Achievement_Controller>().currentSave.upgradeCountAchievement);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void PrestigeGoesOnWhenTheSavesItDeletesAreAbsent()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            // These are the files a prestige deletes; the prestige must finish without them.
            foreach (string save in new[] { "EnergyData.dat", "ItemData.dat", "DirtContracts.dat", "DirtAchievements.dat" })
            {
                File.Delete(Path.Combine(game.Folder, save));
            }
            Pretige_Save before = Game.Get<Pretige_Save>();
            game.Run("click Pretige_Save.applyPrestige", "wait 1");
            Assert.NotSame(before, Game.Get<Pretige_Save>());
            Assert.Equal(1, Game.Get<Pretige_Save>().currentPrestige.prestigeCount);
        }
    }

    [Fact]
    public void TheStatisticsPageShowsEachCaptionWithItsValue()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            GC.dirt = 150;
            // 150 pays for one tap and one digger upgrade; then four taps.
            string stats = game.Run("click Upgrades.upgradeTap true", "click Upgrades.upgradeDigger true", "tap 0 -3", "tap 0 -3", "tap 0 -3", "tap 0 -3",
                "click New_UI_Contoller.openGroup 11");
            // Two taps mine one block once the first tap upgrade is bought.
            foreach (string shown in new[] { "Blocks Per Tap: 0.5", "Dirt Per Block: 1", "Special Block Percentage: 1%", "Blocks Mined: 2", "Auto Dig Count: 1",
                "Auto Dig Time: 4", "Total Taps: 4", "Base Dirt: 1", "Tap Percent: 0%", "Prestige Count: 0", "Gnome Blocks Count: 5", "Bonus dirt: 0%" })
            {
                // The newline on both sides makes each caption match a whole line, the last one
                // too, so "Blocks Mined: 2" cannot match "Blocks Mined: 20".
                Assert.Contains(shown + "\n", stats + "\n");
            }
            // The panel closed and enabled again keeps its captions, and the values follow the game.
            GameObject panel = Game.Get<Statistics>().gameObject;
            panel.SetActive(false);
            panel.SetActive(true);
            // Two more taps mine one more block.
            Assert.Contains("Blocks Mined: 3\n", game.Run("tap 0 -3", "tap 0 -3", "click New_UI_Contoller.openGroup 11") + "\n");
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void SettingsShowTheFpsSetTheMaxBlocksAndNameTheCompany()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            // The wait of more than a second lets the counter refresh.
            Assert.Contains("FPSCounterText: FPS: 20", game.Run("click New_UI_Contoller.openGroup 1", "click Settings_Manager.fpsToggleChanged true", "wait 1.1"));
            game.Run("click Settings_Manager.fpsToggleChanged false", "wait 1.1");
            Assert.False(GC.FPSCounterText.gameObject.activeSelf);

            // 0 is refused as less than 1; 40 is taken. Each wait lets its announcement show.
            string blocks = game.Run("click Settings_Manager.textChanged 0", "wait 1.3", "click Settings_Manager.textChanged 40", "wait 1.3");
            Assert.Contains("announceText: Value less than 1!", blocks);
            Assert.Contains("announceText: Max blocks set at 40!", blocks);
            Assert.Equal(40, GC.maxBlocks);
            // The field shows a set limit grouped, as setBlocks writes it; text that is no number puts that back.
            string grouped = game.Run("click Settings_Manager.textChanged 12,000", "wait 1.3", "click Settings_Manager.textChanged abc", "wait 1.3");
            Assert.Contains("announceText: Max blocks set at 12,000!", grouped);
            // After "abc" the field shows the last set limit again.
            Assert.Equal("12,000", Game.Get<Settings_Manager>().currentIPF.text);
            Assert.Equal(12000, GC.maxBlocks);

            // The sign shows the name only once the name is bought; the test buys it itself.
            Game.Get<Extras_Manager>().unlockCompanyName();
            Assert.Contains("announceText: Company name set!", game.Run("click Settings_Manager.setCompanyInputString Acme", "click Settings_Manager.setCompanyName", "wait 1.3"));
            Assert.Equal("Acme", Game.Get<Extras_Manager>().currentCompanySign.text);
            Assert.Empty(Engine.Errors);
        }
    }
}
