/*
 * Runs a TCP game server for four players: a background thread accepts connections, and each one
 * becomes a BackForth that reads newline-ended commands on its own thread, splits them on
 * Separator.Normal and dispatches them. All connection threads share static state: the
 * name-to-connection map, the current Game, the roll controller and the next-round gathering set.
 * When the fourth player joins, a Game is created and GameStart is broadcast. The roll
 * controller's RollFinished event then assigns winds and starts a round, and Compose commands
 * drive play until mahjong or an empty wall. Four distinct StartNextRound requests after a
 * finished round clear the roll and broadcast GameStart again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Linq;

namespace TheThreeDragons
{
    public class GameServer
    {
        /// <summary>
        /// Keyed by player name and shared by every connection thread; a connection is added only
        /// after a successful join, so unjoined or rejected connections are read but never appear
        /// here.
        /// </summary>
        static Dictionary<string, BackForth> clients;
        Thread acceptCons;
        TcpListener server = null;
        Byte[] bytes = new Byte[256];
        /// <summary>
        /// Created only when a join takes the client count from three to four.
        /// </summary>
        public static Game game;
        /// <summary>
        /// Kept from the constructor and passed to every new Game as its total number of rounds.
        /// </summary>
        static int rounds;

        /// <summary>
        /// Counts the distinct players in the gathered set; StartRound resets both, and four of
        /// them start the next roll.
        /// </summary>
        static int gatherCounter = 0;
        // The players who asked for the next round, each counted once.
        static HashSet<string> gathered = new HashSet<string>();

        /// <summary>
        /// Static, so the RollFinished handler is attached only by the first server constructed in
        /// the process.
        /// </summary>
        static RollController roll = null;
        /// <summary>
        /// Static flag read by the accept loop and by Drop, so it is visible to every connection
        /// thread.
        /// </summary>
        static bool online = false;

        /// <summary>
        /// Construction starts listening at once; clients is replaced with an empty map every time.
        /// </summary>
        public GameServer(string _ip, int _port, int _rounds)
        {
            try
            {
                server = new TcpListener(IPAddress.Parse(_ip), _port);
                rounds = _rounds;
            }
            catch { }
            clients = new Dictionary<string, BackForth>();

            if (roll == null)
            {
                roll = RollController.getInstance();
                roll.RollFinished += new RollController.RollHandler(RollFinished);
            }
            Start();
        }

        private void Start()
        {
            server.Start();
            Console.WriteLine("Server started");
            online = true;
            acceptCons = new Thread(new ThreadStart(AcceptConnections));
            acceptCons.Start();
        }


        private void AcceptConnections()
        {
            // The loop ends when online is false, or when AcceptTcpClient throws, which happens
            // once Stop has stopped the listener.
            while (true)
            {
                if (!online)
                    return;
                try
                {
                    // The connection keeps itself alive through the reader thread its constructor
                    // starts; it enters clients only after it sends a join command.
                    new BackForth(server.AcceptTcpClient());
                }
                catch
                {
                    return;
                }
            }
        }

        private static void SendToAll(string message)
        {
            if (clients.Count > 0)
            {
                // The keys are copied first, so a join or leave on another thread during the loop
                // cannot break this enumeration.
                List<String> client_keys = clients.Keys.ToList<String>();
                foreach (String name in client_keys)
                {
                    clients[name].Send(message);
                }
            }
        }

        public void Stop()
        {
            // Cleared first, so that the clients' closing after the shutdown is not taken for leaving.
            GameServer.online = false;
            SendToAll(ServerMessages.ServerShutDown);
            // Stopping the listener makes the blocked AcceptTcpClient throw, which ends the accept
            // loop.
            server.Stop();
            List<String> client_keys = clients.Keys.ToList<String>();
            foreach (String name in client_keys)
            {
                clients[name].Close();
            }
            acceptCons.Abort();
            clients.Clear();
        }

        /// <summary>
        /// PlayerWind must hold every player's name, or the lookup below throws; the broadcast
        /// alternates names and winds, so players A and B with East and South give RollDone, A,
        /// East, B, South, joined by Separator.Normal.
        /// </summary>
        private void RollFinished(Dictionary<String, String> PlayerWind)
        {
            String cmd = ServerMessages.RollDone;
            foreach (String name in PlayerWind.Keys)
            {
                cmd += Separator.Normal + name + Separator.Normal + PlayerWind[name];
            }

            foreach (Player p in game.Players)
                p.Wind = PlayerWind[p.Name];

            SendToAll(cmd);

            Console.WriteLine("Roll done...");
            // The calling thread is held for three seconds between the roll result and the start
            // of the round.
            Thread.Sleep(3000);
            StartRound();
        }

        /// <summary>
        /// Resets next-round gathering, then sends in a fixed order: round number and wind, every
        /// player set, the first turn, then the wall count.
        /// </summary>
        private void StartRound()
        {
            gatherCounter = 0;
            gathered.Clear();
            game.StartRound();

            SendToAll(ServerMessages.RoundStart + Separator.Normal + game.CurrentRound + Separator.Normal + game.getRound().Wind);

            //Send all player sets to everyone
            string playerSets = ServerMessages.PlayerSet;
            foreach (PlayerSet ps in game.getRound().PlayerSets)
            {
                playerSets += Separator.Normal + Separator.PlayerSet + Separator.Normal + ps.ToString();
            }

            SendToAll(playerSets);

            //Send the current turn to everyone

            game.getRound().ChangeTurn();
            // The turn message carries the last brick in the current player's bricks; with 14
            // bricks that is index 13.
            String playerbrick = game.getRound().GetPlayerSet(game.getRound().CurrentPlayer).GameBricks.Bricks[game.getRound().GetPlayerSet(game.getRound().CurrentPlayer).GameBricks.Bricks.Count-1].ToString();
            SendToAll(ServerMessages.PlayerTurn + Separator.Normal + game.getRound().CurrentPlayer + Separator.Normal + playerbrick);

            // Attached after the first turn is sent, so that an empty wall later in this round
            // ends it through EndOfWallAction.
            game.getRound().EndOfWall += new Round.EndOfWallHandler(EndOfWallAction);

            //Send the wall count to everyone
            SendToAll(ServerMessages.WallCount + Separator.Normal + game.getRound().Wall.Bricks.Count);
        }

        /// <summary>
        /// Takes the same steps as a Mahjong compose result; raising FinishedRounds to CurrentRound
        /// both allows next-round gathering and stops turn messages after a NoCombs result.
        /// </summary>
        private void EndOfWallAction()
        {
            game.CombinationManager.finalizePlayerSets();
            game.FinishedRounds += 1;
            SendToAll(ServerMessages.Mahjong);
        }

        /// <summary>
        /// One per TCP connection; it owns the client, its reader and writer on the same network
        /// stream, and the thread that reads commands.
        /// </summary>
        private class BackForth
        {
            TcpClient client;
            StreamReader SR;
            StreamWriter SW;

            Thread runThread;

            StringTokenizer st;
            List<string> parsedCmd;

            public BackForth(TcpClient c)
            {
                client = c;
                init();
            }

            // A command that fails is printed and skipped; a connection that ends stops the reading.
            private void run()
            {
                while (true)
                try
                {
                    String incomingCmd = "";

                    while (true)
                    {
                        //Read client's command
                        incomingCmd = SR.ReadLine();
                        // ReadLine returns null when the peer has closed the stream.
                        if (incomingCmd == null) { Drop(); return; }

                        //Parse the commands
                        st = new StringTokenizer(incomingCmd, Separator.Normal);
                        // A join line of JoinPlayer, then the separator, then a name gives
                        // parsedCmd with the command at 0 and the name at 1; every branch below
                        // reads arguments by position.
                        parsedCmd = new List<string>();

                        while (st.HasMoreTokens())
                        {
                            parsedCmd.Add(st.NextToken());
                        }


                        //Process the commands
                        if (parsedCmd[0].Equals(ClientMessages.JoinPlayer))
                        {
                            // One join at a time, so that two at once can't both take a seat.
                            lock (clients)
                            {
                                // The count is taken before the join, so a rejected duplicate or
                                // fifth join cannot create a second game.
                                int joined = clients.Count;
                                JoinPlayer(parsedCmd[1]);

                                if (joined == 3 && clients.Count == 4)
                                {
                                    // The player order is the enumeration order of the map's keys.
                                    game = new Game(clients.Keys.ToList<String>(), rounds);
                                    Console.WriteLine(ServerMessages.GameStart);
                                    SendToAll(ServerMessages.GameStart);
                                }
                            }
                        }
                        else if (parsedCmd[0].Equals(ClientMessages.Disconnect))
                        {
                            DisconnectPlayer(parsedCmd[1]);
                        }
                        else if (parsedCmd[0].Equals(ClientMessages.Roll))
                        {
                            roll.Roll(parsedCmd[1]);
                        }
                        else if (parsedCmd[0].Equals(ClientMessages.SetActiveBrick))
                        {
                            // The change is broadcast only when the round accepts it.
                            if (game.getRound().SetActiveBrick(parsedCmd[1], parsedCmd[2]))
                            {
                                SendToAll(ServerMessages.ActiveBrick + Separator.Normal + parsedCmd[1] + Separator.Normal + parsedCmd[2]);
                            }

                        }
                        else if (parsedCmd[0].Equals(ClientMessages.Compose))
                        {
                            string result = "";

                            // The token count picks the call: four tokens are player, combination
                            // and brick, checked against the turn; three are player and
                            // combination; five are a player and three concealed bricks for
                            // choosing among several chows.
                            if (parsedCmd.Count == 4)
                            {
                                bool checkTurn = game.getRound().check_turn(parsedCmd[1]);

                                result = game.CombinationManager.compose(parsedCmd[1], parsedCmd[2], Brick.Parse(parsedCmd[3]), checkTurn);
                            }
                            else if (parsedCmd.Count == 3)
                            {
                                result = game.CombinationManager.compose(parsedCmd[1], parsedCmd[2]);
                            }
                            else if (parsedCmd.Count == 5)
                            {
                                List<Brick> player_concealed_bricks = new List<Brick>();
                                for (int i = 2; i < 5; i++)
                                    player_concealed_bricks.Add(Brick.Parse(parsedCmd[i]));

                                result = game.CombinationManager.ComposeMultipleChow(parsedCmd[1], player_concealed_bricks);

                            }

                            Console.WriteLine(parsedCmd[1] + " " + result);

                            // Both flags live on the shared CombinationManager and are reset after
                            // the requester alone is told, so the next compose starts with them
                            // cleared.
                            if (game.CombinationManager.ComposeFail)
                            {
                                Send(ServerMessages.ComposeError);
                                game.CombinationManager.ComposeFail = false;
                            }
                            if (game.CombinationManager.IsMultipleChow)
                            {
                                Send(ServerMessages.MultipleChow + Separator.Normal + result);
                                game.CombinationManager.IsMultipleChow = false;
                            }
                            else if (result.Equals("NoCombs"))
                            {
                                // The active brick is discarded and everyone learns that no
                                // combination was made.
                                game.getRound().DisposeActiveBrick();
                                SendToAll(ServerMessages.NoCombinations);

                                // A concealed combination sends the turn without a brick.
                                if (game.CombinationManager.IsConcealed)
                                {
                                    SendToAll(ServerMessages.PlayerTurn + Separator.Normal + game.getRound().CurrentPlayer);
                                    SendToAll(ServerMessages.WallCount + Separator.Normal + game.getRound().Wall.Bricks.Count);                                    
                                }
                                // After an empty wall has ended the round nobody draws, so no turn is sent.
                                else if (game.FinishedRounds < game.CurrentRound)
                                {
                                    String playerbrick = game.getRound().GetPlayerSet(game.getRound().CurrentPlayer).GameBricks.Bricks[game.getRound().GetPlayerSet(game.getRound().CurrentPlayer).GameBricks.Bricks.Count - 1].ToString();
                                    SendToAll(ServerMessages.PlayerTurn + Separator.Normal + game.getRound().CurrentPlayer + Separator.Normal + playerbrick);
                                    SendToAll(ServerMessages.WallCount + Separator.Normal + game.getRound().Wall.Bricks.Count);
                                }
                            }
                            else if (result.Equals("Mahjong"))
                            {
                                game.CombinationManager.finalizePlayerSets();
                                game.FinishedRounds += 1;
                                SendToAll(ServerMessages.Mahjong);
                            }
                            else if (result.Equals("Wait"))
                            {
                            }
                            else
                            {
                                // Any other result is the updated player set text, broadcast as
                                // is.
                                SendToAll(ServerMessages.UpdatePlayerSet + Separator.Normal + result);

                                // After a successful kong, the turn message carries the player's
                                // last brick, as at round start.
                                if (game.CombinationManager.IsKong && !game.CombinationManager.ComposeFail)
                                {
                                    String playerbrick = game.getRound().GetPlayerSet(game.getRound().CurrentPlayer).GameBricks.Bricks[game.getRound().GetPlayerSet(game.getRound().CurrentPlayer).GameBricks.Bricks.Count - 1].ToString();
                                    SendToAll(ServerMessages.PlayerTurn + Separator.Normal + game.getRound().CurrentPlayer + Separator.Normal + playerbrick);
                                    SendToAll(ServerMessages.WallCount + Separator.Normal + game.getRound().Wall.Bricks.Count);
                                }
                                else
                                {
                                    SendToAll(ServerMessages.PlayerTurn + Separator.Normal + game.getRound().CurrentPlayer);
                                    SendToAll(ServerMessages.WallCount + Separator.Normal + game.getRound().Wall.Bricks.Count);
                                }
                            }
                        }
                        else if (parsedCmd[0].Equals(ClientMessages.GetFinishedRoundsCount))
                        {
                            // Only the requester gets the count.
                            if (game != null)
                                Send(ServerMessages.FinishedRoundsCount + Separator.Normal + game.getFinishedRounds().ToString());                            
                        }
                        else if (parsedCmd[0].Equals(ClientMessages.GetRoundScores))
                        {
                            if (game != null)
                            {
                                // Without an argument, everyone gets the overall scores; with one,
                                // it is parsed as a round number and only the requester gets that
                                // round's score.
                                if (parsedCmd.Count == 1)
                                    SendToAll(ServerMessages.RoundScores + Separator.Normal + game.calculateScore());
                                else if (parsedCmd.Count == 2)
                                    Send(ServerMessages.RoundScores + Separator.Normal + game.calculateScore(int.Parse(parsedCmd[1])));
                            }
                        }
                        else if (parsedCmd[0].Equals(ClientMessages.StartNextRound))
                        {
                            if (game.CurrentRound < game.RoundsTotal)
                            {
                                // A request counts only once the current round has finished, and
                                // the set keeps each name once, so three requests from one player
                                // add one.
                                if (game.CurrentRound == game.FinishedRounds && gathered.Add(parsedCmd[1]))
                                    gatherCounter++;

                                // Clearing the roll and resending GameStart sends clients back to
                                // rolling, and the next RollFinished starts the new round.
                                if(gatherCounter == 4)
                                {
                                    roll.Clear();
                                    SendToAll(ServerMessages.GameStart);
                                }
                            }
                        }
                    }
                }
                catch (IOException) { Drop(); return; }
                catch (Exception ex)
                {
                    Console.WriteLine("Crap has occured!!!\n" + ex.StackTrace);
                }                
            }

            // A connection that ends without a disconnect command leaves the game as one; one that
            // never joined, or that the server's stop is closing, is only closed.
            private void Drop()
            {
                // The map is searched for this connection; Key is null when it never joined.
                string name = clients.FirstOrDefault(c => c.Value == this).Key;
                if (online && name != null) DisconnectPlayer(name);
                else client.Close();
            }


            /// <summary>
            /// A failed write is only logged; the reader thread notices a dead connection when its
            /// read ends.
            /// </summary>
            public void Send(string message)
            {
                try
                {
                    SW.WriteLine(message);
                    SW.Flush();
                }
                catch { Console.WriteLine("Exception in server's Send"); }
            }


            // Every connection is read, so that a fifth player's join gets PlayerNumberExceed.
            private void init()
            {
                SR = new StreamReader(client.GetStream());
                SW = new StreamWriter(client.GetStream());

                runThread = new Thread(new ThreadStart(this.run));
                runThread.Start();
            }
            /// <summary>
            /// Runs under the caller's lock on clients; the joiner first gets the names already
            /// joined, then everyone, joiner included, gets PlayerJoined, so with A and B joined, C
            /// receives a list of A and B and then PlayerJoined C.
            /// </summary>
            private void JoinPlayer(string name)
            {
                Console.WriteLine(name + " tries to join...");
                // The capacity check comes first, so with four joined even a duplicate name gets
                // PlayerNumberExceed.
                if (clients.Count < 4)
                {
                    if (clients.ContainsKey(name))
                    {
                        Console.WriteLine(ServerMessages.DuplicateLogin);
                        Send(ServerMessages.DuplicateLogin);
                    }
                    else
                    {
                        string playerlist = ServerMessages.PlayerList;
                        foreach (string n in clients.Keys)
                        {
                            playerlist += Separator.Normal + n;
                        }

                        Send(playerlist);

                        clients.Add(name , this);
                        Console.WriteLine(ServerMessages.SuccessfulJoin);
                        SendToAll(ServerMessages.PlayerJoined + Separator.Normal + name);
                    }
                }
                else
                {
                    Console.WriteLine(ServerMessages.PlayerNumberExceed);
                    Send(ServerMessages.PlayerNumberExceed);
                }
            }

            /// <summary>
            /// Removing the name before the broadcast means the leaver gets DisconnectSuccessful
            /// but not PlayerLeft.
            /// </summary>
            private void DisconnectPlayer(string name)
            {
                
                // Only a player's own connection can take that player out.
                if (clients.ContainsKey(name) && clients[name] == this)
                {
                    if (clients.ContainsKey(name))
                        clients.Remove(name);

                    Send(ServerMessages.DisconnectSuccessful);
                    SendToAll(ServerMessages.PlayerLeft + Separator.Normal + name);
                    Close();
                }
            }

            /// <summary>
            /// Every closing connection clears the shared roll state, whoever owns it.
            /// </summary>
            public void Close()
            {
                roll.Clear();
                // The connection is closed before the abort, which ends this method at once on the
                // reader's own thread.
                SW.Close();
                SR.Close();
                client.Close();

                try { runThread.Abort(); }
                catch { Console.WriteLine("Notification: Threads has been aborted"); }
            }
        }
    }
}
