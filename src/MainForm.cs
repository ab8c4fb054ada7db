using System;
using System.Windows.Forms;

namespace TheThreeDragons
{
    /// <summary>
    /// The table: four seats (this player's first), the active tile, the used tiles and the round
    /// labels. It creates the other windows and hands them to a FormManager for GameClient.
    /// </summary>
    public partial class MainForm : Form
    {
        public GameClient client;
        private StartForm startForm;
        private FormManager formManager;

        public MainForm()
        {
            InitializeComponent();
            startForm = new StartForm(this);
            formManager = new FormManager(this, startForm, new WindForm(this), new ScoreForm(), new ChowSelector());
            GameClient.FormManager = formManager;
        }

        public PlayerSetVisualizer[] Sets
        {
            get { return new PlayerSetVisualizer[] { playerSet1, playerSet2, playerSet3, playerSet4 }; }
        }

        public PlayerSetVisualizer MyBricks
        {
            get { return playerSet1; }
        }

        public ActiveBrickVisualizer ActiveBrick
        {
            get { return activeBrickVisualizer; }
        }

        public UsedBricksVisualizer Used
        {
            get { return usedBricksVisualizer; }
        }

        public Label RoundLabel
        {
            get { return roundLabel; }
        }

        public Label WindLabel
        {
            get { return windLabel; }
        }

        public Label PlayerLabel
        {
            get { return playerLabel; }
        }

        public Label WallLabel
        {
            get { return wallLabel; }
        }

        /// <summary>
        /// Enables the concealed kong and self-drawn Mahjong buttons while it is this player's turn.
        /// </summary>
        public void ConcealedEnabled(bool flag)
        {
            kongButton.Enabled = flag;
            mahjongButton.Enabled = flag;
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            formManager.Show("StartForm");
        }

        private void startMenuItem_Click(object sender, EventArgs e)
        {
            formManager.Show("StartForm");
        }

        private void scoresMenuItem_Click(object sender, EventArgs e)
        {
            formManager.Show("ScoreForm");
        }

        private void kongButton_Click(object sender, EventArgs e)
        {
            client.ComposeConcealed(SimpleCombinationType.Kong);
        }

        private void mahjongButton_Click(object sender, EventArgs e)
        {
            client.ComposeConcealed("Out");
        }

        /// <summary>
        /// Leaves the game and stops a server that this copy hosts.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (client != null)
            {
                client.LeaveGame();
                client.Disconnect();
            }
            startForm.StopServer();
        }
    }
}
