using System.Collections.Generic;

namespace TheThreeDragons {
	/// <summary>
	/// A group of tiles: a player's concealed hand, or the tiles of one set.
	/// </summary>
	public class BrickCombination {
		private List<Brick> bricks;

		public BrickCombination(List<Brick> _bricks) {
			bricks = _bricks;
		}

		public List<Brick> Bricks {
			get {
				return bricks;
			}
			set {
				bricks = value;
			}
		}
	}
}
