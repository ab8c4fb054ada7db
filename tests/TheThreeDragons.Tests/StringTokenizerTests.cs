/*
 * Checks that StringTokenizer splits on any character of its delimiter string and yields no empty
 * tokens.
 */
using System.Collections.Generic;
using Xunit;

namespace TheThreeDragons.Tests
{
    public class StringTokenizerTests
    {
        private static List<string> Tokens(string text, string delimiters)
        {
            List<string> tokens = new List<string>();
            StringTokenizer st = new StringTokenizer(text, delimiters);
            while (st.HasMoreTokens()) tokens.Add(st.NextToken());
            return tokens;
        }

        [Fact]
        public void EmptyTokensAreSkippedAndEveryDelimiterCharacterSplits()
        {
            // Doubled and trailing separators produce no empty entries, so three tokens come out.
            string line = ServerMessages.PlayerList + Separator.Normal + "Ann" + Separator.Normal + Separator.Normal + "Bob" + Separator.Normal;
            Assert.Equal(new List<string> { ServerMessages.PlayerList, "Ann", "Bob" }, Tokens(line, Separator.Normal));
            // Each character of a two-character delimiter string splits on its own.
            Assert.Equal(new List<string> { "a", "b", "c" }, Tokens("a" + Separator.Normal + "b" + Separator.Inner + "c", Separator.Normal + Separator.Inner));
            // Empty input has no tokens at all.
            Assert.Empty(Tokens("", Separator.Normal));
        }
    }
}
