/*
 * This test turns the sound toggle off and on through Sound.toggleChanged. For each state it
 * checks the Mute preference, the sound effects recorded on currentAS.played, the music's playing
 * state, and the mute button sprite. It then restarts to check that sound off persists.
 */
using UnityEngine;
using Xunit;

public class SoundTests
{
    [Fact]
    public void TheSoundToggleTurnsTheEffectsAndTheMusicOffAndOn()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Sound sound = Game.Get<Sound>();
            Music_Manager music = Game.Get<Music_Manager>();
            Tutorial_Message message = Game.Get<Tutorial_Message>();
            // A first start has sound on ("Mute" 1) with the toggle ticked.
            Assert.Equal(1, PlayerPrefs.GetInt("Mute"));
            Assert.True(sound.soundT.isOn && music.currentA.isPlaying);
            Assert.Contains(music.currentA.clip, new[] { music.background1, music.background2, music.background3 });
            // Cleared so only sounds from the clicks below are counted.
            sound.currentAS.played.Clear();
            game.Run("click Research_Lab_Manager.buyOfflineDigger");
            // The purchase fails at this point and plays only upgradeFail.
            Assert.Equal(new[] { sound.upgradeFail }, sound.currentAS.played);

            game.Run("click Sound.toggleChanged false", "wait 2", "click Research_Lab_Manager.buyOfflineDigger");
            Assert.Equal(0, PlayerPrefs.GetInt("Mute"));
            // Still one entry: the click made while muted added no sound.
            Assert.Single(sound.currentAS.played);
            Assert.False(music.currentA.isPlaying);
            Assert.Equal(message.muted, message.muteButton.sprite);

            game.Run("click Sound.toggleChanged true", "click Research_Lab_Manager.buyOfflineDigger");
            // Unmuted, the same failing click records a second sound.
            Assert.Equal(2, sound.currentAS.played.Count);
            Assert.True(music.currentA.isPlaying);
            Assert.Equal(message.unMuted, message.muteButton.sprite);

            // Sound off is kept: the next start is silent with the toggle unticked.
            game.Run("click Sound.toggleChanged false", "quit");
            Engine.Clear();
            game.Start();
            game.Run("wait 10");
            Assert.False(Game.Get<Music_Manager>().currentA.isPlaying || Game.Get<Sound>().soundT.isOn);
            Assert.Empty(Engine.Errors);
        }
    }
}
