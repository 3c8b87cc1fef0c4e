// Stands in for the Chopin server's web service (the calls of Chopin/src/Service/ChopinService.cs):
// peers, published sheets, requests and responses, credit and statistics, all kept in memory.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Chopin.Common;

namespace Chopin.Server
{
	/// <summary>
	/// One method per SOAP call, named as the call and with the parameter names the client proxy sends.
	/// </summary>
	public class ChopinService
	{
		/// <summary>
		/// A request with the answers of the peers that hold its sheet and, once downloaded or canceled,
		/// the status that closed it.
		/// </summary>
		private class OpenRequest
		{
			public SheetRequest Request;
			public Dictionary<Guid, SheetResponseStatus> Responses = new Dictionary<Guid, SheetResponseStatus>();
			public bool Closed;
		}

		private Dictionary<Guid, Peer> _peers = new Dictionary<Guid, Peer>();
		private HashSet<Guid> _online = new HashSet<Guid>();
		private Dictionary<Guid, SheetWrapper[]> _sheets = new Dictionary<Guid, SheetWrapper[]>();
		private List<OpenRequest> _requests = new List<OpenRequest>();

		public void Connect(Peer peer)
		{
			Join(peer);
		}

		/// <summary>
		/// Adds the traffic reported since the last Refresh to the credit, as the client's credit check
		/// reckons it: three times the bytes sent, less the bytes received.
		/// </summary>
		public void Refresh(Peer peer)
		{
			Join(peer).Credit += peer.BytesSent * 3 - peer.BytesReceived;
		}

		public void Disconnect(Guid peerID)
		{
			if (_online.Remove(peerID))
				_peers[peerID].DisconnectsCount++;
		}

		public int GetCredit(Guid peerID)
		{
			return _peers[peerID].Credit;
		}

		public void PublishSheets(SheetWrapper[] sheets, Guid peerID)
		{
			_sheets[peerID] = sheets ?? new SheetWrapper[0];
		}

		public string GetSharedSheetsHash(Guid peer)
		{
			return _peers[peer].SheetsHash;
		}

		public void UpdatePeerSheetsHash(Guid peer, string hash)
		{
			_peers[peer].SheetsHash = hash;
		}

		/// <summary>
		/// What SearchFilter.GetSQL asks of the real server's database: the sheets other peers publish,
		/// leaving out every file hash the searching peer publishes, one entry per holder, by file hash.
		/// </summary>
		public SheetWrapper[] Search(SearchFilter filter)
		{
			HashSet<string> own = new HashSet<string>(Published(filter.PeerID).Select(s => s.FileHash));
			return _sheets.SelectMany(p => p.Value)
				.Where(s => !own.Contains(s.FileHash)
					&& Contains(s.Title, filter.Title) && Contains(s.ArtistName, filter.Artist)
					&& (filter.Instrument == 0 || s.Instrument == filter.Instrument)
					&& (filter.Type == 0 || s.Type == filter.Type)
					&& (filter.Genre == 0 || s.Genre == filter.Genre))
				.OrderBy(s => s.FileHash, StringComparer.Ordinal)
				.Take(filter.MaxResults)
				.Select(s => new SheetWrapper {FileHash = s.FileHash, Title = s.Title, ArtistName = s.ArtistName,
					Instrument = s.Instrument, Type = s.Type, Genre = s.Genre, FileLength = s.FileLength})
				.ToArray();
		}

		public void AddSheetRequest(SheetRequest request)
		{
			request.ID = _requests.Count + 1;
			request.DateSubmitted = DateTime.Now;
			_requests.Add(new OpenRequest {Request = request});
		}

		/// <summary>
		/// The peer's open requests, counted over the peers that hold the sheet.
		/// </summary>
		public SheetRequest[] GetSentSheetRequests(Guid peer)
		{
			return Counted(_requests.Where(r => !r.Closed && r.Request.Peer == peer));
		}

