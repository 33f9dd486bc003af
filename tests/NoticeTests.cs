using UnityEngine;
using Xunit;

public class NoticeTests
{
    [Fact]
    public void NoticesShowOneAfterAnotherTheStripDropsARepeatAndThePlusTextFades()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            // The modal queue waits while the upgrades menu is open, then shows one notice at a time.
            Notification_Panel notices = Game.Get<Notification_Panel>();
            game.Run("click New_UI_Contoller.showUpgradeMainScreen", "click New_UI_Contoller.openUpgradesMenu");
            notices.addTextToQueue("First notice", 1);
            notices.addTextToQueue("Second notice", 2);
            Assert.DoesNotContain("currentNT", game.Run("wait 1"));
            Assert.Contains("currentNT: First notice", game.Run("click New_UI_Contoller.closeUpgradesMenu", "wait 1"));
            Assert.True(notices.fadedBlack.activeSelf);
            Assert.DoesNotContain("currentNT", game.Run("wait 3"));
            Assert.Contains("currentNT: Second notice", game.Run("click Notification_Panel.closeNotify", "wait 1.5"));
            game.Run("click Notification_Panel.closeNotify", "wait 1.5");
            Assert.Empty(notices.notificationQueue);
            Assert.False(notices.fadedBlack.activeSelf);

            // The announcement strip: each message for about 1.2 s; a repeat of the last queued is dropped.
            Assert.Contains("announceText: Contract Re-rolled!", game.Run("click Contract_Controller.reRollContract1"));
            string failed = game.Run("click Research_Lab_Manager.buyOfflineDigger", "click Research_Lab_Manager.buyOfflineDigger");
            Assert.DoesNotContain("announceText", failed);
            Assert.Equal(new[] { "Contract Re-rolled!", "Not enough dirt!" }, Game.Get<Announcement_Panel>().announceQueue);
            Assert.Contains("announceText: Not enough dirt!", game.Run("wait 1.5"));

            // The floating "+N" of a dug block grows, fades and hides.
            Assert.Contains("currentAnnounceObj: +1", game.Run("tap 0 -3", "tap 0 -3", "tap 0 -3"));
            GameObject plus = Game.Get<Game_Controller>().currentAnnounceObj;
            Assert.True(plus.activeSelf);
            game.Run("wait 1.5");
            Assert.False(plus.activeSelf);

            // A double press of the close takes only the notice on show; a press with none on show does nothing.
            notices.addTextToQueue("Third notice", 0);
            notices.addTextToQueue("Fourth notice", 0);
            game.Run("wait 1");
            Assert.Contains("currentNT: Fourth notice", game.Run("click Notification_Panel.closeNotify", "click Notification_Panel.closeNotify", "wait 1.5"));
            Assert.Equal("Fourth notice", Assert.Single(notices.notificationQueue).notifyText);
            game.Run("click Notification_Panel.closeNotify", "click Notification_Panel.closeNotify", "wait 1.5", "click Notification_Panel.closeNotify", "wait 1.5");
            Assert.Empty(notices.notificationQueue);
            Assert.Empty(Engine.Errors);
        }
    }
}
