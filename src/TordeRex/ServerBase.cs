/*
 * Turns a server address into an IPAddress and formats it as "ip:port". A string that is already
 * an IP literal is used as it is; otherwise DNS is queried and the first non-null address is
 * taken. If nothing resolves, an exception is thrown. Both URL helpers go through this same path.
 */
using System;
using System.Net;

namespace TordeRex
{
	public abstract class ServerBase
	{
		protected ServerBase()
		{
		}

		protected IPAddress getIPAddressbyDomainName(string domainname)
		{
			// Dns.GetHostAddresses throws a SocketException when the name cannot be resolved, so
			// that case never reaches the null return.
			IPAddress[] query = Dns.GetHostAddresses(domainname);

			foreach (IPAddress ip in query)
			{
				if ((ip != null))
					return ip;
			}
			return null;
		}


		public System.Net.IPAddress getIpbyName (string address)
		{
			System.Net.IPAddress ip = null;
			if (System.Net.IPAddress.TryParse(address, out ip)) {
				return ip;
			}
			ip = getIPAddressbyDomainName (address);
			if(ip==null)
			{
				throw new Exception("NULL IP SO PLEASE CHECK THE IP CONNECTION ");
			}
			return ip;
		}


		public string getFullUrlbyDomainName(string domainname, int portnumber)
		{
			return (getIpbyName (domainname).ToString() + ":" + portnumber);
		}

		public string getFullUrlbyIpName(string ipname, int portnumber)
		{
			return (getIpbyName(ipname).ToString() + ":" + portnumber );
		}
	}
}
