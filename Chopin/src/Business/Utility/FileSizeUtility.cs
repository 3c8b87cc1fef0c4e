/*
 * Formats a byte count as bytes, KB, MB or GB, truncating at each step by integer division.
 */
namespace Chopin.Business.Utility
{
	/// <summary>
	/// Summary description for FileSizeUtility.
	/// </summary>
	public class FileSizeUtility
	{
		FileSizeUtility()
		{
		}

		public static string GetFileSizeString(long size)
		{
			string text = "";

			// For example, 1500000 becomes 1464 KB and then 1 MB. Values below 1024, including
			// zero and negatives, stay in bytes.
			if (size / 1024 > 0)
			{
				size /= 1024;
				if (size / 1024 > 0)
				{
					size /= 1024;

					if (size / 1024 > 0)
					{
						size /= 1024;
						text = size + " GB";
					}
					else
						text = size + " MB";
				}
				else
					text = size + " KB";
			}
			else
				text = size + " bytes";

			return text;
		}
	}
}
