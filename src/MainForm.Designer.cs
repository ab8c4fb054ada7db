namespace TheThreeDragons
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.gameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.startMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scoresMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.playerSet1 = new TheThreeDragons.PlayerSetVisualizer();
            this.playerSet2 = new TheThreeDragons.PlayerSetVisualizer();
            this.playerSet3 = new TheThreeDragons.PlayerSetVisualizer();
            this.playerSet4 = new TheThreeDragons.PlayerSetVisualizer();
            this.activeBrickVisualizer = new TheThreeDragons.ActiveBrickVisualizer();
            this.usedBricksVisualizer = new TheThreeDragons.UsedBricksVisualizer();
            this.roundLabel = new System.Windows.Forms.Label();
            this.windLabel = new System.Windows.Forms.Label();
            this.playerLabel = new System.Windows.Forms.Label();
            this.wallLabel = new System.Windows.Forms.Label();
            this.kongButton = new System.Windows.Forms.Button();
            this.mahjongButton = new System.Windows.Forms.Button();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.gameMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(1000, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // gameMenuItem
            // 
            this.gameMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startMenuItem,
            this.scoresMenuItem});
            this.gameMenuItem.Name = "gameMenuItem";
            this.gameMenuItem.Text = "Game";
            // 
            // startMenuItem
            // 
            this.startMenuItem.Name = "startMenuItem";
            this.startMenuItem.Text = "Start window";
            this.startMenuItem.Click += new System.EventHandler(this.startMenuItem_Click);
            // 
            // scoresMenuItem
            // 
            this.scoresMenuItem.Name = "scoresMenuItem";
            this.scoresMenuItem.Text = "Scores";
            this.scoresMenuItem.Click += new System.EventHandler(this.scoresMenuItem_Click);
            // 
            // playerSet4
            // 
            this.playerSet4.Location = new System.Drawing.Point(12, 30);
            this.playerSet4.Name = "playerSet4";
            // 
            // playerSet3
            // 
            this.playerSet3.Location = new System.Drawing.Point(12, 157);
            this.playerSet3.Name = "playerSet3";
            // 
            // playerSet2
            // 
            this.playerSet2.Location = new System.Drawing.Point(12, 284);
            this.playerSet2.Name = "playerSet2";
            // 
            // playerSet1
            // 
            this.playerSet1.Location = new System.Drawing.Point(12, 411);
            this.playerSet1.Name = "playerSet1";
            // 
            // activeBrickVisualizer
            // 
            this.activeBrickVisualizer.Location = new System.Drawing.Point(740, 30);
            this.activeBrickVisualizer.Name = "activeBrickVisualizer";
            this.activeBrickVisualizer.Size = new System.Drawing.Size(80, 80);
            // 
            // roundLabel
            // 
            this.roundLabel.AutoSize = true;
            this.roundLabel.Location = new System.Drawing.Point(740, 120);
            this.roundLabel.Name = "roundLabel";
            this.roundLabel.Text = "Round: ";
            // 
            // windLabel
            // 
            this.windLabel.AutoSize = true;
            this.windLabel.Location = new System.Drawing.Point(740, 140);
            this.windLabel.Name = "windLabel";
            this.windLabel.Text = "Round Wind: ";
            // 
            // playerLabel
            // 
            this.playerLabel.AutoSize = true;
            this.playerLabel.Location = new System.Drawing.Point(740, 160);
            this.playerLabel.Name = "playerLabel";
            this.playerLabel.Text = "Player: ";
            // 
            // wallLabel
            // 
            this.wallLabel.AutoSize = true;
            this.wallLabel.Location = new System.Drawing.Point(740, 180);
            this.wallLabel.Name = "wallLabel";
            this.wallLabel.Text = "Bricks in a Wall: ";
            // 
            // kongButton
            // 
            this.kongButton.Enabled = false;
            this.kongButton.Location = new System.Drawing.Point(740, 205);
            this.kongButton.Name = "kongButton";
            this.kongButton.Size = new System.Drawing.Size(75, 23);
            this.kongButton.Text = "Kong";
            this.kongButton.UseVisualStyleBackColor = true;
            this.kongButton.Click += new System.EventHandler(this.kongButton_Click);
            // 
            // mahjongButton
            // 
            this.mahjongButton.Enabled = false;
            this.mahjongButton.Location = new System.Drawing.Point(820, 205);
            this.mahjongButton.Name = "mahjongButton";
            this.mahjongButton.Size = new System.Drawing.Size(75, 23);
            this.mahjongButton.Text = "Mahjong";
            this.mahjongButton.UseVisualStyleBackColor = true;
            this.mahjongButton.Click += new System.EventHandler(this.mahjongButton_Click);
            // 
            // usedBricksVisualizer
            // 
            this.usedBricksVisualizer.Location = new System.Drawing.Point(740, 240);
            this.usedBricksVisualizer.Name = "usedBricksVisualizer";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 545);
            this.Controls.Add(this.playerSet4);
            this.Controls.Add(this.playerSet3);
            this.Controls.Add(this.playerSet2);
            this.Controls.Add(this.playerSet1);
            this.Controls.Add(this.activeBrickVisualizer);
            this.Controls.Add(this.roundLabel);
            this.Controls.Add(this.windLabel);
            this.Controls.Add(this.playerLabel);
            this.Controls.Add(this.wallLabel);
            this.Controls.Add(this.kongButton);
            this.Controls.Add(this.mahjongButton);
            this.Controls.Add(this.usedBricksVisualizer);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "The Three Dragons";
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem gameMenuItem;
        private System.Windows.Forms.ToolStripMenuItem startMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scoresMenuItem;
        private TheThreeDragons.PlayerSetVisualizer playerSet1;
        private TheThreeDragons.PlayerSetVisualizer playerSet2;
        private TheThreeDragons.PlayerSetVisualizer playerSet3;
        private TheThreeDragons.PlayerSetVisualizer playerSet4;
        private TheThreeDragons.ActiveBrickVisualizer activeBrickVisualizer;
        private TheThreeDragons.UsedBricksVisualizer usedBricksVisualizer;
        private System.Windows.Forms.Label roundLabel;
        private System.Windows.Forms.Label windLabel;
        private System.Windows.Forms.Label playerLabel;
        private System.Windows.Forms.Label wallLabel;
        private System.Windows.Forms.Button kongButton;
        private System.Windows.Forms.Button mahjongButton;
    }
}
