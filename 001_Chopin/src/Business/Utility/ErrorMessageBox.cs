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
	}
}
