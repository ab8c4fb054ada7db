namespace TheThreeDragons
{
	/// <summary>
	/// Seat and round winds; None is the wind of a player before the roll.
	/// </summary>
	public static class WindDirection
	{
		public static string East = "East";
		public static string South = "South";
		public static string West = "West";
		public static string North = "North";
		public static string None = "None";
	}
}
