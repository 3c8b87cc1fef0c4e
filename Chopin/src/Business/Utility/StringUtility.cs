/*
 * Reverses a string by boxing each char into an ArrayList, reversing the list and concatenating
 * back; null input throws.
 */
namespace Chopin.Business.Utility
{
	using System;
    using System.Collections;

	public class StringUtility
	{
		public static string ReverseString(string str)
		{
			ArrayList chars = new ArrayList(str.Length);
			foreach(char c in str)
			{
				chars.Add(c);
			}
			chars.Reverse();
			string reversed = "";
			foreach(char c in chars)
			{
				reversed += c;
			}
			return reversed;
		}
	}
}
