using System.Collections.Generic;

namespace TheThreeDragons {
	/// <summary>
	/// One set (chow, pung, kong or pair) with its points and doubles, scored by the classic table.
	/// </summary>
	public class SimpleCombination : BrickCombination {
		private string type;
		private string state;
		private int score;
		private int scoreModifier;
		private string additionalInfo = "";

		public SimpleCombination(List<Brick> _bricks, string _type, string _state, int _score, int _scoreModifier)
			: base(_bricks) {
			type = _type; state = _state; score = _score; scoreModifier = _scoreModifier;
		}

		public string Type {
			get {
				return type;
			}
		}

		public string State {
			get {
				return state;
			}
		}

		public int Score {
			get {
				return score;
			}
		}

		public int ScoreModifier {
			get {
				return scoreModifier;
			}
		}

		public string AdditionalInfo {
			get {
				return additionalInfo;
			}
			set {
				additionalInfo = value;
			}
		}

		/// <summary>
		/// A pung of simples is 2 melded and 4 concealed, double that for terminals and honours; a
		/// kong is four times the pung. A pair of dragons, own wind or round wind is 2 (4 when both
		/// winds); a chow is 0.
		/// </summary>
		public static int getScore(string roundWind, string playerWind, string type, string state, List<Brick> bricks) {
			Brick brick = bricks[0];
			if (type == SimpleCombinationType.Pair) {
				if (brick is DragonBrick) return 2;
				return 2 * WindMatches(roundWind, playerWind, brick);
			}
			if (type != SimpleCombinationType.Pung && type != SimpleCombinationType.Kong) return 0;
			int points = state == CombinationState.Concealed ? 4 : 2;
			if (!(brick is NumericBrick) || ((NumericBrick)brick).IsTerminal) points *= 2;
			if (type == SimpleCombinationType.Kong) points *= 4;
			return points;
		}

		/// <summary>
		/// Doubles of a pung or kong: one for dragons, one for the player's own wind and one for
		/// the round wind.
		/// </summary>
		public static int getScoreModifier(string roundWind, string playerWind, string type, string state, List<Brick> bricks) {
			if (type != SimpleCombinationType.Pung && type != SimpleCombinationType.Kong) return 0;
			Brick brick = bricks[0];
			if (brick is DragonBrick) return 1;
			return WindMatches(roundWind, playerWind, brick);
		}

		/// <summary>
		/// How many of the player's own wind and the round wind a wind tile is: 0, 1 or 2.
		/// </summary>
		private static int WindMatches(string roundWind, string playerWind, Brick brick) {
			if (!(brick is WindBrick)) return 0;
			string direction = ((WindBrick)brick).Direction;
			return (direction == playerWind ? 1 : 0) + (direction == roundWind ? 1 : 0);
		}

		/// <summary>
		/// Says what makes the set worth more: "Dragons", "Own wind", "Round wind" or "Terminals";
		/// empty where nothing does.
		/// </summary>
		public static string formAdditionalInfo(string roundWind, string playerWind, List<Brick> bricks) {
			Brick brick = bricks[0];
			List<string> info = new List<string>();
			if (brick is DragonBrick) info.Add("Dragons");
			if (brick is WindBrick && ((WindBrick)brick).Direction == playerWind) info.Add("Own wind");
			if (brick is WindBrick && ((WindBrick)brick).Direction == roundWind) info.Add("Round wind");
			if (brick is NumericBrick && ((NumericBrick)brick).IsTerminal) info.Add("Terminals");
			return string.Join(", ", info);
		}
	}
}
