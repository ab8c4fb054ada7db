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
            this.kongToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mahjongToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.ignoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.actionMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // actionMenu
            // 
            this.actionMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chowToolStripMenuItem,
            this.pungToolStripMenuItem,
            this.kongToolStripMenuItem,
            this.mahjongToolStripMenuItem,
            this.menuSeparator,
            this.ignoreToolStripMenuItem});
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
            // kongToolStripMenuItem
            // 
            this.kongToolStripMenuItem.Name = "kongToolStripMenuItem";
            this.kongToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.kongToolStripMenuItem.Text = "Kong";
            this.kongToolStripMenuItem.Click += new System.EventHandler(this.kongToolStripMenuItem_Click);
            // 
            // mahjongToolStripMenuItem
            // 
            this.mahjongToolStripMenuItem.Name = "mahjongToolStripMenuItem";
            this.mahjongToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.mahjongToolStripMenuItem.Text = "Mahjong";
            this.mahjongToolStripMenuItem.Click += new System.EventHandler(this.mahjongToolStripMenuItem_Click);
            // 
            // menuSeparator
            // 
            this.menuSeparator.Name = "menuSeparator";
            this.menuSeparator.Size = new System.Drawing.Size(112, 6);
            // 
            // ignoreToolStripMenuItem
            // 
            this.ignoreToolStripMenuItem.Name = "ignoreToolStripMenuItem";
            this.ignoreToolStripMenuItem.Size = new System.Drawing.Size(115, 22);
            this.ignoreToolStripMenuItem.Text = "Ignore";
            this.ignoreToolStripMenuItem.Click += new System.EventHandler(this.ignoreToolStripMenuItem_Click);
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
        private System.Windows.Forms.ToolStripMenuItem kongToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mahjongToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator menuSeparator;
        private System.Windows.Forms.ToolStripMenuItem ignoreToolStripMenuItem;

        #endregion


    }

}
