// Stand-in for the Xceed FTP component (Xceed.Ftp), written from the callers in this repo: the
// client hands every call on to the FluentFTP package and throws FtpException for every failure.
using System;
using System.Collections;
using System.IO;
using System.Net;
using F = FluentFTP;

namespace Xceed.Ftp
{
	public static class Licenser { public static string LicenseKey; }

	public class FtpException : Exception
	{
		public FtpException(string message, Exception inner) : base(message, inner) { }
	}

	public class FtpItemInfo
	{
		public FtpItemInfo(string name, long size) { Name = name; Size = size; }
		public string Name { get; }
		public long Size { get; }
	}

	public class FileTransferStatusEventArgs : EventArgs
	{
		public FileTransferStatusEventArgs(long bytes) { BytesTransferred = bytes; }
		public long BytesTransferred { get; }
	}

	public delegate void FileTransferStatusEventHandler(object sender, FileTransferStatusEventArgs e);

	public class FtpClient
	{
		F.FtpClient client;
		string host;

		// Seconds, as the callers give it.
		public int Timeout { get; set; } = 120;
		public event FileTransferStatusEventHandler FileTransferStatus;

		public void Connect(string hostName) { host = hostName; }

		public void Login(string user, string password)
		{
			Run(() =>
			{
				int ms = Timeout * 1000;
				client = new F.FtpClient(host, new NetworkCredential(user, password), 21);
				client.Config.ConnectTimeout = client.Config.ReadTimeout = client.Config.DataConnectionConnectTimeout = client.Config.DataConnectionReadTimeout = ms;
				client.Connect();
			});
		}

		public void ReceiveFile(string remoteName, long offset, Stream stream)
		{
			// The progress counts from the start of the file, offset included.
			Run(() => { if (!Connected.DownloadStream(stream, remoteName, offset, p => Report(offset + p.TransferredBytes))) throw new IOException("Could not receive " + remoteName); });
		}

		public void SendFile(string localPath, string remoteName)
		{
			Run(() => { if (Connected.UploadFile(localPath, remoteName, F.FtpRemoteExists.Overwrite, false, F.FtpVerify.None, Progress) == F.FtpStatus.Failed) throw new IOException("Could not send " + remoteName); });
		}

		public void DeleteFile(string remoteName) { Run(() => Connected.DeleteFile(remoteName)); }

		public ArrayList GetFolderContents()
		{
			ArrayList items = new ArrayList();
			Run(() => { foreach (F.FtpListItem i in Connected.GetListing()) items.Add(new FtpItemInfo(i.Name, i.Size)); });
			return items;
		}

		public void Disconnect()
		{
			if (client == null) return;
			// After an abort of the transfer's thread the server answers no QUIT, so the connection just closes.
			if (Aborting) client.Config.DisconnectWithQuit = false;
			try { if (client.IsConnected) Run(client.Disconnect); } finally { client.Dispose(); client = null; }
		}

		F.FtpClient Connected
		{
			get { if (client == null || !client.IsConnected) throw new InvalidOperationException("Not connected."); return client; }
		}

		void Progress(F.FtpProgress p) { Report(p.TransferredBytes); }
		void Report(long bytes) { FileTransferStatus?.Invoke(this, new FileTransferStatusEventArgs(bytes)); }

		static bool Aborting
		{
			get { return (System.Threading.Thread.CurrentThread.ThreadState & System.Threading.ThreadState.AbortRequested) != 0; }
		}

		static void Run(Action a)
		{
			try { a(); }
			catch (FtpException) { throw; }
			// A failure that an abort of the calling thread caused (Close aborts a transfer's thread) is
			// not one: the abort goes on.
			catch (Exception) when (Aborting) { System.Threading.Thread.CurrentThread.Abort(); }
			catch (Exception ex) { throw new FtpException(ex.Message, ex); }
		}
	}
}
