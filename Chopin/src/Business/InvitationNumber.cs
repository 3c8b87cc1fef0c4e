using System;
using System.Collections;
using Microsoft.Win32;
using System.Web.Security;

namespace Chopin.Business
{
	/// <summary>
	/// Summary description for InvitationNumber.
	/// </summary>
	public class InvitationNumber
	{
		/// <summary>
		/// Gets the invitation number stored in the system, if any...
		/// </summary>
		/// <returns>Returns an invitation number, 0 if not found...</returns>
		public static int GetInvitationNumber()
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Velrator\Chopin");

			string text = Convert.ToString(key.GetValue("Invitation Number", ""));

			if (text == "")
				return 0;
			
			// The second character holds the digit count. For example, with 123 the text ends in
			// "DCB"; that reads back as 3, 2, 1, which reversed gives 123.
			int noDigits = int.Parse(text[1].ToString());
			string invitationNumber = text.Substring(text.Length - noDigits);

			ArrayList tempNumber = new ArrayList();
			foreach(char digit in invitationNumber)
			{
				int number = Convert.ToInt32(digit) - 65;
				tempNumber.Add(number);
			}

			tempNumber.Reverse();
			string number2 = "";
			foreach(int number in tempNumber)
				number2 += number.ToString();
			
			return Convert.ToInt32(number2);
		}

		/// <summary>
		/// Sets the invitation number in the system...
		/// Number is used for determining registration status by server...
		/// </summary>
		public static void SetInvitationNumber(int number)
		{
			// Only the first 15 characters of the hash are kept as padding around the encoded
			// digits.
			string text = FormsAuthentication.HashPasswordForStoringInConfigFile(number.ToString(), "SHA1");

			ArrayList tempNumber = new ArrayList();
			foreach(char digit in number.ToString())
			{
				// Each digit d becomes the character 'A' + d, so 0 becomes 'A' and 9 becomes 'J'.
				int n = 65 + int.Parse(digit.ToString()); // in the ascii...

				tempNumber.Add((char)n);
			}

			tempNumber.Reverse();
			
			string number2 = "";
			foreach(char digit in tempNumber)
				number2 += digit;
			text = text.Substring(0, 15);
			text = text.Insert(1, number2.Length.ToString());

			// "|>>>>>>|" + "|IHICBACDCECBECJCBAI|"
			// "|4842B1F44A16B33A3BE5BB5ECB2E783DECE7CC46|"
			// "|4>>>>>>4B1F44A16842B33A3BE5BB5ECB2E783DECE7CC46|"
			text += number2;

			// write to the registry...
			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Velrator\Chopin");
			string checkKey = Convert.ToString(key.GetValue("Invitation Number", ""));
			// An existing value is never overwritten.
			if (checkKey == "")
				key.SetValue("Invitation Number", text);
		}
	}
}
