/*
 * Checks the score sheet that Game.calculateScore produces after
 * CombinationManager.finalizePlayerSets groups a hand, and the per-combination rules in
 * SimpleCombination. Hands are set directly on a seat's GameBricks, and Sheet turns the one-line
 * score string into a label-to-value map for one player.
 */
using System.Collections.Generic;
using Xunit;
using static TheThreeDragons.Tests.GameSetup;

namespace TheThreeDragons.Tests
{
    public class ScoreTests
    {
        /// <summary>
        /// Entries split on the first character of Separator.Normal and fields on that of
        /// Separator.Inner; field 0 is the player and the rest are label/value pairs, so fields
        /// [Ann, A, 8, Total, 40] give A=8 and Total=40. Returns null when no entry names the
        /// player.
        /// </summary>
        private static Dictionary<string, string> Sheet(string scores, string player)
        {
            foreach (string entry in scores.Split(Separator.Normal[0]))
            {
                string[] items = entry.Split(Separator.Inner[0]);
                if (items[0] != player) continue;
                Dictionary<string, string> sheet = new Dictionary<string, string>();
                for (int i = 1; i + 1 < items.Length; i += 2) sheet.Add(items[i], items[i + 1]);
                // The last pair must be the total.
                Assert.Equal("Total", items[items.Length - 2]);
                return sheet;
            }
            return null;
        }

        [Fact]
        public void FinalizedHandIsScoredWithPointsAndDoubles()
        {
            Game game = NewGame();
            PlayerSet ann = game.getRound().GetPlayerSet("Ann");
            ann.GameBricks.Bricks = Hand("The Red Dragon", "1 of Bamboo", "5 of Dot", "2 of Character", "The Red Dragon",
                "1 of Bamboo", "5 of Dot", "3 of Character", "The Red Dragon", "1 of Bamboo", "5 of Dot", "4 of Character", "7 of Dot");

            // Thirteen tiles make three pungs, a chow and a lone 7 of Dot, so the hand is scored
            // but earns no Mahjong points.
            game.CombinationManager.finalizePlayerSets();
            Dictionary<string, string> sheet = Sheet(game.calculateScore(), "Ann");

            Assert.Equal("8", sheet["Concealed Pung of Red Dragon"]);
            Assert.Equal("8", sheet["Concealed Pung of 1 Bamboo"]);
            Assert.Equal("4", sheet["Concealed Pung of 5 Dot"]);
            Assert.Equal("0", sheet["Concealed Chow of 2 Character"]);
            Assert.False(sheet.ContainsKey("Mahjong"));
            // The sets give 8+8+4+0 = 20 points; 40 is that sum doubled once, matching the dragon
            // pung's modifier of 1 below.
            Assert.Equal("40", sheet["Total"]);
        }

        [Fact]
        public void SelfDrawnMahjongWinsTwentyMore()
        {
            Game game = NewGame();
            PlayerSet ann = game.getRound().GetPlayerSet("Ann");
            ann.GameBricks.Bricks = Hand("The Red Dragon", "1 of Bamboo", "5 of Dot", "2 of Character", "The Red Dragon", "7 of Dot",
                "1 of Bamboo", "5 of Dot", "3 of Character", "The Red Dragon", "1 of Bamboo", "5 of Dot", "4 of Character", "7 of Dot");

            // A second 7 of Dot completes the pair, so composing Out on these 14 tiles declares
            // Mahjong.
            Assert.Equal("Mahjong", game.CombinationManager.compose("Ann", "Out"));
            game.CombinationManager.finalizePlayerSets();
            Dictionary<string, string> sheet = Sheet(game.calculateScore(), "Ann");

            Assert.True(ann.HasWon);
            Assert.Equal("20", sheet["Mahjong"]);
            // The 20 for Mahjong joins the 20 from the sets, and the single double makes 80.
            Assert.Equal("80", sheet["Total"]);
        }

        [Fact]
        public void ScoreTableRules()
        {
            string e = WindDirection.East, s = WindDirection.South, pung = SimpleCombinationType.Pung, kong = SimpleCombinationType.Kong;
            string melded = CombinationState.Melded, concealed = CombinationState.Concealed;

            // A melded simple pung scores 2, a concealed terminal pung 8, a melded wind kong 16
            // and a chow nothing.
            Assert.Equal(2, SimpleCombination.getScore(s, e, pung, melded, Hand("5 of Dot", "5 of Dot", "5 of Dot")));
            Assert.Equal(8, SimpleCombination.getScore(s, e, pung, concealed, Hand("9 of Character", "9 of Character", "9 of Character")));
            Assert.Equal(16, SimpleCombination.getScore(s, e, kong, melded, Hand("The North Wind", "The North Wind", "The North Wind", "The North Wind")));
            Assert.Equal(0, SimpleCombination.getScore(s, e, SimpleCombinationType.Chow, concealed, Hand("1 of Dot", "2 of Dot", "3 of Dot")));
            // An East Wind pair scores 2 with South and East passed, and 4 when both winds are
            // East; a pair of simples scores 0.
            Assert.Equal(2, SimpleCombination.getScore(s, e, SimpleCombinationType.Pair, concealed, Hand("The East Wind", "The East Wind")));
            Assert.Equal(4, SimpleCombination.getScore(e, e, SimpleCombinationType.Pair, concealed, Hand("The East Wind", "The East Wind")));
            Assert.Equal(0, SimpleCombination.getScore(s, e, SimpleCombinationType.Pair, concealed, Hand("1 of Dot", "1 of Dot")));

            // A dragon pung gets one double, a kong of the wind passed twice gets two, simples
            // none.
            Assert.Equal(1, SimpleCombination.getScoreModifier(s, e, pung, melded, Hand("The Green Dragon", "The Green Dragon", "The Green Dragon")));
            Assert.Equal(2, SimpleCombination.getScoreModifier(e, e, kong, melded, Hand("The East Wind", "The East Wind", "The East Wind", "The East Wind")));
            Assert.Equal(0, SimpleCombination.getScoreModifier(s, e, pung, melded, Hand("1 of Dot", "1 of Dot", "1 of Dot")));

            // formAdditionalInfo names the wind matches, marks a 1 as a terminal and returns an
            // empty string for a 5.
            Assert.Equal("Own wind, Round wind", SimpleCombination.formAdditionalInfo(e, e, Hand("The East Wind")));
            Assert.Equal("Terminals", SimpleCombination.formAdditionalInfo(s, e, Hand("1 of Dot")));
            Assert.Equal("", SimpleCombination.formAdditionalInfo(s, e, Hand("5 of Dot")));
        }
    }
}
