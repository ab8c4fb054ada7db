/*
 * Base type for all bricks, holding an identity, a picture file name and a name, plus the two ways
 * a brick is shown or rebuilt. GetImage wraps the brick in a BrickView with its face or its back
 * loaded from disk. Parse turns space-separated text back into the matching subclass.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace TheThreeDragons
{
    public abstract class Brick
    {
        private Guid id;
        public Guid ID
        {
            get { return id; }
            set { id = value; }
        }

        private string picture;
        public string Picture
        {
            get { return picture; }
            set { picture = value; }
        }

        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public BrickView GetImage(bool opened, bool active)
        {
            // The image path is relative, so the Images folder is looked up from the process's
            // current directory. The view is named with the ID, which lets a parent find it with
            // Controls[id].
            BrickView brickView = new BrickView(this, active);
            Image image;
            if (opened)
                image = Image.FromFile(System.IO.Path.Combine("Images", Picture), true);
            else
                image = Image.FromFile(System.IO.Path.Combine("Images", "closed.png"), true);

            brickView.Image = image;
            brickView.Name = ID.ToString();

            return brickView;
        }

        public static Brick Parse(string str)
        {
            Brick brick = null;
            // Expects at least four tokens. A wind or dragon reads "The", its kind, "Dragon" or
            // "Wind", then the ID; suited bricks put the number first and the suit third. Too few
            // tokens, a non-numeric number or a malformed ID throws.
            StringTokenizer st = new StringTokenizer(str, " ");
            List<string> list = new List<string>();
            while (st.HasMoreTokens())
            {
                list.Add(st.NextToken());
            }

            if (list[0] == "The")
            {
                /* описване на дракон или вятър*/
                if (list[2] == "Dragon")
                    brick = new DragonBrick(list[1]);
                else if (list[2] == "Wind")
                    brick = new WindBrick(list[1]);
            }
            else
            {
                /* описване на символна или сопа или точка */
                if (list[2] == "Bamboo")
                    brick = new BambooBrick(Int32.Parse(list[0]));
                else if (list[2] == "Dot")
                    brick = new DotBrick(Int32.Parse(list[0]));
                else if (list[2] == "Character")
                    brick = new SymbolBrick(Int32.Parse(list[0]));
            }

            // The parsed ID replaces the one the constructor gave, so the rebuilt brick keeps the
            // sender's identity; an unknown kind or suit returns null.
            if (brick != null)
                brick.ID = new Guid(list[3]);

            return brick;
        }

        protected Brick() { }
    }
}
