namespace TheThreeDragons
{
	/// <summary>
	/// Normal joins the fields of a line and Inner the items of one field; neither character
	/// occurs in a brick text, a player name or a score key. The other four are marker fields.
	/// </summary>
	public static class Separator
	{
		public static string Normal = "|";
		public static string Inner = "#";
		public static string PlayerSet = "/nextplayer";
		public static string OpenBricks = "/openbricks";
		public static string Remove = "/remove";
		public static string Add = "/add";
	}
}
