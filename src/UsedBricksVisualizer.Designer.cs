namespace TheThreeDragons
{
    partial class UsedBricksVisualizer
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
            this.picture = new System.Windows.Forms.Panel();
            this.usedLabel = new System.Windows.Forms.Label();
            this.showUsedButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // picture
            // 
            this.picture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picture.Location = new System.Drawing.Point(0, 27);
            this.picture.Name = "picture";
            this.picture.Size = new System.Drawing.Size(235, 120);
            this.picture.TabIndex = 0;
            // 
            // usedLabel
            // 
            this.usedLabel.AutoSize = true;
            this.usedLabel.Location = new System.Drawing.Point(3, 11);
            this.usedLabel.Name = "usedLabel";
            this.usedLabel.Size = new System.Drawing.Size(63, 13);
            this.usedLabel.TabIndex = 1;
            this.usedLabel.Text = "Used bricks";
            // 
            // showUsedButton
            // 
            this.showUsedButton.Location = new System.Drawing.Point(160, 3);
            this.showUsedButton.Name = "showUsedButton";
            this.showUsedButton.Size = new System.Drawing.Size(75, 23);
            this.showUsedButton.TabIndex = 2;
            this.showUsedButton.Text = "Show All";
            this.showUsedButton.UseVisualStyleBackColor = true;
            this.showUsedButton.Click += new System.EventHandler(this.showUsedButton_Click);
            // 
            // UsedBricksVisualizer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.showUsedButton);
            this.Controls.Add(this.usedLabel);
            this.Controls.Add(this.picture);
            this.Name = "UsedBricksVisualizer";
            this.Size = new System.Drawing.Size(240, 150);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel picture;
        private System.Windows.Forms.Label usedLabel;
        private System.Windows.Forms.Button showUsedButton;
        private UsedForm usedForm;
    }
}
