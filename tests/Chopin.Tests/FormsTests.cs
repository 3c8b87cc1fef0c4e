/*
 * UI tests that drive Chopin's WinForms dialogs with no user. Private controls are reached by
 * reflection and filled in, and buttons are pressed with PerformClick after the form is shown,
 * while a MessageBoxCloser records and closes every message box. Each test runs inside a
 * GlobalScope, which saves and restores the program's registry key and library folder. The
 * constructor also copies every private instance field of Global.Settings, so Dispose can write
 * them back after a test changes settings.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Chopin.Business;
using Chopin.UI.Controls;
using Chopin.UI.Forms;
using Microsoft.Win32;
using Xunit;

namespace Chopin.Tests
{
	[Collection("Global")]
	public class FormsTests : IDisposable
	{
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		readonly GlobalScope _scope = new GlobalScope();
		readonly FieldInfo[] _fields = typeof(Settings).GetFields(Private);
		readonly object[] _settings;
		readonly MessageBoxCloser _closer = new MessageBoxCloser();

		public FormsTests()
		{
			// xUnit builds a new instance for each test, so this copy is taken per test; restoring
			// the raw fields puts the in-memory settings back without going through Settings'
			// property setters.
			_settings = Array.ConvertAll(_fields, f => f.GetValue(Global.Settings));
		}

		public void Dispose()
		{
			_closer.Dispose();
			// The settings fields are restored before the scope, so GlobalScope.Dispose then sets
			// LibraryFolder back on top of them.
			for (int i = 0; i < _fields.Length; i++)
				_fields[i].SetValue(Global.Settings, _settings[i]);
			_scope.Dispose();
		}

		static T Get<T>(object owner, string name)
		{
			// Reads a private instance field by name; a misspelled name makes GetField return
			// null, and this line then throws a NullReferenceException.
			return (T)owner.GetType().GetField(name, Private).GetValue(owner);
		}

		static void Click(Form form, string button)
		{
			// PerformClick does nothing on a button that cannot be selected, so the form is shown
			// first to make its button visible.
			form.Show();
			Get<Button>(form, button).PerformClick();
		}

		static object RunValue()
		{
			// CreateSubKey opens the Run key or creates it, so the read never fails on a missing
			// key, and null here means there is no startup entry.
			return Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").GetValue("Chopin");
		}

		[Fact]
		public void Registration_ReportsAMissingFieldBeforeAnyCall()
		{
			// The e-mail box is left empty, so the form must refuse before it contacts the server,
			// and the serial number must stay unchanged.
			string serial = Global.Settings.SerialNumber;
			RegistrationForm form = new RegistrationForm();
			Get<TextBox>(form, "txtSerialNumber").Text = "CHOPIN-1234";
			Get<TextBox>(form, "txtName").Text = "Frederic";
			Click(form, "btnRegister");
			form.Close();

			Assert.Equal(new object[] { "Please enter your serial number, full name and e-mail address." }, _closer.Messages.ToArray());
			Assert.Equal(serial, Global.Settings.SerialNumber);
		}

		[Fact]
		public void Settings_OKSavesTheValuesMovesTheSheetsAndSetsWindowsStartup()
		{
			string oldFolder = _scope.Folder;
			// The trailing separator matters because the assertions build file paths by plain
			// concatenation with the folder.
			string newFolder = Path.Combine(Path.GetTempPath(), "chopin-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
			Directory.CreateDirectory(newFolder);
			File.WriteAllText(oldFolder + "Nocturne.pdf", "%PDF-1.4 Nocturne");
			// A file the move may not delete stays where it is, and the move goes on.
			File.WriteAllText(oldFolder + "Ballade.pdf", "%PDF-1.4 Ballade");
			// chattr +i makes the file immutable, so deleting it after the copy fails with an
			// access error; the finally block clears the flag so cleanup can remove it.
			Process.Start("chattr", "+i \"" + oldFolder + "Ballade.pdf\"").WaitForExit();
			try
			{
				SettingsForm form = new SettingsForm();
				Get<TextBox>(form, "txtLibraryFolder").Text = newFolder;
				Get<NumericUpDown>(form, "nudMaxDownloads").Value = 7;
				// Index 0 of the skin list is expected to be saved as "Classic".
				Get<ComboBox>(form, "ddlSkin").SelectedIndex = 0;
				Get<CheckBox>(form, "chkStartWithWindows").Checked = true;
				Click(form, "btnOK");

				Assert.Equal(DialogResult.OK, form.DialogResult);
				Assert.True(File.Exists(newFolder + "Nocturne.pdf"));
				Assert.False(File.Exists(oldFolder + "Nocturne.pdf"));
				Assert.True(File.Exists(oldFolder + "Ballade.pdf"));
				// The blocked file produces exactly one message box, and the move still carries
				// Nocturne over.
				Assert.StartsWith("Access to the path", (string)Assert.Single(_closer.Messages));
				_closer.Messages.Clear();
				// A new Settings reads back what was stored, which is separate from the in-memory
				// Global.Settings.
				Settings saved = new Settings();
				Assert.Equal(newFolder, saved.LibraryFolder);
				Assert.Equal(7, saved.MaxDownloads);
				Assert.Equal("Classic", saved.DefaultSkin);
				Assert.NotNull(RunValue());
				form.Close();

				// A proxy without a server is reported and nothing is applied.
				form = new SettingsForm();
				// The startup box is cleared first, so an applied save would remove the Run value;
				// the value still being there shows that nothing was applied.
				Get<CheckBox>(form, "chkStartWithWindows").Checked = false;
				Get<CheckBox>(form, "chkUseProxyServer").Checked = true;
				Click(form, "btnOK");
				Assert.Equal(new object[] { "Please enter the proxy server." }, _closer.Messages.ToArray());
				Assert.NotEqual(DialogResult.OK, form.DialogResult);
				Assert.NotNull(RunValue());

				Get<CheckBox>(form, "chkUseProxyServer").Checked = false;
				// With the proxy turned off, the same form now saves, and the cleared startup box
				// removes the Run value.
				Get<Button>(form, "btnOK").PerformClick();
				form.Close();
				Assert.Null(RunValue());
				// The second form started from the saved settings, so its OK kept the new folder.
				Assert.Equal(newFolder, Global.Settings.LibraryFolder);
			}
			finally
			{
				Process.Start("chattr", "-i \"" + oldFolder + "Ballade.pdf\"").WaitForExit();
				Directory.Delete(newFolder, true);
			}
		}

		[Theory]
		[InlineData(typeof(TrialPeriodExpiredForm), "ShowTrialExpiredForm")]
		[InlineData(typeof(SheetRequestInfoForm), "ShowSheetRequestInfoForm")]
		public void DontShowAgain_ClearsItsSettingOnlyWhenChecked(Type type, string setting)
		{
			// Both dialog types have chkDontShow and btnOK, and each one maps to a boolean
			// Settings property that is looked up by name.
			PropertyInfo show = typeof(Settings).GetProperty(setting);
			show.SetValue(Global.Settings, true, null);
			Form form = (Form)Activator.CreateInstance(type);
			Click(form, "btnOK");
			form.Close();
			Assert.True((bool)show.GetValue(Global.Settings, null));

			form = (Form)Activator.CreateInstance(type);
			Get<CheckBox>(form, "chkDontShow").Checked = true;
			Click(form, "btnOK");
			form.Close();
			Assert.False((bool)show.GetValue(Global.Settings, null));
			// A new Settings shows that the cleared value was stored, not only changed in memory.
			Assert.False((bool)show.GetValue(new Settings(), null));
		}

		[Fact]
		public void Home_SaysNotConnectedWhenBroughtToFront()
		{
			Global.IsConnected = false;
			Form main = new Form();
			HomeControl home = new HomeControl();
			UserControl library = new UserControl();
			home.Dock = library.Dock = DockStyle.Fill;
			main.Controls.Add(home);
			main.Controls.Add(library);
			// The library control starts in front, so bringing home forward later is a real change
			// of z-order.
			library.BringToFront();
			main.Show();
			Label status = Get<Label>(home, "lblStatus");
			// The label is emptied so the check below proves the text was written when home came
			// to the front, not when it was built or loaded.
			status.Text = "";

			home.BringToFront();
			main.Close();

			Assert.StartsWith("Chopin is not connected", status.Text);
			// While the program is disconnected, the credit group stays hidden.
			Assert.False(Get<GroupBox>(home, "grpCredit").Visible);
		}
	}
}
