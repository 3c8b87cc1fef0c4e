using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Chopin.Business;
using Microsoft.Win32;
using Xunit;

namespace Chopin.Tests
{
	/// <summary>
	/// Tests that share Global, the Chopin registry key or the program folder's files run one at a
	/// time in this collection.
	/// </summary>
	[CollectionDefinition("Global")]
	public class GlobalCollection
	{
	}

	/// <summary>
	/// Moves the given files and the Chopin registry values aside and puts them back on Dispose;
	/// points Settings.LibraryFolder at a fresh temp folder meanwhile.
	/// </summary>
	public class GlobalScope : IDisposable
	{
		public const string KeyName = @"Software\Velrator\Chopin";
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "chopin-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
		readonly Dictionary<string, object> _values = new Dictionary<string, object>();
		readonly string[] _files;
		readonly string _libraryFolder;
		readonly bool _autoShare;

		public GlobalScope(params string[] files)
		{
			_libraryFolder = Global.Settings.LibraryFolder;
			_autoShare = Global.Settings.AutoShare;
			Directory.CreateDirectory(Folder);
			Global.Settings.LibraryFolder = Folder;
			RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName);
			foreach (string name in key.GetValueNames())
				_values[name] = key.GetValue(name);
			_files = files;
			foreach (string file in _files)
				if (File.Exists(file))
					File.Move(file, file + ".testsave");
		}

		public static string StartupFile(string name)
		{
			return Path.Combine(Application.StartupPath, name);
		}

		public static string MarkerPath
		{
			get { return Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\cchapi32.dll"; }
		}

		public void Dispose()
		{
			Global.Settings.LibraryFolder = _libraryFolder;
			Global.Settings.AutoShare = _autoShare;
			Registry.CurrentUser.DeleteSubKeyTree(KeyName, false);
			RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName);
			foreach (KeyValuePair<string, object> value in _values)
				key.SetValue(value.Key, value.Value);
			foreach (string file in _files)
			{
				File.Delete(file);
				if (File.Exists(file + ".testsave"))
					File.Move(file + ".testsave", file);
			}
			Directory.Delete(Folder, true);
		}
	}

	/// <summary>
	/// Closes each message box the forms show while it lives and keeps its text.
	/// </summary>
	public class MessageBoxCloser : IDisposable
	{
		public readonly ArrayList Messages = new ArrayList();
		readonly Timer _timer = new Timer();

		public MessageBoxCloser()
		{
			_timer.Interval = 50;
			_timer.Tick += delegate
			{
				foreach (Form form in new ArrayList(Application.OpenForms))
					if (form.GetType().Name == "MessageBoxForm")
					{
						Messages.Add(form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form));
						form.Close();
					}
			};
			_timer.Start();
		}

		public void Dispose()
		{
			_timer.Dispose();
		}
	}
}
