using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using System.Linq;

namespace TheThreeDragons
{
	/// <summary>
	/// Main Client class,
	/// used to send and receive information form Server-side.
	/// </summary>
	public class GameClient
	{
		// клиентски сокет
		private TcpClient client;
		// форм-мениджър
		private static FormManager formManager;
		
		// Входящ и Изходящ потоци във и от Сървъра
		private StreamReader streamReader;
		private StreamWriter streamWriter;
		
		// Номер на порт и ip, свързани с Сървъра
		private int port;
		private string ip;
		
		// Thread, викащ метода за получаване на съобщение от Сървъра
		private Thread acceptData;
		
		private StringTokenizer st;
		// списък в който се съхраняват получените от Сървъра аргументи
		private List<string> parsedCmd;
		// текущият играч
		private Player player;
		private bool joined = false;

        private static int eventCnt = 0;
        // The window events are subscribed once and reach the newest client, also after a re-join.
        private static GameClient current;

        /* GameClient(_ip, _port, _nick)
         * Конструктор
         * параметри:
         * _ip - адреса на свързания сървър
         * _port - порт на свързания сървър
         * _nick - NickName на потребителя
         * */
        public GameClient(string _ip, int _port, string nick)
        {
        	// Създаване на клиентски сокет
            client = new TcpClient();
            // Присвояване на параметри
            port = _port;
            ip = _ip;
            // Играчът се отбелязва като joined в метода Join
            joined = false;
            player = new Player(nick);
            // установяване на връзка със сървъра
            Connect();
            // Делегати, които предават действия на сървъра
            // eventCnt променливата е static, иначе те биха се дублирали
            current = this;
            if (eventCnt == 0) {
            	formManager.ActiveBrick.ActiveBrickAction += (action, brick, name) => current.ActiveBrickAction(action, brick, name);
            	formManager.MyBricks.SelectBrick += brick => current.PlayerSetAction(brick);
            	formManager.Scores.RequireRoundsCount += () => current.RequireRoundsCountAction();
            	formManager.Scores.SelectRound += round => current.SelectRoundAction(round);
            	formManager.Scores.StartNextRound += () => current.StartNextRoundAction();
            	formManager.ChowsForm.ChowSelected += bricks => current.ChowSelectedAction(bricks);
            	eventCnt++;
            }
        }

		// Data
		// Всичко останало е свързано с изпращане и получаване на 
		// съобщения до и от Сървъра
		
		/* ChowSelectedAction(bricks)
		 * Делегиран метод, се задейства при избиране на chow
		 * бива изпратено на сървъра избраната комбинация
		 * параметри:
		 * bricks - комбинацията, която да се изпрати 
		 * */
		private void ChowSelectedAction(List<Brick> bricks) {
			// Needs at least three bricks; only the first three are sent, each as its ToString
			// text.
			Send(ClientMessages.Compose + Separator.Normal
			     + player.Name + Separator.Normal
			     + bricks[0] +
			     Separator.Normal + bricks[1] +
			     Separator.Normal + bricks[2]);
		}
		
		/* StartNextRoundAction()
		 * Делегиран метод, който изпраща на сървъра команда да започне нов кръг
		 * */
		private void StartNextRoundAction() {
			Send(ClientMessages.StartNextRound + Separator.Normal
			     + player.Name);
		}
		
		/* ActiveBrickAction(_action, _brick, _player)
		 * Делегиран метод, задейства се при действие върху текущата активна плочка
		 * параметри:
		 * _action - действието (pass, chow, pong, kang, mahjong)
		 * _brick - текущата плочка от ActiveBrickVisualizer
		 * _player - самият играч
		 * */
		private void ActiveBrickAction(string _action, Brick _brick,
		                               string _player) {
            // Actions without a brick, such as pass, send only the action field.
            if (_brick != null) {
            	Send(ClientMessages.Compose + Separator.Normal
                    	    + player.Name + Separator.Normal
                    	    + _action + 
                    	    Separator.Normal + _brick.ToString());
            } else {
            	Send(ClientMessages.Compose + Separator.Normal
                    	    + player.Name + Separator.Normal
                    	    + _action);
            }
        }
		
		/* RequireRoundsCountAction()
		 * Делегиран метод, изпраща на сървъра команда да върне броя
		 * на завършилите кръгове
		 * */
		private void RequireRoundsCountAction() {
			// This is the only command here sent without the player name.
			Send(ClientMessages.GetFinishedRoundsCount);
		}
		
