/*
 * Builds the full brick set, shuffles it and deals from the front. Each of the four passes adds
 * numbers 1 to 9 in three suits (27 bricks), four winds and three dragons, which is 34 bricks per
 * pass and 136 in all. The shuffle moves a randomly chosen brick from a temporary list into the
 * wall until that list is empty. The second constructor shuffles the same way and then overwrites
 * fixed positions with new bricks, so the draws at those positions are known in advance.
 */
using System;
using System.Collections.Generic;

namespace TheThreeDragons {
	public class Wall {
		private List<Brick> bricks = new List<Brick>();

		public Wall() {
			List<Brick> temp = new List<Brick>();
			for (int i = 1; i <= 4; i++) {
				for (int j = 1; j <= 9; j++) {
					temp.Add(new SymbolBrick(j));
					temp.Add(new DotBrick(j));
					temp.Add(new BambooBrick(j));
				}
				temp.Add(new WindBrick(WindDirection.East));
				temp.Add(new WindBrick(WindDirection.West));
				temp.Add(new WindBrick(WindDirection.North));
				temp.Add(new WindBrick(WindDirection.South));
				temp.Add(new DragonBrick(DragonColors.White));
				temp.Add(new DragonBrick(DragonColors.Red));
				temp.Add(new DragonBrick(DragonColors.Green));
			}

			Random rnd = new Random();
			// remaining tracks the count left, so each draw picks from 0 to count-1; a draw is
			// repeated only if it falls out of range.
			int remaining = 136;
			while (temp.Count > 0) {
				// rnd.Next() is never negative, so rInt runs from 0 to remaining-1.
				int rInt = rnd.Next() % remaining;
				if (temp.Count > rInt) {
					bricks.Add(temp[rInt]);
					temp.RemoveAt(rInt);
					remaining--;
				}
			}
			
		}

		/// <summary>
		/// The fake flag is never read; calling this overload is what selects the fixed layout.
		/// </summary>
		public Wall(bool fake) {
			List<Brick> temp = new List<Brick>();
			for (int i = 1; i <= 4; i++) {
				for (int j = 1; j <= 9; j++) {
					temp.Add(new SymbolBrick(j));
					temp.Add(new DotBrick(j));
					temp.Add(new BambooBrick(j));
				}
				temp.Add(new WindBrick(WindDirection.East));
				temp.Add(new WindBrick(WindDirection.West));
				temp.Add(new WindBrick(WindDirection.North));
				temp.Add(new WindBrick(WindDirection.South));
				temp.Add(new DragonBrick(DragonColors.White));
				temp.Add(new DragonBrick(DragonColors.Red));
				temp.Add(new DragonBrick(DragonColors.Green));
			}

			Random rnd = new Random();
			int remaining = 136;
			while (temp.Count > 0) {
				int rInt = rnd.Next() % remaining;
				if (temp.Count > rInt) {
					bricks.Add(temp[rInt]);
					temp.RemoveAt(rInt);
					remaining--;
				}
			}
			// The wall still holds 136 entries after these replacements. GetBrick removes from
			// index 0, so bricks[0] is drawn first and bricks[49] fiftieth.
			bricks[4] = new DotBrick(1);
			bricks[5] = new WindBrick(WindDirection.East);
			bricks[6] = new SymbolBrick(6);
			bricks[7] = new SymbolBrick(8);

			bricks[0] = new DotBrick(1);
			bricks[1] = new SymbolBrick(7);
			bricks[8] = new WindBrick(WindDirection.East);
			bricks[20] = new BambooBrick(9);
			bricks[21] = new WindBrick(WindDirection.East);
			bricks[22] = new SymbolBrick(5);
			bricks[23] = new SymbolBrick(9);
			bricks[24] = new BambooBrick(9);
			bricks[25] = new BambooBrick(9);
			bricks[26] = new BambooBrick(9);
			bricks[27] = new BambooBrick(9);

			bricks[36] = new DotBrick(1);
			bricks[37] = new BambooBrick(9);
			bricks[38] = new WindBrick(WindDirection.East);
			bricks[39] = new WindBrick(WindDirection.East);
			bricks[49] = new BambooBrick(9);
		}

		/// <summary>
		/// Each draw takes the front brick and shifts the rest down one place; the method returns
		/// null once the wall is empty.
		/// </summary>
		public Brick GetBrick() {
			if (bricks.Count > 0) {
				Brick b = bricks[0];
				bricks.RemoveAt(0);
				return b;
			}
			else return null;
		}

		/// <summary>
		/// Returns the field itself, so changes made through it affect later draws.
		/// </summary>
		public List<Brick> Bricks {
			get {
				return bricks;
			}
		}
		/// <summary>
		/// Each brick is put after a newline, so the text starts with one, and an empty wall gives
		/// an empty string.
		/// </summary>
		public override string ToString() {
			string s = "";
			foreach (Brick brick in bricks) {
				s = s + "\n" + brick;
			}
		
		return s;}
	}
}
