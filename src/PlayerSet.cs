using System.Collections.Generic;

namespace TheThreeDragons {
	/// <summary>
	/// One player's tiles in a round: the concealed hand (GameBricks) and the sets formed from it.
	/// </summary>
	public class PlayerSet {
		private string playerName;
		private string wind;
		private BrickCombination gameBricks = new BrickCombination(new List<Brick>());
		private List<SimpleCombination> openCombinations = new List<SimpleCombination>();
		private List<SimpleCombination> closedCombinations = new List<SimpleCombination>();
		private bool hasWon = false;

		public PlayerSet(string _name, string _wind) {
			playerName = _name; wind = _wind;
		}

		/// <summary>
		/// The copy's hand is a new list holding the same Brick objects, so tiles can be looked up
		/// in it by reference.
		/// </summary>
		public PlayerSet Copy(string _name, string _wind) {
			PlayerSet copy = new PlayerSet(_name, _wind);
			copy.GameBricks.Bricks = new List<Brick>(gameBricks.Bricks);
			return copy;
		}

		/// <summary>
		/// The hand gets a new list without the tiles at those positions; the list as it was
		/// before is returned, so assigning it back to GameBricks.Bricks restores the hand.
		/// </summary>
		public List<Brick> RemoveByPosition(List<int> positions) {
			List<Brick> previous = gameBricks.Bricks;
			List<int> sorted = new List<int>(positions);
			sorted.Sort();
			sorted.Reverse();
			gameBricks.Bricks = new List<Brick>(previous);
			foreach (int position in sorted) gameBricks.Bricks.RemoveAt(position);
			return previous;
		}

		public string PlayerName {
			get {
				return playerName;
			}
		}

		public string Wind {
			get {
				return wind;
			}
		}

		public BrickCombination GameBricks {
			get {
				return gameBricks;
			}
		}

		public List<SimpleCombination> OpenCombinations {
			get {
				return openCombinations;
			}
		}

		public List<SimpleCombination> ClosedCombinations {
			get {
				return closedCombinations;
			}
		}

		public bool HasWon {
			get {
				return hasWon;
			}
			set {
				hasWon = value;
			}
		}

		/// <summary>
		/// Name, wind, HasWon, the concealed bricks, the OpenBricks marker and the bricks of the
		/// open sets, as GameClient.parsePlayerSets reads them.
		/// </summary>
		public override string ToString() {
			List<Brick> open = new List<Brick>();
			foreach (SimpleCombination combination in openCombinations) open.AddRange(combination.Bricks);
			return playerName + Separator.Normal + wind + Separator.Normal + hasWon + Separator.Normal
				+ string.Join(Separator.Inner, gameBricks.Bricks) + Separator.Normal + Separator.OpenBricks
				+ Separator.Normal + string.Join(Separator.Inner, open);
		}
	}
}