		/* SelectRoundAction(round)
		 * Делегиран метод, задейства се при избиране на даден кръг
		 * параметри 
		 * round - избрания кръг
		 * */
		private void SelectRoundAction(int round) {
			Send(ClientMessages.GetRoundScores
			     + Separator.Normal + round);
		}
		
		/* ComposeConcealed(_type) - обновлява сървъра за скритите четири плочки
		 * параметри:
		 * _type - вида на случая - kwongpong или kang
		 * */
		public void ComposeConcealed(string _type) {
			// _type is sent in the action field with no brick, the same shape as a brickless
			// ActiveBrickAction.
			Send(ClientMessages.Compose + Separator.Normal
			     + player.Name + Separator.Normal 
			     + _type);
		}
		
		/* PlayerSetAction(brick) Делегиран метод - обновява сървъра за избрана плочка
		 * параметри:
		 * brick - избраната плочка
		 * */
		private void PlayerSetAction(Brick brick) {
            Send(ClientMessages.SetActiveBrick + Separator.Normal
                + this.Player.Name + Separator.Normal
                + brick.ToString());
        }
		
		/* Connect() - установяване на връзка със сървъра
		 * */
		private void Connect() {
			// Connect blocks until the server accepts, and on failure it throws SocketException
			// out of the GameClient constructor.
			client.Connect(ip, port);
            // The reader and writer wrap the same NetworkStream of the socket.
            streamReader = new StreamReader(client.GetStream()); // входящ поток
            streamWriter = new StreamWriter(client.GetStream()); // изходящ поток
		}

		/* 
		 * Свойство FormManager
		 * Важи за цялата приложение да се използва formManager-а, защото единици
		 * от логиката са разделени
		 * GameClient е частта логика, която отговаря за връзката Клиент-Сървър
		 * и различните визуализиращи форми
		 * */
		public static FormManager FormManager {
			get { return formManager; }
			set { formManager = value; }
		}

