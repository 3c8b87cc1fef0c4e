// Stand-in for the Xceed editors (Xceed.Editors), the shared look settings (Xceed.UI) and the
// validation component's licence (Xceed.Validation), written from the callers in this repo:
// WinButton and WinPanel are a real Button and Panel; licence keys are only stored.
using System.Windows.Forms;

namespace Xceed.UI
{
	public enum UIStyle { Default, System, Xceed, XPLunaBlue, Office2000, Office2003, VisualStudio2005 }
}

namespace Xceed.Editors
{
	public static class Licenser { public static string LicenseKey; }

	public class WinButton : Button { }

	public class WinPanel : Panel
	{
		public Xceed.UI.UIStyle UIStyle { get; set; }
	}
}

namespace Xceed.Validation
{
	public static class Licenser { public static string LicenseKey; }
}
