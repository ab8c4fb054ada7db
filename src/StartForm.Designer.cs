namespace TheThreeDragons
{
    partial class StartForm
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
            this.addressLabel = new System.Windows.Forms.Label();
            this.addressBox = new System.Windows.Forms.TextBox();
            this.portLabel = new System.Windows.Forms.Label();
            this.portBox = new System.Windows.Forms.NumericUpDown();
            this.nickLabel = new System.Windows.Forms.Label();
            this.nickBox = new System.Windows.Forms.TextBox();
            this.roundsLabel = new System.Windows.Forms.Label();
            this.roundsBox = new System.Windows.Forms.NumericUpDown();
            this.hostButton = new System.Windows.Forms.Button();
            this.stopButton = new System.Windows.Forms.Button();
            this.joinButton = new System.Windows.Forms.Button();
            this.leaveButton = new System.Windows.Forms.Button();
            this.playersList = new System.Windows.Forms.ListBox();
            this.statusLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.portBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.roundsBox)).BeginInit();
            this.SuspendLayout();
            // 
            // addressLabel
            // 
            this.addressLabel.Location = new System.Drawing.Point(12, 15);
            this.addressLabel.Name = "addressLabel";
            this.addressLabel.Size = new System.Drawing.Size(65, 13);
            this.addressLabel.Text = "Address";
            this.addressLabel.TabIndex = 0;
            // 
            // addressBox
            // 
            this.addressBox.Location = new System.Drawing.Point(80, 12);
            this.addressBox.Name = "addressBox";
            this.addressBox.Size = new System.Drawing.Size(150, 20);
            this.addressBox.Text = "127.0.0.1";
            this.addressBox.TabIndex = 1;
            // 
            // portLabel
            // 
            this.portLabel.Location = new System.Drawing.Point(12, 42);
            this.portLabel.Name = "portLabel";
            this.portLabel.Size = new System.Drawing.Size(65, 13);
            this.portLabel.Text = "Port";
            this.portLabel.TabIndex = 2;
            // 
            // portBox
            // 
            this.portBox.Location = new System.Drawing.Point(80, 39);
            this.portBox.Name = "portBox";
            this.portBox.Size = new System.Drawing.Size(150, 20);
            this.portBox.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.portBox.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.portBox.TabIndex = 3;
            // 
            // nickLabel
            // 
            this.nickLabel.Location = new System.Drawing.Point(12, 69);
            this.nickLabel.Name = "nickLabel";
            this.nickLabel.Size = new System.Drawing.Size(65, 13);
            this.nickLabel.Text = "Nickname";
            this.nickLabel.TabIndex = 4;
            // 
            // nickBox
            // 
            this.nickBox.Location = new System.Drawing.Point(80, 66);
            this.nickBox.Name = "nickBox";
            this.nickBox.Size = new System.Drawing.Size(150, 20);
            this.nickBox.TabIndex = 5;
            // 
            // roundsLabel
            // 
            this.roundsLabel.Location = new System.Drawing.Point(12, 96);
            this.roundsLabel.Name = "roundsLabel";
            this.roundsLabel.Size = new System.Drawing.Size(65, 13);
            this.roundsLabel.Text = "Rounds";
            this.roundsLabel.TabIndex = 6;
            // 
            // roundsBox
            // 
            this.roundsBox.Location = new System.Drawing.Point(80, 93);
            this.roundsBox.Name = "roundsBox";
            this.roundsBox.Size = new System.Drawing.Size(150, 20);
            this.roundsBox.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
            this.roundsBox.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.roundsBox.Value = new decimal(new int[] { 4, 0, 0, 0 });
            this.roundsBox.TabIndex = 7;
            // 
            // hostButton
            // 
            this.hostButton.Location = new System.Drawing.Point(245, 10);
            this.hostButton.Name = "hostButton";
            this.hostButton.Size = new System.Drawing.Size(120, 23);
            this.hostButton.Text = "Host";
            this.hostButton.UseVisualStyleBackColor = true;
            this.hostButton.Click += new System.EventHandler(this.hostButton_Click);
            this.hostButton.TabIndex = 8;
            // 
            // stopButton
            // 
            this.stopButton.Location = new System.Drawing.Point(245, 37);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new System.Drawing.Size(120, 23);
            this.stopButton.Text = "Stop server";
            this.stopButton.UseVisualStyleBackColor = true;
            this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
            this.stopButton.TabIndex = 9;
            // 
            // joinButton
            // 
            this.joinButton.Location = new System.Drawing.Point(245, 64);
            this.joinButton.Name = "joinButton";
            this.joinButton.Size = new System.Drawing.Size(120, 23);
            this.joinButton.Text = "Join";
            this.joinButton.UseVisualStyleBackColor = true;
            this.joinButton.Click += new System.EventHandler(this.joinButton_Click);
            this.joinButton.TabIndex = 10;
            // 
            // leaveButton
            // 
            this.leaveButton.Location = new System.Drawing.Point(245, 91);
            this.leaveButton.Name = "leaveButton";
            this.leaveButton.Size = new System.Drawing.Size(120, 23);
            this.leaveButton.Text = "Leave";
            this.leaveButton.UseVisualStyleBackColor = true;
            this.leaveButton.Click += new System.EventHandler(this.leaveButton_Click);
            this.leaveButton.TabIndex = 11;
            // 
            // playersList
            // 
            this.playersList.Location = new System.Drawing.Point(12, 125);
            this.playersList.Name = "playersList";
            this.playersList.Size = new System.Drawing.Size(353, 95);
            this.playersList.TabIndex = 12;
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new System.Drawing.Point(12, 228);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(353, 20);
            this.statusLabel.TabIndex = 13;
            // 
            // StartForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(377, 255);
            this.Controls.Add(this.addressLabel);
            this.Controls.Add(this.addressBox);
            this.Controls.Add(this.portLabel);
            this.Controls.Add(this.portBox);
            this.Controls.Add(this.nickLabel);
            this.Controls.Add(this.nickBox);
            this.Controls.Add(this.roundsLabel);
            this.Controls.Add(this.roundsBox);
            this.Controls.Add(this.hostButton);
            this.Controls.Add(this.stopButton);
            this.Controls.Add(this.joinButton);
            this.Controls.Add(this.leaveButton);
            this.Controls.Add(this.playersList);
            this.Controls.Add(this.statusLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StartForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Start a game";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StartForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.portBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.roundsBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label addressLabel;
        private System.Windows.Forms.TextBox addressBox;
        private System.Windows.Forms.Label portLabel;
        private System.Windows.Forms.NumericUpDown portBox;
        private System.Windows.Forms.Label nickLabel;
        private System.Windows.Forms.TextBox nickBox;
        private System.Windows.Forms.Label roundsLabel;
        private System.Windows.Forms.NumericUpDown roundsBox;
        private System.Windows.Forms.Button hostButton;
        private System.Windows.Forms.Button stopButton;
        private System.Windows.Forms.Button joinButton;
        private System.Windows.Forms.Button leaveButton;
        private System.Windows.Forms.ListBox playersList;
        private System.Windows.Forms.Label statusLabel;
    }
}
