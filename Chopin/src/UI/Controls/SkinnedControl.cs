using System;
using System.Windows.Forms;

namespace Chopin.UI.Controls
{
	/// <summary>
	/// Base of the pages MainForm shows: MainForm.ChangeActiveSkin passes the chosen skin to each.
	/// </summary>
	public class SkinnedControl : System.Windows.Forms.UserControl
	{
		public virtual void ChangeSkin(Xceed.SmartUI.UIStyle.UIStyle style)
		{
		}
	}
}
