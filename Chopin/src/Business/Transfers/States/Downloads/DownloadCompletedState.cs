/*
 * Finishes a download inside its constructor. It marks the grid row as importing, turns the
 * downloaded temp file into a PDF, and adds the sheet to the library unless the free library is
 * full. It then removes the download from the manager, marks the row completed, and refreshes the
 * library and shared-sheets pages.
 */
using System;
using System.Web;
using System.Threading;
using System.Windows.Forms;

using Chopin.Business.Utility;
using Chopin.Common;


namespace Chopin.Business.Transfers.States.Downloads
{
	[Serializable]
	public class DownloadCompletedState : DownloadState
	{
		public DownloadCompletedState(FileDownload download) : base(download)
		{
			Thread.Sleep(TimeSpan.FromSeconds(1));

			// Update grid column indicating that the file is being imported...

			_fileDownload.GridDataRow.Update(100, "Importing...", "", FileSizeUtility.GetFileSizeString(_fileDownload.Sheet.FileLength), "");

			// generate a pdf
			PDFGenerator pdf = new PDFGenerator(_fileDownload.Sheet.Title, _fileDownload.Sheet.ArtistName, _fileDownload.TempPath);
			pdf.Generate(true);
			// add sheet to library...
			
			bool proceed = true;

			// if this is a free user..., check for library size
			if (Registration.IsTrialExpired && !Registration.IsRegistered)
				if (Global.Library.Sheets.Length >= Global.Library.TrialCapacity)
				{
					// The library size is checked only when the trial has expired and the user is
					// not registered. At or above TrialCapacity the sheet is not imported,
					// although the PDF has already been generated above.
					proceed = false;
					if (QuestionMessageBox.Show("Downloaded sheet could not be imported to the library...\n\nLibrary size is limited to 50 sheets in Chopin Free. If you are interested in using Chopin and wish to add more sheets in your library, you should upgrade to Chopin Full.\n\nDo you want to learn more about Chopin Full?", "Your library is full!") == DialogResult.Yes)
						App.OpenUrl("http://www.sheet-sharing.example/Versions.aspx");
				}
			
			if (proceed)
				Global.Library.AddSheet(_fileDownload.Sheet.Title, _fileDownload.Sheet.ArtistName, "", pdf.FilePath, _fileDownload.Sheet.Genre,
					_fileDownload.Sheet.Instrument, _fileDownload.Sheet.Type, "");

			// Remove from the grid and transfers list and invalidate ...
			lock (App.DownloadThread)
			{
				// Both counters are lowered under the manager's lock, because downloads can finish
				// on different threads.
				App.DownloadThread.TotalTransfers-=1;
				App.DownloadThread.TotalThreads-=1;
			}
			// Removing the download and then calling Invalidate lets a locally queued download
			// take the freed slot.
			App.DownloadThread.Transfers.Remove(_fileDownload);
			App.DownloadThread.Invalidate();

			// Set grid state to completed...
			_fileDownload.GridDataRow.Update(100, "Completed", "", FileSizeUtility.GetFileSizeString(_fileDownload.Sheet.FileLength), "");

			if (Global.Settings.EnableSounds)
				App.sndPlaySound("SND.WAV", 0x0001 /*SND_ASYNC*/ );

			Global.LibraryPage.Refresh();
			Global.SharedSheetsPage.Refresh();
		}

		public override string ToString()
		{
			return "Completed";
		}
	}
}