		/* AcceptData()
		 * Метод, който получава чете парсва и извършва съответни действия при
		 * прихващане на съобщение от Сървъра
		 * */
        private void AcceptData()
        {
            // Безкрайно прихващаме съобщения, поради което този метод е в нов thread
            while (true) {
                // Ако клиент спре да е свързан със сървъра прекратяваме изпълнението на метода
            	if (!joined) return;
            	string sc = "";
            	// Ако е установена комуникация със сървъра
                if (streamReader != null) {
                    // An exception from one message, such as too few fields or a bad number, is
                    // printed and the loop goes on with the next line.
                    try
                    {
                        // ReadLine blocks until the server sends a line, so the joined check only
                        // runs between messages. The first field of a line is the command and the
                        // rest are its arguments.
                        sc = streamReader.ReadLine(); // прочитаме ред, който би трябвало да е съобщение
                        // A connection that the server closed gives no more lines: it is taken as
                        // the server's shutdown, which disconnects and so ends this loop.
                        if (sc == null && joined) sc = ServerMessages.ServerShutDown;
                        st = new StringTokenizer(sc, Separator.Normal); // парсваме
                        parsedCmd = new List<string>();
                        while (st.HasMoreTokens()) {
                            parsedCmd.Add(st.NextToken());
                        }
                        // В тази част обработваме съобщенията
                		
                        if (parsedCmd[0] == ServerMessages.PlayerList)
                        // получава имената на вече включените играчи
                        {
                            // Index 0 is the command word, so the names start at index 1.
                            for (int i = 1; i < parsedCmd.Count; i++)
                                formManager.AddPlayer(parsedCmd[i]);
                            // забранява стартовите компоненти
                            formManager.StartComponentsEnabled(false);
                        }
                        else if (parsedCmd[0] == ServerMessages.PlayerJoined)
                        	// обновява информацията в полетата за имена с ново въведено
                        {
                            // Only the first argument is read; any extra fields are ignored.
                            formManager.AddPlayer(parsedCmd[1]);
                        }
                        else if (parsedCmd[0] == ServerMessages.MultipleChow) {
                        	// показване на актулани комбинации за Chow
                        	ProceedChows(parsedCmd.GetRange(1, parsedCmd.Count-1));
                        	
                        } else if (parsedCmd[0] == ServerMessages.DuplicateLogin) {
                            // Бива съобщен на клиента, за това че този ник е зает
                            formManager.JoinMessage(ServerMessages.DuplicateLogin);
                            // A refused client closes its connection, so that it can join again.
                            Disconnect();

                        } else if (parsedCmd[0] == ServerMessages.PlayerNumberExceed) {
                            // Казваме на клиент че има твърде много клиенти и няма да може да играе
                            formManager.JoinMessage(ServerMessages.PlayerNumberExceed);
                            Disconnect();

                        } else if (parsedCmd[0] == ServerMessages.ServerShutDown) {
                            // Индикация за изключване на сървъра
                            formManager.ShutDownReaction();
                            // Disconnect clears joined, which ends this loop at its next check.
                            Disconnect();

                        } else if (parsedCmd[0] == ServerMessages.DisconnectSuccessful) {
                            // Индикация за успешно отсъединяване на клиента от сървър
                            formManager.LeaveGameReaction();
                            Disconnect();
                       
                        } else if (parsedCmd[0] == ServerMessages.PlayerLeft) {
                            // индикация за напускане на играч
                            formManager.RemovePlayer(parsedCmd[1]);

                        } else if (parsedCmd[0] == ServerMessages.GameStart) {
                            // Индикация за start на играта
                            formManager.PlayersCollected();
                            formManager.Hide("StartForm");
                            formManager.Show("WindForm");

                        } else if (parsedCmd[0] == ServerMessages.RollDone) {
                            // Индикация за край на задаване на посоките
                            formManager.RollDone(parsedCmd);

                        } else if (parsedCmd[0] == ServerMessages.RoundStart) {
                            // Индикация за start на кръг
                            formManager.StartRound(parsedCmd[1], parsedCmd[2]);

                        } else if (parsedCmd[0] == ServerMessages.PlayerSet) {
                            // Получава пакет съдържащ
                            // иначе казано всички плочки с които всеки отделен
                            // play-ър разполага - скрити и показани
                        	List<string> fullSet = parsedCmd.GetRange(1, parsedCmd.Count-1);
                        	parsePlayerSets(fullSet);
                        	
                        }  else if (parsedCmd[0] == ServerMessages.PlayerTurn) {
                            // Индикация за играч, чийто ред е да изтегли плочка
                            if (parsedCmd.Count == 3) {
                                // Three fields pass the player and a second value, and two fields
                                // pass an empty string. Any other count is ignored.
                                formManager.setTurn(parsedCmd[1], parsedCmd[2]);
                            }
                            else if (parsedCmd.Count == 2) {
                                formManager.setTurn(parsedCmd[1], "");
                            }

                        }  else if (parsedCmd[0] == ServerMessages.ActiveBrick) {
                            // Индикация за активна плочка
                            formManager.SetActiveBrick(parsedCmd[1], parsedCmd[2]);

                        }  else if (parsedCmd[0] == ServerMessages.ComposeError) {
                            // Индикация за грешка при compose
                            formManager.ShowErrorBox("Failed to compose a combination");

                        }  else if (parsedCmd[0] == ServerMessages.NoCombinations) {
                            // Индикация за липса на валидна комбинация
                            formManager.DisposeActiveBrick();

                        }  else if (parsedCmd[0] == ServerMessages.UpdatePlayerSet) {
                            // Индикация за обновяване на комбинация
                            // параметрите се прехвърлят с offset 1
                            UpdatePlayerSet(parsedCmd.GetRange(1, parsedCmd.Count-1));

                        }  else if (parsedCmd[0] == ServerMessages.RoundScores) {
                            // Индикация за резултати от кръг
                        	// offset 1
                            ParseRoundScores(parsedCmd.GetRange(1, parsedCmd.Count-1));
                            
                        } else if (parsedCmd[0] == ServerMessages.FinishedRoundsCount) {
                            // Броя завършени кръгове
                            formManager.SetRoundsCount( Int32.Parse(parsedCmd[1]) );

                        } else if (parsedCmd[0] == ServerMessages.Mahjong) {
                            // Индикация за успешно завършен Round
                            formManager.EndRound();
                            
                        } else if (parsedCmd[0] == ServerMessages.WallCount) {
                            // Индикация за броят плочки оставащи
                            formManager.setWallCount(parsedCmd[1]);
                        }
                    }
                    catch (Exception e) {
                        Console.WriteLine(e.Message);
                    }
                }
               
                // Gives time for other process, but doesn't block
                System.Windows.Forms.Application.DoEvents();
            }
		}
		/* парсва получената от сървъра комбинация и
		 * обновява плочките на съответния играч
		 * */
        private void UpdatePlayerSet(List<string> toParse) {
            // toParse[0] is the player and toParse[2] holds the bricks joined by Separator.Inner;
            // toParse[1] and toParse[3] are not read. Exactly five fields add toParse[4] as one
            // more brick.
            string player = toParse[0];
            List<Brick> bricks = ParseBricks(toParse[2]);
            if (toParse.Count == 5) {
                bricks.Add(Brick.Parse(toParse[4]));
            }

            formManager.UpdatePlayerSet(player, bricks);
        }
		/* парсва получени комбинации за Chow от Сървъра
		 * и ги подава за визуализация
		 * */
		private void ProceedChows(List<string> toParse) {
			StringTokenizer st;
			List< List<Brick> > combs = new List<List<Brick>>();
			List<Brick> chowB;
			
			// Each argument is one combination whose bricks are joined by Separator.Inner; the
			// order of the combinations is kept for the selector.
			foreach (string _bcomb in toParse) {
				chowB = new List<Brick>();
				st = new StringTokenizer(_bcomb, Separator.Inner);
				while (st.HasMoreTokens()) {
					chowB.Add(Brick.Parse(st.NextToken()));
				}
				combs.Add(chowB);
			}

			formManager.ShowChows(combs);
		}
		/* parsePlayerSets(toParse)
		 * метод, който парсва плочките на всички играчи - скрити и показани,
		 * и ги подава за визуализация
		 * параметри
		 * toParse - списъка с плочки
		 * */
		private void parsePlayerSets(List<string> toParse) {
			// The arguments after the skipped first entry are player groups split by
			// Separator.PlayerSet. Each group holds a name, a direction, an unread field, the
			// concealed bricks, then the opened bricks.
			Dictionary<string, string> nameDir = new Dictionary<string, string>();
			Dictionary<string, List< List< Brick > > > nameBrick = new
				Dictionary<string, List< List<Brick> > >();
			// ключ - позиция за визуализация, стойност - име на play-ър
			Dictionary<int, string> positionToName = new Dictionary<int, string>();
			List<List<string>> rows = new List<List<string>>(4);
			
			int k = 0;
			rows.Add(new List<string>());
			// Index 0 is skipped, so the groups start at index 1.
			for (int i = 1; i < toParse.Count; i++) {	
				if (toParse[i] == Separator.PlayerSet) {
					k++;
					rows.Add(new List<string>());
				} else {
					rows[k].Add(toParse[i]);
				}
			}
			
			List<Brick> concealedBricks, openedBricks;
			string name, dir;
			List< List<Brick> > bricks;
			
			foreach (List<string> row in rows) {
				// Groups with fewer than four fields are dropped, such as an empty group after a
				// trailing separator.
				if (row.Count >= 4) {
					concealedBricks = new List<Brick>();
					openedBricks = new List<Brick>();
					
					// A repeated name makes nameDir.Add throw ArgumentException, which AcceptData
					// catches, so the whole update is skipped.
					name = row[0];
					dir = row[1];
					// пълним асоцииращи колекции
					nameDir.Add(name, dir);
					
					// The OpenBricks marker in the concealed slot means there are no concealed
					// bricks, so the list stays empty.
					if (!(row[3].Equals(Separator.OpenBricks))) {
						concealedBricks = ParseBricks(row[3]);
					} 
					if (row.Count >= 5) {
						if (!(row[4].Equals(Separator.OpenBricks)))
							openedBricks = ParseBricks(row[4]);
						// A sixth field, when present and not the marker, replaces the opened bricks
						// read from the fifth.
						if (row.Count == 6) {
							if (!(row[5].Equals(Separator.OpenBricks)))
								openedBricks = ParseBricks(row[5]);
						}

					}
					
					bricks = new List<List<Brick>>();
					bricks.Add(concealedBricks);
					bricks.Add(openedBricks);
					
					nameBrick.Add(name, bricks);
				}
			}
			
			List<string> keys = nameDir.Keys.ToList();
			// myPos is -1 if this player's name is not in the message.
			int myPos = keys.IndexOf(this.Player.Name);
			
			// играчите се подреждат така, че текущият играч да е пръв, а
			// останалите да следват по реда си
			
			foreach (string key in keys) {
				// Positions rotate so this player gets 0. With myPos 2, the names at 0, 1, 2, 3
				// land at 2, 3, 0, 1.
				positionToName.Add(Recalc(keys.IndexOf(key), myPos), key);
			}
			

			List<string> dirs = new List<string>();
			List< List<Brick>> gameBricks = new List< List<Brick> >();
			List< List<Brick>> openBricks = new List< List<Brick> >();
			keys = new List<string>();
			// Reads positions 0 to count-1, so every one of them must be filled; that holds with
			// four players that include this one.
			for (int i = 0; i<positionToName.Values.Count; i++) keys.Add(positionToName[i]);
			
			foreach  (string key in keys) {
				dirs.Add(nameDir[key]);
				gameBricks.Add(nameBrick[key][0]);
				openBricks.Add(nameBrick[key][1]);
			}
			
			formManager.ShowPlayerSets(keys, dirs, gameBricks, openBricks);
		}
		
