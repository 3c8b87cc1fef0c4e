namespace Chopin.Business.Transfers
{
	/// <summary>
	/// Response Message Type
	/// </summary>
	public enum TransferMessages
	{
		/// <summary>
		/// The fixed numbers keep each message's value unchanged if members are reordered or added.
		/// </summary>
		OK = 0,
		Busy = 1,						// busy, requester should try connecting again
		FileNotFound = 2				
	}
}
