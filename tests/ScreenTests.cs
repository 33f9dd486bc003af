/*
 * This test walks New_UI_Contoller through its side tab, upgrades pages, settings groups, energy
 * tab and screens using click and key commands. After each step it checks canvas enabled flags,
 * canvas-group alphas, shown texts, and the currentMenu and currentScreen values. Escape steps
 * back one level at a time, and on the main screen it quits the game, which is checked through
 * Engine.QuitCalled.
 */
using UnityEngine;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void TabsMenusSettingsPagesAndScreensOpenAndTheBackKeyStepsOut()
    {
        using (Game game = new Game())
        {
            // QuitCalled is static, so it is reset here and the last assertions see only this
            // test's quit.
            Engine.QuitCalled = false;
            game.StartDeclined();
            New_UI_Contoller ui = Game.Get<New_UI_Contoller>();
            // The side tab folds back on a tap outside it.
            game.Run("click New_UI_Contoller.showUpgradeMainScreen");
            // The tab's canvas group shows at alpha 1 and hides at alpha 0.
            Assert.Equal(1, ui.upgradesButtonsGroup.alpha);
            game.Run("tap 0 -3");
            Assert.Equal(0, ui.upgradesButtonsGroup.alpha);
            Assert.Equal(New_UI_Contoller.activeMenu.none, ui.currentMenu);

            // The upgrades menu and its pages: no generator yet (page 5), no energy tap (page 4).
            game.Run("click New_UI_Contoller.showUpgradeMainScreen", "click New_UI_Contoller.openUpgradesMenu");
            Assert.True(ui.upgradeCanvasPage1.enabled && ui.allU.alpha == 1);
            // Tab index and page number differ: index 2 opens page 5 and index 3 opens page 4.
            game.Run("click New_UI_Contoller.changeTab 1");
            Assert.True(ui.upgradeCanvasPage2.enabled && !ui.upgradeCanvasPage1.enabled);
            game.Run("click New_UI_Contoller.changeTab 2");
            Assert.True(ui.upgradeCanvasPage5.enabled && !ui.upgradeCanvasPage2.enabled);
            game.Run("click New_UI_Contoller.changeTab 3");
            Assert.True(ui.upgradeCanvasPage4.enabled && !ui.upgradeCanvasPage5.enabled);
            game.Run("key Escape");
            Assert.True(ui.allU.alpha == 0 && ui.currentMenu == New_UI_Contoller.activeMenu.none);

            // The settings groups with the hint and number-name pages; the close button steps back.
            Assert.StartsWith("Basics", ui.hintsText.text);
            Assert.StartsWith("m = Million", ui.valuesText.text);
            Assert.Contains("closeButtonText: Close", game.Run("click New_UI_Contoller.showSettingsMainScreen", "click New_UI_Contoller.openSettingsMenu"));
            // Group 12 is the hints group, and opening a group turns the close button into Back.
            Assert.Contains("closeButtonText: Back", game.Run("click New_UI_Contoller.openGroup 12"));
            Assert.Contains("hintsText: Items", game.Run("click New_UI_Contoller.hintsNext"));
            Assert.Contains("hintsText: Prestige", game.Run("click New_UI_Contoller.hintsNext"));
            // Escape leaves the hints group for the options canvas and resets the hints to their
            // first page.
            string back = game.Run("key Escape");
            Assert.Contains("hintsText: Basics", back);
            Assert.Contains("closeButtonText: Close", back);
            Assert.True(ui.SettingsSubOptionsCanvas.enabled && !ui.SettingsSubHintsCanvas.enabled);
            // Groups 1 and 2 are opened in turn before the values page is paged forward.
            Assert.Contains("valuesText: qv = Quadrillion", game.Run("click New_UI_Contoller.openGroup 1", "click New_UI_Contoller.openGroup 2", "click New_UI_Contoller.valuesNext"));
            // closeSettingsMenu(false) steps back one level and resets the values page to its
            // start.
            Assert.Contains("valuesText: m = Million", game.Run("click New_UI_Contoller.closeSettingsMenu false"));
            Assert.True(ui.SettingsSubGameSettingsCanvas.enabled);
            // Two more steps back are needed before the settings canvas closes and no menu is
            // active.
            game.Run("click New_UI_Contoller.closeSettingsMenu false", "click New_UI_Contoller.closeSettingsMenu false");
            Assert.True(!ui.settingsMainCanvas.enabled && ui.currentMenu == New_UI_Contoller.activeMenu.none);

            // The energy tab opens and the back key closes it.
            game.Run("click New_UI_Contoller.openEnergyTab");
            Assert.Equal(1, ui.energySub.alpha);
            game.Run("key Escape");
            Assert.True(ui.energySub.alpha == 0 && ui.currentMenu == New_UI_Contoller.activeMenu.none);

            // Each screen shows its canvas alone, its home button leads back to the main screen.
            Canvas[] canvases = { ui.quarryCanvas, ui.researchCanvas, ui.skinsCanvas, ui.achievementCanvas, ui.itemScrollerCanvas, ui.itemEquipCanvas };
            string[] screens = { "Quarry", "Research", "Skins", "Achievements", "ItemScroller", "EquipmentManager" };
            // Each screen in turn must leave exactly its own canvas enabled.
            for (int i = 0; i < screens.Length; i++)
            {
                game.Run("click New_UI_Contoller.moveTo" + screens[i]);
                Assert.All(canvases, c => Assert.Equal(c == canvases[i], c.enabled));
            }
            // Contracts is checked apart because its canvas is not in the list above.
            game.Run("click New_UI_Contoller.moveToContracts");
            Assert.True(ui.contractCanvas.enabled && !ui.itemEquipCanvas.enabled);
            Assert.Equal(New_UI_Contoller.activeScreen.contracts, ui.currentScreen);
            // Off the main screen the home button reads "Main Screen", and on it "Upgrades".
            Assert.Equal("Main Screen", ui.homeButtonText.text);
            // Back to the main screen, then the back key on it quits.
            Assert.Contains("homeButtonText: Upgrades", game.Run("key Escape"));
            Assert.Equal(New_UI_Contoller.activeScreen.main, ui.currentScreen);
            Assert.False(Engine.QuitCalled);
            game.Run("key Escape");
            Assert.True(Engine.QuitCalled);
            Assert.Empty(Engine.Errors);
        }
    }
}
