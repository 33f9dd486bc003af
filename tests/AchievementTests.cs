/*
 * Runs one seeded session through the Game harness to check the Block Destroyer and Looter
 * achievements. It digs 330 times at one spot, then waits twenty single seconds and records which
 * seconds show a banner. It then checks the saved tiers, the glow flags, the crate total and two
 * description texts, and quits. Next it restores the achievement file as the first start wrote it
 * and starts again, so the load must award the tiers from the kept progress with no banner.
 * Engine.Errors must stay empty across both starts.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AchievementTests
{
    /// <summary>
    /// The total number of held items across the five lists; the assertions below compare it with
    /// crates gained.
    /// </summary>
    static int Items(Item_Manager items)
    {
        return items.hatList.Count + items.jacketList.Count + items.bootList.Count + items.gloveList.Count + items.shovelList.Count;
    }

    [Fact]
    public void DiggingEarnsTiersWithCratesAndBannersOneAfterAnotherAndALoadAwardsWhatWasMissed()
    {
        using (Game game = new Game())
        {
            // Seeds UnityEngine.Random so the rolls made while digging repeat from run to run.
            Random.generator = new System.Random(9);
            game.StartDeclined();
            New_UI_Contoller ui = Game.Get<New_UI_Contoller>();
            string file = Path.Combine(game.Folder, "DirtAchievements.dat");
            // The achievement save as the first start wrote it, before any tier was earned; it is
            // written back before the second start.
            byte[] fresh = File.ReadAllBytes(file);
            // 330 taps at the same point, enough for the first Block Destroyer tier and the first
            // Looter tier asserted below.
            string dug = game.Run(Enumerable.Repeat("tap 0 -3", 330).ToArray());
            List<int> bannerAt = new List<int>();
            // One second per wait, so each banner is logged at the second it appears; the gap
            // check below works at this one-second step.
            for (int second = 0; second < 20; second++)
            {
                string shown = game.Run("wait 1");
                if (shown.Contains("achievementBannerText: ")) bannerAt.Add(second);
                dug += "\n" + shown;
            }
            Achievement_Controller achievements = Game.Get<Achievement_Controller>();
            Item_Manager items = Game.Get<Item_Manager>();
            Assert.Equal(1, achievements.currentSave.dirtBlockAchievement);
            Assert.Contains("achievementBannerText: Tier 1 Block Destroyer!", dug);
            // A tier lights the achievements glow and the settings glow; opening the achievements puts both out.
            Assert.True(ui.achievementsGlow.enabled && ui.settingsGlow.enabled);
            game.Run("click New_UI_Contoller.moveToAchievements", "click New_UI_Contoller.endAchievementGlow");
            Assert.False(ui.achievementsGlow.enabled || ui.settingsGlow.enabled);
            // Every crate gained counts toward the Looter, whose first tier is earned with its banner.
            Assert.Equal(Items(items), achievements.currentSave.overallCrateCount);
            Assert.Equal(1, achievements.currentSave.crateCountAchievement);
            Assert.Contains("achievementBannerText: Tier 1 Looter!", dug);
            // The queued banners show one after another, each for its clip's 3 s.
            Assert.True(bannerAt.Count >= 2);
            // Pairs each banner second with the one before it: seconds 0, 3 and 6 give gaps of 3
            // and 3.
            Assert.All(bannerAt.Skip(1).Zip(bannerAt, (a, b) => a - b), gap => Assert.Equal(3, gap));

            // Tier 2 is not reached yet, so its description shows overallBlocks, with thousands
            // separators, against 1,000.
            Assert.Contains("descriptionText2: Tier 2 Block Destroyer\nMine 1,000 overall blocks\n<Color=Yellow>Progress: " + Game.Get<Game_Controller>().overallBlocks.ToString("n0") + "/1,000",
                game.Run("click Achievement_Controller.showAchievement2Description 1"));
            game.Run("tap 0 -3", "wait 1");
            // Once a tier is earned, its description shows Complete instead of a count.
            Assert.Contains("Tier 1 Looter\nCollect 5 overall crates\n<Color=Yellow>Progress: Complete",
                game.Run("click Achievement_Controller.showAchievement4Description 0"));
            game.Run("quit");
            // Counted after the quit, so it holds every item gained in the first session.
            int found = Items(items);

            // A save from before the tiers: the load awards them, with their crates and no banner.
            File.WriteAllBytes(file, fresh);
            // Engine.Clear drops the built scene, so the next start builds it again from the files
            // on disk and every Game.Get must be repeated.
            Engine.Clear();
            string loaded = game.Start() + game.Run("wait 10");
            achievements = Game.Get<Achievement_Controller>();
            Assert.Equal(1, achievements.currentSave.dirtBlockAchievement);
            // The load award adds one item per counted crate on top of the items already found:
            // found plus overallCrateCount.
            Assert.Equal(found + achievements.currentSave.overallCrateCount, Items(Game.Get<Item_Manager>()));
            Assert.DoesNotContain("achievementBannerText", loaded);
            Assert.Empty(Engine.Errors);
        }
    }
}
