/*
 * This test plays the main tutorial to its end, then triggers each side tutorial in turn and steps
 * it to completion. Triggers are digging, added dirt, a held upgrade button, and purchases. Each
 * UI call is followed by the Tutorial_Controller method for that step, and Next clicks the
 * message's continue button a given number of times. A restart checks that every completion flag
 * was saved. The second test checks that declining the tutorial marks all of them complete.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    static string[] Next(int times)
    {
        // The button is clicked once per tutorial message to advance past it.
        return Enumerable.Repeat("click Tutorial_Message.buttonClicked", times).ToArray();
    }

    [Fact]
    public void MainTutorialRunsToItsEndThenEachSideTutorialStartsWithItsFeatureAndEnds()
    {
        using (Game game = new Game())
        {
            // A fixed seed makes the digging loops below meet the same blocks and crates each run.
            Random.generator = new System.Random(9);
            game.Start();
            game.Run("wait 10", "click Credits.EULAPrivacyToggleValueChanged true", "click Credits.continueFromEULAScreen", "wait 3");
            Assert.Contains("Hello and welcome to Dirt Inc!", game.Run("click Tutorial_Message.option1Clicked"));
            Assert.Contains("Tap the screen until you have collected 100 dirt.", string.Join("\n", game.Run(Next(3)), game.Run("wait 3")));
            string dug = "";
            // Taps stop once the upgrades message appears; the 400 cap keeps a miss from looping
            // forever, and the assert after reports it.
            for (int i = 0; i < 400 && !dug.Contains("Now that you have 100 dirt let's talk about UPGRADES."); i++) dug += game.Run("tap 0 -3");
            Assert.Contains("Now that you have 100 dirt let's talk about UPGRADES.", dug);
            game.Run(Next(2));
            game.Run("click New_UI_Contoller.showUpgradeMainScreen", "click Tutorial_Controller.upgradesTabPreReq", "click New_UI_Contoller.openUpgradesMenu");
            Assert.Contains("From this panel you can buy UPGRADES", game.Run("click Tutorial_Controller.upgradesTabPressed"));
            game.Run(Next(4));
            Assert.Contains("announceText: Tapping upgraded!", game.Run("click Upgrades.buttonDownSound 0", "click Upgrades.buttonUpSound 0", "click Tutorial_Controller.upgradePurchased"));
            game.Run(Next(2));
            Assert.Contains("PERCENTAGE UPGRADES are expensive", game.Run("click New_UI_Contoller.changeTab 1", "click Tutorial_Controller.percentageTabPressed"));
            game.Run(Next(4));
            Assert.Contains("There are SPECIAL BLOCKS", game.Run("click New_UI_Contoller.closeUpgradesMenu", "click Tutorial_Controller.upgradesPanelClose"));
            Assert.Contains("Now you know the basics of Dirt Inc!", game.Run(Next(4)));
            game.Run(Next(1));
            Tutorial_Controller tutorials = Game.Get<Tutorial_Controller>();
            Assert.True(tutorials.currentSave.mainTutorialComplete);

            // The first crate: the items tutorial, through the equipment screen to the helmet.
            for (int i = 0; i < 300 && !dug.Contains("You have found an ITEM!"); i++) dug += game.Run("tap 0 -3");
            game.Run(Next(1));
            game.Run("click New_UI_Contoller.showUpgradeMainScreen", "click Tutorial_Controller.upgradesTabPressedCrates", "click New_UI_Contoller.moveToEquipmentManager");
            Assert.Contains("Welcome to the EQUIPMENT SCREEN", game.Run("click Tutorial_Controller.cratesButtonPressed"));
            game.Run(Next(3));
            game.Run("click Item_Manager.createVisualHatItemList", "click Tutorial_Controller.helmetPressed");
            // The first listed helmet, container 0, is equipped.
            Assert.Contains("Equiped ITEMS give you passive BONUSES", game.Run("click Item_Container#0.equipThisItem"));
            game.Run(Next(8));
            Assert.True(tutorials.currentSave.cratesAndItemsTutorialComplete);

            // Enough dirt for a mine (digging it would take long): the quarry tutorial.
            Game.Get<Game_Controller>().addDirt(2000);
            Assert.Contains("the QUARRY.", game.Run("wait 1"));
            game.Run(Next(3));
            game.Run("click New_UI_Contoller.showUpgradeMainScreen", "click Tutorial_Controller.quarryUpgradeTabPressed", "click New_UI_Contoller.moveToQuarry");
            Assert.Contains("Welcome to the QUARRY menu.", game.Run("click Tutorial_Controller.quarryButtonPressed"));
            game.Run(Next(2));
            Assert.Contains("Once you have built a MINE", game.Run("click Mine_Controller.buttonDownSound 0", "click Mine_Controller.buttonUpSound 0", "click Tutorial_Controller.quarryUpgradePressed"));
            game.Run(Next(3));
            Assert.True(tutorials.currentSave.quarryTutorialComplete);

            // The research button's two listeners.
            Assert.Contains("Welcome to the RESEARCH screen", game.Run("click New_UI_Contoller.showUpgradeMainScreen", "click New_UI_Contoller.moveToResearch", "click Tutorial_Controller.startResearchTutorial"));
            game.Run(Next(3));
            Assert.True(tutorials.currentSave.researchTutorialComplete);

            // The first banner: the achievements tutorial.
            Game.Get<Game_Controller>().addDirt(10000);
            Assert.Contains("Congratulations you just earned an ACHIEVEMENT!", game.Run("wait 1"));
            game.Run(Next(2));
            game.Run("click New_UI_Contoller.showSettingsMainScreen", "click Tutorial_Controller.achievementsMenuPressed", "click New_UI_Contoller.moveToAchievements");
            Assert.Contains("Welcome to the ACHIEVEMENTS MENU", game.Run("click Tutorial_Controller.achievementButtonPressed"));
            game.Run(Next(5));
            // Escape leaves the achievements screen, which finishes that tutorial.
            game.Run("key Escape");
            Assert.True(tutorials.currentSave.achievementsTutorialComplete);

            // A contract done (ten quarry upgrades, a held button): the contracts tutorial.
            Game.Get<Game_Controller>().addDirt(1e9);
            // The upgrade button is held for a second to buy repeatedly, and releasing it brings
            // up the contract message.
            game.Run("click New_UI_Contoller.showUpgradeMainScreen", "click New_UI_Contoller.moveToQuarry", "click Mine_Controller.buttonDownSound 0", "wait 1");
            Assert.Contains("Looks like you've completed a CONTRACT", game.Run("click Mine_Controller.buttonUpSound 0", "wait 1"));
            game.Run(Next(3));
            game.Run("click New_UI_Contoller.showSettingsMainScreen", "click Tutorial_Controller.contractsMenuPressed", "click New_UI_Contoller.moveToContracts");
            Assert.Contains("Welcome to the CONTRACTS MENU", game.Run("click Tutorial_Controller.contractButtonPressed"));
            game.Run(Next(7));
            Assert.True(tutorials.currentSave.contractsTutorialComplete);

            // The generator and the energy tap, bought from the upgrades menu.
            Game.Get<Game_Controller>().addDirt(3e11);
            game.Run("click New_UI_Contoller.showUpgradeMainScreen", "click New_UI_Contoller.openUpgradesMenu", "click New_UI_Contoller.changeTab 2");
            Assert.Contains("Congratulations on building the GENERATOR.", game.Run("click Generator_Manager.buyGenerator"));
            game.Run(Next(4));
            Assert.Contains("Congratulations on building the ENERGY TAP", game.Run("click New_UI_Contoller.changeTab 3", "click Energy_Controller.upgradeEnergyTap"));
            game.Run(Next(7));
            game.Run("click New_UI_Contoller.closeUpgradesMenu", "click Tutorial_Controller.closeMenuEnergyPressed", "click New_UI_Contoller.openEnergyTab");
            Assert.Contains("At the top of this menu you can see your current ENERGY", game.Run("click Tutorial_Controller.energyTabPressed"));
            Assert.Contains("Now you know all about ENERGY", game.Run(Next(3)));
            game.Run(Next(1));
            Assert.True(tutorials.currentSave.generatorTutorialComplete);
            Assert.True(tutorials.currentSave.energyTutorialComplete);
            // No tutorial remains active once the last message is passed.
            Assert.False(tutorials.tutorialIsActive);

            // All of it was saved in DirtTutorial.dat.
            game.Run("quit");
            Engine.Clear();
            // A fresh start must read every flag back from the saved tutorial file.
            game.Start();
            game.Run("wait 10");
            Tutorial_Controller.tutorialSave loaded = Game.Get<Tutorial_Controller>().currentSave;
            Assert.True(loaded.mainTutorialComplete && loaded.cratesAndItemsTutorialComplete && loaded.quarryTutorialComplete && loaded.researchTutorialComplete
                && loaded.achievementsTutorialComplete && loaded.contractsTutorialComplete && loaded.generatorTutorialComplete && loaded.energyTutorialComplete);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void DecliningTurnsOffEverySideTutorialTheGeneratorAndEnergyToo()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Tutorial_Controller.tutorialSave declined = Game.Get<Tutorial_Controller>().currentSave;
            // Declining marks the main and all side tutorials complete at once.
            Assert.True(declined.mainTutorialComplete && declined.cratesAndItemsTutorialComplete && declined.quarryTutorialComplete && declined.researchTutorialComplete
                && declined.achievementsTutorialComplete && declined.contractsTutorialComplete && declined.generatorTutorialComplete && declined.energyTutorialComplete);
            Game.Get<Game_Controller>().addDirt(3e11);
            string bought = game.Run("click New_UI_Contoller.showUpgradeMainScreen", "click New_UI_Contoller.openUpgradesMenu", "click New_UI_Contoller.changeTab 2",
                "click Generator_Manager.buyGenerator", "click New_UI_Contoller.changeTab 3", "click Energy_Controller.upgradeEnergyTap");
            Assert.Contains("Generator Built!", bought);
            // The purchases that start the generator and energy tutorials show no tutorial message
            // text when the tutorial was declined.
            Assert.DoesNotContain("mainMessageText", bought);
            Assert.False(Game.Get<Tutorial_Controller>().tutorialIsActive);
        }
    }
}
