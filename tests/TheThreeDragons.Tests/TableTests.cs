/*
 * Runs client and server over loopback TCP: the MainForm acts through clicks on controls found by
 * name, bots speak the client protocol, and each test waits on UI state through Table.Wait with a
 * condition and a description. Table.Field and Table.Find look up private fields and controls by
 * their names, so renaming them in the forms breaks these tests. The tests move from hosting and
 * joining, through the wind roll and the deal, to discards, claims, Mahjong, scoring and the
 * used-tile pile, and end with the open row's scroll buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace TheThreeDragons.Tests
{
    /// <summary>
    /// The game as it is played: the MainForm's player Ann plays through the
    /// windows, bots play the other seats over the network.
    /// </summary>
    public class TableTests : NetworkGame
    {
        [Fact]
        public void StartOpensTheTableAndTheStartWindow()
        {
            // The four seat panels are distinct, and the first is the player's own.
            PlayerSetVisualizer[] sets = Table.Ui(() => form.Sets);
            Assert.Equal(4, sets.Distinct().Count());
            Assert.Same(sets[0], form.MyBricks);
            Assert.NotNull(form.ActiveBrick);
            Assert.NotNull(form.Used);
            Assert.StartsWith("Round: ", Table.Ui(() => form.RoundLabel.Text));
            Assert.StartsWith("Round Wind: ", Table.Ui(() => form.WindLabel.Text));
            Assert.StartsWith("Player: ", Table.Ui(() => form.PlayerLabel.Text));
            Assert.StartsWith("Bricks in a Wall: ", Table.Ui(() => form.WallLabel.Text));
            // The start window was already up when the table first appeared.
            Assert.True(Table.StartWindowShownAtStart);
        }

        [Fact]
        public void HostStartsTheServerAndSavesThePortAndABusyPortIsReported()
        {
            Host();
            Assert.Equal("Server started on 127.0.0.1:" + port, Table.Status);
            // A connection on the saved port shows the server is listening there.
            using (TcpClient probe = new TcpClient("127.0.0.1", port)) Assert.True(probe.Connected);
            // The application settings are read by name from the MainForm assembly, checking that
            // the chosen port was stored.
            object settings = typeof(MainForm).Assembly.GetType("TheThreeDragons.Properties.Settings").GetProperty("Default").GetValue(null);
            Assert.Equal(port, settings.GetType().GetProperty("port").GetValue(settings));

            // A second Host on the same port fails, as the first server still holds it.
            Table.Click(Table.Find<Button>(Table.Start, "hostButton"));
            Assert.StartsWith("The server could not start", Table.Status);
        }

        [Fact]
        public void JoinListsThePlayersAsTheyComeAndRefusesATakenNickname()
        {
            Host();
            AddBot("Bob");
            // Ann's form asks for the nickname a bot already holds.
            Join("Bob");
            Table.Wait(() => Table.Status == ServerMessages.DuplicateLogin, "a taken nickname is refused");
            // The refused client must close its socket, not only show the message.
            TcpClient refused = Table.Field<TcpClient>(form.client, "client");
            Table.Wait(() => refused.Client == null || !refused.Client.Connected, "the refused client closes its connection");
            Join("Ann");
            // The list keeps the order of joining.
            Table.Wait(() => Table.Joined.SequenceEqual(new[] { "Bob", "Ann" }), "Ann joins");
            AddBot("Cid");
            Table.Wait(() => Table.Joined.SequenceEqual(new[] { "Bob", "Ann", "Cid" }), "Cid is listed");
        }

        [Fact]
        public void AMissingServerAndAFifthPlayerGetAMessage()
        {
            Join("Ann");
            Assert.StartsWith("No server at 127.0.0.1:" + port, Table.Status);
            Host();
            // Joins that come at once take the four seats and no more.
            foreach (string name in new[] { "Bob", "Cid", "Dan", "Eve", "Fay", "Gus", "Hal", "Ida" }) bots.Add(new Bot(port, name));
            // The barrier releases all eight join threads together so their requests reach the
            // server at once.
            System.Threading.Barrier together = new System.Threading.Barrier(bots.Count);
            List<System.Threading.Thread> joins = bots.Select(b => new System.Threading.Thread(() => { together.SignalAndWait(); b.Send(ClientMessages.JoinPlayer, b.Name); })).ToList();
            joins.ForEach(t => t.Start());
            joins.ForEach(t => t.Join());
            // Each bot reads whichever of the two replies comes first; exactly four get the player
            // list.
            List<Bot> seated = bots.Where(b => b.Next(ServerMessages.PlayerList, ServerMessages.PlayerNumberExceed)[0] == ServerMessages.PlayerList).ToList();
            Assert.Equal(4, seated.Count);
            // The fourth seated bot waits for the game start that a full table brings.
            Bot eve = seated[3];
            eve.Next(ServerMessages.GameStart);
            Join("Ann");
            Table.Wait(() => Table.Status == ServerMessages.PlayerNumberExceed, "a fifth player is refused");
            // Refusing a fifth player leaves a seated player's connection still answered.
            eve.Send(ClientMessages.GetFinishedRoundsCount);
            Assert.Equal(ServerMessages.FinishedRoundsCount, eve.Next(ServerMessages.GameStart, ServerMessages.FinishedRoundsCount)[0]);
        }

        [Fact]
        public void APlayerWhoLeavesDisappearsAndStoppingTheServerTellsEveryone()
        {
            Host();
            Join("Ann");
            Table.Wait(() => Table.Joined.Contains("Ann"), "Ann joins");
            Bot bob = AddBot("Bob");
            Bot cid = AddBot("Cid");
            // A short command is skipped, and the reading goes on.
            bob.Send(ClientMessages.SetActiveBrick);
            bob.Send(ClientMessages.Disconnect, "Bob");
            bob.Next(ServerMessages.DisconnectSuccessful);
            Table.Wait(() => Table.Status == "Bob left the game" && !Table.Joined.Contains("Bob"), "Bob leaves");
            // A player whose connection drops leaves as well.
            AddBot("Dan").Dispose();
            Table.Wait(() => Table.Status == "Dan left the game" && !Table.Joined.Contains("Dan"), "Dan's connection drops");

            // Stopping the server sends each remaining bot the shutdown message and empties Ann's
            // list.
            Table.Click(Table.Find<Button>(Table.Start, "stopButton"));
            Assert.Equal(ServerMessages.ServerShutDown, cid.Next(ServerMessages.ServerShutDown)[0]);
            Table.Wait(() => Table.Status == "Server offline" && Table.Joined.Count == 0, "Ann sees the server go");

            // A server that closes the connection without a word is gone too: Ann's reading ends.
            TcpListener quiet = new TcpListener(IPAddress.Loopback, port);
            quiet.Start();
            Join("Ann");
            // The listener reads Ann's join line, answers with one player list, then closes the
            // socket.
            using (TcpClient c = quiet.AcceptTcpClient())
            {
                new System.IO.StreamReader(c.GetStream()).ReadLine();
                byte[] list = System.Text.Encoding.ASCII.GetBytes(ServerMessages.PlayerList + "\n");
                c.GetStream().Write(list, 0, list.Length);
            }
            quiet.Stop();
            // The client's reading thread must end and the nickname box must be enabled again.
            System.Threading.Thread reader = Table.Field<System.Threading.Thread>(form.client, "acceptData");
            Table.Wait(() => !reader.IsAlive && Table.Ui(() => Table.Find<TextBox>(Table.Start, "nickBox").Enabled), "Ann's client sees the server go");
        }

        [Fact]
        public void EachRollsOnceThenAllSeeTheWindsAndTheRoundStartsThreeSecondsLater()
        {
            Host();
            Join("Ann");
            foreach (string name in new[] { "Bob", "Cid", "Dan" }) AddBot(name);
            // Four seated players open the wind window.
            Table.Wait(() => Table.Ui(() => Table.Wind.Visible), "the wind window opens");
            Button roll = Table.Field<Button>(Table.Wind, "roll_button");
            Table.Click(roll);
            // One click disables the roll button.
            Assert.False(Table.Ui(() => roll.Enabled));
            // A second roll of a player's counts for nothing.
            System.Threading.Thread.Sleep(200);
            bots[0].Send(ClientMessages.Roll, bots[0].Name);
            RollOneByOne();

            // RollDone carries name and wind in pairs from index 1, so the winds sit at indexes 2,
            // 4, 6 and 8.
            string[] done = bots[0].Next(ServerMessages.RollDone);
            // Time is measured from here to check the delay before RoundStart.
            DateTime rolled = DateTime.Now;
            // Nor does one after the four: the roller's commands are still read.
            bots[1].Send(ClientMessages.Roll, bots[1].Name);
            bots[1].Send(ClientMessages.GetFinishedRoundsCount);
            bots[1].Next(ServerMessages.FinishedRoundsCount);
            ListView winds = Table.Field<ListView>(Table.Wind, "Wind_listView");
            Table.Wait(() => Table.Ui(() => winds.Items.Count) == 4, "the winds are shown");
            int ann = Array.IndexOf(done, "Ann");
            // Ann's row in the wind list shows her name with the wind that follows it in RollDone.
            Assert.Contains("Ann - " + done[ann + 1], Table.Ui(() => winds.Items.Cast<ListViewItem>().Select(i => i.Text).ToList()));
            // Each of the four winds goes to exactly one player.
            Assert.Equal(new[] { "East", "North", "South", "West" }, Enumerable.Range(0, 4).Select(i => done[2 + 2 * i]).OrderBy(w => w));
            bots[0].Next(ServerMessages.RoundStart);
            // The round starts no sooner than 2.5 seconds after the rolls are announced.
            Assert.True(DateTime.Now - rolled > TimeSpan.FromSeconds(2.5));
        }

        [Fact]
        public void RoundStartDealsEveryHandAndShowsTheRound()
        {
            StartRound();
            // The player to move at the start holds the fourteenth tile.
            string east = Round.CurrentPlayer;
            Assert.Equal("Round: #1", Table.Ui(() => form.RoundLabel.Text));
            Assert.Equal("Round Wind: " + Round.Wind, Table.Ui(() => form.WindLabel.Text));
            Assert.Equal("Player: " + east, Table.Ui(() => form.PlayerLabel.Text));
            foreach (PlayerSetVisualizer seat in form.Sets)
            {
                string player = Table.Ui(() => seat.Player);
                // Views(seat, false) counts the hand row and Views(seat, true) the open row; only
                // the opening player has 14, and only Ann's hand is face up.
                Assert.Equal(player == east ? 14 : 13, Table.Views(seat, false).Count);
                Assert.Equal(player == "Ann", Table.Ui(() => seat.GameBricksOpened));
                Assert.Equal(Round.GetPlayerSet(player).Wind, Table.Ui(() => seat.Wind));
            }
            Assert.Equal("Ann", Table.Ui(() => form.MyBricks.Player));
        }

        [Fact]
        public void DiscardBecomesTheActiveTileAndTheOthersGetTheClaimMenu()
        {
            StartRound();
            PassUntil("Ann");
            PassTurn();
            // Until a tile is discarded the active slot offers no claim menu.
            Assert.False(Table.Ui(() => form.ActiveBrick.ShowMenu));
            Assert.Equal(13, Table.Views(form.MyBricks, false).Count);

            Brick next = Discard();
            Assert.True(Table.Ui(() => form.ActiveBrick.ShowMenu));
            // The active slot holds one BrickView showing the discarded tile.
            BrickView view = Table.Ui(() => (BrickView)form.ActiveBrick.Controls[0]);
            Assert.Equal(next.ID, view.Brick.ID);
            // The protected OnMouseClick is invoked by reflection to act as a left click on the
            // tile.
            Table.Ui(() => typeof(BrickView).GetMethod("OnMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) }));
            ContextMenuStrip menu = Table.Field<ContextMenuStrip>(form.ActiveBrick, "actionMenu");
            Assert.True(Table.Ui(() => menu.Visible));
            // The empty entry sits between the claims and Ignore.
            Assert.Equal(new[] { "Chow", "Pung", "Kong", "Mahjong", "", "Ignore" }, Table.Ui(() => menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray()));
            Table.Ui(() => menu.Close());

            // A tile shown over another takes the slot.
            Brick other = GameSetup.B("1 of Dot");
            // A tile shown for another player replaces the current one in the slot.
            Table.Ui(() => form.ActiveBrick.AddBrick(other.ToString(), "Bob"));
            Assert.Equal(other.ID, Table.Ui(() => form.ActiveBrick.getBrick()).ID);
        }

        [Fact]
        public void AClaimMovesTheTilesToTheOpenRowAndAClaimTheHandCantMakeIsRefused()
        {
            StartRound();
            // Ann is moved past so that a bot discards.
            if (Round.CurrentPlayer == "Ann") PassTurn();
            string discarder = Round.CurrentPlayer;
            Bot claimer = bots.First(b => b.Name != discarder);
            // The discarder's last tile and the claimer's first two become Red Dragons so the
            // claimer can make a pung.
            Rekind(discarder, Round.GetPlayerSet(discarder).GameBricks.Bricks.Count - 1, "The Red Dragon");
            Rekind(claimer.Name, 0, "The Red Dragon");
            Rekind(claimer.Name, 1, "The Red Dragon");
            Brick tile = Discard();
            AnnAnswers("Ignore");
            foreach (Bot bot in bots) if (bot.Name != discarder) BotAnswers(bot, bot == claimer ? "Pung" : "Cancel", tile);

            PlayerSetVisualizer seat = Table.Ui(() => form.Sets.First(s => s.Player == claimer.Name));
            Table.Wait(() => Table.Views(seat, true).Count == 3, "the claim reaches the open row");
            // Two tiles left the claimer's 13 for the open row.
            Assert.Equal(11, Table.Views(seat, false).Count);
            Table.Wait(() => Table.Ui(() => form.PlayerLabel.Text) == "Player: " + claimer.Name, "the claimer discards next");

            // A kind Ann holds fewer than three of, so a kong from the claimer's next discard
            // cannot be made; the trailing space keeps the match to the whole kind name.
            string kind = new[] { "The Green Dragon", "The White Dragon", "9 of Dot" }.First(k =>
                Round.GetPlayerSet("Ann").GameBricks.Bricks.Count(b => b.ToString().StartsWith(k + " ")) < 3);
            Rekind(claimer.Name, Round.GetPlayerSet(claimer.Name).GameBricks.Bricks.Count - 1, kind);
            Discard();
            AnnAnswers("Kong");
            Form error = null;
            // The refusal arrives as a form titled Error, whose text is read from its msgbox_text
            // field.
            Table.Wait(() => (error = Table.Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Error"))) != null, "the refusal is shown");
            Assert.Equal("Failed to compose a combination", Table.Field<string>(error, "msgbox_text"));
            Table.Ui(() => error.Close());
        }

        [Fact]
        public void SeveralChowsAreOfferedAndThePickedOneIsClaimed()
        {
            StartRound();
            List<string> names = Round.PlayerSets.Select(ps => ps.PlayerName).ToList();
            // The seat that plays just before Ann discards the tile Ann will chow.
            string before = names.First(n => RollController.getInstance().getPlayerSequence(n, names) == "Ann");
            PassUntil(before);
            Rekind("Ann", 0, "4 of Dot");
            Rekind("Ann", 1, "6 of Dot");
            Rekind("Ann", 2, "7 of Dot");
            // With 4, 6 and 7 of Dot in Ann's hand, a 5 of Dot fits both 4-5-6 and 5-6-7, so at
            // least two chows are offered.
            Rekind(before, Round.GetPlayerSet(before).GameBricks.Bricks.Count - 1, "5 of Dot");
            Brick tile = Discard();
            foreach (Bot bot in bots) if (bot.Name != before) BotAnswers(bot, "Cancel", tile);
            AnnAnswers("Chow");

            ChowSelector chooser = GameClient.FormManager.ChowsForm;
            Table.Wait(() => Table.Ui(() => chooser.Visible), "the chow chooser opens");
            List<List<Brick>> chows = Table.Ui(() => chooser.Chows);
            Assert.True(chows.Count >= 2);
            // Each offered chow lists the claimed tile first.
            Assert.All(chows, chow => Assert.Equal(tile.ID, chow[0].ID));
            Assert.False(Table.Ui(() => chooser.ControlBox));
            Table.Ui(() => chooser.Close());
            // A close request leaves the chooser open; a choice button is the way out.
            Assert.True(Table.Ui(() => chooser.Visible));
            // The first button claims the first offered chow, which must then appear in Ann's open
            // row.
            Table.Click(Table.Ui(() => chooser.Controls.OfType<Button>().First()));
            Assert.False(Table.Ui(() => chooser.Visible));

            List<Guid> picked = chows[0].Select(b => b.ID).OrderBy(id => id).ToList();
            Table.Wait(() => Table.Views(form.MyBricks, true).Select(v => v.Brick.ID).OrderBy(id => id).SequenceEqual(picked), "the picked chow is claimed");
            Table.Wait(() => Table.Ui(() => form.PlayerLabel.Text) == "Player: Ann", "Ann discards next");
        }

        [Fact]
        public void OnHerTurnAPlayerDeclaresAConcealedKongAndMahjong()
        {
            StartRound();
            PassUntil("Ann");
            // Four 9 of Bamboo in Ann's hand on her turn enable the Kong button.
            for (int i = 0; i < 4; i++) Rekind("Ann", i, "9 of Bamboo");
            Button kong = Table.Find<Button>(form, "kongButton");
            Assert.True(Table.Ui(() => kong.Enabled));
            Table.Click(kong);
            Table.Wait(() => Table.Views(form.MyBricks, true).Count == 4, "the kong reaches the open row");
            // 14 less the four in the kong, plus one replacement tile, leaves 11.
            Table.Wait(() => Table.Views(form.MyBricks, false).Count == 11, "a replacement tile is drawn");

            // Three pungs and a pair in the hand, with the open kong, make a complete hand.
            string[] kinds = { "1 of Dot", "1 of Dot", "1 of Dot", "5 of Character", "5 of Character", "5 of Character",
                "The White Dragon", "The White Dragon", "The White Dragon", "8 of Bamboo", "8 of Bamboo" };
            for (int i = 0; i < kinds.Length; i++) Rekind("Ann", i, kinds[i]);
            Table.Click(Table.Find<Button>(form, "mahjongButton"));
            // Every bot is told of the Mahjong.
            foreach (Bot bot in bots) bot.Next(ServerMessages.Mahjong);
            Assert.True(Round.GetPlayerSet("Ann").HasWon);
            Table.Wait(() => Table.Ui(() => form.Sets.All(seat => seat.GameBricksOpened)), "every hand is shown");
        }

        [Fact]
        public void AtRoundEndTheScoresAreListedAndClosingThemStartsTheNextRound()
        {
            StartRound();
            // With the wall empty, a discard nobody claims ends the round when the turn would
            // pass.
            Round.Wall.Bricks.Clear();
            string discarder = Round.CurrentPlayer;
            Brick tile = Discard();
            if (discarder != "Ann") AnnAnswers("Ignore");
            foreach (Bot bot in bots) if (bot.Name != discarder) BotAnswers(bot, "Cancel", tile);
            // Bots get the Mahjong message for a round ended by the wall as well.
            foreach (Bot bot in bots) bot.Next(ServerMessages.Mahjong);

            ScoreForm scores = GameClient.FormManager.Scores;
            ListView totals = Table.Field<ListView>(scores, "totalScores");
            // The score window opens with a row per player in the totals list.
            Table.Wait(() => Table.Ui(() => scores.Visible && totals.Items.Count == 4), "the score window lists the round");
            Assert.Equal(new[] { "Round 1" }, Table.Ui(() => Table.Field<ComboBox>(scores, "roundBox").Items.Cast<string>().ToArray()));
            ListView annSheet = Table.Ui(() => (ListView)Table.Field<TabControl>(scores, "scoreTable").TabPages["AnnPage"].Controls[0]);
            Assert.Equal("Total", Table.Ui(() => annSheet.Items[annSheet.Items.Count - 1].Text));
            Assert.True(Table.Ui(() => form.Sets.All(seat => seat.GameBricksOpened)));
            // Nobody drew after the discard, so the player label still names the discarder.
            Assert.Equal("Player: " + discarder, Table.Ui(() => form.PlayerLabel.Text));

            // Closing the scores hides the window; once the bots also ask for the next round, the
            // game starts again with a fresh wind roll.
            Table.Click(Table.Find<Button>(scores, "closeButton"));
            Assert.False(Table.Ui(() => scores.Visible));
            foreach (Bot bot in bots) bot.Send(ClientMessages.StartNextRound, bot.Name);
            bots[0].Next(ServerMessages.GameStart);
            Table.Wait(() => Table.Ui(() => Table.Wind.Visible && Table.Field<Button>(Table.Wind, "roll_button").Enabled), "the wind roll starts again");
        }

        [Fact]
        public void UsedPileShowsTheLatestTenAndShowAllShowsEveryUsedTile()
        {
            StartRound();
            List<Brick> used = new List<Brick>();
            // Eleven turns put eleven tiles on the used pile.
            for (int i = 0; i < 11; i++) used.Add(PassTurn());
            Panel pile = Table.Field<Panel>(form.Used, "picture");
            // The pile shows the latest ten in order, dropping the first.
            Assert.Equal(used.Skip(1).Select(b => b.ID), Table.Ui(() => pile.Controls.Cast<BrickView>().Select(v => v.Brick.ID).ToList()));

            Table.Click(Table.Find<Button>(form.Used, "showUsedButton"));
            // The full window is kept in the usedForm field and reused.
            UsedForm window = Table.Field<UsedForm>(form.Used, "usedForm");
            Assert.True(Table.Ui(() => window.Visible));
            // Every used tile is shown, order aside.
            Assert.Equal(used.Select(b => b.ID).OrderBy(id => id), Table.Ui(() => window.Controls.Cast<BrickView>().Select(v => v.Brick.ID).OrderBy(id => id).ToList()));
            Table.Ui(() => window.Close());
            // Closing hides the window; the same one is reopened below.
            Assert.False(Table.Ui(() => window.Visible));

            used.Add(PassTurn());
            Table.Click(Table.Find<Button>(form.Used, "showUsedButton"));
            // Reopened, it lists the twelfth tile too.
            Assert.Equal(used.Count, Table.Ui(() => window.Controls.Count));
        }

        [Fact]
        public void ForwardAndBackScrollAnOverflowingOpenRow()
        {
            PlayerSetVisualizer seat = Table.Ui(() => form.Sets[3]);
            // Tiles are taken as 40 pixels wide, so one more than fit overflows the row; a
            // 400-pixel panel gives fit 10 and 11 tiles.
            int fit = Table.Ui(() => Table.Field<Panel>(seat, "picture").Width) / 40;
            List<Brick> open = GameSetup.Hand(Enumerable.Repeat("The Red Dragon", fit + 1).ToArray());
            Table.Ui(() => seat.SetData(GameSetup.Hand("1 of Dot"), open, "Zed", WindDirection.East));
            Button forward = Table.Field<Button>(seat, "forwardButton"), back = Table.Field<Button>(seat, "backwardButton");
            Assert.True(Table.Ui(() => forward.Visible));
            Assert.False(Table.Ui(() => back.Visible));
            int x = Table.Views(seat, true)[0].Location.X;

            Table.Click(forward);
            // Forward moves the open row 10 pixels left and shows the back button.
            Assert.Equal(x - 10, Table.Ui(() => Table.Views(seat, true)[0].Location.X));
            Assert.True(Table.Ui(() => back.Visible));
            Table.Click(back);
            // Back returns the row to its start, where the back button hides.
            Assert.Equal(x, Table.Ui(() => Table.Views(seat, true)[0].Location.X));
            Assert.False(Table.Ui(() => back.Visible));

            // An open row emptied by new data or by clearing leaves no scroll button to click.
            Table.Click(forward);
            // SetData with an empty open row hides both buttons even after a forward scroll.
            Table.Ui(() => seat.SetData(GameSetup.Hand("1 of Dot"), new List<Brick>(), "Zed", WindDirection.East));
            Assert.False(Table.Ui(() => forward.Visible || back.Visible));
            Table.Ui(() => seat.SetData(GameSetup.Hand("1 of Dot"), open, "Zed", WindDirection.East));
            Table.Click(forward);
            // Clear hides them too.
            Table.Ui(() => seat.Clear());
            Assert.False(Table.Ui(() => forward.Visible || back.Visible));
        }
    }
}
