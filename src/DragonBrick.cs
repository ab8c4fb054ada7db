using System;

namespace TheThreeDragons
{
	
	internal class DragonBrick : Brick
	{
		
		private string color;
		/*
		 * DragonBrick(_color) - konstruktor na klas DragonBrick
		 * _color - параметър за цвят на плочката
		 * */
        public DragonBrick(string _color) {
            ID = Guid.NewGuid();
            // The image name is built from the color, so "red" gives "red_dragon.png".
            Picture = _color + "_dragon.png";
            color = _color;
        }
		/*
		 * Свойство Color
		 * */
        public string Color
        {
            get { return color; }
            set { color = value; }
        }
		/*
		 * Извежда информация за обекта във вид на текст
		 * */
        public override string ToString()
        {
            // The Guid is included, so tiles of the same color give different text.
            return "The " + color + " Dragon " + ID.ToString();
        }
		
	}
	
}
