namespace TheThreeDragons
{
    partial class ActiveBrickVisualizer
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActiveBrickVisualizer));
            this.actionMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.chowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pungToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.congToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cancelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.cancelToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.actionMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // actionMenu
            // 
            this.actionMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chowToolStripMenuItem,
            this.pungToolStripMenuItem,
            this.congToolStripMenuItem,
            this.cancelToolStripMenuItem,
            this.toolStripMenuItem1,
            this.cancelToolStripMenuItem1});
            this.actionMenu.Name = "actionMenu";
            this.actionMenu.Size = new System.Drawing.Size(116, 120);
            // 
            // chowToolStripMenuItem
            // 
            this.chowToolStripMenuItem.Name = "chowToolStripMenuItem";
            this.chowToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.chowToolStripMenuItem.Text = "Chow";
            this.chowToolStripMenuItem.Click += new System.EventHandler(this.chowToolStripMenuItem_Click);
            // 
            // pungToolStripMenuItem
            // 
            this.pungToolStripMenuItem.Name = "pungToolStripMenuItem";
            this.pungToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.pungToolStripMenuItem.Text = "Pung";
            this.pungToolStripMenuItem.Click += new System.EventHandler(this.pungToolStripMenuItem_Click);
            // 
            // congToolStripMenuItem
            // 
            this.congToolStripMenuItem.Name = "congToolStripMenuItem";
            this.congToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.congToolStripMenuItem.Text = "Kong";
            this.congToolStripMenuItem.Click += new System.EventHandler(this.congToolStripMenuItem_Click);
            // 
            // cancelToolStripMenuItem
            // 
            this.cancelToolStripMenuItem.Name = "cancelToolStripMenuItem";
            this.cancelToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.cancelToolStripMenuItem.Text = "Mahjong";
            this.cancelToolStripMenuItem.Click += new System.EventHandler(this.cancelToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(112, 6);
            // 
            // cancelToolStripMenuItem1
            // 
            this.cancelToolStripMenuItem1.Name = "cancelToolStripMenuItem1";
            this.cancelToolStripMenuItem1.Size = new System.Drawing.Size(115, 22);
            this.cancelToolStripMenuItem1.Text = "Ignore";
            this.cancelToolStripMenuItem1.Click += new System.EventHandler(this.cancelToolStripMenuItem1_Click);
            // 
            // ActiveBrickVisualizer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackgroundImage = ((System.Drawing.Image) (resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.DoubleBuffered = true;
            this.Name = "ActiveBrickVisualizer";
            this.actionMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.ContextMenuStrip actionMenu;
        private System.Windows.Forms.ToolStripMenuItem chowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pungToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem congToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cancelToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem cancelToolStripMenuItem1;

        #endregion


    }

}
