/*
 * Carries a library sheet row, an untyped list of its data and the action taken to handlers of
 * SheetManipulatedEventHandler.
 */
using System;
using System.Collections;
using Chopin.Common;

namespace Chopin.Business
{
	public class SheetManipulatedEventArgs : EventArgs
	{
		private SheetAction _action;
		private dsLibrary.SheetsRow _sheet;
		private ArrayList _sheetData;

		public SheetManipulatedEventArgs(dsLibrary.SheetsRow sheet, ArrayList sheetData, SheetAction action)
		{
			_action = action;
			_sheet = sheet;
			_sheetData = sheetData;
		}

		/// <summary>
		/// Fixed at construction, while Sheet and SheetData can be replaced afterwards.
		/// </summary>
		public SheetAction Action
		{
			get { return _action; }
		}

		public dsLibrary.SheetsRow Sheet
		{
			get { return _sheet; }
			set { _sheet = value;}
		}

		public ArrayList SheetData
		{
			get { return _sheetData; }
			set { _sheetData = value; }
		}
	}

    public delegate void SheetManipulatedEventHandler (
		object source,
		SheetManipulatedEventArgs args);

	/// <summary>
	/// Values are set explicitly, so the numbers stay put if members are reordered.
	/// </summary>
	public enum SheetAction
	{
		Added = 0,
		Updated = 1,
		Removed = 2
	}
}
