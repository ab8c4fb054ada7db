namespace TheThreeDragons
{
	/// <summary>
	/// Each of these is the first field of a line sent to the clients, followed by its arguments
	/// joined with Separator.Normal. DuplicateLogin and PlayerNumberExceed are shown to the player
	/// as they are.
	/// </summary>
	public static class ServerMessages
	{
		public static string PlayerList = "/playerlist";
		public static string PlayerJoined = "/playerjoined";
		public static string SuccessfulJoin = "/successfuljoin";
		public static string DuplicateLogin = "This nickname is already taken";
		public static string PlayerNumberExceed = "The game already has four players";
		public static string ServerShutDown = "/servershutdown";
		public static string DisconnectSuccessful = "/disconnectsuccessful";
		public static string PlayerLeft = "/playerleft";
		public static string GameStart = "/gamestart";
		public static string RollDone = "/rolldone";
		public static string RoundStart = "/roundstart";
		public static string PlayerSet = "/playerset";
		public static string PlayerTurn = "/playerturn";
		public static string ActiveBrick = "/activebrick";
		public static string ComposeError = "/composeerror";
		public static string MultipleChow = "/multiplechow";
		public static string NoCombinations = "/nocombinations";
		public static string UpdatePlayerSet = "/updateplayerset";
		public static string RoundScores = "/roundscores";
		public static string FinishedRoundsCount = "/finishedroundscount";
		public static string Mahjong = "/mahjong";
		public static string WallCount = "/wallcount";
	}
}
