/*
 * Tests Settings, which keeps its values in the current user's registry. With the key deleted, a
 * new instance gets first-run defaults; after Save, another instance reads every changed value
 * back. Also tests Registration.IsTrialExpired against a marker file that holds the start time as
 * DateTime ticks.
 */
using System;
using System.IO;
using Chopin.Business;
using Microsoft.Win32;
using Xunit;

namespace Chopin.Tests
{
	[Collection("Global")]
	public class SettingsTests
	{
		[Fact]
		public void FirstRunGetsDefaults_AndSavedValuesAreReadBack()
		{
			using (GlobalScope scope = new GlobalScope())
			{
				// Passing false means no error if the key is already absent; either way the next
				// Settings sees a first run.
				Registry.CurrentUser.DeleteSubKeyTree(GlobalScope.KeyName, false);
				Settings first = new Settings();
				Assert.NotEqual(Guid.Empty, first.PeerID);
				Assert.True(first.MaxDownloads > 0 && first.MaxUploads > 0 && first.MaxSearchResults > 0);
				Assert.True(first.AutoShare && first.EnableTooltips && first.ShowSheetRequestInfoForm && first.ShowTrialExpiredForm);
				Assert.False(first.AutoConnect || first.UseProxyServer || first.LaunchWhenWindowsStarts);
				Assert.Equal("", first.SerialNumber);
				// The library folder ends in a separator, so file names can be appended to it
				// directly.
				Assert.EndsWith(Path.DirectorySeparatorChar.ToString(), first.LibraryFolder);
				Assert.True(Directory.Exists(first.LibraryFolder));

				first.LibraryFolder = scope.Folder;
				first.AutoShare = false;
				first.UseProxyServer = true;
				first.MaxDownloads = 7;
				first.MaxSearchResults = 250;
				first.ProxyPort = 8080;
				first.DefaultGenre = 4;
				first.NickName = "Fryderyk";
				first.Save();

				Settings read = new Settings();
				// The PeerID made on the first run is stored, so a later instance reuses it
				// instead of making a new one.
				Assert.Equal(first.PeerID, read.PeerID);
				Assert.Equal(scope.Folder, read.LibraryFolder);
				Assert.False(read.AutoShare);
				Assert.True(read.UseProxyServer);
				// EnableTooltips was left alone, so its default also survives the round trip;
				// after the save the run is no longer a first run.
				Assert.True(read.EnableTooltips);
				Assert.False(read.IsFirstRun);
				Assert.Equal(7, read.MaxDownloads);
				Assert.Equal(250, read.MaxSearchResults);
				Assert.Equal(8080, read.ProxyPort);
				Assert.Equal(4, read.DefaultGenre);
				Assert.Equal("Fryderyk", read.NickName);
			}
		}

		[Fact]
		public void Trial_RunsThirtyDaysFromTheMarker_AndEndsWithoutOne()
		{
			using (new GlobalScope(GlobalScope.MarkerPath))
			{
				// Before the test writes a marker, the trial counts as expired.
				Assert.True(Registration.IsTrialExpired);
				// 29 days back lies inside the 30-day trial and 31 days back lies outside it.
				File.WriteAllText(GlobalScope.MarkerPath, DateTime.Now.AddDays(-29).Ticks.ToString());
				Assert.False(Registration.IsTrialExpired);
				File.WriteAllText(GlobalScope.MarkerPath, DateTime.Now.AddDays(-31).Ticks.ToString());
				Assert.True(Registration.IsTrialExpired);
				// Text that does not parse as ticks counts as expired.
				File.WriteAllText(GlobalScope.MarkerPath, "not ticks");
				Assert.True(Registration.IsTrialExpired);
			}
		}
	}
}
