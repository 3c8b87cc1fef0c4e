using System;

namespace Chopin.Common
{
	/// <summary>
	/// Represents the information and status of a Chopin Peer.
	/// </summary>
	[Serializable]
	public class Peer
	{
		private int _bytesReceived;
		private int _bytesSent;
		private int _credit;
		private short _disconnectsCount;
		private Guid _guid;
		private int _invitationNumber;
		private string _ip;
		private short _port;

		private string _nickName;
		private short _speed;
		private string _sheetsHash;
		/// <summary>
		/// Status is kept out of serialization, so it stays local to whoever assigned it.
		/// </summary>
		[NonSerialized] private PeerStatus _status;
		private short _timeOffline;
		private short _timeOnline;

		public Peer()
		{
		}

		#region Properties
		/// <summary>
		/// Gets or sets the number of bytes this <code>Peer</code> has downloaded from the neighborhood.
		/// </summary>
		public int BytesReceived
		{
			get {return _bytesReceived;}
			set {_bytesReceived=value;}
		}

		/// <summary>
		/// Gets or sets the number of bytes this <code>Peer</code> has shared with the neighborhood.
		/// </summary>
		public int BytesSent
		{
			get {return _bytesSent;}
			set {_bytesSent=value;}
		}

		/// <summary>
		/// Gets or sets the credit of the peer.
		/// </summary>
		public int Credit
		{
			get { return _credit; }
			set { _credit = value; }
		}

		/// <summary>
		/// Get or sets the number of times the peer has disconnected from the neighborhood.
		/// </summary>
		public short DisconnectsCount
		{
			get { return _disconnectsCount; }
			set { _disconnectsCount = value; }
		}

		/// <summary>
		/// Gets or sets the guid of the peer.
		/// </summary>
		public Guid Guid
		{
			get { return _guid; }
			set {_guid=value;}
		}

		/// <summary>
		/// Returns the random number given to the peer for joining <code>Chopin</code>.
		/// </summary>
		public int InvitationNumber
		{
			get { return _invitationNumber; }
			set {_invitationNumber=value;}
		}

		/// <summary>
		/// Gets or sets the IP Address of the peer.
		/// </summary>
		public string IP
		{
			get { return _ip; }
			set { _ip = value; }
		}
		/// <summary>
		/// Gets ot sets the connection's listening port
		/// </summary>
		public short Port
		{
			get { return _port; }
			set { _port = value; }
		}

		/// <summary>
		/// Gets or sets the nickname of the peer
		/// </summary>
		public string NickName
		{
			get { return _nickName; }
			set { _nickName = value; }
		}

		/// <summary>
		/// Gets the Availability property of <code>Peer</code>.
		/// </summary>
		/// <returns>OnlineTime * BytesSent * Speed / (OfflineTime * DisconnectCount)</returns>
		public double Availability
		{
			get
			{
				// A peer that has never disconnected or never been offline ranks highest, which
				// also avoids dividing by zero.
				if (_disconnectsCount == 0 || _timeOffline==0)
					return Double.MaxValue;
				// The cast to double makes the whole product floating point, so large short and
				// int values cannot overflow; for example 100 online, 2000 sent and 50 speed over
				// 10 offline and 4 disconnects gives 250000.
				return ((double)_timeOnline * _bytesSent  * _speed)/ (_timeOffline * _disconnectsCount);
			}
		}

		/// <summary>
		/// Gets the Performance property of <code>Peer</code>.
		/// </summary>
		/// <returns>Outbound Speed/UploadThreads/Delay</returns>
		public double Performance
		{
			get
			{
				// Status is not serialized, so it is null after deserialization until set again,
				// and this getter then throws.
				if (_status.Delay ==0 || _status.UploadThreads == 0)
					return Double.MaxValue;
				// The divisor mixes an int and a double, so the result is floating point; for
				// example speed 400, 2 threads and a 50 ms delay gives 4.
				return _status.OutboundSpeed / (_status.UploadThreads  * _status.Delay );
			}
		}
		
		/// <summary>
		/// Gets or sets the peer's announced speed.
		/// </summary>
		public short Speed
		{
			get {return _speed;}
			set {_speed=value;}
		}

		/// <summary>
		/// Gets or sets the hash value of the stored sheets.
		/// </summary>
		public string SheetsHash
		{
			get {return _sheetsHash;}
			set {_sheetsHash = value;}
		}

		
		/// <summary>
		/// Gets or sets the peer's cached PeerStatus.
		/// </summary>
		public PeerStatus Status
		{
			get {return _status;}
			set {_status=value;}
		}
		
		/// <summary>
		/// Gets or sets the time this node has been offline.
		/// </summary>
		public short TimeOffline
		{
			get { return _timeOffline; }
			set { _timeOffline = value; }
		}
		
		/// <summary>
		/// Gets or sets the cumulative time this node has been online.
		/// </summary>
		public short TimeOnline
		{
			get {return _timeOnline;}
			set {_timeOnline = value;}
		}

		#endregion
	}
}
