/*
 * Keeps the last values shown in one grid row and pushes all of them to the row on the grid's UI
 * thread. Add sets the title, artist and size. Each Update overload changes some fields and then
 * rewrites every cell, so fields that are not passed keep their earlier values.
 */
using System.Windows.Forms;

using Xceed.Grid;

namespace Chopin.UI
{
	/// <summary>
	/// Summary description for GridDataRowWrapper.
	/// </summary>
	public class GridDataRowWrapper
	{
		GridControl _grid;
		Xceed.Grid.DataRow _row;
		int _progress;
		string _status;
		string _timeRemaining;
		string _downloadSize;
		string _speed;
		string _title;
		string _artist;

		public GridDataRowWrapper(GridControl grid, Xceed.Grid.DataRow row)
		{
			_grid = grid;
			_row = row;
		}

		public void Add(string title, string artist, string downloadSize)
		{
			_title = title;
			_artist = artist;
			_downloadSize = downloadSize;
			DoUpdate();			
		}
		
		public void Update(int progress, string status, string timeRemaining, string downloadSize, string speed)
		{
			_progress = progress;
			_status = status;
			_timeRemaining = timeRemaining;
			_downloadSize = downloadSize;
			_speed = speed;
			DoUpdate();
		}

		public void Update(string status)
		{
			_status = status;
			DoUpdate();	
		}

		private void DoUpdate()
		{
			try
			{
				// Invoke runs UpdateMethod on the thread that owns the grid and waits for it to
				// finish, so worker threads can call Update.
				_grid.Invoke(new MethodInvoker(UpdateMethod));
			}
			catch
			{
				// occurs during shutdown, thus ignore
			}
		}

		/// <summary>
		/// Writes cells 0 to 6 in the order title, artist, status, time remaining, size, speed and
		/// progress, and EndEdit then commits the row.
		/// </summary>
		private void UpdateMethod()
		{
			this._row.Cells[0].Value = _title;
			this._row.Cells[1].Value = _artist;
			this._row.Cells[2].Value = _status;
			this._row.Cells[3].Value = _timeRemaining;
			this._row.Cells[4].Value = _downloadSize;
			this._row.Cells[5].Value = _speed;
			this._row.Cells[6].Value = _progress;
			this._row.EndEdit();
		}

		public object Tag
		{
			set
			{
				_row.Tag = value;
			}

			get
			{
				return _row.Tag;
			}
		}
	}
}
