using System.Windows.Forms;

using Chopin.Business;

namespace Chopin.Business.Utility
{
	/// <summary>
	/// A Yes/No question; the answer is returned to the caller.
	/// </summary>
	public class QuestionMessageBox
	{
		public static DialogResult Show(string text)
		{
			return MessageBox.Show(text, "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		public static DialogResult Show(string text, string caption)
		{
			return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}
	}
}
