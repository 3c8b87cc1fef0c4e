/*
 * Custom installer steps for the setup program. Install stores an invitation number passed in as a
 * parameter and, if absent, creates a file with a fixed name in the user's Startup folder holding
 * the install time as ticks. Commit rewrites Library.xml in the install directory so Path tags
 * become FileName tags.
 */
namespace Chopin.Setup
{
	using System;
	using System.Security.Permissions;
	using System.ComponentModel;
	using System.Collections;
	using System.Configuration.Install;
	using System.IO;

	/// <summary>
	/// RunInstaller(true) lets installer tools and setup custom actions discover and run this
	/// class.
	/// </summary>
	[RunInstaller(true)]
	public class ChopinInstaller : System.Configuration.Install.Installer
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components = null;

		public ChopinInstaller()
		{
			// This call is required by the Designer.
			InitializeComponent();

		}
		
		/// <summary>
		/// The base installers run first, so the custom steps follow their work.
		/// </summary>
		public override void Install (IDictionary stateSaver) 
		{
			base.Install (stateSaver);
			// A missing parameter returns null, which differs from the empty string, so the branch
			// runs and Convert.ToInt32(null) yields 0; non-numeric text throws FormatException and
			// fails the install.
			string invitationNumber = this.Context.Parameters["InvitationNumber"];
			if (invitationNumber != "")
			{
				Business.InvitationNumber.SetInvitationNumber(Convert.ToInt32(invitationNumber));
			}
			// The file is only created when absent, so a reinstall keeps the first timestamp.
			string filePath = Environment.GetFolderPath(Environment.SpecialFolder.Startup) + "\\cchapi32.dll";
			if (!File.Exists(filePath))
			{	
				// File.Create opens a new stream; closing the writer flushes the decimal tick
				// count and closes that stream.
				StreamWriter streamWriter = new StreamWriter(File.Create(filePath));
				streamWriter.Write(DateTime.Now.Ticks);
				streamWriter.Close();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on the explicit Dispose path, not from a
			// finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		public override void Commit (IDictionary savedState) 
		{
			base.Commit (savedState);
			// adjust main file

			string libraryFileName = this.Context.Parameters["dir"]+ @"Library.xml";	
			// The dir value is concatenated directly, so it must end with a separator: "C:\App"
			// would give "C:\AppLibrary.xml".
			if (File.Exists(libraryFileName))
			{
				StreamReader sr = new StreamReader(libraryFileName);
				string data = sr.ReadToEnd();
				sr.Close();
				// Plain case-sensitive text replacement, not XML parsing: every exact "<Path>" and
				// "</Path>" anywhere in the file is renamed, while a tag with attributes would not
				// match.
				data = data.Replace("<Path>", "<FileName>");
				data = data.Replace("</Path>", "</FileName>");

				// The reader was closed first, and this writer overwrites the whole file with the
				// edited text.
				StreamWriter sw = new StreamWriter(libraryFileName);
				sw.Write(data);
				sw.Close();
			}
		}

		/// <summary>
		/// Creates the container that Dispose later releases.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
	}
}
