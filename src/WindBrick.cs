/*
 * A wind brick that keeps its direction, names its picture after it and writes itself in the form
 * Brick.Parse reads back.
 */
using System;

namespace TheThreeDragons
{
    public class WindBrick : Brick
    {
        private String direction;

        public WindBrick(String _direction)
        {
            ID = Guid.NewGuid();
            Picture = _direction + "_wind.png";
            direction = _direction;
        }

        public String Direction
        {
            get { return direction; }
            set { direction = value; }
        }        

        public override String ToString()
        {
            // Gives four tokens, "The", the direction, "Wind" and the ID, matching what Parse
            // expects.
            return "The " + direction + " Wind " + ID.ToString();
        }
    }
}
