using System;
using System.Collections.Generic;
using System.Linq;

namespace TheThreeDragons {
	/// <summary>
	/// The score sheet of one player: a line for each set, "Mahjong" for the winner, and "Total"
	/// last, which is the sum of the points doubled once for each double.
	/// </summary>
	public class ScoreManager {
		private List<KeyValuePair<string, int>> scores = new List<KeyValuePair<string, int>>();

		/// <summary>
		/// With append false the sheet is emptied first.
		/// </summary>
		public void formScoreHashMap(PlayerSet playerSet, bool append) {
			if (!append) scores.Clear();
			int points = 0, doubles = 0;
			foreach (SimpleCombination combination in playerSet.OpenCombinations.Concat(playerSet.ClosedCombinations)) {
				string key = combination.State + " " + combination.Type + " of " + Describe(combination);
				string unique = key;
				for (int i = 2; scores.Any(entry => entry.Key == unique); i++) unique = key + " " + i;
				scores.Add(new KeyValuePair<string, int>(unique, combination.Score));
				points += combination.Score;
				doubles += combination.ScoreModifier;
			}
			if (playerSet.HasWon) {
				scores.Add(new KeyValuePair<string, int>("Mahjong", 20));
				points += 20;
			}
			scores.Add(new KeyValuePair<string, int>("Total", points * (1 << doubles)));
		}

		/// <summary>
		/// "Red Dragon", "East Wind", or the suit of a chow or set of numbers with its lowest
		/// number, such as "3 Bamboo".
		/// </summary>
		private static string Describe(SimpleCombination combination) {
			Brick brick = combination.Bricks.OrderBy(b => b is NumericBrick ? ((NumericBrick)b).Number : 0).First();
			string[] words = brick.ToString().Split(' ');
			return (words[0] == "The" ? words[1] : words[0]) + " " + words[2];
		}

		/// <summary>
		/// Keys and values alternately, joined by Separator.Inner.
		/// </summary>
		public override string ToString() {
			return string.Join(Separator.Inner, scores.Select(entry => entry.Key + Separator.Inner + entry.Value));
		}
	}
}
