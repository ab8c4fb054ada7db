/*
 * Dialog in which the local player rolls for a wind and then sees which wind each player got. The
 * roll button passes the player's name to the main form's client, and RollDone fills the list from
 * the wind map, one item per player. The form cannot be closed, only hidden. Each time it becomes
 * visible it clears the list and re-enables the button for a fresh draw.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TheThreeDragons
{
    public partial class WindForm : Form
    {
        MainForm mainForm;

        public WindForm(MainForm mf)
        {
            InitializeComponent();
            mainForm = mf;
        }

        private void WindForm_Load(object sender, EventArgs e)
        {

        }

        private void Wind_listView_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        public void RollDone(Dictionary<string, string> PlayerWind){
                      
            foreach (string name in PlayerWind.Keys)
            {
                // Each pass declares its own item, so the delegate below adds the right one.
                ListViewItem lvi = new ListViewItem(name + " - " + PlayerWind[name]);
                // Image indexes follow the key order set in the designer: East.gif 4, North.gif 5,
                // South.gif 6, West.gif 7.
                switch (PlayerWind[name])
                {
                    case "East":
                        lvi.ImageIndex = 4;
                        break;
                    case "South":
                        lvi.ImageIndex = 6;
                        break;
                    case "West":
                        lvi.ImageIndex = 7;
                        break;
                    case "North":
                        lvi.ImageIndex = 5;
                        break;
                }


                // When called off the UI thread, the add runs on the list's thread through Invoke.
                if (Wind_listView.InvokeRequired) { Wind_listView.Invoke(new MethodInvoker(delegate() { Wind_listView.Items.Add(lvi); })); } 
                else { Wind_listView.Items.Add(lvi); }

            }  
        }

        private void roll_button_Click(object sender, EventArgs e)
        {
            // Without a client nothing is sent and the button stays enabled.
            if (mainForm.client == null) return;

            mainForm.client.Roll(mainForm.client.Player.Name);
            roll_button.Enabled = false;
        }

        private void Play_Button_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void WindForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling keeps the instance alive so it is hidden rather than destroyed and can be
            // shown again.
            e.Cancel = true;                    
        }

        private void WindForm_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                Wind_listView.Items.Clear();
                roll_button.Enabled = true;
            }
        }                
    }
}
