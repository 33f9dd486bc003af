/*
 * Each test starts a fresh Game with the tutorial declined and drives it with taps at world
 * points, named clicks and timed waits. It checks both the text returned from each run and fields
 * read through Game.Get. Several tests set the first block's type with setType so that a dig's pay
 * is known in advance. Several tests also add dirt through addDirtNoProgress before buying
 * upgrades. Each Game sits in a using block, so it is disposed even when an assertion fails.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Digging, gnomes, the ground, boosts, lands, day and night, through the player's scene.</summary>
public class DiggingTests
{
    [Fact]
    public void ThreeTapsDigABlockAndShowTheDirt()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Game_Controller gc = Game.Get<Game_Controller>();
            // Type 0 makes the first block plain, so the dig pays exactly 1 dirt, as the texts
            // below expect.
            gc.currentGround[0].setType(0);
            // Two taps leave the block standing, so no dirt counter text appears until the third
            // tap.
            Assert.DoesNotContain("dirtCounterNew", game.Run("tap 0 -3", "tap 0 -3"));
            string dug = game.Run("tap 0 -3");
            Assert.Contains("currentAnnounceObj: +1", dug);
            Assert.Contains("dirtCounterNew: 1 Dirt", dug);
            Assert.Contains("progressBarText: 1 / 1.00b", dug);
            Assert.True(gc.currentGround[0].isHidden);
            // After the dig the character stands 0.12 to the right of the dug block, compared to
            // three decimal places.
            Assert.Equal(gc.currentGround[0].transform.position.x + 0.12f, gc.character.transform.position.x, 3);
            Assert.True(gc.dirt1.activeSelf);
            Assert.Equal(1, gc.overallBlocks);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void TapUpgradesDigABlockEveryTwoTapsThenClickModifierBlocksATap()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Game_Controller gc = Game.Get<Game_Controller>();
            game.Run("click Game_Controller.addDirtNoProgress 10000", "click Upgrades.upgradeTap true", "tap 0 -3", "tap 0 -3");
            Assert.Equal(1, gc.overallBlocks);
            // A second upgrade makes each tap dig a block: 1 + 1 = 2.
            game.Run("click Upgrades.upgradeTap true", "tap 0 -3");
            Assert.Equal(2, gc.overallBlocks);
            game.Run("click Upgrades.upgradeTap true", "click Upgrades.upgradeTap true", "click Upgrades.upgradeTap true");
            // With clickModifier at 4, one tap digs 4 blocks: 2 + 4 = 6.
            game.Run("tap 0 -3");
            Assert.Equal(4, gc.clickModifier);
            Assert.Equal(6, gc.overallBlocks);
        }
    }

    [Fact]
    public void BlocksPastMaxBlocksAreValuedAtOneBlockEach()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Game_Controller gc = Game.Get<Game_Controller>();
            // 1e40 dirt pays for a hundred tap upgrades, so one tap digs clickModifier blocks at
            // once.
            game.Run("click Game_Controller.addDirtNoProgress 1e40", "click Upgrades.upgradeTapHundred", "tap 0 -3");
            // Plain blocks pay 1 each, the odd ore a little more: the excess no longer pays 1, 2, 3, ...
            Assert.InRange(gc.overallDirt, gc.clickModifier, 1.5 * gc.clickModifier);

            // The laser's 10000 blocks, paid in 25 pulses of about 400.
            game.Run("click Laser_Drill_Effect.fireLaser");
            // The pattern accepts +400 to +599 with an optional fraction, the pay of one pulse.
            Assert.Matches(@"^\+[4-5]\d\d(\.\d+)?$", Game.Get<Laser_Drill_Effect>().laserDrillAnnounce.text);

            // A digger excess past 1000 is scaled by its own count, not by an earlier one.
            game.Run("click Upgrades.upgradeDiggerHundred", "click Upgrades.upgradeDiggerHundred");
            game.Run("click Settings_Manager.textChanged 1", "wait 1.5", "click Settings_Manager.textChanged " + (gc.autoDigAmount - 1000), "wait 1.5");
            // The announcement must read + then 6, two decimals and k.
            Assert.Matches(@"^\+6\.\d\dk$", gc.currentAnnounceObj.GetComponent<UnityEngine.UI.Text>().text);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void AFullMineLaysNewGroundAndCountsTheMine()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Game_Controller gc = Game.Get<Game_Controller>();
            // With a hundred tap upgrades, each tap digs 132 blocks: two taps reach 264.
            game.Run("click Game_Controller.addDirtNoProgress 1e40", "click Upgrades.upgradeTapHundred", "tap 0 -3", "tap 0 -3");
            Assert.Equal(264, gc.currentGroundProgress);
            Assert.Contains("Mines Completed: 1", game.Run("tap 0 -3", "click Statistics.setStatsText"));
            // The third tap reaches 396, past the 322-block mine; the 74 left over go into the new
            // ground, so block 73 is dug and block 74 is not.
            Assert.Equal(396 - 322, gc.currentGroundProgress);
            Assert.True(gc.currentGround[73].isHidden);
            Assert.False(gc.currentGround[74].isHidden);
            Assert.Equal(1, gc.fullMinesMined);
        }
    }

    [Fact]
    public void GainedDirtDropsFromAPoolOfTen()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Dirt_Dropper dropper = Game.Get<Dirt_Dropper>();
            // Ten drop objects exist from the start, all inactive until dirt is gained.
            Assert.Equal(10, dropper.dirtPool.Count);
            Assert.All(dropper.dirtPool, d => Assert.False(d.gameObject.activeSelf));
            game.Run("tap 0 -3", "tap 0 -3", "tap 0 -3", "wait 0.2");
            Assert.True(dropper.currentDrop.gameObject.activeSelf);
            // 0.2 s after the dig the drop is falling, between 4.1 and 4.9 in y.
            Assert.InRange(dropper.currentDrop.transform.position.y, 4.1f, 4.9f);
            game.Run("wait 0.5");
            // By 0.7 s it has been switched off again.
            Assert.False(dropper.currentDrop.gameObject.activeSelf);
            game.Run("tap 0 -3", "tap 0 -3", "tap 0 -3");
            // The next gain uses the pool's second object, not the first again.
            Assert.Same(dropper.dirtPool[1], dropper.currentDrop);
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void TheBoughtAutoDiggerDigsEveryAutoDigTime()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Game_Controller gc = Game.Get<Game_Controller>();
            gc.currentGround[0].setType(0);
            // 50 dirt buys one digger upgrade, which sets autoDigTime to 4 seconds.
            game.Run("click Game_Controller.addDirtNoProgress 50", "click Upgrades.upgradeDigger true");
            Assert.Equal(4, gc.autoDigTime);
            // At 3.9 s nothing is dug yet; by 4.1 s the first automatic dig has paid 1 dirt.
            Assert.DoesNotContain("dirtCounterNew", game.Run("wait 3.9"));
            Assert.Contains("dirtCounterNew: 1 Dirt", game.Run("wait 0.2"));
            game.Run("wait 4");
            Assert.Equal(2, gc.overallBlocks);
            // tapCount stays 0, so both blocks came from the digger alone.
            Assert.Equal(0, gc.tapCount);
        }
    }

    [Fact]
    public void AGnomeBlockSendsAGnomeThatWalksToThePileAndPays()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Game_Controller gc = Game.Get<Game_Controller>();
            // Type 5 makes the first block a gnome block.
            gc.currentGround[0].setType(5);
            game.Run("tap 0 -3", "tap 0 -3", "tap 0 -3", "wait 1.6");
            // The first gnome in gnomePool1 is the one sent out.
            GnomeMovement gnome = gc.gnomePool1[0];
            Assert.InRange(gnome.transform.position.x, 0.1f, 3f);
            double before = gc.dirt;
            Assert.Matches(@"currentText: \+\d", game.Run("wait 2"));
            // The pay is at least gnomeBlocks dirt.
            Assert.True(gc.dirt >= before + gc.gnomeBlocks);
            Assert.True(Game.Get<Gnome_Announce>().currentText.enabled);
            game.Run("wait 2");
            Assert.False(gnome.gameObject.activeSelf);

            // With every roll a foreman hit, the rarer ores come too: over 3 a block, where dirt and coal alone pay at most 2.
            Game.Get<Ground_Generator_Optimised>().foremanPercentage = 99;
            // Two block counts check that the higher pay holds for both.
            foreach (double blocks in new[] { 1000.0, 5000.0 })
            {
                gc.gnomeBlocks = blocks;
                // currentGroundProgress indexes the next undug block, so this is the block the
                // taps below dig.
                gc.currentGround[gc.currentGroundProgress].setType(5);
                game.Run("tap 0 -3", "tap 0 -3", "tap 0 -3", "wait 1.6");
                before = gc.dirt;
                game.Run("wait 2");
                // More than 3 dirt per gnome block, for each size.
                Assert.True(gc.dirt - before > 3 * blocks);
            }
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void TheGeneratorCountdownLightsTheDiggerAndATapOnItRunsTheBoost()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Game_Controller gc = Game.Get<Game_Controller>();
            Boost_Controller boosts = Game.Get<Boost_Controller>();
            // With a digger and a generator bought, a 20 s countdown starts: 19 s remain after one
            // second.
            game.Run("click Game_Controller.addDirtNoProgress 1e9", "click Upgrades.upgradeDigger true", "click Generator_Manager.buyGenerator");
            // A tap on the digger before the countdown ends starts no boost.
            Assert.DoesNotContain("Boost Active", game.Run("tap -6 3"));
            Assert.Contains("timeTillNext: Boost in\n19s", game.Run("wait 1"));
            Assert.Contains("timeTillNext: Boost Ready!", game.Run("wait 19"));
            // The digger's collider is on only when the boost is ready, so the tap at -6, 3 can
            // reach it.
            Assert.True(boosts.diggerCollider.enabled);
            Assert.Contains("timeTillNext: Digger\nBoost Active!", game.Run("tap -6 3"));
            double blocks = gc.overallBlocks;
            game.Run("wait 2");
            // Two seconds of the boost dig 7 to 9 blocks.
            Assert.InRange(gc.overallBlocks - blocks, 7, 9);
            Assert.True(boosts.rechargeBar.activeSelf);
            Assert.InRange(boosts.rechargeBar.transform.localScale.x, 0.2f, 0.4f);
            Assert.Contains("timeTillNext: Boost in", game.Run("wait 19.5"));
            // After the boost the collider is off again until the next Boost Ready.
            Assert.False(boosts.diggerCollider.enabled);
            Assert.Empty(Engine.Errors);
        }
    }

    [Theory]
    [InlineData("Foreman", "click Upgrades.upgradeForeman true", 1)]
    [InlineData("Refinery", "click Upgrades.upgradeRefinery true", 2)]
    [InlineData("Pile", "wait 0", 3)]
    public void EachBoostBoughtIsTheOneThatComes(string boost, string upgrade, int generatorUpgrades)
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Game_Controller gc = Game.Get<Game_Controller>();
            // Each row buys its own upgrade (the Pile row just waits 0 instead), then the
            // generator and as many generator upgrades as the row gives.
            game.Run("click Game_Controller.addDirtNoProgress 1e10", upgrade, "click Generator_Manager.buyGenerator");
            for (int i = 1; i <= generatorUpgrades; i++) game.Run("click Generator_Manager.getUpgrade" + i);
            double dirt = gc.dirt;
            // 20.1 s passes the 20-second countdown, so the boost is ready.
            game.Run("wait 20.1");
            gc.currentGround[0].setType(0);
            switch (boost)
            {
                case "Foreman":
                    Assert.Contains("Foreman\nBoost Active!", game.Run("tap -2 3"));
                    // Under the Foreman boost the plain block pays 11 or 101.
                    Assert.Matches(@"currentAnnounceObj: \+(11|101)\n", game.Run("tap 0 -3", "tap 0 -3", "tap 0 -3"));
                    game.Run("wait 10");
                    Assert.Equal(0, gc.currentSpecialBoost);
                    break;
                case "Refinery":
                    Assert.Contains("Refinery\nBoost Active!", game.Run("tap 2 3"));
                    // Under the Refinery boost the plain block pays 4.
                    Assert.Contains("currentAnnounceObj: +4", game.Run("tap 0 -3", "tap 0 -3", "tap 0 -3"));
                    game.Run("wait 20");
                    // Twenty seconds later doubleDirt is off again.
                    Assert.False(gc.doubleDirt);
                    break;
                case "Pile":
                    Assert.Equal("+1% Dirt!", Game.Get<Boost_Controller>().timeTillNext.text);
                    // The Pile boost needs no tap and adds 1%: 1,000 dirt becomes 1,010, allowing
                    // an error of a millionth of the starting dirt.
                    Assert.Equal(dirt * 1.01, gc.dirt, dirt * 1e-6);
                    break;
            }
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void LifetimeDirtPastEachLandsMarkShowsTheNewspaperAndMovesOn()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Game_Controller gc = Game.Get<Game_Controller>();
            Dirt_Dropper dropper = Game.Get<Dirt_Dropper>();
            // 1e9 lifetime dirt passes the first land's mark, and a second later its headline
            // shows.
            Assert.Contains("underwaterText: World Powers Fight for Undersea Minerals!", game.Run("click Game_Controller.addDirt 1e9", "wait 1"));
            game.Run("wait 5");
            Assert.Equal(1, gc.currentLand);
            // With landDirtModifier at 0.5, the plain block below announces +1.5 rather than +1.
            Assert.Equal(0.5f, gc.landDirtModifier);
            Change_Block_Events block = gc.currentGround[0];
            Assert.Same(block.underwaterDirt, block.GetComponent<SpriteRenderer>().sprite);
            // Each pooled drop changes its sprite along with the blocks.
            Assert.All(dropper.dirtPool, d => Assert.Same(dropper.underwaterDirt, d.currentDTD.dirtRenderer.sprite));
            block.setType(0);
            Assert.Contains("currentAnnounceObj: +1.5", game.Run("tap 0 -3", "tap 0 -3", "tap 0 -3"));

            Assert.Contains("moonText: Minerals Found On the Moon!", game.Run("click Game_Controller.addDirt 1e15", "wait 1"));
            game.Run("wait 5");
            Assert.Same(block.moonDirt, block.GetComponent<SpriteRenderer>().sprite);
            Assert.All(dropper.dirtPool, d => Assert.Same(dropper.moonDirt, d.currentDTD.dirtRenderer.sprite));
            Assert.Contains("sunText: World Demand for Sun Minerals at all Time High!", game.Run("click Game_Controller.addDirt 1e21", "wait 1"));
            game.Run("wait 5");
            Assert.Same(block.sunDirt, block.GetComponent<SpriteRenderer>().sprite);
            Assert.Contains("dimensionText: Portal Opened to Dirt Dimension", game.Run("click Game_Controller.addDirt 1e27", "wait 1"));
            // The dimension step gets 8 seconds, not 5, before its checks.
            game.Run("wait 8");
            Assert.Equal(4, gc.currentLand);
            Assert.Equal(2f, gc.landDirtModifier);
            // Land 4 sets landDirtModifier to 2 and gives the block its base sprite again.
            Assert.Same(block.baseDirtBlock, block.GetComponent<SpriteRenderer>().sprite);
            Assert.False(Game.Get<Transition_Controller>().doingTransisition);
            // The newspaper animator's Position is back at 0.
            Assert.Equal(0, Game.Get<Dimension_Transition>().newspaperAnimator.GetInteger("Position"));
            Assert.Empty(Engine.Errors);
        }
    }

    [Fact]
    public void DayAndNightTakeSixtySecondsEachAndADayEndCountsACycle()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Day_Night dayNight = Game.Get<Day_Night>();
            // At 40 s it is still day.
            game.Run("wait 40");
            Assert.False(dayNight.nightSky.activeSelf);
            // By 45 s night has begun and the first cycle has been counted.
            Assert.Contains("Day Cycles: 1", game.Run("wait 5", "click Statistics.setStatsText"));
            Assert.True(dayNight.nightSky.activeSelf);
            Assert.True(dayNight.moon.activeSelf);
            // 57 more seconds leave it night; 3 more bring back the sun.
            game.Run("wait 57");
            Assert.True(dayNight.nightSky.activeSelf);
            game.Run("wait 3");
            Assert.False(dayNight.nightSky.activeSelf);
            Assert.True(dayNight.sun.activeSelf);
            Assert.Equal(1, Game.Get<Game_Controller>().dayCycles);

            // A day and night contract counts the full day and night once.
            Contract_Controller contracts = Game.Get<Contract_Controller>();
            // A day-cycle contract with maxProgress 10 is put in place directly.
            contracts.contract1 = new Contract_Controller.contract { maxProgress = 10, reward = 2, cT = Contract_Controller.contractType.play_Day_Cycles };
            // 125 s add one counted cycle: dayCycles goes from 1 to 2 and the contract's progress
            // to 1.
            game.Run("wait 125");
            Assert.Equal(2, Game.Get<Game_Controller>().dayCycles);
            Assert.Equal(1, contracts.contract1.progress);
        }
    }

    [Fact]
    public void ResearchedTapStreaksRaiseTheMultiplierUntilATapIsMissed()
    {
        using (Game game = new Game())
        {
            game.StartDeclined();
            Game_Controller gc = Game.Get<Game_Controller>();
            // 1e13 dirt pays for the first tap-multiplier research.
            game.Run("click Game_Controller.addDirtNoProgress 1e13", "click Research_Lab_Manager.buyTapMultiplierFirst");
            // Each pair of taps one second apart raises the shown multiplier by 0.2: 1.2x, then
            // 1.4x.
            Assert.Contains("multiplierText: Multiplier 1.2x", game.Run("tap 0 -3", "wait 1", "tap 0 -3", "wait 1"));
            Assert.Contains("multiplierText: Multiplier 1.4x", game.Run("tap 0 -3", "wait 1", "tap 0 -3"));
            Assert.True(gc.multiplierText.enabled);
            // 1.3 s without a tap breaks the streak: the text hides and tapMultiplierValue returns
            // to 0.
            game.Run("wait 1.3");
            Assert.False(gc.multiplierText.enabled);
            Assert.Equal(0, gc.tapMultiplierValue);
        }
    }
}
