using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using Chopin.Common;
using Chopin.Business.Utility;
using Xceed.Grid;

namespace Chopin.Business.Search
{
	/// <summary>
	/// Runs one search at a time on a worker thread and fills the grid with one row per distinct
	/// sheet.
	/// </summary>
	public class SearchManager : BaseManager
	{
		private SearchResult _searchResult;
		private SearchFilter _searchFilter;

		public SearchManager(GridControl grid) : base(grid)
		{
		}

		/// <summary>
		/// A search still running is aborted first, so only the newest filter's results reach the
		/// grid.
		/// </summary>
		public void Search(SearchFilter searchfilter)
		{
			if (_isWorking)
			{
				Abort();
			}

			_isWorking = true;
			_searchResult = null;
			_searchFilter = searchfilter;
			// Set here on the window's thread, and put back to the default when the grid is filled
			// or the search fails.
			Global.MainPage.Cursor = Cursors.WaitCursor;

			_thread = new Thread(new ThreadStart(SearchMethod));
			_thread.Start();
		}

		private void SearchMethod()
		{
			Thread thread = Thread.CurrentThread;
			try
			{
				_searchResult = new SearchResult(App.Search(_searchFilter));
				_isWorking = false;
				// Grid rows may only be touched on the UI thread, so filling them is marshalled
				// through Invoke.
				_grid.Invoke(new MethodInvoker(delegate { UpdateInterface(thread); }));
			}
			catch (Exception ex)
			{
				// An abort comes from a newer search or from shutdown; any other failure is reported
				// on the UI thread.
				if (!(ex is ThreadAbortException))
					_grid.Invoke(new MethodInvoker(delegate { SearchFailed(thread, ex); }));
			}
		}

		/// <summary>
		/// The stale results are cleared and the failure is shown, unless a newer search has started.
		/// </summary>
		private void SearchFailed(Thread thread, Exception ex)
		{
			if (thread != _thread)
				return;
			_isWorking = false;
			_grid.DataRows.Clear();
			Global.MainPage.Cursor = Cursors.Default;
			if (ex is System.Net.WebException)
				ErrorMessageBox.ShowConnectionError((System.Net.WebException) ex);
			else
				ErrorMessageBox.Show(ex.Message);
		}

		/// <summary>
		/// Fills the grid with the result of the search that ran on the given thread, unless a newer
		/// search has started since; its own result follows.
		/// </summary>
		private void UpdateInterface(Thread thread)
		{
			if (thread != _thread)
				return;
			Image noteImage = App.GetImageFromAssembly("note.png");
			_grid.DataRows.Clear();
		
			if (_searchResult.Items.Length == 0)
			{
				InformationMessageBox.Show("No sheets found matching your criteria!\n\nGeneralize your search filters to find more sheets...");
			}
			else
			{
				foreach (SearchResultItem item in _searchResult.Items)
				{
					DataRow row = _grid.DataRows.AddNew();
					// Sheets the download thread already has are drawn in orange.
					if (App.DownloadThread.SheetExists(item.Sheet))
					{
						row.ForeColor = Color.Orange;
					}
					row.Cells[0].Value = item.Sheet.Title;
					row.Cells[1].Value = item.Sheet.ArtistName;
					row.Cells[2].Value = NameValueType.GetNameValueType(item.Sheet.Instrument, "Instruments").Name;
					row.Cells[3].Value = NameValueType.GetNameValueType(item.Sheet.Type, "SheetTypes").Name;
					row.Cells[4].Value = item.Sources;
					row.Cells[5].Value = FileSizeUtility.GetFileSizeString(item.Sheet.FileLength);
					row.Cells[6].Value = NameValueType.GetNameValueType(item.Sheet.Genre, "Genres").Name;
					// Every row shares the same note image instance.
					row.Cells[7].Value = noteImage;

                    // The tag keeps the sheet so later actions on a row can reach it.
                    row.Tag = item.Sheet;
					row.EndEdit();
				}
			}

			Global.MainPage.Cursor = Cursors.Default;
			_thread.Abort();
		}
	}
}
