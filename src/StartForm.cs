using System;
using System.Windows.Forms;

namespace TheThreeDragons
{
    /// <summary>
    /// Hosts the game's server and joins a game: address, port, nickname and number of rounds,
    /// the list of joined players and a status line.
    /// </summary>
    public partial class StartForm : Form
    {
        private MainForm mainForm;
        private GameServer server;

        public StartForm(MainForm mf)
        {
            InitializeComponent();
            mainForm = mf;
            portBox.Value = Properties.Settings.Default.port;
        }

        private void hostButton_Click(object sender, EventArgs e)
        {
            try
            {
                server = new GameServer(addressBox.Text, (int)portBox.Value, (int)roundsBox.Value);
                SavePort();
                StatusText("Server started on " + addressBox.Text + ":" + portBox.Value);
            }
            catch (Exception ex)
            {
                StatusText("The server could not start: " + ex.Message);
            }
        }

        private void joinButton_Click(object sender, EventArgs e)
        {
            try
            {
                mainForm.client = new GameClient(addressBox.Text, (int)portBox.Value, nickBox.Text);
                mainForm.client.Join(nickBox.Text);
                SavePort();
            }
            catch (Exception ex)
            {
                StatusText("No server at " + addressBox.Text + ":" + portBox.Value + ": " + ex.Message);
            }
        }

        private void leaveButton_Click(object sender, EventArgs e)
        {
            if (mainForm.client != null)
                mainForm.client.LeaveGame();
        }

        private void stopButton_Click(object sender, EventArgs e)
        {
            StopServer();
        }

        /// <summary>
        /// Stops the server that this copy hosts, if any.
        /// </summary>
        public void StopServer()
        {
            if (server != null)
            {
                server.Stop();
                server = null;
            }
        }

        private void SavePort()
        {
            Properties.Settings.Default.port = (int)portBox.Value;
            Properties.Settings.Default.Save();
        }

        public void AddPlayer(string name)
        {
            playersList.Items.Add(name);
        }

        public void RemovePlayer(string name)
        {
            playersList.Items.Remove(name);
        }

        public void ClearJoinList()
        {
            playersList.Items.Clear();
        }

        public void StatusText(string text)
        {
            statusLabel.Text = text;
        }

        /// <summary>
        /// The address, port, nickname and join controls.
        /// </summary>
        public void StartComponentsEnabled(bool flag)
        {
            addressBox.Enabled = flag;
            portBox.Enabled = flag;
            nickBox.Enabled = flag;
            joinButton.Enabled = flag;
        }

        public void PlayersCollected()
        {
            StatusText("All four players have joined");
        }

        /// <summary>
        /// Closing is cancelled and the form hidden, so the main window's menu can show it again.
        /// </summary>
        private void StartForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
        }
    }
}
