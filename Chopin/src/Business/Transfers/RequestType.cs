namespace Chopin.Business.Transfers
{
	/// <summary>
	/// Request Type
	/// </summary>
	public enum RequestType
	{
		/// <summary>
		/// The explicit values keep each request type's number stable across reordering of members.
		/// </summary>
		QueryStatus = 0,
		Sheet = 1
	}
}
