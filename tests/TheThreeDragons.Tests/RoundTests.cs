/*
 * Drives a Round built by GameSetup.NewGame directly, with no network or windows, through the
 * deal, the first draw, discards, claims and an empty wall. Each test calls ChangeTurn once before
 * anything else, because the hands hold 13 tiles each until that first call gives the opening
 * player the fourteenth. The discard and claim tests then go through SetActiveBrick and
 * game.CombinationManager.compose, with check_turn supplying each answering seat's turn state.
 */
using System.Collections.Generic;
using Xunit;
using static TheThreeDragons.Tests.GameSetup;

namespace TheThreeDragons.Tests
{
    public class RoundTests
    {
        [Fact]
        public void DealGivesThirteenEachAndEastDrawsTheFourteenth()
        {
            Game game = NewGame();
            Round round = game.getRound();
            foreach (PlayerSet ps in round.PlayerSets) Assert.Equal(13, ps.GameBricks.Bricks.Count);
            round.ChangeTurn();
            Assert.Equal("Ann", round.CurrentPlayer);
            Assert.Equal(14, round.GetPlayerSet("Ann").GameBricks.Bricks.Count);
            // Four hands of 13 plus the one drawn tile leave 83 in the wall, so 136 tiles are in
            // play in all.
            Assert.Equal(83, round.Wall.Bricks.Count);
        }

        [Fact]
        public void DiscardIsRefusedOffTurnForAForeignTileAndWhileOneWaits()
        {
            Game game = NewGame();
            Round round = game.getRound();
            round.ChangeTurn();
            Brick own = round.GetPlayerSet("Ann").GameBricks.Bricks[0];
            Brick foreign = round.GetPlayerSet("Bob").GameBricks.Bricks[0];

            // Refused off turn, then refused for a tile Ann does not hold; only her own tile is
            // accepted, and that same instance moves into the active slot.
            Assert.False(round.SetActiveBrick("Bob", foreign.ToString()));
            Assert.False(round.SetActiveBrick("Ann", foreign.ToString()));
            Assert.True(round.SetActiveBrick("Ann", own.ToString()));
            Assert.Same(own, round.ActiveBrick.Brick);
            Assert.DoesNotContain(own, round.GetPlayerSet("Ann").GameBricks.Bricks);
            // A second discard while the first still waits for answers is refused.
            Assert.False(round.SetActiveBrick("Ann", round.GetPlayerSet("Ann").GameBricks.Bricks[0].ToString()));
        }

        [Fact]
        public void PungClaimMovesTheTilesAndPassesTheTurnToTheClaimer()
        {
            Game game = NewGame();
            Round round = game.getRound();
            round.ChangeTurn();
            Brick discard = round.GetPlayerSet("Ann").GameBricks.Bricks[13];
            List<Brick> cid = round.GetPlayerSet("Cid").GameBricks.Bricks;
            // Cid gets two copies of the discarded kind; a fresh ID keeps each distinct from the
            // discard and from the other.
            cid[0] = Brick.Parse(discard.ToString()); cid[0].ID = System.Guid.NewGuid();
            cid[1] = Brick.Parse(discard.ToString()); cid[1].ID = System.Guid.NewGuid();
            Assert.True(round.SetActiveBrick("Ann", discard.ToString()));

            CombinationManager cm = game.CombinationManager;
            // compose answers Wait until all three other seats have replied, and the claim is
            // settled on the last reply.
            Assert.Equal("Wait", cm.compose("Bob", "Cancel", Brick.Parse(discard.ToString()), round.check_turn("Bob")));
            Assert.Equal("Wait", cm.compose("Cid", SimpleCombinationType.Pung, Brick.Parse(discard.ToString()), round.check_turn("Cid")));
            string result = cm.compose("Dan", "Cancel", Brick.Parse(discard.ToString()), round.check_turn("Dan"));

            Assert.StartsWith("Cid" + Separator.Normal + Separator.Remove, result);
            Assert.Equal("Cid", round.CurrentPlayer);
            // 13 tiles less the two that join the discard in the open pung leave 11.
            Assert.Equal(11, round.GetPlayerSet("Cid").GameBricks.Bricks.Count);
            Assert.Equal(3, round.GetPlayerSet("Cid").OpenCombinations[0].Bricks.Count);
            Assert.Null(round.ActiveBrick.Brick);
            // A name with no seat comes after nobody.
            Assert.Null(RollController.getInstance().getPlayerSequence("Eve", Names));
        }

        [Fact]
        public void NobodyClaimingPassesTheTurnOnAndTheNextPlayerDraws()
        {
            Game game = NewGame();
            Round round = game.getRound();
            round.ChangeTurn();
            Brick discard = round.GetPlayerSet("Ann").GameBricks.Bricks[13];
            round.SetActiveBrick("Ann", discard.ToString());

            CombinationManager cm = game.CombinationManager;
            cm.compose("Bob", "Cancel", discard, round.check_turn("Bob"));
            cm.compose("Cid", "Cancel", discard, round.check_turn("Cid"));
            // With three cancels the answer is NoCombs, the turn passes to the seat after Ann, and
            // that seat draws one tile from the 83.
            Assert.Equal("NoCombs", cm.compose("Dan", "Cancel", discard, round.check_turn("Dan")));
            Assert.Equal("Bob", round.CurrentPlayer);
            Assert.Equal(14, round.GetPlayerSet("Bob").GameBricks.Bricks.Count);
            Assert.Equal(82, round.Wall.Bricks.Count);
        }

        [Fact]
        public void AnEmptyWallRaisesEndOfWallAndNobodyDraws()
        {
            Game game = NewGame();
            Round round = game.getRound();
            round.ChangeTurn();
            round.Wall.Bricks.Clear();
            bool ended = false;
            // The handler is attached after the wall is emptied but before the turn change that
            // finds it empty.
            round.EndOfWall += () => ended = true;
            round.ChangeTurn();
            Assert.True(ended);
            // Bob stays at 13 because no tile is drawn from an empty wall.
            Assert.Equal(13, round.GetPlayerSet("Bob").GameBricks.Bricks.Count);
        }
    }
}
