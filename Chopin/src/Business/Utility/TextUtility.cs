/*
 * Normalises a title's capitalisation and spacing: Split breaks the text into word and punctuation
 * tokens, and Reformat rejoins them.
 */
using System;
using System.Collections;

namespace Chopin.Business.Utility
{
	public class TextUtility
	{
		private TextUtility()
		{
		}

		public static string Reformat(string input)
		{
			if (input == null || input == "")
			{
				return "";
			}

			string result = "";

			string[] words = Split(input);
			for (int i = 0; i < words.Length; i++)
			{
				// Words off the small-word list get a capital first letter and a lowercase rest,
				// so CAT becomes Cat; listed words become all lowercase.
				if (!IsException(words[i]))
				{
					words[i] = Char.ToUpper(words[i][0]) + words[i].Substring(1).ToLower();
				}
				else
				{
					words[i] = words[i].ToLower();
				}

				// A punctuation token joins the word before it with no space, so "sat ," becomes
				// "sat,".
				if (i == words.Length - 1 || IsSign(words[i + 1]))
				{
					result += words[i];
				}
				else
				{
					result += words[i] + " ";
				}
			}

			// Whitespace-only input leaves no words, and this check keeps result[0] from being
			// read.
			if (result == "")
			{
				return "";
			}

			// Only the very first character is raised: "the CAT , sat on. the mat" ends as "The
			// Cat, Sat on. the Mat", leaving the word after the full stop lowercase.
			result = Char.ToUpper(result[0]) + result.Substring(1);

			return result;
		}

		private static string[] Split(string input)
		{
			input = input.Trim();
			// Padding each mark with spaces makes it its own token even when written against a
			// word.
			input = input.Replace(",", " , ");
			input = input.Replace(";", " ; ");
			input = input.Replace(".", " . ");
			input = input.Replace(":", " : ");
			input = input.Replace("!", " ! ");
			input = input.Replace("?", " ? ");

			string[] words = input.Split(' ');

			ArrayList list = new ArrayList();
			// Dropping empty pieces collapses runs of spaces; tabs and line breaks are not split
			// on.
			foreach (string item in words)
			{
				if (item != "")
				{
					list.Add(item);
				}
			}

			return (string[])list.ToArray(typeof(string));
		}

		private static bool IsSign(char ch)
		{
			return IsSign(ch.ToString());
		}

		private static bool IsSign(string str)
		{
			foreach (string item in new string[] {",", ";", ".", ":", "!", "?"})
			{
				if (str == item)
				{
					return true;
				}
			}

			return false;
		}

		private static bool IsException(string word)
		{
			// Lowercasing first makes the match case-insensitive.
			word = word.ToLower();

			foreach (string item in new string[] {"a", "about", "above", "across", "after", "against", "along", "among", "an", "and", "around", "at", "before", "behind", "below", "beneath", "beside", "between", "beyond", "but", "by", "despite", "down", "during", "except", "for", "from", "in", "inside", "into", "like", "near", "of", "off", "on", "onto", "out", "outside", "over", "past", "since", "the", "through", "throughout", "till", "to", "toward", "under", "underneath", "until", "up", "upon", "with", "within", "without"})
			{
				if (word == item)
				{
					return true;
				}
			}

			return false;
		}
	}
}
