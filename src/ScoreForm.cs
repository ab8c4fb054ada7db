/*
 * Score window showing each player's combination scores and the totals for one chosen round, fed
 * by its owner through events and SetData. Showing the form raises RequireRoundsCount; setting
 * Rounds fills the round list and selects the last entry, which raises SelectRound with a 1-based
 * round number. SetData fills the tabs, finding each player's list through the page names that
 * Players assigned. Closing only hides the form, clears every list and raises StartNextRound, so
 * the same instance is reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TheThreeDragons
{
    public partial class ScoreForm : Form
    {
        // define property
        private List<string> players;
        public List<string> Players
        {
            get
            {
                return players;
            }
            set
            {
                // Lists of any other length are ignored and the old tab names stay. Tab 0 is the
                // Total page, so player i goes on tab i + 1.
                if (value.Count == 4)
                {
                    players = value;
                    for (int i = 0; i < 4; i++)
                    {
                        scoreTable.TabPages[i + 1].Name = players[i] + "Page";
                        scoreTable.TabPages[i + 1].Text = players[i];
                    }
                }
            }
        }

        private int rounds;
        public int Rounds
        {
            get
            {
                return rounds;
            }
            set
            {
                if (roundBox.Items.Count > 0)
                    roundBox.Items.Clear();
                // Setting SelectedIndex below raises SelectedIndexChanged, so assigning Rounds
                // also raises SelectRound for the last round; with 0 rounds nothing is selected
                // and no event fires.
                rounds = value;
                for (int i = 0; i < rounds; i++)
                {
                    roundBox.Items.Add("Round " + (i + 1));
                }
                // select last item
                if (roundBox.Items.Count > 0)
                    roundBox.SelectedIndex = roundBox.Items.Count - 1;
            }
        }

        public ScoreForm()
        {
            InitializeComponent();

            players = new List<string>();
            Rounds = 0;
        }

        private void ScoreForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close and hiding keeps the form and its event subscriptions alive for
            // the next showing.
            e.Cancel = true;
            this.Hide();
            roundBox.Items.Clear();
            totalScores.Items.Clear();
            // Five pages, Total plus four players; each page's first control is its ListView.
            for (int i = 0; i < 5; i++)
            {
                (scoreTable.TabPages[i].Controls[0] as ListView).Items.Clear();
            }
            OnStartNextRound();
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        public void SetData(Dictionary<string, Dictionary<string, string>> data)
        {
            totalScores.Items.Clear();
            for (int i = 0; i < 5; i++)
            {
                (scoreTable.TabPages[i].Controls[0] as ListView).Items.Clear();
            }

            // The page lookup by player + "Page" only matches names that were earlier passed to
            // Players.
            foreach (var player in data.Keys)
            {
                foreach (var combi in data[player].Keys)
                {
                    var scoreItem = new ListViewItem(combi);
                    scoreItem.SubItems.Add(data[player][combi]);
                    (scoreTable.TabPages[player + "Page"].Controls[0] as ListView).Items.Add(scoreItem);
                    // For example, data["Ann"]["Total"] = "120" adds the row Total/120 on Ann's
                    // tab and also the row Ann/120 on the Total tab.
                    if (combi == "Total")
                    {
                        var totalItem = new ListViewItem(player);
                        totalItem.SubItems.Add(data[player][combi]);
                        totalScores.Items.Add(totalItem);
                    }
                }
            }

            if (!scoreTable.Visible)
                scoreTable.Visible = true;
        }

        private void roundBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indexes are 0-based, so "Round 3" at index 2 is reported as round 3.
            OnSelectRound(roundBox.SelectedIndex + 1);
        }

        private void ScoreForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // The check below reads the round list as soon as this event returns, so it sees
                // any Rounds set by a handler.
                OnRequireRoundsCount();
                // if no available rounds, don't show score
                if (roundBox.Items.Count <= 0)
                    scoreTable.Visible = false;
                else
                    scoreTable.Visible = true;
            }

        }

        public delegate void SelectRoundHandler(int round);
        public event SelectRoundHandler SelectRound;
        /// <summary>
        /// Each On method raises its event only when a handler is attached, otherwise it does
        /// nothing.
        /// </summary>
        protected void OnSelectRound(int round)
        {
            if (SelectRound != null)
                SelectRound(round);
        }

        public delegate void StartNextRoundHandler();
        public event StartNextRoundHandler StartNextRound;
        protected void OnStartNextRound()
        {
            if (StartNextRound != null)
                StartNextRound();
        }

        public delegate void RequireRoundsCountHandler();
        public event RequireRoundsCountHandler RequireRoundsCount;
        protected void OnRequireRoundsCount()
        {
            if (RequireRoundsCount != null)
                RequireRoundsCount();
        }
    }
}
