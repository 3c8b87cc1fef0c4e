using System;
using System.IO;

namespace Chopin.Business
{
	/// <summary>
	/// The licence and trial state. A serial number is stored only after the Chopin server has
	/// accepted it; the trial runs from the time ChopinInstaller.Install wrote into its marker.
	/// </summary>
	public class Registration
	{
		private const int TrialDays = 30;

		public static bool IsRegistered
		{
			get { return !String.IsNullOrEmpty(Global.Settings.SerialNumber); }
		}

		/// <summary>
		/// A missing or unreadable marker counts as an expired trial.
		/// </summary>
		public static bool IsTrialExpired
		{
			get { return TrialDaysLeft == 0; }
		}

		/// <summary>
		/// Whole days left of the trial, counted from the installer's marker; 0 once it has
		/// ended or when the marker is missing or unreadable.
		/// </summary>
		public static int TrialDaysLeft
		{
			get
			{
				try
				{
					string ticks = File.ReadAllText(Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\cchapi32.dll");
					return Math.Max(0, (int)Math.Ceiling((new DateTime(Convert.ToInt64(ticks)).AddDays(TrialDays) - DateTime.Now).TotalDays));
				}
				catch
				{
					return 0;
				}
			}
		}
	}
}
