/*
 * Holds one player's name, wind, score and win and loss counts, starting with zero counts and wind
 * None until RollFinished in GameServer sets the wind.
 */
namespace TheThreeDragons
{
    public class Player
    {
        private string name;
        private int score;
        private int won;
        private int lost;
        private string wind;

        public Player(string _name)
        {
            name = _name;
            score = 0;
            won = 0;
            lost = 0;
            wind = WindDirection.None;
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

        public int Won
        {
            get { return won; }
            set { won = value; }
        }

        public int Lost
        {
            get { return lost; }
            set { lost = value; }
        }

        public string Wind
        {
            get { return wind; }
            set { wind = value; }
        }

        /// <summary>
        /// The fields are joined with Separator.Normal in the fixed order name, wind, score, won,
        /// lost, so a reader can split them back by position.
        /// </summary>
        public override string ToString()
        {
            return name + Separator.Normal + wind + Separator.Normal +
                score + Separator.Normal + won + Separator.Normal + lost;
        }
    }
}
