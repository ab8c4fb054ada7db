/*
 * A brick of the Character suit whose number picks its image, so 7 gives "symbol7.png". Numbers 1
 * and 9 are terminal, and setting Number recomputes that flag.
 */
using System;

namespace TheThreeDragons {
	public class SymbolBrick : NumericBrick {
		private int number;
		private bool isTerminal;

		public SymbolBrick(int _number) {
			ID = Guid.NewGuid();
			Picture = "symbol" + _number + ".png"; number = _number;
			if (_number == 1 || number == 9) isTerminal = true; else isTerminal = false;
		}

		public override bool IsTerminal {
			get {
				return isTerminal;
			}
		}
		public override int Number {
			get {
				return number;
			}
			set {
				number = value;
				if (value == 1 || value == 9) isTerminal = true; else isTerminal = false;
			}
		}

		/// <summary>
		/// For 5 this gives "5 of Character " followed by the brick's ID.
		/// </summary>
		public override string ToString() {
			return number + " of Character " + ID.ToString();
		}
	}
}
