using System.Windows.Forms;

namespace TheThreeDragons
{
    /// <summary>
    /// All used tiles, laid out by UsedBricksVisualizer in 14 by 10 cells of 45 by 55 pixels.
    /// </summary>
    public partial class UsedForm : Form
    {
        public UsedForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closing is cancelled and the form hidden, so it can be shown again.
        /// </summary>
        private void UsedForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
        }
    }
}