		/// <summary>
		/// Open requests of other peers for sheets this peer publishes, which it has not answered yet.
		/// </summary>
		public SheetRequest[] GetReceivedSheetRequests(Guid peer)
		{
			HashSet<string> own = new HashSet<string>(Published(peer).Select(s => s.FileHash));
			return Counted(_requests.Where(r => !r.Closed && r.Request.Peer != peer
				&& own.Contains(r.Request.Sheet.FileHash) && !r.Responses.ContainsKey(peer)));
		}

		public void AddSheetResponse(int request, Guid peer, SheetResponseStatus response)
		{
			_requests[request - 1].Responses[peer] = response;
		}

		/// <summary>
		/// The peer's open requests whose sheet a holder has uploaded.
		/// </summary>
		public SheetRequest[] GetRespondedSheetRequests(Guid peer)
		{
			return Counted(_requests.Where(r => !r.Closed && r.Request.Peer == peer
				&& r.Responses.ContainsValue(SheetResponseStatus.Accepted)));
		}

		/// <summary>
		/// Downloaded and Canceled both close the request.
		/// </summary>
		public void UpdateSheetRequest(int request, SheetRequestStatus status)
		{
			_requests[request - 1].Closed = true;
		}

		public Statistics GetStatistics()
		{
			IEnumerable<SheetWrapper> shared = _sheets.SelectMany(p => p.Value);
			return new Statistics {Peers = _online.Count, SharedSheetsCount = shared.Count(),
				SharedSheetsSize = shared.Sum(s => s.FileLength)};
		}

		public VersionPolicy GetVersionPolicy()
		{
			return new VersionPolicy {CurrentVersion = ConfigurationManager.AppSettings["CurrentVersion"],
				NeedsUpgrade = bool.Parse(ConfigurationManager.AppSettings["NeedsUpgrade"]),
				Description = ConfigurationManager.AppSettings["UpgradeDescription"],
				Url = ConfigurationManager.AppSettings["UpgradeUrl"]};
		}

		/// <summary>
		/// Stands in for the licence server: no serial number is ever accepted.
		/// </summary>
		public bool RegisterMember(string serialNumber, string fullName, string eMail, string whereHeardAboutChopin, string suggestions, string version, Guid peer)
		{
			return false;
		}

		/// <summary>
		/// Marks the peer online, keeping its credit and hash; a new peer starts with the stated credit.
		/// </summary>
		private Peer Join(Peer peer)
		{
			Peer known;
			if (_peers.TryGetValue(peer.Guid, out known))
			{
				peer.Credit = known.Credit;
				peer.SheetsHash = known.SheetsHash;
				peer.DisconnectsCount = known.DisconnectsCount;
			}
			else
				peer.Credit = int.Parse(ConfigurationManager.AppSettings["StartingCredit"]);
			_peers[peer.Guid] = peer;
			_online.Add(peer.Guid);
			return peer;
		}

		private IEnumerable<SheetWrapper> Published(Guid peer)
		{
			SheetWrapper[] sheets;
			return _sheets.TryGetValue(peer, out sheets) ? sheets : new SheetWrapper[0];
		}

		/// <summary>
		/// Sets each request's accepted, rejected and not-responded counts over the peers that hold its
		/// sheet.
		/// </summary>
		private SheetRequest[] Counted(IEnumerable<OpenRequest> requests)
		{
			return requests.Select(r =>
			{
				IEnumerable<Guid> holders = _sheets.Where(p => p.Key != r.Request.Peer
					&& p.Value.Any(s => s.FileHash == r.Request.Sheet.FileHash)).Select(p => p.Key);
				r.Request.AcceptedCount = r.Responses.Values.Count(v => v == SheetResponseStatus.Accepted);
				r.Request.RejectedCount = r.Responses.Values.Count(v => v == SheetResponseStatus.Rejected);
				r.Request.NotRespondedCount = holders.Count(h => !r.Responses.ContainsKey(h));
				return r.Request;
			}).ToArray();
		}

		private static bool Contains(string text, string part)
		{
			return text.IndexOf(part ?? "", StringComparison.OrdinalIgnoreCase) >= 0;
		}
	}
}
