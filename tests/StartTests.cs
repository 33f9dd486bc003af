/*
 * This test follows a first start from the EULA screen through the tutorial prompt to a few taps
 * of digging. It then quits and restarts to check that the dirt and the tutorial's completion come
 * back from the saved files without the prompt.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void FreshStartWaitsOnTheEulaThenDigsAndLoadsWhatQuitSaved()
    {
        using (Game game = new Game())
        {
            game.Start();
            game.Run("wait 10");
            Assert.True(Game.Get<Credits>().EULAMessage.activeSelf);
            // Continue is not interactable until the privacy toggle is ticked.
            Assert.StartsWith("not interactable", game.Run("click Credits.continueFromEULAScreen"));
            Assert.Contains("Would you like to play with the tutorial on?",
                game.Run("click Credits.EULAPrivacyToggleValueChanged true", "click Credits.continueFromEULAScreen", "wait 3"));
            // Option 2 is the tutorial choice that TutorialTests does not take. The message is
            // then closed.
            game.Run("click Tutorial_Message.option2Clicked", "click Tutorial_Message.buttonClicked", "wait 3");
            // Six taps give the 2 dirt that both starts must show.
            string dug = game.Run("tap 0 -3", "tap 0 -3", "tap 0 -3", "tap 0 -3", "tap 0 -3", "tap 0 -3");
            Assert.Contains("dirtCounterNew: 2 Dirt", dug);
            game.Run("quit");
            Assert.Empty(Engine.Errors);
            Assert.True(File.Exists(Path.Combine(game.Folder, "DirtTwoData.dat")));

            Engine.Clear();
            string second = game.Start() + game.Run("wait 10");
            Assert.Contains("dirtCounterNew: 2 Dirt", second);
            // The prompt is asked only once; a loaded save skips it.
            Assert.DoesNotContain("Would you like to play with the tutorial on?", second);
            Assert.True(Game.Get<Tutorial_Controller>().currentSave.mainTutorialComplete);
            Assert.Empty(Engine.Errors);
        }
    }
}
