using System.Drawing;
using System.Windows.Forms;

namespace TheThreeDragons
{
    /// <summary>
    /// The picture of one tile, stretched to fit the visualizers' 40-pixel steps and 50-pixel rows.
    /// A double-click reports the tile only while the view is active.
    /// </summary>
    public class BrickView : PictureBox
    {
        public delegate void BrickDoubleClickHandler(Brick brick);
        public event BrickDoubleClickHandler BrickDoubleClick;

        public delegate void BrickClickHandler(object sender, MouseEventArgs e);
        public event BrickClickHandler BrickClick;

        private Brick brick;
        private bool active;

        public BrickView(Brick _brick, bool _active)
        {
            brick = _brick;
            active = _active;
            Size = new Size(36, 48);
            SizeMode = PictureBoxSizeMode.StretchImage;
        }

        public Brick Brick
        {
            get { return brick; }
        }

        public bool isActive
        {
            get { return active; }
            set { active = value; }
        }

        /// <summary>
        /// The picture was loaded from its file for this view alone, so it is released with the view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Image image = Image;
            base.Dispose(disposing);
            if (disposing && image != null) image.Dispose();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (BrickClick != null)
                BrickClick(this, e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (active && BrickDoubleClick != null)
                BrickDoubleClick(brick);
        }
    }
}
