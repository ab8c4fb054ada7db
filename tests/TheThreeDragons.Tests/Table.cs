using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TheThreeDragons.Tests
{
    /// <summary>
    /// The program's one MainForm, run on an interface thread of its own as Program.Main runs it,
    /// with helpers that reach its windows.
    /// </summary>
    internal static class Table
    {
        private static MainForm form;
        public static bool StartWindowShownAtStart;

        public static MainForm Form
        {
            get
            {
                if (form == null) Open();
                return form;
            }
        }

        private static void Open()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                form = new MainForm();
                form.Shown += (s, e) =>
                {
                    StartWindowShownAtStart = Start.Visible;
                    shown.Set();
                };
                Application.Run(form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(shown.WaitOne(30000), "the main window did not open");
        }

        public static T Ui<T>(Func<T> f)
        {
            return (T)Form.Invoke(f);
        }

        public static void Ui(Action a)
        {
            Form.Invoke(a);
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        public static StartForm Start { get { return Field<StartForm>(Form, "startForm"); } }
        public static WindForm Wind { get { return Field<WindForm>(GameClient.FormManager, "windForm"); } }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Raises the click of a button or menu item, as a click of the player's does.
        /// </summary>
        public static void Click(object control)
        {
            Ui(() => control.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { EventArgs.Empty }));
        }

        public static void DoubleClick(BrickView view)
        {
            Ui(() => typeof(BrickView).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 2, 1, 1, 0) }));
        }

        public static string Status { get { return Ui(() => Find<Label>(Start, "statusLabel").Text); } }

        public static List<string> Joined
        {
            get { return Ui(() => Find<ListBox>(Start, "playersList").Items.Cast<string>().ToList()); }
        }

        /// <summary>
        /// The tile views in a seat: the concealed row (below 50 pixels) or the open row.
        /// </summary>
        public static List<BrickView> Views(PlayerSetVisualizer seat, bool open)
        {
            return Ui(() => Field<Panel>(seat, "picture").Controls.Cast<BrickView>().Where(v => (v.Location.Y < 50) == open).ToList());
        }

        public static void Wait(Func<bool> condition, string what)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out: " + what);
                Thread.Sleep(50);
            }
        }
    }

    /// <summary>
    /// A player that speaks the protocol over a raw connection.
    /// </summary>
    internal sealed class Bot : IDisposable
    {
        public readonly string Name;
        private readonly TcpClient tcp;
        private readonly StreamWriter writer;
        private readonly List<string[]> lines = new List<string[]>();
        private int seen;

        public Bot(int port, string name)
        {
            Name = name;
            tcp = new TcpClient("127.0.0.1", port);
            StreamReader reader = new StreamReader(tcp.GetStream());
            writer = new StreamWriter(tcp.GetStream());
            Thread read = new Thread(() =>
            {
                try
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                        lock (lines) lines.Add(line.Split(Separator.Normal.ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            });
            read.IsBackground = true;
            read.Start();
        }

        public void Send(params string[] fields)
        {
            writer.WriteLine(string.Join(Separator.Normal, fields));
            writer.Flush();
        }

        /// <summary>
        /// Waits for the next line from the server with one of those command words and returns its fields.
        /// </summary>
        public string[] Next(params string[] commands)
        {
            string[] found = null;
            Table.Wait(() =>
            {
                lock (lines)
                    for (int i = seen; i < lines.Count; i++)
                        if (commands.Contains(lines[i][0]))
                        {
                            seen = i + 1;
                            found = lines[i];
                            return true;
                        }
                return false;
            }, Name + " waits for " + string.Join(" or ", commands));
            return found;
        }

        public void Dispose()
        {
            tcp.Close();
        }
    }

    /// <summary>
    /// A game on a free port of this machine: the MainForm's player Ann joins through the start
    /// window, bots join for the others. Disposing stops the server with the Stop button.
    /// </summary>
    public abstract class NetworkGame : IDisposable
    {
        protected readonly int port;
        protected readonly MainForm form = Table.Form;
        internal readonly List<Bot> bots = new List<Bot>();

        protected NetworkGame()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            RollController.getInstance().Clear();
        }

        protected void Host()
        {
            Table.Ui(() =>
            {
                Table.Find<TextBox>(Table.Start, "addressBox").Text = "127.0.0.1";
                Table.Find<NumericUpDown>(Table.Start, "portBox").Value = port;
                Table.Find<NumericUpDown>(Table.Start, "roundsBox").Value = 2;
            });
            Table.Click(Table.Find<Button>(Table.Start, "hostButton"));
        }

        protected void Join(string nickname)
        {
            Table.Ui(() =>
            {
                Table.Find<TextBox>(Table.Start, "addressBox").Text = "127.0.0.1";
                Table.Find<NumericUpDown>(Table.Start, "portBox").Value = port;
                Table.Find<TextBox>(Table.Start, "nickBox").Text = nickname;
            });
            Table.Click(Table.Find<Button>(Table.Start, "joinButton"));
        }

        internal Bot AddBot(string name)
        {
            Bot bot = new Bot(port, name);
            bots.Add(bot);
            bot.Send(ClientMessages.JoinPlayer, name);
            bot.Next(ServerMessages.PlayerJoined);
            return bot;
        }

        internal Bot BotOf(string name)
        {
            return bots.First(b => b.Name == name);
        }

        protected Round Round { get { return GameServer.game.getRound(); } }

        /// <summary>
        /// Ann and three bots join, everyone rolls, and the first round starts.
        /// </summary>
        protected void StartRound()
        {
            Table.Ui(() => form.WallLabel.Text = "");
            Host();
            Join("Ann");
            Table.Wait(() => Table.Joined.Contains("Ann"), "Ann joins");
            foreach (string name in new[] { "Bob", "Cid", "Dan" }) AddBot(name);
            Table.Wait(() => Table.Ui(() => Table.Wind.Visible), "the wind window opens");
            Table.Click(Table.Field<Button>(Table.Wind, "roll_button"));
            RollOneByOne();
            foreach (Bot bot in bots) bot.Next(ServerMessages.WallCount);
            Table.Wait(() => Table.Ui(() => form.WallLabel.Text) == "Bricks in a Wall: 83", "the round starts");
        }

        /// <summary>
        /// The bots roll one after the other, as players click at different moments: the server
        /// takes the rolls on one thread each.
        /// </summary>
        protected void RollOneByOne()
        {
            foreach (Bot bot in bots)
            {
                Thread.Sleep(200);
                bot.Send(ClientMessages.Roll, bot.Name);
            }
        }

        /// <summary>
        /// The player on turn discards the tile drawn last: Ann double-clicks it, a bot sends it.
        /// </summary>
        protected Brick Discard()
        {
            string player = Round.CurrentPlayer;
            List<Brick> hand = Round.GetPlayerSet(player).GameBricks.Bricks;
            Brick tile = hand[hand.Count - 1];
            if (player == "Ann")
                Table.DoubleClick(Table.Views(form.MyBricks, false).First(v => v.Brick.ID == tile.ID));
            else
                BotOf(player).Send(ClientMessages.SetActiveBrick, player, tile.ToString());
            foreach (Bot bot in bots) Assert.Equal(new[] { ServerMessages.ActiveBrick, player, tile.ToString() }, bot.Next(ServerMessages.ActiveBrick));
            Table.Wait(() => Table.Ui(() => form.ActiveBrick.getBrick() != null && form.ActiveBrick.getBrick().ID == tile.ID), "the discard shows");
            return tile;
        }

        /// <summary>
        /// Answers come one after the other, as players click at different moments: the server
        /// takes them on one thread each.
        /// Ann answers the discard through the claim menu ("Ignore", "Chow", "Pung", "Kong" or
        /// "Mahjong"), unless she made it.
        /// </summary>
        protected void AnnAnswers(string item)
        {
            string field = new Dictionary<string, string> { { "Ignore", "ignoreToolStripMenuItem" }, { "Chow", "chowToolStripMenuItem" },
                { "Pung", "pungToolStripMenuItem" }, { "Kong", "kongToolStripMenuItem" }, { "Mahjong", "mahjongToolStripMenuItem" } }[item];
            Thread.Sleep(100);
            Table.Click(Table.Field<ToolStripMenuItem>(form.ActiveBrick, field));
        }

        internal void BotAnswers(Bot bot, string action, Brick discard)
        {
            Thread.Sleep(100);
            bot.Send(ClientMessages.Compose, bot.Name, action, discard.ToString());
        }

        /// <summary>
        /// A discard that nobody claims: the turn passes on and the next player draws.
        /// </summary>
        protected Brick PassTurn()
        {
            string player = Round.CurrentPlayer;
            Brick tile = Discard();
            if (player != "Ann") AnnAnswers("Ignore");
            foreach (Bot bot in bots) if (bot.Name != player) BotAnswers(bot, "Cancel", tile);
            foreach (Bot bot in bots) bot.Next(ServerMessages.WallCount);
            Table.Wait(() => Table.Ui(() => form.PlayerLabel.Text) == "Player: " + Round.CurrentPlayer
                && Table.Ui(() => form.ActiveBrick.getBrick()) == null, "the turn passes on");
            return tile;
        }

        protected void PassUntil(string player)
        {
            while (Round.CurrentPlayer != player) PassTurn();
        }

        /// <summary>
        /// Gives a tile of the server's hand another kind under the same ID, so that the tile the
        /// MainForm shows stays the same one.
        /// </summary>
        protected void Rekind(string player, int index, string kind)
        {
            List<Brick> hand = Round.GetPlayerSet(player).GameBricks.Bricks;
            hand[index] = Brick.Parse(kind + " " + hand[index].ID);
        }

        public void Dispose()
        {
            Table.Ui(() => Table.Start.StopServer());
            foreach (Bot bot in bots) bot.Dispose();
            Table.Wait(() => Table.Ui(() => Table.Find<TextBox>(Table.Start, "nickBox").Enabled), "Ann is disconnected");
            foreach (string name in new[] { "WindForm", "ScoreForm", "ChowSelector" }) GameClient.FormManager.Hide(name);
        }
    }
}
