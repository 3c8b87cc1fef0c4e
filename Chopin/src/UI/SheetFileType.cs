/*
 * Four sheet source kinds with explicit values 0 through 3.
 */
namespace Chopin.UI
{
	public enum SheetFileType
	{
		PDF = 0,
		Image = 1,
		Scanner = 2,
		Folder = 3
	}
}
