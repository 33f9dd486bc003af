/*
 * Follows a first start through the start animation to the EULA screen, where Continue is refused
 * until the privacy toggle is ticked. It then checks the two links opened and the PlayerPrefs that
 * acceptance writes. A second start skips the EULA, but its policy panel needs a tick before it
 * accepts. Links are read from Engine.OpenedUrls, which Application.OpenURL fills, so the list is
 * cleared first. PlayerPrefs outlive Engine.Clear because SetInt writes them to PlayerPrefs.json
 * in the data folder.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void TheStartAnimationLeadsToTheEulaWhichWaitsForItsTickAndTheNextStartSkipsIt()
    {
        using (Game game = new Game())
        {
            Engine.OpenedUrls.Clear();
            game.Start();
            Credits credits = Game.Get<Credits>();
            Start_Animation start = Game.Get<Start_Animation>();
            Assert.False(credits.EULAMessage.activeSelf);
            game.Run("wait 1");
            Assert.True(start.character.gameObject.activeSelf);
            // After one second some of the 48 dirt children are already hidden, so the animation
            // is under way; after three more seconds all are hidden.
            Assert.Contains(Enumerable.Range(0, 48), i => !start.startDirtObject.GetChild(i).gameObject.activeSelf);
            game.Run("wait 3");
            Assert.All(Enumerable.Range(0, 48), i => Assert.False(start.startDirtObject.GetChild(i).gameObject.activeSelf));
            Assert.False(start.character.gameObject.activeSelf);
            Assert.True(credits.EULAMessage.activeSelf);

            // Continuing without the tick is refused; the game keeps waiting on the EULA.
            Assert.Equal("not interactable: Credits.EULAContinueButton", game.Run("click Credits.continueFromEULAScreen"));
            game.Run("click Credits.openWebpage", "click Credits.openEULA");
            Assert.Equal(new[] { "http://studio.example/?page_id=127", "http://studio.example/dirt-inc-eula/" }, Engine.OpenedUrls);
            // Ticking and then unticking must leave the button disabled again, and five more
            // seconds show no main message, so the game is still waiting.
            game.Run("click Credits.EULAPrivacyToggleValueChanged true", "click Credits.EULAPrivacyToggleValueChanged false");
            Assert.False(credits.EULAContinueButton.interactable);
            Assert.DoesNotContain("mainMessageText", game.Run("wait 5"));
            Assert.Contains("Would you like to play with the tutorial on?",
                game.Run("click Credits.EULAPrivacyToggleValueChanged true", "click Credits.continueFromEULAScreen", "wait 1"));
            Assert.False(credits.EULAMessage.activeSelf);
            // Acceptance stores EULA as 1 and Policy as 2; the second start below shows no EULA.
            Assert.True(PlayerPrefs.GetInt("EULA") == 1 && PlayerPrefs.GetInt("Policy") == 2);
            Assert.False(credits.privacyPolicy);
            game.Run("quit");

            // The next start shows no EULA. Its policy panel takes a tick before it accepts.
            Engine.Clear();
            game.Start();
            credits = Game.Get<Credits>();
            Sound sound = Game.Get<Sound>();
            // Accepting before the tick plays the upgrade fail sound and leaves the panel open.
            game.Run("wait 1", "click Credits.acceptPolicy");
            Assert.True(credits.privacyPolicy.activeSelf);
            Assert.Equal(sound.upgradeFail, sound.currentAS.played.Last());
            // Ticking confirm and then accepting turns the continue sprite green and hides both
            // the panel and the darkening.
            game.Run("click Credits.confirm true", "click Credits.acceptPolicy");
            Assert.Equal(credits.continueGreen, credits.continueButton.sprite);
            Assert.False(credits.privacyPolicy.activeSelf || credits.darkenPanel.activeSelf);
            Assert.Contains("Would you like to play with the tutorial on?", game.Run("wait 9"));
            Assert.False(credits.EULAMessage.activeSelf);
            Assert.Empty(Engine.Errors);
        }
    }
}
