/*
 * Shows a single brick centred in the control and lets the user pick what to do with it from a
 * context menu. A brick arrives through one of the AddBrick overloads, and PlaceBrick draws it as
 * a clickable view. Clicking that view opens the menu while ShowMenu is on. Picking any menu item
 * turns the menu off and raises ActiveBrickAction with an action name, the current brick and its
 * player; the menu stays off until a caller sets ShowMenu again.
 */
using System;
using System.Windows.Forms;

namespace TheThreeDragons
{
    public partial class ActiveBrickVisualizer : UserControl
    {
        /// <summary>
        /// Subscribers get the action name (a combination type, "Out" or "Cancel"), the brick shown
        /// when the item was picked, and the player stored with it.
        /// </summary>
        public delegate void ActiveBrickActionHandler(string _action, Brick _brick, string _player);
        public event ActiveBrickActionHandler ActiveBrickAction;
        protected void OnActiveBrickAction(string _action, Brick _brick, string _player) { if (ActiveBrickAction != null) ActiveBrickAction(_action, _brick, _player); }

        private Brick brick = null;
        private string player = "";

        /// <summary>
        /// Every menu item clears this, so the menu opens for one choice and then stays closed
        /// until ShowMenu is set true again.
        /// </summary>
        bool showMenu = true;

        public ActiveBrickVisualizer()
        {
            InitializeComponent();
        }

        private void BrickClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The menu opens at the mouse position, taken relative to the clicked view.
            if(showMenu)
                actionMenu.Show((sender as BrickView), e.Location);
        }

        public bool ShowMenu
        {
            get { return showMenu; }
            set { showMenu = value; }
        }

        private Brick Brick {
            get { return brick; }
            set {
                // The old view goes first, so that its removal does not reset the new brick.
                PlaceBrick(value);
                brick = value;
            }
        }

        public Brick getBrick() { return brick; }

        private string Player {
            get { return player; }
            set { player = value; }
        }

        public void AddBrick(ActiveBrick activeBrick)
        {
            if (activeBrick != null){
                AddBrick(activeBrick.Brick, activeBrick.BrickOwner);
            }
        }

        public void AddBrick(string _brick, string _player)
        {
            // Brick.Parse picks the brick type from the text; text it does not recognise yields
            // null, which the next overload treats as no new brick.
            Brick brick = Brick.Parse(_brick);
            AddBrick(brick, _player);
        }

       public void AddBrick(Brick _brick, string _player)
        {
            // Player is set after Brick because the Brick setter goes through RemoveBrick, which
            // blanks the player; in this order the new owner survives. A null brick keeps the old
            // view but still replaces the player.
            if (_brick != null) this.Brick = _brick;
            this.Player = _player;
        }

        /// <summary>
        /// Acts only when a view is present. The click handler is detached before the view is
        /// disposed with its picture, then the brick and player are reset.
        /// </summary>
        public void RemoveBrick()
        {
            if (Controls.Count > 0)
            {
                (Controls[0] as BrickView).BrickClick -= new BrickView.BrickClickHandler(BrickClick);
                Controls[0].Dispose();
                Controls.Clear();
                brick = null;
                player = "";
            }
        }

        private void PlaceBrick(Brick _brick)
        {
            RemoveBrick();
            if (_brick != null)
            {
                BrickView view = _brick.GetImage(true, false);
                // Centring uses the control's size at placement time, e.g. width 100 and view
                // width 40 give x = 30; a later resize does not move the view.
                view.Location = new System.Drawing.Point(Width/2-view.Width/2, Height/2-view.Height/2);
                Controls.Add(view);
                view.BrickClick+=new BrickView.BrickClickHandler(BrickClick);
            }
        }

        private void chowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each item turns the menu off before raising the event, so handlers see ShowMenu
            // false and may turn it back on.
            showMenu = false;
            OnActiveBrickAction(SimpleCombinationType.Chow, brick, player);
        }

        private void pungToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showMenu = false;
            OnActiveBrickAction(SimpleCombinationType.Pung, brick, player);
        }

        private void kongToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showMenu = false;
            OnActiveBrickAction(SimpleCombinationType.Kong, brick, player);
        }

        private void mahjongToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showMenu = false;
            OnActiveBrickAction("Out", brick, player);
        }

        private void ignoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showMenu = false;
            OnActiveBrickAction("Cancel", brick, player);
        }

    }
}
