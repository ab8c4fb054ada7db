/*
 * Shows one player's bricks as two rows of BrickView controls inside the picture panel. The upper
 * row holds bricks from open combinations, always drawn face-up and inactive, and the lower row
 * holds game bricks drawn with the current opened and active flags. The SetData overloads replace
 * both row lists and redraw everything, while AddGameBrick, AddOpenBrick and RemoveGameBrick
 * change one brick and move its neighbours in place. Views are sorted into rows by their Y
 * coordinate, not by list membership. When called from another thread, the property setters rerun
 * their work on the UI thread through Invoke, and double-clicks on any drawn view are passed on
 * through SelectBrick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TheThreeDragons
{
    public class PlayerSetVisualizer : UserControl
    {
        #region Variables
        private System.ComponentModel.IContainer components = null;
        private Panel picture;
        private Panel userPanel;
        private Label userLabel;
        private Button backwardButton;
        private Button forwardButton;
        /// <summary>
        /// Horizontal step between neighbouring bricks in pixels; each new view sits X to the right
        /// of the one before, and removals shift views left by the same amount.
        /// </summary>
        private int X = 40;
        /// <summary>
        /// Divider between the rows: views above it count as open bricks, views at or below it as
        /// game bricks, with the upper row drawn at y_z = 5 and the lower at Y + 2 * y_z = 60.
        /// </summary>
        private int Y = 50;
        /// <summary>
        /// Left margin where both rows start; doubled, it is also the 10-pixel shift of each scroll
        /// click.
        /// </summary>
        private int x_z = 5;
        private int y_z = 5;
        /// <summary>
        /// Face-up flag for the lower row, passed to Brick.GetImage on every redraw.
        /// </summary>
        private bool opened = true;
        private bool isPlayed = false;
        private bool active = false;
        private string player = "";
        private string wind = "";
        /// <summary>
        /// Brick lists behind the two rows; their order gives the left-to-right order of the views.
        /// </summary>
        List<Brick> FirstRow;
        List<Brick> SecondRow;
        public delegate void SelectBrickHandler(Brick brick);
        /// <summary>
        /// Raised with the brick whose view was double-clicked, in either row.
        /// </summary>
        public event SelectBrickHandler SelectBrick;
        #endregion

        public PlayerSetVisualizer()
        {
            InitializeComponent();
            FirstRow = new List<Brick>();
            SecondRow = new List<Brick>();
            wind="";
        }

        #region Data Privates

        ///<summary>Doubleclick по фишке</summary>
        private void BrickDoubleClick(Brick brick)
        {
            OnSelectBrick(brick);
        }

        ///<summary>Установить новые значения, но элемент еще не отрисовывать</summary>
        private void SetData(List<Brick> _fr, List<Brick> _sr, bool _op, bool _act)
        {
            // Flags are stored before DrawAll so that the redraw builds the lower-row views with
            // the new values.
            opened = _op;
            active = _act;
            FirstRow = _fr;
            SecondRow = _sr;
            DrawAll();
        }

		///<summary>Установить новые значения и открыть\закрыть</summary>
		public void SetData(PlayerSet plset, bool _op, bool _act)
        {
            // The fields are only replaced by the private SetData overload called below.
            List<Brick> firstRow = plset.GameBricks.Bricks;
            // Open combinations are flattened into one upper row in combination order, e.g. two
            // combinations of three bricks give six views side by side.
            List<Brick> secondRow = new List<Brick>();
            foreach (SimpleCombination s in plset.OpenCombinations)
                foreach (Brick b in s.Bricks)
                    secondRow.Add(b);
            // Player and Wind go through their properties, so the label and the wind picture
            // update at once.
            this.Player = plset.PlayerName;
            Wind = plset.Wind;
            SetData(firstRow, secondRow, _op, _act);
        }

        /// <summary>
        /// Same as the overload above, but the current opened and active flags are kept.
        /// </summary>
        public void SetData(PlayerSet plset)
        {
            List<Brick> firstRow = plset.GameBricks.Bricks;
            List<Brick> secondRow = new List<Brick>();
            foreach (SimpleCombination s in plset.OpenCombinations)
                foreach (Brick b in s.Bricks)
                    secondRow.Add(b);
            this.Player = plset.PlayerName;
            Wind = plset.Wind;
            SetData(firstRow, secondRow);
        }

        public void SetData(List<Brick> _fr, List<Brick> _sr, string _player, string _wind)
        {
            // Leaves opened and active unchanged, so the lower row is redrawn with whatever flags
            // were set last.
            FirstRow = _fr;
            SecondRow = _sr;
            this.Player = _player;
            Wind = _wind;
            DrawAll();
        }

        public void SetData(List<Brick> _fr, List<Brick> _sr, string _player, string _wind, bool _act, bool _op)
        {
            // Flags are stored first so that the redraw done by the four-argument overload uses
            // them; the argument order here is active then opened, the reverse of the PlayerSet
            // overload.
            active = _act; opened = _op;
            SetData(_fr, _sr, _player, _wind);
        }

        private void SetData(List<Brick> _fr, List<Brick> _sr)
        {
            FirstRow = _fr;
            SecondRow = _sr;
            DrawAll();
        }

        #endregion

        #region Properties

        ///<summary>Игровые фишки открыты</summary>
        public bool GameBricksOpened
        {
            get { return opened; }
            set
            {
                // Invoke runs the block on the thread that owns the control and waits for it, so
                // the flag is set before the setter returns.
                if (this.InvokeRequired)
                    this.Invoke(new MethodInvoker(() =>
                    {
                        opened = value;
                        List<BrickView> gameBrickViews = GetGameBrickViews();
                        foreach (BrickView b in gameBrickViews)
                        {
                            // Images are loaded from a folder relative to the working directory on
                            // every toggle, and the one replaced is released. A missing file throws
                            // FileNotFoundException.
                            b.Image.Dispose();
                            // Only lower-row views are reloaded; the open bricks above keep their
                            // faces.
                            if (opened)
                                b.Image = Image.FromFile(System.IO.Path.Combine("Images", b.Brick.Picture), true);
                            else
                                b.Image = Image.FromFile(System.IO.Path.Combine("Images", "closed.png"), true);
                        }
                    }));
                else
                {
                    // Same steps as the Invoke branch, run directly when already on the UI thread.
                    opened = value;
                    List<BrickView> gameBrickViews = GetGameBrickViews();
                    foreach (BrickView b in gameBrickViews)
                    {
                        b.Image.Dispose();
                        if (opened)
                            b.Image = Image.FromFile(System.IO.Path.Combine("Images", b.Brick.Picture), true);
                        else
                            b.Image = Image.FromFile(System.IO.Path.Combine("Images", "closed.png"), true);
                    }
                }
            }
        }

        ///<summary>Активный игрок</summary>
        public bool IsPlayed
        {
            get { return isPlayed; }
            set
            {
                if (this.InvokeRequired)
                    this.Invoke(new MethodInvoker(() =>
                    {
                        isPlayed = value;
                        // Taking the turn highlights the panel and activates the game bricks only
                        // when they are face-up, so a hidden hand stays inactive; losing the turn
                        // deactivates them.
                        if (isPlayed)
                        {
                            picture.BackColor = Color.LightSteelBlue;
                            // Нужно ли делать игровые фишки активными при переходе хода на них
                            if (!GameBricksActive)
                            {
                                if (GameBricksOpened)
                                    GameBricksActive = true;
                            }
                        }
                        else
                        {
                            // Color.FromName with a system colour name restores the default
                            // control background.
                            picture.BackColor = Color.FromName("Control");
                            if (GameBricksActive)
                                GameBricksActive = false;
                        }
                    }));
                else
                {
                    isPlayed = value;
                    if (isPlayed)
                    {
                        picture.BackColor = Color.LightSteelBlue;
                        if (!GameBricksActive)
                        {
                            if (GameBricksOpened)
                                GameBricksActive = true;
                        }
                    }
                    else
                    {
                        picture.BackColor = Color.FromName("Control");
                        if (GameBricksActive)
                            GameBricksActive = false;
                    }
                }
            }
        }

        ///<summary>Имя игрока</summary>
        public string Player
        {
            get { return player; }
            set
            {
                if (this.InvokeRequired)
                    this.Invoke(new MethodInvoker(() =>
                    {
                        player = value;
                        userLabel.Text = player;
                    }));
                else
                {
                    player = value;
                    userLabel.Text = player;
                }
            }
        }

        ///<summary>Ветер игрока</summary>
        public string Wind
        {
            get { return wind; }
            set
            {
                if (this.InvokeRequired)
                    this.Invoke(new MethodInvoker(() =>
                    {
                        wind = value;
                        // An empty wind clears the picture without reading a file; any other value
                        // W loads Images/Winds/W.gif, and a missing file throws.
                        if (wind != "")
                            userPanel.BackgroundImage = Image.FromFile(System.IO.Path.Combine("Images", "Winds", wind + ".gif"));
                        else
                            userPanel.BackgroundImage = null;
                    }));
                else
                {
                    wind = value;
                    if (wind != "")
                        userPanel.BackgroundImage = Image.FromFile(System.IO.Path.Combine("Images", "Winds", wind + ".gif"));
                    else
                        userPanel.BackgroundImage = null;
                }
            }
        }

        ///<summary>Активные ли игровые фишки</summary>
        public bool GameBricksActive
        {
            get { return active; }
            set
            {
                if (this.InvokeRequired)
                    this.Invoke(new MethodInvoker(() =>
                    {
                        active = value;
                        List<BrickView> gameBrickViews = GetGameBrickViews();
                        foreach (BrickView b in gameBrickViews)
                        {
                            // Only views whose flag differs are assigned, so unchanged views are
                            // left alone.
                            if (b.isActive != active)
                                b.isActive = active;
                        }
                    }));
                else
                {
                    active = value;
                    List<BrickView> gameBrickViews = GetGameBrickViews();
                    foreach (BrickView b in gameBrickViews)
                    {
                        if (b.isActive != active)
                            b.isActive = active;
                    }
                }
            }
        }

        #endregion

        #region Work With Bricks

        ///<summary>Рисовать картинку</summary>
        private void Draw(BrickView brickView, int _x, int _y)
        {
            // Each drawn view gets the double-click handler, and RemoveGameBrick is the only place
            // that detaches it.
            picture.Controls.Add(brickView);
            brickView.BrickDoubleClick += new BrickView.BrickDoubleClickHandler(BrickDoubleClick);
            brickView.Location = new System.Drawing.Point(_x, _y);
        }
        ///<summary>Добавить игровую фишку</summary>
        public void AddGameBrick(Brick brick)
        {
            // The list can be null if SetData was handed null, so it is created on demand.
            if (FirstRow == null)
                FirstRow = new List<Brick>();
            FirstRow.Add(brick);
            // The brick is appended before drawing because DrawGameBrickNext finds its left
            // neighbour at Count - 2.
            DrawGameBrickNext(brick.GetImage(opened, active));
        }
        ///<summary>Добавить открытую фишку</summary>
        public void AddOpenBrick(Brick brick)
        {
            if (SecondRow == null)
                SecondRow = new List<Brick>();
            SecondRow.Add(brick);
            // Bricks in the upper row are always drawn face-up and inactive.
            DrawOpenBrickNext(brick.GetImage(true, false));
        }

        ///<summary>Удалить фишку из ряда</summary>
        public void RemoveGameBrick(Brick brick)
        {
            int flag=0;
            // Looks up the stored instance with the same ID so that IndexOf and Remove act on the
            // object actually in the list; with no match, nothing changes.
            foreach (Brick tb in FirstRow)
            {
                if (tb.ID == brick.ID)
                {
                    brick = tb;
                    flag++;
                    break;
                }
            }
            if (flag == 0)
                return;
            int index = FirstRow.IndexOf(brick);
            FirstRow.Remove(brick);
            // The view is found by the brick's ID string, so this relies on each view's Name being
            // that ID.
            BrickView brickView = picture.Controls[brick.ID.ToString()] as BrickView;
            brickView.BrickDoubleClick -= new BrickView.BrickDoubleClickHandler(BrickDoubleClick);
            picture.Controls.Remove(brickView);
            // Views after the removed one move left by X to close the gap, e.g. with views at 5,
            // 45, 85 and 125 and index 1 removed, the last two end at 45 and 85.
            for (int i = index; i < FirstRow.Count; i++)
            {
                string brickId = FirstRow[i].ID.ToString();
                if (picture.Controls[brickId] != null)
                    picture.Controls[brickId].Location = new Point(picture.Controls[brickId].Location.X - X, picture.Controls[brickId].Location.Y);
            }
        }

        public void RemoveGameBrick(string _brick)
        {
            // Parses the text into a brick, then swaps in the listed brick with the same ID if
            // there is one.
            Brick brick = Brick.Parse(_brick);
            foreach (Brick b in FirstRow)
            {
                if (brick.ID == b.ID)
                {
                    brick = b;
                    break;
                }
            }
            RemoveGameBrick(brick);
        }

        ///<summary>Очистить все</summary>
        public void Clear()
        {
            // active and opened are cleared directly, so no images are reloaded; IsPlayed goes
            // through its setter, which resets the background and, with active already false,
            // skips deactivation.
            picture.Controls.Clear();
            Player = ""; Wind = "";
            active = false; opened = false; IsPlayed = false;
            FirstRow = new List<Brick>(); SecondRow = new List<Brick>();
            forwardButton.Visible = false; backwardButton.Visible = false;
        }

        ///<summary>Добавить в конец списка открытых фишек</summary>
        private void DrawOpenBrickNext(BrickView brickView)
        {
            // Called after the brick is added to SecondRow, so index Count - 2 is its left
            // neighbour; the first brick, or one whose neighbour has no drawn view, starts at the
            // margin.
            int _y = y_z;
            int _x;
            if (SecondRow.Count > 1)
            {
                if ((picture.Controls.ContainsKey(SecondRow[SecondRow.Count - 2].GetImage(true, false).Name)))
                {
                    _x = picture.Controls[SecondRow[SecondRow.Count - 2].GetImage(true, false).Name].Location.X + X;
                }
                else
                {
                    _x = x_z;
                }
            }
            else _x = x_z;
            // The forward button appears once the new view's right edge passes the panel width,
            // e.g. a neighbour at 525 puts this view at 565, and 565 + 40 = 605 > 573.
            if (_x + X > picture.Width)
            {
                if (!forwardButton.Visible)
                    forwardButton.Visible = true;
            }
            else
            {
                if (forwardButton.Visible)
                    forwardButton.Visible = false;
            }

            Draw(brickView, _x, _y);
        }
        ///<summary>Добавить в конец списка игровых фишек</summary>
        private void DrawGameBrickNext(BrickView brickView)
        {
            // Lower-row top is Y + 2 * y_z = 60, at or below the divider, so GetGameBrickViews
            // picks these views up.
            int _y = Y + y_z * 2;
            int _x;
            // Uses the same neighbour lookup as the open row, but with the current flags passed to
            // GetImage; this row manages no scroll buttons.
            if (FirstRow.Count > 1)
            {
                if ((picture.Controls.ContainsKey(FirstRow[FirstRow.Count - 2].GetImage(opened, active).Name)))
                {
                    _x = picture.Controls[FirstRow[FirstRow.Count - 2].GetImage(opened, active).Name].Location.X + X;
                }
                else
                {
                    _x = x_z;
                }
            }
            else _x = x_z;
            Draw(brickView, _x, _y);
        }

        ///<summary>Отрисовать нижний ряд</summary>
        private void DrawBottom()
        {
            // Lays the bricks at 5, 45, 85 and so on, one step X apart.
            int currentX = x_z;
            if (FirstRow != null)
                if (FirstRow.Count > 0)
                {
                    foreach (Brick b in FirstRow)
                    {
                        Draw(b.GetImage(opened, active), currentX, Y + y_z * 2);
                        currentX += X;
                    }
                }
        }

        ///<summary>Отрисовать верхний ряд</summary>
        private void DrawTop()
        {
            int currentX = x_z;
            // The row starts again at the left margin, so no scroll button is left over from the
            // last row; the forward one comes back below when the new row overflows.
            forwardButton.Visible = false; backwardButton.Visible = false;
            if (SecondRow != null)
                if (SecondRow.Count > 0)
                {
                    foreach (Brick b in SecondRow)
                    {
                        Draw(b.GetImage(true, false), currentX, y_z);
                        currentX += X;
                    }
                    // After n bricks currentX is 5 + 40n, so with the designer width of 573 the
                    // forward button appears from 15 bricks on (605 > 573).
                    if (currentX > picture.Width)
                    {
                        if (!forwardButton.Visible)
                            forwardButton.Visible = true;
                    }
                    else
                    {
                        if (forwardButton.Visible)
                            forwardButton.Visible = false;
                    }
                }
        }

        ///<summary>Нарисовать все</summary>
        public void DrawAll()
        {
            // Removing every view first lets both rows be rebuilt from the lists: the lower row
            // first, then the upper, which also resets the scroll buttons.
            picture.Controls.Clear();
            DrawBottom();
            DrawTop();
        }

        ///<summary>Получить только открытые фишки</summary>
        private List<BrickView> GetOpenBrickViews()
        {
            List<BrickView> reslist = new List<BrickView>();
            // Every control in the panel is cast to BrickView, so the panel must hold only brick
            // views.
            foreach (BrickView bw in picture.Controls)
            {
                // Rows are told apart only by each view's Y position against the divider.
                if (bw.Location.Y < Y)
                    reslist.Add(bw);
            }
            return reslist;
        }

        ///<summary>Получить только игровые фишки</summary>
        private List<BrickView> GetGameBrickViews()
        {
            List<BrickView> reslist = new List<BrickView>();
            foreach (BrickView bw in picture.Controls)
            {
                if (bw.Location.Y >= Y)
                    reslist.Add(bw);
            }
            return reslist;
        }

        ///<summary>Двигать список открытых фишек вперед или назад</summary>
        private void MoveOpenBricks(bool forward)
        {
            // openViews[0] and the last element are taken as the leftmost and rightmost views,
            // which relies on the order the controls were added. An empty upper row makes the
            // indexing below throw.
            List<BrickView> openViews = GetOpenBrickViews();
            int offset;
            // Each click shifts the whole upper row by 10 pixels, to the left for forward and to
            // the right for backward.
            if (forward)
                offset = -x_z * 2;
            else
                offset = x_z * 2;
            foreach (BrickView bw in openViews)
            {
                bw.Location = new Point(bw.Location.X + offset, bw.Location.Y);
            }
            // Backward is offered while the first view is scrolled past the left edge, and forward
            // while the last view still ends beyond the right edge.
            if (openViews[0].Location.X < 0)
            {
                if (!backwardButton.Visible)
                    backwardButton.Visible = true;
            }
            else
            {
                if (backwardButton.Visible)
                    backwardButton.Visible = false;
            }
            if (openViews[openViews.Count - 1].Location.X + X > picture.Width)
            {
                if (!forwardButton.Visible)
                    forwardButton.Visible = true;
            }
            else
            {
                if (forwardButton.Visible)
                    forwardButton.Visible = false;
            }
        }

        #endregion

        #region Events

        protected void OnSelectBrick(Brick brick)
        {
            // Nothing happens when there are no subscribers.
            if (SelectBrick != null)
                SelectBrick(brick);

        }
        private void forwardButton_Click(object sender, EventArgs e)
        {
            MoveOpenBricks(true);
        }

        private void backwardButton_Click(object sender, EventArgs e)
        {
            MoveOpenBricks(false);
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the brick panel is 573 pixels wide, the width the overflow checks
        /// compare against, and the side panel holds the name label and the two scroll buttons,
        /// which start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlayerSetVisualizer));
            this.picture = new System.Windows.Forms.Panel();
            this.userPanel = new System.Windows.Forms.Panel();
            this.userLabel = new System.Windows.Forms.Label();
            this.forwardButton = new System.Windows.Forms.Button();
            this.backwardButton = new System.Windows.Forms.Button();
            this.userPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // picture
            // 
            this.picture.BackColor = System.Drawing.SystemColors.Control;
            this.picture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picture.Location = new System.Drawing.Point(0, 0);
            this.picture.Name = "picture";
            this.picture.Size = new System.Drawing.Size(573, 120);
            this.picture.TabIndex = 0;
            // 
            // userPanel
            // 
            this.userPanel.BackColor = System.Drawing.SystemColors.Control;
            this.userPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.userPanel.Controls.Add(this.backwardButton);
            this.userPanel.Controls.Add(this.userLabel);
            this.userPanel.Controls.Add(this.forwardButton);
            this.userPanel.Location = new System.Drawing.Point(582, 0);
            this.userPanel.Name = "userPanel";
            this.userPanel.Size = new System.Drawing.Size(130, 120);
            this.userPanel.TabIndex = 1;
            // 
            // userLabel
            // 
            this.userLabel.Location = new System.Drawing.Point(-1, 101);
            this.userLabel.Name = "userLabel";
            this.userLabel.Size = new System.Drawing.Size(130, 17);
            this.userLabel.TabIndex = 0;
            this.userLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // forwardButton
            // 
            this.forwardButton.Image = ((System.Drawing.Image)(resources.GetObject("forwardButton.Image")));
            this.forwardButton.Location = new System.Drawing.Point(111, -1);
            this.forwardButton.Name = "forwardButton";
            this.forwardButton.Size = new System.Drawing.Size(18, 23);
            this.forwardButton.TabIndex = 0;
            this.forwardButton.UseVisualStyleBackColor = true;
            this.forwardButton.Visible = false;
            this.forwardButton.Click += new System.EventHandler(this.forwardButton_Click);
            // 
            // backwardButton
            // 
            this.backwardButton.Image = ((System.Drawing.Image)(resources.GetObject("backwardButton.Image")));
            this.backwardButton.Location = new System.Drawing.Point(-1, -1);
            this.backwardButton.Name = "backwardButton";
            this.backwardButton.Size = new System.Drawing.Size(18, 23);
            this.backwardButton.TabIndex = 1;
            this.backwardButton.UseVisualStyleBackColor = true;
            this.backwardButton.Visible = false;
            this.backwardButton.Click += new System.EventHandler(this.backwardButton_Click);
            // 
            // PlayerSetVisualizer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.userPanel);
            this.Controls.Add(this.picture);
            this.Name = "PlayerSetVisualizer";
            this.Size = new System.Drawing.Size(715, 123);
            this.userPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
