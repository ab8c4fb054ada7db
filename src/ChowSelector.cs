using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TheThreeDragons
{
    /// <summary>
    /// Lists the chows a discard can complete, one row each with the discard first; picking one
    /// reports its three bricks and hides the window.
    /// </summary>
    public partial class ChowSelector : Form
    {
        public delegate void ChowSelectedHandler(List<Brick> bricks);
        public event ChowSelectedHandler ChowSelected;

        private List<List<Brick>> chows = new List<List<Brick>>();

        public ChowSelector()
        {
            InitializeComponent();
        }

        public List<List<Brick>> Chows
        {
            get { return chows; }
            set
            {
                chows = value;
                Controls.Clear();
                for (int i = 0; i < chows.Count; i++)
                {
                    for (int j = 0; j < chows[i].Count; j++)
                    {
                        BrickView view = chows[i][j].GetImage(true, false);
                        view.Location = new Point(5 + 40 * j, 5 + 55 * i);
                        Controls.Add(view);
                    }
                    Button takeButton = new Button();
                    takeButton.Text = "Take";
                    takeButton.Tag = chows[i];
                    takeButton.Location = new Point(130, 17 + 55 * i);
                    takeButton.Click += new EventHandler(takeButton_Click);
                    Controls.Add(takeButton);
                }
            }
        }

        private void takeButton_Click(object sender, EventArgs e)
        {
            this.Hide();
            if (ChowSelected != null)
                ChowSelected((List<Brick>)((Button)sender).Tag);
        }

        /// <summary>
        /// Closing is cancelled: the window stays until a chow is taken, since the server waits for the pick.
        /// </summary>
        private void ChowSelector_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
        }
    }
}
