/*
 * Checks contracts from start to save. A fresh start shows contract texts and three re-rolls. A
 * hand-written DirtContracts.dat then sets three contracts and one re-roll. Taps, an upgrade
 * purchase and waited time each advance their own contract. A claimed contract pays items, is
 * replaced and adds a re-roll, and re-rolls stop at zero. A last start checks that the re-roll
 * count and the kept contract come back from the save.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ContractTests
{
    [Fact]
    public void ContractsProgressFromPlayAndAreClaimedReRolledAndSaved()
    {
        using (Game game = new Game())
        {
            UnityEngine.Random.generator = new System.Random(6);
            string fresh = game.StartDeclined();
            Assert.Matches("contract1Text: .+\n", fresh);
            Assert.Matches("contract3Text: .+\n", fresh);
            Assert.Contains("rerollCountText: Contract re-rolls remaining 3/3", fresh);

            // A save holding three contracts: tap 3 times, buy 5 main upgrades, work 10 day cycles; one re-roll left.
            game.Run("quit");
            // Read by their maxProgress of 3, 5 and 10, c1, c2 and c3 match the taps, the upgrades
            // and the day cycles counted below.
            File.WriteAllText(Path.Combine(game.Folder, "DirtContracts.dat"), "{\"c1\":{\"progress\":0,\"maxProgress\":3,\"reward\":2,\"cT\":7},"
                + "\"c2\":{\"progress\":0,\"maxProgress\":5,\"reward\":2,\"cT\":1},\"c3\":{\"progress\":0,\"maxProgress\":10,\"reward\":2,\"cT\":5},\"reRolls\":1,\"energyBlockVar\":0}");
            Engine.Clear();
            Assert.Contains("Progress: 0/3", game.Start() + game.Run("wait 10"));
            // An unfinished contract's claim control is not shown, so the click is refused.
            Assert.StartsWith("not shown", game.Run("click Contract_Controller.completeContract1"));
            // Four taps still read 3/3, because progress stops at maxProgress.
            Assert.Contains("Progress: 3/3", game.Run("tap 0 -3", "tap 0 -3", "tap 0 -3", "tap 0 -3"));
            Game.Get<Game_Controller>().dirt = 1000;
            // The press and release on upgrade 0 count as one bought upgrade: 1/5.
            Assert.Contains("Progress: 1/5", game.Run("click Upgrades.buttonDownSound 0", "click Upgrades.buttonUpSound 0"));
            // Sixty seconds of play count one day cycle toward the third contract.
            Assert.Contains("Progress: 1/10", game.Run("wait 60"));

            Item_Manager im = Game.Get<Item_Manager>();
            int items = im.hatList.Count + im.jacketList.Count + im.bootList.Count + im.gloveList.Count + im.shovelList.Count;
            string claimed = game.Run("click Contract_Controller.completeContract1", "wait 2");
            Assert.Contains("announceText: Contract Complete!", claimed);
            // Claiming adds a re-roll: the saved 1 becomes 2.
            Assert.Contains("rerollCountText: Contract re-rolls remaining 2/3", claimed);
            // At least the reward of 2 items must arrive; a larger total is also accepted.
            Assert.True(im.hatList.Count + im.jacketList.Count + im.bootList.Count + im.gloveList.Count + im.shovelList.Count >= items + 2);
            Assert.DoesNotContain("Progress: 3/3", Game.Get<Contract_Controller>().contract1Text.text);

            // Two re-rolls spend both: 2 - 2 = 0.
            Assert.Contains("remaining 0/3", game.Run("click Contract_Controller.reRollContract2", "click Contract_Controller.reRollContract3"));
            Contract_Controller.contract kept = Game.Get<Contract_Controller>().contract3;
            // With no re-rolls left the request is refused: no Re-rolled text appears and
            // contract3 keeps its value.
            Assert.DoesNotContain("Re-rolled", game.Run("wait 3", "click Contract_Controller.reRollContract3", "wait 2"));
            Assert.Equal(kept, Game.Get<Contract_Controller>().contract3);

            Engine.Clear();
            game.Start();
            // The spent re-rolls and the kept contract come back from the save.
            Assert.Equal(0, Game.Get<Contract_Controller>().currentSave.reRolls);
            Assert.Equal(kept, Game.Get<Contract_Controller>().contract3);
            Assert.Empty(Engine.Errors);
        }
    }
}
