namespace TheThreeDragons
{
    partial class WindForm
    {           
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ListView Wind_listView;
        private System.Windows.Forms.ColumnHeader PlayerName;
        private System.Windows.Forms.ColumnHeader PlayerWind;
        private System.Windows.Forms.Button roll_button;
        private System.Windows.Forms.ImageList WindList;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WindForm));
            this.Wind_listView = new System.Windows.Forms.ListView();
            this.PlayerName = new System.Windows.Forms.ColumnHeader();
            this.PlayerWind = new System.Windows.Forms.ColumnHeader();
            this.WindList = new System.Windows.Forms.ImageList(this.components);
            this.roll_button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Wind_listView
            // 
            this.Wind_listView.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.Wind_listView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Wind_listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.PlayerName,
            this.PlayerWind});
            this.Wind_listView.Enabled = false;
            this.Wind_listView.GridLines = true;
            this.Wind_listView.HoverSelection = true;
            this.Wind_listView.LargeImageList = this.WindList;
            this.Wind_listView.Location = new System.Drawing.Point(35, 12);
            this.Wind_listView.MultiSelect = false;
            this.Wind_listView.Name = "Wind_listView";
            this.Wind_listView.Scrollable = false;
            this.Wind_listView.Size = new System.Drawing.Size(153, 130);
            this.Wind_listView.TabIndex = 0;
            this.Wind_listView.TileSize = new System.Drawing.Size(168, 34);
            this.Wind_listView.UseCompatibleStateImageBehavior = false;
            this.Wind_listView.SelectedIndexChanged += new System.EventHandler(this.Wind_listView_SelectedIndexChanged);
            // 
            // PlayerName
            // 
            this.PlayerName.Text = "Player\'s name";
            this.PlayerName.Width = 86;
            // 
            // PlayerWind
            // 
            this.PlayerWind.Text = "Wind";
            this.PlayerWind.Width = 96;
            // 
            // WindList
            // 
            this.WindList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("WindList.ImageStream")));
            this.WindList.TransparentColor = System.Drawing.Color.Transparent;
            this.WindList.Images.SetKeyName(0, "WindEast.png");
            this.WindList.Images.SetKeyName(1, "WindSouth.png");
            this.WindList.Images.SetKeyName(2, "WindWest.png");
            this.WindList.Images.SetKeyName(3, "WindNorth.png");
            this.WindList.Images.SetKeyName(4, "East.gif");
            this.WindList.Images.SetKeyName(5, "North.gif");
            this.WindList.Images.SetKeyName(6, "South.gif");
            this.WindList.Images.SetKeyName(7, "West.gif");
            // 
            // roll_button
            // 
            this.roll_button.Location = new System.Drawing.Point(62, 148);
            this.roll_button.Name = "roll_button";
            this.roll_button.Size = new System.Drawing.Size(96, 30);
            this.roll_button.TabIndex = 1;
            this.roll_button.Text = "Start rolling";
            this.roll_button.UseVisualStyleBackColor = true;
            this.roll_button.Click += new System.EventHandler(this.roll_button_Click);
            // 
            // WindForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(220, 190);
            this.ControlBox = false;
            this.Controls.Add(this.roll_button);
            this.Controls.Add(this.Wind_listView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WindForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wind distribution";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.WindForm_Load);
            this.VisibleChanged += new System.EventHandler(this.WindForm_VisibleChanged);
            this.FormClosing += WindForm_FormClosing;
            this.ResumeLayout(false);

        }

        #endregion
    }
}
