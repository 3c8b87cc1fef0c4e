namespace Chopin.Business
{
    public delegate void SheetManipulatedEventHandler (
		object source,
		SheetManipulatedEventArgs args);

	public enum SheetAction
	{
		/// <summary>
		/// The explicit numbers keep each action's value fixed if members are reordered.
		/// </summary>
		Added = 0,
		Updated = 1,
		Removed = 2
	}
}
