namespace Chopin.Business.Utility
{
	using System;
    using System.Collections;

	public class StringUtility
	{
		/// <summary>
		/// Reverses char by char. An empty string gives an empty string; null throws at Length.
		/// </summary>
		public static string ReverseString(string str)
		{
			ArrayList aL = new ArrayList(str.Length);
			foreach(char c in str)
			{
				aL.Add(c);
			}
			aL.Reverse();
			string retVal = "";
			foreach(char c in aL)
			{
				retVal += c;
			}
			return retVal;
		}
	}
}
