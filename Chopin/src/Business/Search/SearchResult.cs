/*
 * Builds the search result items from the sheets a search returns; SearchManager reads Items to
 * fill its grid.
 */
using System;
using System.Collections;
using Chopin.Common;

namespace Chopin.Business.Search
{
	public class SearchResult
	{
		private SearchResultItem[] _items;

		public SearchResult(SheetWrapper[] sheets)
		{
			ArrayList itemslist = new ArrayList();

			string lastHash = "";
			foreach (SheetWrapper sheet in sheets)
			{
				SearchResultItem item = new SearchResultItem(sheet, 1);

				// Only consecutive sheets merge: hashes a, a, b, a give a with 2 sources, then b,
				// then a with 1.
				if (item.Sheet.FileHash == lastHash)
				{
					SearchResultItem previousItem = (SearchResultItem)itemslist[itemslist.Count - 1];
					previousItem.Sources += 1;
					// Non-zero fields of a later duplicate overwrite the kept sheet's, so the last
					// non-zero value wins.
					if (item.Sheet.Instrument != 0)
					{
						previousItem.Sheet.Instrument = item.Sheet.Instrument;
					}
					if (item.Sheet.Genre != 0)
					{
						previousItem.Sheet.Genre = item.Sheet.Genre;
					}
					if (item.Sheet.Type != 0)
					{
						previousItem.Sheet.Type = item.Sheet.Type;
					}
				}
				else
				{
					itemslist.Add(item);
				}

				lastHash = item.Sheet.FileHash;
			}

			_items = (SearchResultItem[])itemslist.ToArray(typeof(SearchResultItem));
		}

		public SearchResultItem[] Items
		{
			get { return _items; }
		}
	}
}
