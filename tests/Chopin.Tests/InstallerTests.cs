/*
 * Runs the setup project's installer as an install would, passing the invitation number and target
 * folder as context parameters. It works inside a GlobalScope that moves the trial marker file
 * aside and restores the registry key. It checks that a first install stores the invitation number
 * and a trial start time, that a second install changes neither, and that Commit migrates the
 * folder's old Library.xml.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using Chopin.Business;
using Chopin.Common;
using Chopin.Setup;
using Microsoft.Win32;
using Xunit;

namespace Chopin.Tests
{
	[Collection("Global")]
	public class InstallerTests
	{
		static ChopinInstaller Installer(int invitationNumber, string folder)
		{
			ChopinInstaller installer = new ChopinInstaller();
			// InstallContext parses each name=value string into its Parameters, and no log file is
			// given.
			installer.Context = new InstallContext(null, new string[] { "InvitationNumber=" + invitationNumber, "dir=" + folder });
			return installer;
		}

		[Fact]
		public void InstallAndCommit_StoreInvitationAndTrialMarkerOnce_AndMigrateTheLibrary()
		{
			using (GlobalScope scope = new GlobalScope(GlobalScope.MarkerPath))
			{
				// The value is removed so the first install starts as on a machine that never had
				// an invitation number.
				Registry.CurrentUser.CreateSubKey(GlobalScope.KeyName).DeleteValue("Invitation Number", false);
				File.WriteAllText(scope.Folder + "Library.xml", "<dsLibrary><Sheets><Guid>" + Guid.NewGuid() + "</Guid><Title>Nocturne</Title><Path>Nocturne.pdf</Path></Sheets></dsLibrary>");

				Hashtable state = new Hashtable();
				ChopinInstaller installer = Installer(1207, scope.Folder);
				installer.Install(state);
				Assert.Equal(1207, InvitationNumber.GetInvitationNumber());
				Assert.True(DateTime.Now.Ticks - long.Parse(File.ReadAllText(GlobalScope.MarkerPath)) < TimeSpan.FromMinutes(1).Ticks);
				Assert.False(Registration.IsTrialExpired);

				// A second install keeps the first invitation number and does not restart the trial.
				string old = DateTime.Now.AddDays(-40).Ticks.ToString();
				File.WriteAllText(GlobalScope.MarkerPath, old);
				Installer(99, scope.Folder).Install(new Hashtable());
				Assert.Equal(1207, InvitationNumber.GetInvitationNumber());
				Assert.Equal(old, File.ReadAllText(GlobalScope.MarkerPath));
				Assert.True(Registration.IsTrialExpired);

				installer.Commit(state);
				dsLibrary library = new dsLibrary();
				library.ReadXml(scope.Folder + "Library.xml");
				// The old file gave the sheet's file in a Path element, and after Commit the same
				// text is read back as FileName.
				Assert.Equal("Nocturne.pdf", library.Sheets[0].FileName);
			}
		}
	}
}
