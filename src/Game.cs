using System;
using System.Collections.Generic;

namespace TheThreeDragons
{
	/// <summary>
	/// Rounds[i] holds round i + 1 and current_round counts the rounds started, so the two must
	/// always change together.
	/// </summary>
	public class Game
	{
		private List<Player> players;
		private int rounds_total;
		private int current_round;
		private List<Round> rounds;
		private CombinationManager combinationManager;
		private ScoreManager scoreManager;
		/// <summary>
		/// Within this class, only the FinishedRounds setter changes this value.
		/// </summary>
		private int finishedRounds = 0;
		
		/* Game(names, _rounds)
		 * @description      конструктор
		 * @params
		 * 		names -    списък с имената на играчите
		 * 		_rounds -  кръгове
		 * */
		public Game (List<string> names, int _rounds)
		{
			
			rounds_total = _rounds;
			current_round = 0;
			
			players = new List<Player>();
			
			// създаваме обекти тип Player
			foreach (string nm in names) {
				players.Add(new Player(nm));
			}
			
			// създаме списък с всички rounds
			rounds = new List<Round>();
			
			combinationManager = new CombinationManager(this);
			scoreManager = new ScoreManager();
		}
		
		/* StartRound()
		 * @description   започва нов кръг
		 * @returns       false - ако всички кръгове са изиграни
		 * 				  true  - при започнат кръг
		 * */
		public bool StartRound() {
			// Returns false once rounds_total rounds have started; with rounds_total 0, no round
			// ever starts.
			if (current_round < rounds_total) {
				current_round ++;

				// начална посока
				Random rn = new Random();
				// Next() is never negative, so the remainder is 0 to 3 and picks one of four
				// winds.
				int windIndex = rn.Next() % 4;
				string start_wind;
				switch (windIndex) {
					case 0:
						start_wind = WindDirection.East;
						break;
					case 1:
						start_wind = WindDirection.South;
						break;
					case 2:
						start_wind = WindDirection.West;
						break;
					case 3:
						start_wind = WindDirection.North;
						break;
					default:
						start_wind = WindDirection.West;
						break;
					
				}
				
				// добавяме нов рунд в масива от рундове
				rounds.Add(new Round(
				               current_round, // текущ рунд
				               players,  // играчите
				               start_wind // начална посока
				           ));
				
				// раздаваме картите.
				rounds[current_round-1].DistributeBricks();
				
				return true;
			} else return false;
		}
		
		
		// много getters и setters
		
		public int RoundsTotal {
			get { return rounds_total; }
			set { rounds_total = value; }
		}
		
		public int CurrentRound {
			get { return current_round; }
			set { current_round = value; }
		}
		
		public List<Round> Rounds {
			get { return rounds; }
			set { rounds = value; }
		}

        public void EndRound()
        {
        }
		
		
		/* addEvent(playerName, type, activeBrick)
		 * @description  - приема събитие от играч
		 * @params
		 * 		playerName  - име на играчът
		 * 		type        - типа събитие
		 * 		activeBrick - плочката, с която играчът иска да извърши действието
		 * @returns  - винаги true
		 * */
		public bool addEvent(string playerName, string type, Brick activeBrick) {
			return true;
		}
		
		/* check_events(type)
		 * @description - проверка за определен тип събитие
		 * @params
		 * 		type - типа събитие
		 * @returns  - винаги true
		 * */
		public bool check_events(string type) {
			return true;
		}
		
		/* calculateScore()
		 * @description   Изчислява резултат на края на рунда
		 * @returns  - резултат в текстова форма
		 * */
		public string calculateScore(int round) {
			string score = "";

            // Rounds are counted from 1; round 0 means none has started and gives an empty string.
            if (round == 0) return score;
			
			foreach (PlayerSet ps in rounds[round-1].PlayerSets) {
				// The one ScoreManager is refilled for each player before its ToString is read, so
				// these two steps must keep this order.
				scoreManager.formScoreHashMap(ps, false);
				// Only the first player's entry has no leading Separator.Normal, giving name,
				// Inner, scores, Normal, next name, and so on.
				if (rounds[round-1].PlayerSets.IndexOf(ps) == 0) {
				
                    score += ps.PlayerName + Separator.Inner
                         + scoreManager.ToString();
				
                } else {
                
                    score += Separator.Normal + ps.PlayerName + Separator.Inner
                         + scoreManager.ToString();
				
                }
			}

			return score;
		}
		
		/* getFinishedRounds
		 * @description - връща броя завършени кръгове
		 * @returns finishedRounds
		 */
		public int getFinishedRounds() {
			return finishedRounds;
		}
		
		/* calculateScore()
		 * @description   изчислява score за последния рунд, който е започнал
		 * 				  (current_round ще е 0 ако няма започнат рунд)
		 * */
		public string calculateScore() {
			return calculateScore(current_round);
		}
		
		/* getRound()
		 * @description    връща текущия Round
		 * */
		public Round getRound() {
			// Throws ArgumentOutOfRangeException while current_round is 0.
			return rounds[current_round - 1];
		}
		
		/* getPlayer(name)
		 * @description   връща обекта - Playerа по име
		 * @params
		 * 		name - името на играчът
		 * */
		public Player getPlayer(string name) {
			if (players == null) return null;
			
			foreach (Player pl in players) {
				// The match is exact and case-sensitive; if names repeat, the first player with
				// that name is returned.
				if (pl.Name.Equals(name)) return pl;
			}
			
			return null;
		}
		
		public List<Player> Players {
			get { return players; }
			set { players = value; }
		}
		
		public CombinationManager CombinationManager {
			get { return combinationManager; }
		}
		
		public int FinishedRounds {
			get { return finishedRounds; }
			set { finishedRounds = value; }
		}
		
	}
}
