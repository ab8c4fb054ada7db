using System;

namespace TheThreeDragons
{
	/// <summary>
	/// Splits a text at every character of the delimiters; empty tokens are skipped, so a
	/// trailing or doubled delimiter gives no extra token.
	/// </summary>
	public class StringTokenizer
	{
		private string[] tokens;
		private int position;

		public StringTokenizer(string text, string delimiters)
		{
			tokens = text.Split(delimiters.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			position = 0;
		}

		public bool HasMoreTokens()
		{
			return position < tokens.Length;
		}

		public string NextToken()
		{
			return tokens[position++];
		}
	}
}
