/*
 * Holds a named winning combination with its score and a total-score modifier, all stored as given
 * and settable after construction.
 */
namespace TheThreeDragons
{
    public class WinCombination
    {
        private string name;
        private int score;
        private int totalScoreModifier;

        /// <summary>
        /// The arguments are stored without checks, in the order name, score, modifier.
        /// </summary>
        public WinCombination(string _name, int _score, int _tsm)
        {
            name = _name;
            score = _score;
            totalScoreModifier = _tsm;
        }

        public static WinCombination getWinCombination(BrickCombination bricks)
        {
            return null;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int Score
        {
            get { return score; }
            set { score = value; }
        }

        public int TotalScoreModifier
        {
            get { return totalScoreModifier; }
            set { totalScoreModifier = value; }
        }
    }
}
