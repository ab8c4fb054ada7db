using System;

namespace TheThreeDragons
{
	
	public class BambooBrick : NumericBrick
	{
		
		private int number; //Стойност на плочката
		private bool isTerminal; //Terminal плочка
		
		/*
		 * BambooBrick(_number) - конструктор на класа
		 * number - цяло число в интервала [1:9] означаващо на коя плочка съответства картата
		 * */
        public BambooBrick(int _number) {
            ID = Guid.NewGuid();
            // The image name follows the number, so 3 gives "bamboo3.png".
            Picture = "bamboo" + _number + ".png"; 
            number = _number;
			//Определяне дали плочката е terminal
            if (_number == 1 || number == 9) isTerminal = true;
            else isTerminal = false;
        }

		//учредяване на задължение за имплементиране на методи свързани с isTerminal
        public override bool IsTerminal
        {
            get { return isTerminal; }
        }
		// --//--
        public override int Number
        {
            get { return number; }
            // Setting Number recomputes IsTerminal, so the two stay consistent; only 1 and 9 are
            // terminal.
            set { 
            	number = value;
            	if (value == 1 || value == 9) isTerminal = true;
            	else isTerminal = false;
            }
        }

		/*
		 * Извежда информация за обекта във вид на текст
		 * */
        public override string ToString()
        {
            // The text starts with the number, such as "3 of Bamboo", followed by the Guid.
            return number + " of Bamboo " + ID.ToString();
        }
		
	}
	
}