		/* метод който рекалкулира масива от имена за визуализации
		 * параметри
		 * beg - първоначалната позиция
		 * mod - модулото */
		private int Recalc(int beg, int mod) {
			// Shifts left by mod and wraps by adding 4. For example, beg 1 and mod 3 give -2,
			// which becomes 2. The wrap assumes four seats.
			int r = beg - mod;
			if (r < 0) return 4 + r;
			else return r;
		}
		
		/* парсва списъка от плочки разпределени един разделител
		 * */
		private List<Brick> ParseBricks(string _bcomb) {
			List<Brick> ret = new List<Brick>();
			StringTokenizer t = new StringTokenizer(_bcomb, Separator.Inner);
			while (t.HasMoreTokens()) ret.Add(Brick.Parse(t.NextToken()));
			return ret;
		}
		
		/* анализират се скоровете на кръга
		 * параметри
		 * scores - списъка от скорове
		 * */
		private void ParseRoundScores (List<string> scores) {
			// Each entry is a player name followed by key and value pairs, all joined by
			// Separator.Inner. Tokens Ann, pong, 4, kang, 8 give roundScores["Ann"] = {pong: 4,
			// kang: 8}.
			Dictionary<string, Dictionary<string, string> > roundScores = new
				Dictionary<string, Dictionary<string, string> >();
			
			StringTokenizer t;
			string playerName;
			Dictionary<string, string> dic;
			string key;
			int pass;
			foreach (string sc in scores) {
				t = new StringTokenizer(sc, Separator.Inner);
				playerName = "";
				dic = new Dictionary<string, string>();
				pass = 0;
				while (t.HasMoreTokens()) {
					// Only the first token is the name; after it, each pass reads a key and its
					// value.
					if (pass == 0) {
						playerName = t.NextToken();
					}
					else {
						key = t.NextToken();
						// A key with no value after it is dropped.
						if (t.HasMoreTokens())
							dic.Add(key, t.NextToken());
					}
					pass++;
				}
				
				// A repeated player name makes Add throw ArgumentException, which AcceptData
				// catches.
				roundScores.Add (playerName, dic);
			}


			formManager.SetRoundScores(roundScores);
		}

