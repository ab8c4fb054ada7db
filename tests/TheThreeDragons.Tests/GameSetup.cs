using System;
using System.Collections.Generic;

namespace TheThreeDragons.Tests
{
    /// <summary>
    /// A game of Ann (East), Bob (South), Cid (West) and Dan (North) with its first round dealt,
    /// seated in the RollController as its roll leaves them.
    /// </summary>
    internal static class GameSetup
    {
        public static readonly List<string> Names = new List<string> { "Ann", "Bob", "Cid", "Dan" };

        public static Game NewGame()
        {
            RollController roll = RollController.getInstance();
            roll.Clear();
            roll.PlayerWind.Add("Ann", WindDirection.East);
            roll.PlayerWind.Add("Bob", WindDirection.South);
            roll.PlayerWind.Add("Cid", WindDirection.West);
            roll.PlayerWind.Add("Dan", WindDirection.North);
            Game game = new Game(Names, 2);
            foreach (Player p in game.Players) p.Wind = roll.PlayerWind[p.Name];
            game.StartRound();
            return game;
        }

        /// <summary>
        /// A new tile of the kind the text names, such as "5 of Dot" or "The Red Dragon".
        /// </summary>
        public static Brick B(string text)
        {
            return Brick.Parse(text + " " + Guid.NewGuid());
        }

        public static List<Brick> Hand(params string[] texts)
        {
            List<Brick> hand = new List<Brick>();
            foreach (string text in texts) hand.Add(B(text));
            return hand;
        }
    }
}
