/*
 * Holds the command strings a client sends to the server; each starts a message, and any further
 * fields are joined after it with a separator.
 */
namespace TheThreeDragons
{
	public static class ClientMessages
	{
		// Съобщения, които се изпращат от клиента до сървъра
		public static string JoinPlayer = "/joinplayer";
		public static string Disconnect = "/disconnect";
		public static string Roll = "/roll";
		public static string SetActiveBrick = "/setactivebrick";
		public static string Compose = "/compose";
		/// <summary>
		/// Sent alone, with no further fields.
		/// </summary>
		public static string GetFinishedRoundsCount = "/getfinishedroundscount";
		public static string GetRoundScores = "/getroundscores";
		public static string StartNextRound = "/startnextround";
	}
}
