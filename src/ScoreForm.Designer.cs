using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TheThreeDragons
{
    partial class ScoreForm
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScoreForm));
            this.scoreTable = new System.Windows.Forms.TabControl();
            this.totalPage = new System.Windows.Forms.TabPage();
            this.totalScores = new System.Windows.Forms.ListView();
            this.playerCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.scoresCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.player1Page = new System.Windows.Forms.TabPage();
            this.player1Scores = new System.Windows.Forms.ListView();
            this.p1CombCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.p1ScoresCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.player2Page = new System.Windows.Forms.TabPage();
            this.player2Scores = new System.Windows.Forms.ListView();
            this.p2CombCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.p2ScoresCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.player3Page = new System.Windows.Forms.TabPage();
            this.player3Scores = new System.Windows.Forms.ListView();
            this.p3CombCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.p3ScoresCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.player4Page = new System.Windows.Forms.TabPage();
            this.player4Scores = new System.Windows.Forms.ListView();
            this.p4CombCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.p4ScoresCol = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.roundBox = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.closeButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.scoreTable.SuspendLayout();
            this.totalPage.SuspendLayout();
            this.player1Page.SuspendLayout();
            this.player2Page.SuspendLayout();
            this.player3Page.SuspendLayout();
            this.player4Page.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // scoreTable
            // 
            this.scoreTable.Controls.Add(this.totalPage);
            this.scoreTable.Controls.Add(this.player1Page);
            this.scoreTable.Controls.Add(this.player2Page);
            this.scoreTable.Controls.Add(this.player3Page);
            this.scoreTable.Controls.Add(this.player4Page);
            this.scoreTable.Location = new System.Drawing.Point(1, 3);
            this.scoreTable.Name = "scoreTable";
            this.scoreTable.SelectedIndex = 0;
            this.scoreTable.Size = new System.Drawing.Size(276, 263);
            this.scoreTable.TabIndex = 0;
            this.scoreTable.Visible = false;
            // 
            // totalPage
            // 
            this.totalPage.Controls.Add(this.totalScores);
            this.totalPage.Location = new System.Drawing.Point(4, 22);
            this.totalPage.Name = "totalPage";
            this.totalPage.Padding = new System.Windows.Forms.Padding(3);
            this.totalPage.Size = new System.Drawing.Size(268, 237);
            this.totalPage.TabIndex = 4;
            this.totalPage.Text = "Total";
            this.totalPage.UseVisualStyleBackColor = true;
            // 
            // totalScores
            // 
            this.totalScores.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.playerCol,
            this.scoresCol});
            this.totalScores.FullRowSelect = true;
            this.totalScores.Location = new System.Drawing.Point(7, 6);
            this.totalScores.Name = "totalScores";
            this.totalScores.Size = new System.Drawing.Size(255, 225);
            this.totalScores.TabIndex = 0;
            this.totalScores.UseCompatibleStateImageBehavior = false;
            this.totalScores.View = System.Windows.Forms.View.Details;
            // 
            // playerCol
            // 
            this.playerCol.Text = "Player";
            this.playerCol.Width = 166;
            // 
            // scoresCol
            // 
            this.scoresCol.Text = "Scores";
            this.scoresCol.Width = 64;
            // 
            // player1Page
            // 
            this.player1Page.Controls.Add(this.player1Scores);
            this.player1Page.Location = new System.Drawing.Point(4, 22);
            this.player1Page.Name = "player1Page";
            this.player1Page.Padding = new System.Windows.Forms.Padding(3);
            this.player1Page.Size = new System.Drawing.Size(268, 237);
            this.player1Page.TabIndex = 0;
            this.player1Page.Text = "player1";
            this.player1Page.UseVisualStyleBackColor = true;
            // 
            // player1Scores
            // 
            this.player1Scores.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.p1CombCol,
            this.p1ScoresCol});
            this.player1Scores.FullRowSelect = true;
            this.player1Scores.Location = new System.Drawing.Point(7, 6);
            this.player1Scores.Name = "player1Scores";
            this.player1Scores.Size = new System.Drawing.Size(255, 225);
            this.player1Scores.TabIndex = 0;
            this.player1Scores.UseCompatibleStateImageBehavior = false;
            this.player1Scores.View = System.Windows.Forms.View.Details;
            // 
            // p1CombCol
            // 
            this.p1CombCol.Text = "Combination";
            this.p1CombCol.Width = 175;
            // 
            // p1ScoresCol
            // 
            this.p1ScoresCol.Text = "Scores";
            this.p1ScoresCol.Width = 57;
            // 
            // player2Page
            // 
            this.player2Page.Controls.Add(this.player2Scores);
            this.player2Page.Location = new System.Drawing.Point(4, 22);
            this.player2Page.Name = "player2Page";
            this.player2Page.Padding = new System.Windows.Forms.Padding(3);
            this.player2Page.Size = new System.Drawing.Size(268, 237);
            this.player2Page.TabIndex = 1;
            this.player2Page.Text = "player2";
            this.player2Page.UseVisualStyleBackColor = true;
            // 
            // player2Scores
            // 
            this.player2Scores.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.p2CombCol,
            this.p2ScoresCol});
            this.player2Scores.FullRowSelect = true;
            this.player2Scores.Location = new System.Drawing.Point(7, 6);
            this.player2Scores.Name = "player2Scores";
            this.player2Scores.Size = new System.Drawing.Size(255, 225);
            this.player2Scores.TabIndex = 1;
            this.player2Scores.UseCompatibleStateImageBehavior = false;
            this.player2Scores.View = System.Windows.Forms.View.Details;
            // 
            // p2CombCol
            // 
            this.p2CombCol.Text = "Combination";
            this.p2CombCol.Width = 175;
            // 
            // p2ScoresCol
            // 
            this.p2ScoresCol.Text = "Scores";
            this.p2ScoresCol.Width = 57;
            // 
            // player3Page
            // 
            this.player3Page.Controls.Add(this.player3Scores);
            this.player3Page.Location = new System.Drawing.Point(4, 22);
            this.player3Page.Name = "player3Page";
            this.player3Page.Padding = new System.Windows.Forms.Padding(3);
            this.player3Page.Size = new System.Drawing.Size(268, 237);
            this.player3Page.TabIndex = 2;
            this.player3Page.Text = "player3";
            this.player3Page.UseVisualStyleBackColor = true;
            // 
            // player3Scores
            // 
            this.player3Scores.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.p3CombCol,
            this.p3ScoresCol});
            this.player3Scores.FullRowSelect = true;
            this.player3Scores.Location = new System.Drawing.Point(7, 6);
            this.player3Scores.Name = "player3Scores";
            this.player3Scores.Size = new System.Drawing.Size(255, 225);
            this.player3Scores.TabIndex = 1;
            this.player3Scores.UseCompatibleStateImageBehavior = false;
            this.player3Scores.View = System.Windows.Forms.View.Details;
            // 
            // p3CombCol
            // 
            this.p3CombCol.Text = "Combination";
            this.p3CombCol.Width = 175;
            // 
            // p3ScoresCol
            // 
            this.p3ScoresCol.Text = "Scores";
            this.p3ScoresCol.Width = 57;
            // 
            // player4Page
            // 
            this.player4Page.Controls.Add(this.player4Scores);
            this.player4Page.Location = new System.Drawing.Point(4, 22);
            this.player4Page.Name = "player4Page";
            this.player4Page.Padding = new System.Windows.Forms.Padding(3);
            this.player4Page.Size = new System.Drawing.Size(268, 237);
            this.player4Page.TabIndex = 3;
            this.player4Page.Text = "player4";
            this.player4Page.UseVisualStyleBackColor = true;
            // 
            // player4Scores
            // 
            this.player4Scores.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.p4CombCol,
            this.p4ScoresCol});
            this.player4Scores.FullRowSelect = true;
            this.player4Scores.Location = new System.Drawing.Point(7, 6);
            this.player4Scores.Name = "player4Scores";
            this.player4Scores.Size = new System.Drawing.Size(255, 225);
            this.player4Scores.TabIndex = 1;
            this.player4Scores.UseCompatibleStateImageBehavior = false;
            this.player4Scores.View = System.Windows.Forms.View.Details;
            // 
            // p4CombCol
            // 
            this.p4CombCol.Text = "Combination";
            this.p4CombCol.Width = 175;
            // 
            // p4ScoresCol
            // 
            this.p4ScoresCol.Text = "Scores";
            this.p4ScoresCol.Width = 57;
            // 
            // roundBox
            // 
            this.roundBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.roundBox.FormattingEnabled = true;
            this.roundBox.Location = new System.Drawing.Point(4, 12);
            this.roundBox.Name = "roundBox";
            this.roundBox.Size = new System.Drawing.Size(135, 21);
            this.roundBox.TabIndex = 1;
            this.roundBox.SelectedIndexChanged += new System.EventHandler(this.roundBox_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel1.Location = new System.Drawing.Point(4, 51);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(135, 130);
            this.panel1.TabIndex = 2;
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(4, 207);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(135, 23);
            this.closeButton.TabIndex = 3;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(62, 124);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(158, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "You should select the round first";
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.roundBox);
            this.panel2.Controls.Add(this.closeButton);
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Location = new System.Drawing.Point(283, 25);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(152, 237);
            this.panel2.TabIndex = 5;
            // 
            // ScoreForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(442, 270);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.scoreTable);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScoreForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Scores";
            this.VisibleChanged += new System.EventHandler(this.ScoreForm_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScoreForm_FormClosing);
            this.scoreTable.ResumeLayout(false);
            this.totalPage.ResumeLayout(false);
            this.player1Page.ResumeLayout(false);
            this.player2Page.ResumeLayout(false);
            this.player3Page.ResumeLayout(false);
            this.player4Page.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private TabControl scoreTable;
        private TabPage player1Page;
        private ListView totalScores;
        private TabPage player2Page;
        private TabPage totalPage;
        private TabPage player3Page;
        private ColumnHeader playerCol;
        private ColumnHeader scoresCol;
        private TabPage player4Page;
        private ComboBox roundBox;
        private ListView player1Scores;
        private Panel panel1;
        private ListView player2Scores;
        private ListView player4Scores;
        private ListView player3Scores;
        private Button closeButton;
        private Label label1;
        private ColumnHeader p1CombCol;
        private ColumnHeader p1ScoresCol;
        private ColumnHeader p2CombCol;
        private ColumnHeader p2ScoresCol;
        private ColumnHeader p3CombCol;
        private ColumnHeader p3ScoresCol;
        private ColumnHeader p4CombCol;
        private ColumnHeader p4ScoresCol;
        private Panel panel2;
    }
}
