using System.Windows.Forms;

using Chopin.Business;

namespace Chopin.Business.Utility
{
	/// <summary>
	/// Summary description for ErrorMessageBox.
	/// </summary>
	public class ErrorMessageBox
	{
		/// <summary>
		/// Always shows the "Error" caption with the error icon and an OK button.
		/// </summary>
		public static void Show(string text)
		{
			MessageBox.Show(text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static void Show(string text, string caption)
		{
			MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Reports a failed call to the Chopin server. ProtocolError means the server answered
		/// with an error status. Any other status means no response was received, so the message
		/// points to connection and proxy settings.
		/// </summary>
		public static void ShowConnectionError(System.Net.WebException web)
		{
			if (web.Status == System.Net.WebExceptionStatus.ProtocolError)
			{
				Show("Service is under reconstruction. Please try again in a few hours...");
			}
			else
			{
				Show("Could not connect to the Chopin server.\n\nMake sure you are connected to Internet and your proxy settings are correct. To change proxy settings, go to Options > Settings > Firewall...");
			}
		}
	}
}
