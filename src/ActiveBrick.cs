/*
 * Pairs a table brick with its owner's name; Put sets both at once, and the two properties set
 * them one at a time.
 */
namespace TheThreeDragons {
	public class ActiveBrick {
		private Brick brick;
		private string player_name;

		/// <summary>
		/// Starts empty: a null brick and an empty owner name.
		/// </summary>
		public ActiveBrick() {
			brick = null; player_name = "";
		}

		public void Put(string _player, Brick _brick) {
			this.player_name = _player; this.brick = _brick;
		}

		public string BrickOwner {
			get {
				return player_name;
			}
			set {
				player_name = value;
			}
		}

		public Brick Brick {
			get {
				return brick;
			}
			set {
				brick = value;
			}
		}
	}
}
