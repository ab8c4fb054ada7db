using System.Collections.Generic;

namespace TheThreeDragons {
	/// <summary>
	/// One round: the wall, every player's tiles, the latest discard and whose turn it is.
	/// </summary>
	public class Round {
		public delegate void EndOfWallHandler();
		public event EndOfWallHandler EndOfWall;

		private int number;
		private string wind;
		private Wall wall = new Wall();
		private List<PlayerSet> playerSets = new List<PlayerSet>();
		private ActiveBrick activeBrick = new ActiveBrick();
		private string currentPlayer = "";

		/// <summary>
		/// _wind is the round wind; each player gets a set under their seat wind.
		/// </summary>
		public Round(int _number, List<Player> players, string _wind) {
			number = _number; wind = _wind;
			foreach (Player player in players) playerSets.Add(new PlayerSet(player.Name, player.Wind));
		}

		/// <summary>
		/// Deals 13 tiles from the wall to each hand.
		/// </summary>
		public void DistributeBricks() {
			for (int i = 0; i < 13; i++)
				foreach (PlayerSet ps in playerSets) ps.GameBricks.Bricks.Add(wall.GetBrick());
		}

		/// <summary>
		/// The turn passes to the next seat (to East at the start of the round) and that player
		/// draws.
		/// </summary>
		public void ChangeTurn() {
			if (currentPlayer == "") {
				foreach (PlayerSet ps in playerSets) if (ps.Wind == WindDirection.East) currentPlayer = ps.PlayerName;
			} else currentPlayer = NextPlayer();
			Draw();
		}

		/// <summary>
		/// The turn goes to a player who claimed a discard; after a kong they draw a replacement.
		/// </summary>
		public void ChangeTurn(string player, bool isKong) {
			currentPlayer = player;
			if (isKong) Draw();
		}

		/// <summary>
		/// The drawn tile goes to the end of the hand; an empty wall raises EndOfWall instead.
		/// </summary>
		private void Draw() {
			Brick brick = wall.GetBrick();
			if (brick != null) GetPlayerSet(currentPlayer).GameBricks.Bricks.Add(brick);
			else if (EndOfWall != null) EndOfWall();
		}

		/// <summary>
		/// The player on turn discards a tile of their hand, unless an earlier discard still waits
		/// for answers.
		/// </summary>
		public bool SetActiveBrick(string player, string brick) {
			if (player != currentPlayer || activeBrick.Brick != null) return false;
			Brick parsed = Brick.Parse(brick);
			List<Brick> hand = GetPlayerSet(player).GameBricks.Bricks;
			foreach (Brick b in hand) {
				if (b.ID == parsed.ID) {
					hand.Remove(b);
					activeBrick.Put(player, b);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only the player in the seat after the discarder may chow.
		/// </summary>
		public bool check_turn(string player) {
			return player == NextPlayer();
		}

		private string NextPlayer() {
			List<string> names = new List<string>();
			foreach (PlayerSet ps in playerSets) names.Add(ps.PlayerName);
			return RollController.getInstance().getPlayerSequence(currentPlayer, names);
		}

		public PlayerSet GetPlayerSet(string name) {
			foreach (PlayerSet ps in playerSets) if (ps.PlayerName == name) return ps;
			return null;
		}

		/// <summary>
		/// The discard that nobody claimed is done with.
		/// </summary>
		public void DisposeActiveBrick() {
			activeBrick.Brick = null;
			activeBrick.BrickOwner = "";
		}

		public string Wind {
			get {
				return wind;
			}
		}

		public List<PlayerSet> PlayerSets {
			get {
				return playerSets;
			}
		}

		public Wall Wall {
			get {
				return wall;
			}
		}

		public ActiveBrick ActiveBrick {
			get {
				return activeBrick;
			}
		}

		public string CurrentPlayer {
			get {
				return currentPlayer;
			}
		}
	}
}
