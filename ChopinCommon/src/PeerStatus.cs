namespace Chopin.Common
{
	/// <summary>
	/// Holds status information of a <code>Peer</code>
	/// </summary>
	public class PeerStatus
	{
		/// <summary>
		/// A zero delay, like zero upload threads, makes Peer.Performance report the maximum value.
		/// </summary>
		private double _delay; //the average time it takes for the peer to fullfill requests, in ms
		private short _outboundSpeed; //the peer's outbound speed
		private int _uploadThreads;	// the number of current upload threads

		/// <summary>
		/// The parameterless constructor leaves every value at zero.
		/// </summary>
		public PeerStatus()
		{
		}

		/// <summary>
		/// Creates a new PeerStatus object
		/// </summary>
		/// <param name="delay">Indicates the delay that the peer is currently having</param>
		/// <param name="outboundSpeed">Indicates the outbound speed that the peer is having</param>
		/// <param name="uploadThreads">Indicates the uploading threads that the peer currently has</param>
		public PeerStatus(double delay, short outboundSpeed, int uploadThreads)
		{
			_delay = delay;
			_outboundSpeed = outboundSpeed;
			_uploadThreads = uploadThreads;
		}

		public double Delay {get {return _delay;}}
		public short OutboundSpeed {get {return _outboundSpeed;}}
		public int UploadThreads {get {return _uploadThreads;}}
	}
}