        /* Player свойство*/
        public Player Player
        {
            get { return player; }
            set { player = value; }
        }
		
		/* 
		 * методи, които реализират обвързването на UI
		 * с действията на играта
		 * */


        /* Roll(name)
         * Изпраща на Сървъра команда roll от името на този играч.
         * */
        public void Roll(string name) {
            Send( ClientMessages.Roll
                + Separator.Normal + name);
        }

        /* Join(name)
         * Изпраща на Сървъра заявка за включване на играча и стартира
         * thread-а за приемане на съобщения.
         * */
        public void Join(string name) {
            // A second Join while joined sends nothing and starts no second reader.
            if (!joined) {
                try {
                    Send(ClientMessages.JoinPlayer +
                        Separator.Normal + name);
                    // joined must be true before the thread starts, because AcceptData returns at
                    // once while it is false.
                    joined = true;
                    acceptData = new Thread(new ThreadStart(AcceptData));
                    // стартиране на thread-а, който приема съобщенията
                    acceptData.Start();
                }
                catch { }
            }
        }

        /* LeaveGame
         * Този метод е изключително подобен на горния. В него само изпращаме 
         * съобщение за напускане
         * */
        public void LeaveGame() {
            
            if (joined) {
                try {
                    Send(ClientMessages.Disconnect +
                        Separator.Normal + player.Name);
                }
                catch { }
            }
        }

        /* Disconnect()
         * Прекратява приемането на съобщения и затваря връзката със сървъра.
         * */
        public void Disconnect() {
            // Cleared first so the reader loop stops at its next check. acceptData is only set by
            // Join, so this needs a prior Join.
            joined = false;
            // The connection is closed before the abort, which ends this method at once when the
            // reader thread disconnects itself.
            client.Close();
            streamReader.Close();
            streamWriter.Close();
        	acceptData.Abort();
        }

        /* Send(message)
         * Изпраща съобщение до сървъра.
         * */
        private void Send(string message) {
            // Write failures are printed, not thrown, so callers such as Join and LeaveGame never
            // see them.
            try {
                streamWriter.WriteLine(message);
                // StreamWriter buffers the text, so the line only reaches the server after Flush.
                streamWriter.Flush();
            }
            catch(Exception e) {
                Console.WriteLine("Exception in client's Send\n" + e.StackTrace);
            }
        }
		
	}
}
