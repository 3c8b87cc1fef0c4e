/*
 * Shows a modal OK message box with the information icon, captioned "Information" unless the
 * caller passes its own caption.
 */
using System.Windows.Forms;

using Chopin.Business;

namespace Chopin.Business.Utility
{
	/// <summary>
	/// Summary description for InformationMessageBox.
	/// </summary>
	public class InformationMessageBox
	{
		public static void Show(string text)
		{
			MessageBox.Show(text, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		public static void Show(string text, string caption)
		{
			MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
