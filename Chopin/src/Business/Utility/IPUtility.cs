using System.Net;

namespace Chopin.Business.Utility
{
	/// <summary>
	/// Summary description for IPUtility.
	/// </summary>
	public class IPUtility
	{
		private IPUtility()
		{
		}

		/// <summary>
		/// Returns the first address that is not 10.x, 172.16.x or 192.168.x, or "" if there is
		/// none.
		/// </summary>
		public static string GetIPAddress()
		{
			string ip = "";
			IPHostEntry entry = Dns.GetHostByName(Dns.GetHostName());
			foreach(IPAddress addr in entry.AddressList)
			{
				byte[] bytes = addr.GetAddressBytes();

				// If address is not 10.x.x.x, or 172.16.x.x, or 192.168.x.x
				if (bytes[0] != 10)
					if (bytes[0] != 172 || bytes[1] != 16)
						if (bytes[0] != 192 || bytes[1] != 168)
						{
							ip = addr.ToString();
							break;
						}
			}
			return ip;
		}
	}
}
