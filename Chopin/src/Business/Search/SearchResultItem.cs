/*
 * Pairs a sheet with the number of search hits that shared its file hash; SearchResult raises
 * Sources as it merges duplicates.
 */
using Chopin.Common;

namespace Chopin.Business.Search
{
	public class SearchResultItem
	{
		protected SheetWrapper _sheet;
		protected int _sources;

		public SearchResultItem(SheetWrapper sheet, int sources)
		{
			_sheet = sheet;
			_sources = sources;
		}

		public SheetWrapper Sheet
		{
			get
			{
				return _sheet;
			}
			set
			{
				_sheet = value;
			}
		}

		public int Sources
		{
			get
			{
				return _sources;
			}
			set
			{
				_sources = value;
			}
		}
	}
}
