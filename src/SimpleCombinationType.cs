namespace TheThreeDragons
{
	/// <summary>
	/// The kinds of set; CombinationManager.compose switches on these values.
	/// </summary>
	public static class SimpleCombinationType
	{
		public static string Chow = "Chow";
		public static string Pung = "Pung";
		public static string Kong = "Kong";
		public static string Pair = "Pair";
	}
}
