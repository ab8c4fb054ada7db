namespace TheThreeDragons
{
// NumericBrick
// Базов клас за наследяване от класове записващи нумерични плочки
// които са общо взето същите като BambooBrick и DotBrick
    public abstract class NumericBrick : Brick
    {
    	// свойство през което да се достъпват нумеричните данни за
    	// обекта
        public abstract int Number { get; set; }
        // проверка дали плочката е terminal
        public abstract bool IsTerminal { get; }
    }
}
