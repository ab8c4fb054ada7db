/*
 * Keeps one shared state for the wind draw among four players and works out turn order from the
 * result. Roll gives each name a distinct random number. Once four names have rolled, it orders
 * them by that number, assigns the four winds and raises RollFinished once. getPlayerSequence
 * reads the wind map to turn a name into a seat from 1 to 4, or to find who plays after a given
 * player. Clear must run before another draw, since Roll ignores names after four and hands out
 * winds only while the map is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TheThreeDragons
{
    public class RollController
    {
        /// <summary>
        /// The single instance returned by getInstance; the constructor is private.
        /// </summary>
        static RollController RollControl = new RollController();

        /// <summary>
        /// Maps roll value to player name; keys stay in ascending order, which decides the winds.
        /// </summary>
        SortedDictionary<int, string> rolls;

        Dictionary<string, string> playerWind;

        public delegate void RollHandler(Dictionary<string, string> PlayerWind);

        private RollController()
        {
            rolls = new SortedDictionary<int, string>();
            playerWind = new Dictionary<string, string>();
        }

        public static RollController getInstance()
        {
            return RollControl;
        }

        /// <summary>
        /// Draws a distinct number from 0 to 99 for the caller, once each, up to four rolls; the
        /// winds are handed out once, at the fourth. The dictionary is
        /// sorted by roll, so the lowest roll gets East. For example, rolls 12, 40, 57 and 88 give
        /// East, South, West and North.
        /// </summary>
        public void Roll(string name)
        {
            // A second roll by the same name, or a fifth name, adds nothing but still reaches the
            // check below.
            if (getRollCount() < 4 && !rolls.ContainsValue(name))
            {
                Random ran = new Random();
                int randNum;
                // Repeats until the number is unused, so each key is distinct.
                do
                {
                    randNum = ran.Next(0, 100);
                } while (rolls.ContainsKey(randNum));

                rolls.Add(randNum, name);
            }

            if (getRollCount() == 4 && PlayerWind.Count == 0)
            {
                string[] temp = rolls.Values.ToArray<string>();
                PlayerWind.Add(temp[0], WindDirection.East);
                PlayerWind.Add(temp[1], WindDirection.South);
                PlayerWind.Add(temp[2], WindDirection.West);
                PlayerWind.Add(temp[3], WindDirection.North);
                OnRollFinished(PlayerWind);
            }
        }

        private event RollHandler rollFinishedHandlers;
        public event RollHandler RollFinished
        {
            add
            {
                rollFinishedHandlers += value;
            }
            remove
            {
                rollFinishedHandlers -= value;
            }
        }

        protected void OnRollFinished(Dictionary<string, string> PlayerWind) {
            if (rollFinishedHandlers != null) rollFinishedHandlers(PlayerWind);
        }

        public int getRollCount()
        {
            return rolls.Count;
        }

        /// <summary>
        /// Walks the seats after the current player's, wrapping from North to East, and returns the
        /// first listed player seated there. For example, if the current player is West (3) and the
        /// list holds the East and South players, seat 4 has no one and seat 1 gives the East
        /// player. The current seat is checked last, so the current player is returned when listed
        /// and no one else matches. Returns null for a null or empty list, a player without a wind,
        /// or no match.
        /// </summary>
        public string getPlayerSequence(string curPlayer, List<string> players)
        {
            if (players == null) return null;
            if (players.Count == 0) return null;

            int current = getPlayerSequence(curPlayer);
            if (current < 1) return null;
            int next = getPlayerSequence(curPlayer);
            do
            {
                next++;
                if (next > 4) next = 1;
                foreach (string player in players)
                {
                    if (next == getPlayerSequence(player)) return player;
                }
            }while (next != current);
            return null;
        }

        /// <summary>
        /// Maps a wind to 1 to 4, or to -1 for a name with no wind assigned.
        /// </summary>
        public int getPlayerSequence(string name)
        {
            int result = -1;
            if(PlayerWind == null) return result;
            if(!PlayerWind.ContainsKey(name)) return result;
            switch (PlayerWind[name])
            {
                case "East":
                    result = 1;
                    break;
                case "South":
                    result = 2;
                    break;
                case "West":
                    result = 3;
                    break;
                case "North":
                    result = 4;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Resets both maps, so four new rolls can be taken and RollFinished can fire again.
        /// </summary>
        public void Clear()
        {
            rolls.Clear();
            PlayerWind.Clear();
        }

        public Dictionary<string, string> PlayerWind
        {
            get { return playerWind; }
        }
    }
}
