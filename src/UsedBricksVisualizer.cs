/*
 * Shows the bricks played so far as a grid of views, keeping every brick in a list and views for
 * the most recent ones on the panel. AddBrick appends to the list, and PlaceBrick puts the new
 * view in a 5 by 2 grid. When the grid is full, the oldest views are dropped and the rest shift up
 * one slot. CalculatePosition turns a list index into pixel coordinates and reports when an index
 * falls outside the grid. The Show All button redraws the whole list on a separate form with a 14
 * by 10 grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace TheThreeDragons
{
    public partial class UsedBricksVisualizer : UserControl
    {
        /// <summary>
        /// Margins in pixels added before the first cell and between cells.
        /// </summary>
        private int x_z = 5, y_z = 5;
        /// <summary>
        /// Cell width and height in pixels used to step from one cell to the next.
        /// </summary>
        private int X = 40, Y = 50;

        private List<Brick> bricks;

        /// <summary>
        /// Reads and writes the caption label rather than the control's own text.
        /// </summary>
        public override string Text
        {
            get { return usedLabel.Text; }
            set { usedLabel.Text = value; }
        }

        public UsedBricksVisualizer()
        {
            InitializeComponent();
            bricks = new List<Brick>();

            usedForm = new UsedForm();
        }

        public void AddBrick(Brick brick)
        {
            bricks.Add(brick);
            PlaceBrick(picture, brick, 5, 2);
        }

        private void PlaceBrick(Control _picture, Brick brick, int cols, int rows)
        {
            if (!bricks.Contains(brick)) return;
            // IndexOf gives the first match, so the same brick added twice is drawn at its first
            // position.
            int pos = bricks.IndexOf(brick);
            int[] coords = CalculatePosition(pos, cols, rows);

            if (coords != null)
            {
                BrickView view = brick.GetImage(true, false);
                view.Location = new Point(coords[0], coords[1]);                
                _picture.Controls.Add(view);
            }
            else
            {
                // This is the count of oldest bricks that no longer fit; e.g. in a 5 by 2 grid,
                // index 12 gives start 3, so bricks 3 to 12 are shown.
                int start = pos + 1 - cols * rows;

                // Assumes the panel's controls are in the same order as the bricks, so the oldest
                // present one is at index 0. Disposing a view also takes it out of the panel.
                for (int i = 0; i < start; i++)                
                    if(_picture.Controls[bricks[i].ID.ToString()] != null) _picture.Controls[0].Dispose();                
                
                int j = 0;
                // Remaining views move to slot j in order; slots past the existing views get a new
                // view, which is how the newest brick appears.
                for (int i = start; i < pos + 1; i++)
                {
                    int[] crd = CalculatePosition(j, cols, rows);
                    if (_picture.Controls.Count > j)
                    {
                        _picture.Controls[j].Location = new Point(crd[0], crd[1]);
                    }
                    else
                    {
                        BrickView view = bricks[i].GetImage(true, false);
                        view.Location = new Point(crd[0], crd[1]);
                        _picture.Controls.Add(view);
                    }
                    j++;
                }
            }
        }

        /// <summary>
        /// Returns the x and y of a zero-based index, or null past cols times rows. With 5 columns,
        /// index 6 becomes 7, giving row 1 and column 1, so x = 45 + 5 = 50 and y = 55 + 5 = 60.
        /// Index 9 is the last cell of a 5 by 2 grid at x = 185, y = 60; index 10 gives null.
        /// </summary>
        private int[] CalculatePosition(int pos, int cols, int rows)
        {
            int[] coords = null;            
            int x = 0, y = 0;
            pos++;            
            if (pos / cols < rows || (pos / cols == rows && pos % cols == 0))
            {
                int row = pos / cols;
                if (pos % cols == 0) row--;

                y = (Y + y_z) * row + y_z; 
            
                int col = pos % cols;
                if (col == 0) col = cols;
                col--;

                x = (X + x_z) * col + x_z;
                coords = new int[2];
                coords[0] = x;
                coords[1] = y;
            }
            return coords;            
        }

        public void Clear()
        {
            bricks.Clear();
            picture.Controls.Clear();
        }

        private void showUsedButton_Click(object sender, EventArgs e)
        {            
            // The form is reused across clicks, so old views are removed before every brick is
            // placed again.
            usedForm.Controls.Clear();
            foreach(Brick brick in bricks)
                PlaceBrick(usedForm, brick, 14, 10);
            usedForm.Show();
        }
    }
}
