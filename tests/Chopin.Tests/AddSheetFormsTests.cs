/*
 * Drives the sheet-adding, scanning, viewing and mail dialogs through their private controls,
 * clicking buttons as a user would, then checks the library rows, copied files and shown messages
 * that result. xUnit builds a new instance for each test, so the snapshots of the library's sheets
 * and the default genre are taken fresh each time, and Dispose removes any sheet added since and
 * restores the genre. Get reaches private fields by reflection. Click shows the form first because
 * Button.PerformClick does nothing while the button cannot be selected.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Chopin.Business;
using Chopin.Business.Data;
using Chopin.Common;
using Chopin.UI;
using Chopin.UI.Forms;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Chopin.Tests
{
	/// <summary>
	/// Tests in one xUnit collection never run in parallel, and these share the static Global
	/// library and settings.
	/// </summary>
	[Collection("Global")]
	public class AddSheetFormsTests : IDisposable
	{
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		readonly GlobalScope _scope = new GlobalScope(GlobalScope.StartupFile("Library.xml"), GlobalScope.StartupFile("Library.bak"));
		/// <summary>
		/// Ends with a separator so that file names can be appended by plain concatenation, as Pdf
		/// and the image test do.
		/// </summary>
		readonly string _source = Path.Combine(Path.GetTempPath(), "chopin-src-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
		readonly ArrayList _before = new ArrayList(Global.Library.Sheets);
		readonly byte _defaultGenre = Global.Settings.DefaultGenre;
		readonly MessageBoxCloser _closer = new MessageBoxCloser();

		public AddSheetFormsTests()
		{
			Directory.CreateDirectory(_source);
		}

		public void Dispose()
		{
			_closer.Dispose();
			// Only rows missing from the snapshot taken at construction are removed, so sheets
			// that were in the library before the test stay.
			foreach (dsLibrary.SheetsRow sheet in Global.Library.Sheets)
				if (!_before.Contains(sheet))
					Global.Library.RemoveSheet(sheet, false);
			Global.Settings.DefaultGenre = _defaultGenre;
			Directory.Delete(_source, true);
			_scope.Dispose();
		}

		static T Get<T>(object owner, string name)
		{
			// Finds a private instance field declared on the form's own runtime type; a wrong name
			// makes GetField return null and the cast or GetValue call throw.
			return (T)owner.GetType().GetField(name, Private).GetValue(owner);
		}

		static void Click(Form form, string button)
		{
			form.Show();
			Get<Button>(form, button).PerformClick();
		}

		ArrayList Added()
		{
			ArrayList added = new ArrayList();
			foreach (dsLibrary.SheetsRow sheet in Global.Library.Sheets)
				if (!_before.Contains(sheet))
					added.Add(sheet);
			return added;
		}

		string Pdf(string folder, string name)
		{
			// The file is only a PDF header followed by its name, so each file's content differs
			// and a copy can be compared with its source.
			File.WriteAllText(folder + name, "%PDF-1.4 " + name);
			return folder + name;
		}

		[Fact]
		public void FromPdf_ReportsAMissingTitleOrFile_ThenCopiesThePdfWithTheDetails()
		{
			Global.Settings.DefaultGenre = 3;
			AddSheetForm form = new AddSheetForm(SheetFileType.PDF);
			// The first click, with no title and no file, reports only the title; the second, with
			// a title, reports the file, so the form stops at the first failed check.
			Click(form, "btnOK");
			Get<TextBox>(form, "txtTitle").Text = "nocturne in e FLAT";
			Click(form, "btnOK");
			Assert.Equal(new object[] { "Enter the title of the sheet!", "Add the file(s) of the sheet!" }, _closer.Messages.ToArray());
			Assert.Empty(Added());

			string pdf = Pdf(_source, "nocturne.pdf");
			Get<ArrayList>(form, "sheetFiles").Add(pdf);
			Get<ComboBox>(form, "ddlArtists").Text = "Chopin";
			Get<TextBox>(form, "txtDescription").Text = "Op. 9";
			Click(form, "btnOK");

			Assert.Equal(DialogResult.OK, form.DialogResult);
			dsLibrary.SheetsRow sheet = (dsLibrary.SheetsRow)Assert.Single(Added());
			// Title case is applied: "nocturne in e FLAT" becomes "Nocturne in E Flat", with "in"
			// kept lower case.
			Assert.Equal("Nocturne in E Flat", sheet.Title);
			Assert.Equal("Chopin", sheet.ArtistsRow.Name);
			Assert.Equal("Op. 9", sheet.Description);
			Assert.Equal(3, sheet.Genre);
			Assert.Equal("Chopin - Nocturne in E Flat.pdf", sheet.FileName);
			Assert.Equal(File.ReadAllText(pdf), File.ReadAllText(_scope.Folder + sheet.FileName));
			Assert.True(File.Exists(pdf));
		}

		[Fact]
		public void FromImages_KeepsThePagesInTheArrangedOrder_AndRemovesTheSources()
		{
			AddSheetForm form = new AddSheetForm(SheetFileType.Image);
			ArrayList files = Get<ArrayList>(form, "sheetFiles");
			foreach (string name in new string[] { "wide.png", "tall.png", "extra.png" })
			{
				Bitmap page = name == "tall.png" ? new Bitmap(100, 300) : new Bitmap(300, 100);
				// At a fixed 96 dpi each page's shape in the PDF follows its pixel size: tall.png
				// gives a portrait page and the other two landscape ones.
				page.SetResolution(96, 96);
				page.Save(_source + name, ImageFormat.Png);
				files.Add(_source + name);
			}
			form.Show();
			Get<TabControl>(form, "tabControl1").SelectedIndex = 1;
			ListBox list = Get<ListBox>(form, "lbFiles");
			// Files went into the field directly, so the list box is refreshed by its private
			// method before items are selected.
			form.GetType().GetMethod("RefreshListBox", Private).Invoke(form, null);
			// The list starts as wide, tall, extra; removing index 2 drops extra, and moving index
			// 1 up gives tall, wide.
			list.SelectedIndex = 2;
			Get<Button>(form, "btnRemove").PerformClick();
			list.SelectedIndex = 1;
			Get<Button>(form, "btnMoveUp").PerformClick();
			Assert.Equal(new object[] { "tall.png", "wide.png" }, new ArrayList(list.Items).ToArray());

			Get<TextBox>(form, "txtTitle").Text = "ballade";
			Get<CheckBox>(form, "chkRemove").Checked = true;
			Click(form, "btnOK");

			dsLibrary.SheetsRow sheet = (dsLibrary.SheetsRow)Assert.Single(Added());
			PdfDocument document = PdfReader.Open(_scope.Folder + sheet.FileName, PdfDocumentOpenMode.Import);
			Assert.Equal(2, document.PageCount);
			Assert.True(document.Pages[0].Height.Point > document.Pages[0].Width.Point);
			Assert.True(document.Pages[1].Width.Point > document.Pages[1].Height.Point);
			Assert.False(File.Exists(_source + "tall.png"));
			Assert.False(File.Exists(_source + "wide.png"));
			// extra.png was taken out of the list before OK, so removing the sources leaves it in
			// place.
			Assert.True(File.Exists(_source + "extra.png"));
		}

		[Fact]
		public void FromFolder_ReportsAMissingOrEmptyFolder_ThenAddsEveryPdf()
		{
			AddSheetFolderForm form = new AddSheetFolderForm();
			TextBox folder = Get<TextBox>(form, "txtFolder");
			folder.Text = _source + "missing";
			// First click: the folder does not exist; second: it exists but holds only a text
			// file. Neither adds a sheet.
			Click(form, "btnOK");
			folder.Text = _source;
			File.WriteAllText(_source + "notes.txt", "not a sheet");
			Click(form, "btnOK");
			Assert.Empty(Added());

			Pdf(_source, "ballade no. 1.pdf");
			Pdf(_source, "PRELUDE in d.pdf");
			Get<ComboBox>(form, "ddlArtists").Text = "Chopin";
			Click(form, "btnOK");

			Assert.Equal(new object[] { "Choose an existing folder!", "There is no PDF file in this folder!", "2 sheet(s) were added to the library." }, _closer.Messages.ToArray());
			ArrayList titles = new ArrayList();
			foreach (dsLibrary.SheetsRow sheet in Added())
			{
				titles.Add(sheet.Title);
				Assert.Equal("Chopin", sheet.ArtistsRow.Name);
				Assert.True(File.Exists(_scope.Folder + sheet.FileName));
			}
			// Sorted because the test does not rely on the order in which the folder's files are
			// added.
			titles.Sort();
			Assert.Equal(new object[] { "Ballade No. 1", "Prelude in D" }, titles.ToArray());
		}

		[Fact]
		public void Scan_UsesTheChosenResolutionAndPixelType()
		{
			ScanForm form = new ScanForm();
			Get<ComboBox>(form, "ddlResolutions").SelectedItem = "100";
			Get<ComboBox>(form, "ddlPixelTypes").SelectedIndex = 0;
			Click(form, "btnScan");

			Assert.Empty(_closer.Messages);
			// Index 0 of the pixel types gives a 1-bit indexed image, and the width in pixels
			// follows the chosen resolution.
			Assert.Equal(PixelFormat.Format1bppIndexed, form.Image.PixelFormat);
			Assert.Equal(826, form.Image.Width);
			Assert.True(Get<Button>(form, "btnOK").Enabled);
			form.Close();
		}

		[Fact]
		public void FromScanner_KeepsTheScannedPagesAfterAMissingTitle_ThenAddsThem()
		{
			AddSheetScannerForm form = new AddSheetScannerForm();
			// Scans a page in the dialog that Add opens.
			Timer scan = new Timer { Interval = 50 };
			scan.Tick += delegate
			{
				// The Windows Forms timer ticks on the UI thread, so it runs inside the message
				// loop of the dialog that Add opens. OpenForms is copied first because clicking OK
				// may close that dialog while the loop is still running.
				foreach (Form open in new ArrayList(Application.OpenForms))
					if (open is ScanForm)
					{
						Get<Button>(open, "btnScan").PerformClick();
						Get<Button>(open, "btnOK").PerformClick();
					}
			};
			scan.Start();
			form.Show();
			Get<TabControl>(form, "tabControl1").SelectedIndex = 1;
			Click(form, "btnAdd");
			scan.Dispose();
			Click(form, "btnOK");
			Assert.Equal(new object[] { "Enter the title of the sheet!" }, _closer.Messages.ToArray());

			Get<TextBox>(form, "txtTitle").Text = "Prelude";
			// The page scanned before the failed OK is kept: this OK adds a one-page sheet and
			// shows no new message.
			Click(form, "btnOK");
			Assert.Equal(new object[] { "Enter the title of the sheet!" }, _closer.Messages.ToArray());
			dsLibrary.SheetsRow sheet = (dsLibrary.SheetsRow)Assert.Single(Added());
			Assert.Equal(1, PdfReader.Open(_scope.Folder + sheet.FileName, PdfDocumentOpenMode.Import).PageCount);
		}

		dsLibrary.SheetsRow AddNocturne()
		{
			return Global.Library.AddSheet("Nocturne", "Chopin", "", Pdf(_scope.Folder, "Nocturne.pdf"), 1, 1, 1, "");
		}

		[Fact]
		public void SheetViewer_SaveWritesTheDetailsToTheLibrary_ButNotAnEmptyTitle()
		{
			dsLibrary.SheetsRow sheet = AddNocturne();
			SheetViewerForm form = new SheetViewerForm(sheet);
			// A title of only a space is rejected like an empty one, and the row keeps its old
			// title.
			Get<TextBox>(form, "txtTitle").Text = " ";
			Click(form, "btnSave");
			Assert.Equal(new object[] { "Enter the title of the sheet!" }, _closer.Messages.ToArray());
			Assert.Equal("Nocturne", sheet.Title);

			Get<TextBox>(form, "txtTitle").Text = "the end of the night";
			Get<TextBox>(form, "txtDescription").Text = "Op. 9";
			Get<ComboBox>(form, "ddlGenres").SelectedIndex = 0;
			Get<CheckBox>(form, "chkShared").Checked = !sheet.IsShared;
			bool shared = !sheet.IsShared;
			Click(form, "btnSave");

			// Read back through a new Library, so the check does not rely on the row object the
			// form edited.
			dsLibrary.SheetsRow saved = new Library().GetSheet(sheet.FileHash);
			Assert.Equal("The End of the Night", saved.Title);
			Assert.Equal("Op. 9", saved.Description);
			Assert.Equal(shared, saved.IsShared);
			Assert.Equal(((NameValueType)Get<ComboBox>(form, "ddlGenres").Items[0]).ID, saved.Genre);
		}

		[Fact]
		public void SendMail_ReportsAMissingAddress_AndShowsAFailedSend()
		{
			// The test host's configuration names no SMTP server, so the send itself fails.
			SendMailForm form = new SendMailForm(AddNocturne());
			Get<TextBox>(form, "txtFrom").Text = "me@example.org";
			Click(form, "btnSend");
			Get<TextBox>(form, "txtTo").Text = "friend@example.org";
			Click(form, "btnSend");

			// Only the first message is checked by its text; the second comes from the failed
			// send, and the form stays open after it.
			Assert.Equal("Enter the sender's and the recipient's e-mail addresses!", _closer.Messages[0]);
			Assert.Equal(2, _closer.Messages.Count);
			Assert.True(form.Visible);
			form.Close();
		}
	}
}
