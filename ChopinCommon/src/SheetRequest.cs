/*
 * Records one peer's request for a sheet: the wrapped sheet, the requester's Guid, a submission
 * date and counts of accepted, rejected and unanswered responses, with two enums naming a
 * request's outcome and a response's answer.
 */
using System;
using System.Web.Security;

namespace Chopin.Common
{
	#region enums

	public enum SheetRequestStatus
	{
		Canceled=0,
		Downloaded=1
	}

	public enum SheetResponseStatus
	{
		Rejected = 0,
		Accepted = 1
	}

	#endregion

	/// <summary>
	/// A request of a peer for a sheet.
	/// </summary>
	[Serializable]
	public class SheetRequest
	{
		private int _id;
		private DateTime _dateSubmitted;
		
		private int _acceptedCount;
		private int _rejectedCount;
		private int _notRespondedCount;

		private Guid _peer;
		private SheetWrapper _sheet;
		
		public SheetRequest()
		{
		}

		/// <summary>
		/// ID, DateSubmitted and the three counts keep their defaults here (zero and
		/// DateTime.MinValue) until set through the properties.
		/// </summary>
		public SheetRequest(SheetWrapper sheet, Guid peer)
		{
			_sheet = sheet;
			_peer = peer;
		}

		#region Properties
		public int ID
		{
			get {return _id;}
			set {_id=value;}
		}

		public DateTime DateSubmitted
		{
			get {return _dateSubmitted;}
			set {_dateSubmitted = value;}
		}
		/// <summary>
		/// Gets or sets the associated Sheet.
		/// </summary>
		public SheetWrapper Sheet
		{
			get {return _sheet;}
			set {_sheet=value;}
		}

		public int AcceptedCount
		{
			get {return _acceptedCount;}
			set {_acceptedCount = value;}
		}

		public int RejectedCount
		{
			get {return _rejectedCount;}
			set {_rejectedCount = value;}
		}

		public int NotRespondedCount
		{
			get {return _notRespondedCount;}
			set {_notRespondedCount = value;}
		}

		public Guid Peer
		{
			get {return _peer;}
			set {_peer = value;}
		}

		public string UniqueFileName
		{
			// Hashes the decimal text of the ID with MD5 into a hex string, so equal IDs,
			// including an unset ID of 0, always give the same name.
			get { return FormsAuthentication.HashPasswordForStoringInConfigFile(_id.ToString(), "MD5");}
		}

		#endregion
	}
}
